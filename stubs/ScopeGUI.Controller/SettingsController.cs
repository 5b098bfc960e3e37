// Stand-in for the ScopeGUI library (controllers): the presenter of the Settings widget. It keeps the active scope's
// settings parameters, whose values are stored with each trace.
using System.Collections.Generic;
using System.Windows.Forms;
using ParametersManager.Valorizations.Parameters;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.IView;
using ScopeGUI.ScopeData;
using ScopeGUI.Services;

namespace ScopeGUI.Controller
{
    /// <summary>
    /// Presenter of the Settings widget (ISettingsView).
    /// </summary>
    public class SettingsController
    {
        private readonly ScopeConfiguration configuration;
        private readonly DeviceScopeAttributeMapping attributeMapping;
        private ISettingsView view;

        internal SettingsController(ScopeConfiguration configuration, DeviceScopeAttributeMapping attributeMapping)
        {
            this.configuration = configuration;
            this.attributeMapping = attributeMapping;
        }

        /// <summary>
        /// The Settings widget; set by the widget when it gets this presenter.
        /// </summary>
        public ISettingsView View
        {
            set { view = value; }
        }

        private SettingsData Settings
        {
            get { return configuration.ActiveScope.SettingsData; }
        }

        public void ReloadData()
        {
            if (view != null)
            {
                view.LoadData(Settings, configuration, attributeMapping);
            }
        }

        /// <summary>
        /// The drive's writable parameters, grouped, with a SettingParameterInfo in each leaf's Tag.
        /// </summary>
        public TreeNode GetParameterList()
        {
            return configuration.BuildParameterTree(p => IsWritable(p) ? new SettingParameterInfo(p, configuration.DeviceName) : null);
        }

        public List<ParameterInfo> GetSelectedParameters()
        {
            return new List<ParameterInfo>(Settings.ParameterList);
        }

        public SettingParameterInfo GetParameter(string path, string deviceName)
        {
            return Settings.Find(path, deviceName);
        }

        /// <summary>
        /// Adds a settings parameter; false when it is there already or the list is full.
        /// </summary>
        public bool AddParameter(SettingParameterInfo parameter)
        {
            return Settings.Add(parameter);
        }

        public bool RemoveParameter(SettingParameterInfo parameter)
        {
            return parameter != null && Settings.Remove(parameter.Path, parameter.DeviceName);
        }

        /// <summary>
        /// Puts newParameter in the place of oldParameter; the same parameter twice commits its changed value.
        /// </summary>
        public bool ModifyParameter(SettingParameterInfo oldParameter, SettingParameterInfo newParameter)
        {
            if (!Settings.Replace(oldParameter, newParameter))
            {
                return false;
            }
            Settings.UpdateParameterSettingsModel();
            return true;
        }

        private static bool IsWritable(IParameter parameter)
        {
            DeviceParameter deviceParameter = parameter as DeviceParameter;
            return deviceParameter == null || deviceParameter.IsWritable;
        }
    }
}
