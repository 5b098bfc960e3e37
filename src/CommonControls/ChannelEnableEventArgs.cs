/*
 * Immutable event data reporting that a channel, identified by its path and device name, was
 * switched on or off; all three values are fixed in the constructor.
 */
using System;

namespace ScopePanel.CommonControls
{
    public class ChannelEnableEventArgs : EventArgs
    {
        #region Internal Field

        private readonly bool enabled;
        private readonly string path;
        private readonly string deviceName;

        #endregion

        #region Constructor

        /// <summary>
        /// The model argument is what DeviceName returns, and enabled is the new state the handler
        /// should read.
        /// </summary>
        public ChannelEnableEventArgs(string path,string model, bool enabled)
        {
            this.path = path;
            this.enabled = enabled;
            deviceName = model;
        }

        #endregion

        #region Properties

        public string Path
        {
            get { return path; }
        }

        public bool Enabled
        {
            get { return enabled; }
        }

        public string DeviceName
        {
            get { return deviceName; }
        }
        #endregion
    }
}
