// Stand-in for the ScopeGUI library (controllers): the presenter of the Capture Data widget. It keeps the active
// scope's capture parameters, whose values the drive and the acquisition report.
using System.Collections.Generic;
using System.Windows.Forms;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.IView;
using ScopeGUI.ScopeData;

namespace ScopeGUI.Controller
{
    /// <summary>
    /// Presenter of the Capture Data widget (ICaptureView).
    /// </summary>
    public class CaptureDataController
    {
        private readonly ScopeConfiguration configuration;
        private ICaptureView view;

        internal CaptureDataController(ScopeConfiguration configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>
        /// The Capture Data widget; set by the widget when it gets this presenter.
        /// </summary>
        public ICaptureView View
        {
            set { view = value; }
        }

        private CaptureData Capture
        {
            get { return configuration.ActiveScope.Capture; }
        }

        public void ReloadData()
        {
            if (view != null)
            {
                view.LoadData(Capture, configuration);
            }
        }

        /// <summary>
        /// The drive's parameters, grouped, with a CaptureDataParameterInfo in each leaf's Tag.
        /// </summary>
        public TreeNode GetParameterList()
        {
            return configuration.BuildParameterTree(p => new CaptureDataParameterInfo(p, configuration.DeviceName));
        }

        public List<ParameterInfo> GetSelectedParameters()
        {
            return new List<ParameterInfo>(Capture.ParametersList);
        }

        /// <summary>
        /// Adds a capture parameter; false when it is there already or the list is full.
        /// </summary>
        public bool AddParameter(CaptureDataParameterInfo parameter)
        {
            return Capture.Add(parameter);
        }

        public bool RemoveParameter(CaptureDataParameterInfo parameter)
        {
            return parameter != null && Capture.Remove(parameter.Path, parameter.DeviceName);
        }

        public CaptureDataParameterInfo GetParameter(string path, string deviceName)
        {
            return Capture.Find(path, deviceName);
        }

        /// <summary>
        /// Puts newParameter in the place of oldParameter; with only one of them given, adds or removes it.
        /// </summary>
        public bool ModifyParameter(CaptureDataParameterInfo oldParameter, CaptureDataParameterInfo newParameter)
        {
            if (oldParameter == null)
            {
                return AddParameter(newParameter);
            }
            if (newParameter == null)
            {
                return RemoveParameter(oldParameter);
            }
            return Capture.Replace(oldParameter, newParameter);
        }
    }
}
