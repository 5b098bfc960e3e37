// Stand-in for the ScopeGUI library (controllers): the scope's main controller. It holds the attached panel (View)
// and the widgets' presenters, switches the scope type, reads and writes trace and configuration files and opens the
// FFT settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using ArchitectureLayer.Architecture;
using DD.FM.Architecture;
using GUILibraryInterfaces.DialogBox;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.IView;
using ScopeGUI.Services;
using ScopeGUI.Services.PluginSerialization;

namespace ScopeGUI.Controller
{
    /// <summary>
    /// The scope's main controller, the "ScopeController" of the panel.
    /// </summary>
    public class ScopeController
    {
        /// <summary>
        /// Name of the FFT settings dialog panel in the kernel.
        /// </summary>
        private const string FftDialogName = "FftConfiguration";

        private const string ConfigFilter = "Scope configuration (*.ps3sconfig)|*.ps3sconfig|All files (*.*)|*.*";
        private const string PreferencesElement = "UserPreferences";

        private readonly IKernel kernel;
        private readonly ScopeConfiguration configuration;
        private readonly IFunctionsProvider functionManager;
        private readonly FftSettings fftSettings;
        private readonly TraceController traceController;
        private readonly ChannelController channelController;
        private readonly TriggerController triggerController;
        private readonly SettingsController settingsController;
        private readonly CaptureDataController captureDataController;

        internal ScopeController(IKernel kernel, ScopeConfiguration configuration, ScopeServices services,
            DeviceScopeAttributeMapping attributeMapping, IFunctionsProvider functionManager)
        {
            this.kernel = kernel;
            this.configuration = configuration;
            this.functionManager = functionManager;
            fftSettings = configuration.FftSettings;
            traceController = new TraceController(configuration, services, fftSettings);
            channelController = new ChannelController(configuration, traceController);
            triggerController = new TriggerController(configuration);
            settingsController = new SettingsController(configuration, attributeMapping);
            captureDataController = new CaptureDataController(configuration);
            configuration.ActiveScopeChanged += OnActiveScopeChanged;
        }

        /// <summary>
        /// The attached panel; null when none.
        /// </summary>
        public IScopeView View { get; set; }

        /// <summary>
        /// SlowScope or FastScope. Setting another type deletes the traces, reloads the model for it and tells the view.
        /// </summary>
        public ScopeType SelectedScopeType
        {
            get { return configuration.SelectedScopeType; }
            set
            {
                if ((value == ScopeType.SlowScope && !SlowScopeSupported) || (value == ScopeType.FastScope && !FastScopeSupported))
                {
                    throw new NotSupportedException("The drive has no " + value + ".");
                }
                configuration.SelectedScopeType = value;
            }
        }

        public bool SlowScopeSupported
        {
            get { return configuration.Capabilities.SlowScopeSupported; }
        }

        public bool FastScopeSupported
        {
            get { return configuration.Capabilities.FastScopeSupported; }
        }

        public bool CaptureSupported
        {
            get { return configuration.Capabilities.CaptureSupported; }
        }

        public bool ForceTriggerSupported
        {
            get { return configuration.Capabilities.ForceTriggerSupported; }
        }

        public bool SupportedRemainingRecordingTime
        {
            get { return configuration.Capabilities.SupportedRemainingRecordingTime; }
        }

        public bool IsTraceDataPersistenceSuported
        {
            get { return configuration.Capabilities.TraceDataPersistenceSupported; }
        }

        /// <summary>
        /// True when a trace holds data.
        /// </summary>
        public bool HasTrace
        {
            get { return configuration.HasTrace; }
        }

        /// <summary>
        /// The panel layout stored in the configuration file last opened; null when it held none.
        /// </summary>
        public UserPreferenceData UserPreferenceData { get; private set; }

        /// <summary>
        /// Switches to the slow scope: through the view (which asks first when traces exist), else directly.
        /// </summary>
        public void SelectSlowScope()
        {
            if (View != null)
            {
                View.SelectSlowScope();
            }
            else if (SlowScopeSupported)
            {
                SelectedScopeType = ScopeType.SlowScope;
            }
        }

        public void SelectFastScope()
        {
            if (View != null)
            {
                View.SelectFastScope();
            }
            else if (FastScopeSupported)
            {
                SelectedScopeType = ScopeType.FastScope;
            }
        }

