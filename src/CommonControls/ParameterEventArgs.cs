/*
 * Immutable event data carrying a parameter's path, model and value as strings, all set once in
 * the constructor and exposed through read-only properties.
 */
using System;

namespace ScopePanel.CommonControls
{
    public class ParameterEventArgs : EventArgs
    {
        #region Internal Field

        private readonly string parameterPath;
        private readonly string parameterValue;
        private readonly string parameterModel;

        #endregion

        #region Constructor

        /// <summary>
        /// The value is the third argument, after the model, and each property returns its argument
        /// unchanged.
        /// </summary>
        public ParameterEventArgs(string parameterPath, string parameterModel, string value)
        {
            this.parameterPath = parameterPath;
            this.parameterModel = parameterModel;
            parameterValue = value;
        }

        #endregion

        #region Properties

        public string ParameterPath
        {
            get { return parameterPath; }
        }

        public string ParameterValue
        {
            get { return parameterValue; }
        }

        public string ParameterModel
        {
            get { return parameterModel;}
        }

        #endregion
    }
}