        /// <summary>
        /// Stores whether the traces are kept on disk between sessions.
        /// </summary>
        public void SetTraceDataPersistence(bool persisted)
        {
            configuration.SetTraceDataPersisted(persisted);
        }

        /// <summary>
        /// Reads a trace file and shows its traces as imported traces; false when it holds none. Throws
        /// InvalidDataException for a file that is not a trace file.
        /// </summary>
        public bool ImportTrace(string path)
        {
            List<TraceData> traces = TraceFile.Read(path);
            if (traces.Count == 0)
            {
                return false;
            }
            traceController.ShowImported(traces);
            return true;
        }

        /// <summary>
        /// Writes every trace holding data to a trace file (domain: the host domain, not stored).
        /// </summary>
        public void ExportTrace(string domain, string path)
        {
            TraceFile.Write(path, configuration.TraceDataList);
        }

        /// <summary>
        /// Asks for a file, saves the configuration to it and returns its path in path; false when cancelled.
        /// </summary>
        public bool SaveConfig(object owner, ref string path)
        {
            string file = Utility.GetFileOfTypeDialog(functionManager, kernel, new FileDialogSettings("SaveFileDialog",
                Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "scopeconfig.ps3sconfig", ConfigFilter, false));
            if (file == null)
            {
                return false;
            }
            path = file;
            return SaveConfig(file, true);
        }

        /// <summary>
        /// Asks for a file and saves the configuration to it; false when cancelled.
        /// </summary>
        public bool SaveConfig(object owner)
        {
            string path = null;
            return SaveConfig(owner, ref path);
        }

        /// <summary>
        /// Saves the configuration, with the panel layout when a view is attached; an existing file is replaced only
        /// when overwrite is true (else false is returned).
        /// </summary>
        public bool SaveConfig(string path, bool overwrite)
        {
            if (!overwrite && File.Exists(path))
            {
                return false;
            }
            ConfigFile.Save(path, configuration);
            if (View != null)
            {
                WritePreferences(path);
            }
            return true;
        }

        /// <summary>
        /// Asks for a configuration file and loads it (widgets and panel layout follow); false when cancelled. Throws
        /// DeviceMismatchException for a file of another drive, InvalidScopeConfigFileException for a damaged one.
        /// </summary>
        public bool OpenConfig(object owner)
        {
            string file = Utility.GetFileOfTypeDialog(functionManager, kernel, new FileDialogSettings("OpenFileDialog",
                Environment.GetFolderPath(Environment.SpecialFolder.Desktop), string.Empty, ConfigFilter, false));
            if (file == null)
            {
                return false;
            }
            UserPreferenceData preferences = ReadPreferences(file);
            ConfigFile.Load(file, configuration);
            if (preferences != null)
            {
                UserPreferenceData = preferences;
            }
            if (View != null)
            {
                View.ReloadData();
            }
            return true;
        }

        /// <summary>
        /// Shows the FFT settings dialog; on OK the FFT display shows the spectrum with the new settings. Throws
        /// InvalidOperationException when the scope records, when there is no trace or when the dialog is missing.
        /// </summary>
        public void GetFftConfiguration()
        {
            if (configuration.Acquisition.Run)
            {
                throw new InvalidOperationException("The FFT settings cannot be changed while the scope is recording.");
            }
            if (!configuration.HasTrace)
            {
                throw new InvalidOperationException("There is no trace to analyse: record or import a trace first.");
            }
            object[] result = DialogService.ShowDialog(FftDialogName, kernel, fftSettings);
            if (result == null)
            {
                throw new InvalidOperationException("The FFT settings dialog is not available.");
            }
            object[] answer = result.Length > 0 ? result[0] as object[] : null;
            if (answer == null || answer.Length == 0 || !"OK".Equals(answer[0]))
            {
                return;
            }

            ITraceView traceView = traceController.TraceView;
            if (traceView != null && traceView.DisplayType == TraceDisplayType.ScopeFFT)
            {
                traceController.RefreshTraces();
            }
            else if (View != null)
            {
                View.GetWidget<IChannelView>(WidgetType.ChannelWidgetType).ChangeDisplayMode(false);
            }
            else
            {
                traceController.SetDisplayType(TraceDisplayType.ScopeFFT);
            }
        }

        /// <summary>
        /// Gives the attached view's widgets their presenters and data, and the scope state (ScopeGUIBrick.ReloadScopeHmi).
        /// </summary>
        internal void BindView()
        {
            IScopeView view = View;
            if (view == null)
            {
                return;
            }
            ITraceView traceView = view.GetTraceWidget();
            traceView.Presenter = traceController;
            traceController.ReloadData();

            IChannelView channelView = view.GetWidget<IChannelView>(WidgetType.ChannelWidgetType);
            channelView.Presenter = channelController;
            traceController.ChannelView = channelView;
            channelController.ReloadData();

            ITriggerView triggerView = view.GetWidget<ITriggerView>(WidgetType.TriggerWidgetType);
            triggerView.Presenter = triggerController;
            triggerController.ReloadData();

            ISettingsView settingsView = view.GetWidget<ISettingsView>(WidgetType.SettingsWidgetType);
            settingsView.Presenter = settingsController;
            settingsController.ReloadData();

            ICaptureView captureView = view.GetWidget<ICaptureView>(WidgetType.CaptureDataWidgetType);
            captureView.Presenter = captureDataController;
            captureDataController.ReloadData();

            ScopeStates state = configuration.Acquisition.ScopeStateCurrent;
            traceView.ScopesStatusManagement = state;
            channelView.ScopesStatusManagement = state;
            triggerView.ScopesStatusManagement = state;
            settingsView.ScopesStatusManagement = state;
            captureView.ScopesStatusManagement = state;
            view.ScopesStatusManagement = state;
        }

        /// <summary>
        /// The scope type changed (here or while a configuration was loaded): the chart is emptied and the view reloads.
        /// </summary>
        private void OnActiveScopeChanged(object sender, EventArgs e)
        {
            traceController.ClearChart();
            if (View != null)
            {
                View.ClearTraceHMI();
                View.ScopeTypeChanged(configuration.SelectedScopeType);
            }
        }

        private void WritePreferences(string path)
        {
            IScopeView view = View;
            XmlDocument document = new XmlDocument();
            document.Load(path);
            XmlElement element = document.CreateElement(PreferencesElement);
            element.SetAttribute("SettingPanelWidth", view.SettingPanelWidth.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("ChannelVisible", view.GetWidget<IChannelView>(WidgetType.ChannelWidgetType).IsVisible.ToString());
            element.SetAttribute("TriggerVisible", view.GetWidget<ITriggerView>(WidgetType.TriggerWidgetType).IsVisible.ToString());
            element.SetAttribute("SettingsVisible", view.GetWidget<ISettingsView>(WidgetType.SettingsWidgetType).IsVisible.ToString());
            element.SetAttribute("CaptureVisible", view.GetWidget<ICaptureView>(WidgetType.CaptureDataWidgetType).IsVisible.ToString());
            document.DocumentElement.AppendChild(element);
            document.Save(path);
        }

        /// <summary>
        /// The panel layout stored in a configuration file, or null (none, or not readable; Load reports a bad file).
        /// </summary>
        private static UserPreferenceData ReadPreferences(string path)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(path);
                XmlElement element = document.DocumentElement == null ? null : document.DocumentElement[PreferencesElement];
                if (element == null)
                {
                    return null;
                }
                UserPreferenceData preferences = new UserPreferenceData();
                preferences.SettingPanelWidth = int.Parse(element.GetAttribute("SettingPanelWidth"), CultureInfo.InvariantCulture);
                preferences.ChannelVisible = bool.Parse(element.GetAttribute("ChannelVisible"));
                preferences.TriggerVisible = bool.Parse(element.GetAttribute("TriggerVisible"));
                preferences.SettingsVisible = bool.Parse(element.GetAttribute("SettingsVisible"));
                preferences.CaptureVisible = bool.Parse(element.GetAttribute("CaptureVisible"));
                return preferences;
            }
            catch (Exception e) when (e is XmlException || e is FormatException || e is IOException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// The panel layout saved with a scope configuration.
    /// </summary>
    public class UserPreferenceData
    {
        public int SettingPanelWidth { get; set; }

        public bool SettingsVisible { get; set; }

        public bool TriggerVisible { get; set; }

        public bool ChannelVisible { get; set; }

        public bool CaptureVisible { get; set; }
    }
}
