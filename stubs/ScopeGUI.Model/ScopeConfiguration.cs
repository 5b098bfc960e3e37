// Stand-in for the ScopeGUI library (scope model): the scope configuration service — the slow and fast scopes of the
// drive, the channels' traces, keep trace, imported traces, the trace-data persistence state and the acquisition.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DD.SysDev.Device;
using ParametersManager.Valorizations.Parameters;
using ScopeGUI.Architecture;
using ScopeGUI.Services.PluginSerialization;

namespace ScopeGUI.Architecture.ScopeModel
{
    /// <summary>
    /// The scope model service the widgets read (ServiceManager.GetService&lt;IScopeConfiguration&gt;()).
    /// </summary>
    public interface IScopeConfiguration
    {
        /// <summary>
        /// The scope of the selected type.
        /// </summary>
        ScopeModel ActiveScope { get; }

        /// <summary>
        /// The channels that have traces.
        /// </summary>
        List<ChannelData> ChannelLinkList { get; }

        /// <summary>
        /// GenericTrace (slow scope, rolling) or XYTTrace (fast scope).
        /// </summary>
        ScopeType ActiveScopeType { get; }

        ScopeAcquisition Acquisition { get; }

        /// <summary>
        /// Every trace: the channels' (all slots) and the imported ones.
        /// </summary>
        IEnumerable<TraceData> TraceDataList { get; }

        /// <summary>
        /// The trace with that id, or null.
        /// </summary>
        TraceData GetTraceData(string traceId);

        bool KeepTrace { get; set; }

        /// <summary>
        /// The next keep-trace slot goes back to none (0).
        /// </summary>
        void ResetNextActiveTrace();

        /// <summary>
        /// Moves the next keep-trace slot on (1 to 4, round).
        /// </summary>
        void IncrementNextActiveTrace();

        /// <summary>
        /// Reads the stored persistence state into IsTraceDataPersisted.
        /// </summary>
        void InitializeTraceDataPersistedState();

        bool IsTraceDataPersisted { get; }

        /// <summary>
        /// The trigger views (Ids = TriggerType names).
        /// </summary>
        List<EnumDataObject> FmkTriggerViewsList { get; }
    }

    /// <summary>
    /// The scope configuration of a drive: a slow and a fast scope, the traces, keep trace, persistence and the acquisition.
    /// </summary>
    public class ScopeConfiguration : IScopeConfiguration
    {
        private readonly Dictionary<ScopeType, ScopeModel> scopes = new Dictionary<ScopeType, ScopeModel>();
        private readonly List<ChannelData> channelLinkList = new List<ChannelData>();
        private readonly List<TraceData> externTraces = new List<TraceData>();
        private readonly List<EnumDataObject> triggerViews;
        private ScopeType selectedScopeType;
        private bool keepTrace;
        private readonly FftSettings fftSettings = new FftSettings(0, 128, FftDisplayMode.Power);

        /// <summary>
        /// The configuration of the drive with default capabilities.
        /// </summary>
        public ScopeConfiguration(Drive drive)
            : this(drive, new ScopeCapabilities())
        {
        }

        /// <summary>
        /// The configuration of the drive; the slow scope is selected when supported, else the fast one.
        /// </summary>
        public ScopeConfiguration(Drive drive, ScopeCapabilities capabilities)
        {
            if (drive == null)
            {
                throw new ArgumentNullException("drive");
            }
            Drive = drive;
            Capabilities = capabilities;
            scopes.Add(ScopeType.SlowScope, new ScopeModel(ScopeType.SlowScope, capabilities));
            scopes.Add(ScopeType.FastScope, new ScopeModel(ScopeType.FastScope, capabilities));
            selectedScopeType = capabilities.SlowScopeSupported || !capabilities.FastScopeSupported ? ScopeType.SlowScope : ScopeType.FastScope;
            triggerViews = capabilities.GetViews();
            PersistenceDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ScopePanel");
            Acquisition = new ScopeAcquisition(this);
            foreach (ScopeModel scope in scopes.Values)
            {
                scope.ChannelsChanged += (sender, e) => Acquisition.RefreshEnables();
            }
            drive.ValueChanged += OnDriveValueChanged;
        }

        public Drive Drive { get; private set; }

        /// <summary>
        /// The drive's name, the DeviceName of its parameter infos.
        /// </summary>
        public string DeviceName
        {
            get { return Drive.Name; }
        }

        public ScopeCapabilities Capabilities { get; private set; }

        /// <summary>
        /// SlowScope or FastScope. Changing it deletes every trace and raises ActiveScopeChanged; it throws
        /// InvalidOperationException while acquiring.
        /// </summary>
        public ScopeType SelectedScopeType
        {
            get { return selectedScopeType; }
            set
            {
                if (value != ScopeType.SlowScope && value != ScopeType.FastScope)
                {
                    throw new ArgumentOutOfRangeException("value", value, "The scope type is SlowScope or FastScope.");
                }
                if (value == selectedScopeType)
                {
                    return;
                }
                if (Acquisition.ScopeStateCurrent != ScopeStates.READY)
                {
                    throw new InvalidOperationException("The scope type cannot change while acquiring.");
                }
                selectedScopeType = value;
                channelLinkList.Clear();
                externTraces.Clear();
                nextActiveTrace = 0;
                Acquisition.RefreshEnables();
                Raise(ActiveScopeChanged);
            }
        }

        public ScopeModel ActiveScope
        {
            get { return scopes[selectedScopeType]; }
        }

        /// <summary>
        /// The scope of a type (SlowScope or FastScope).
        /// </summary>
        public ScopeModel GetScope(ScopeType type)
        {
            return scopes[type];
        }

        public ScopeType ActiveScopeType
        {
            get { return selectedScopeType == ScopeType.FastScope ? ScopeType.XYTTrace : ScopeType.GenericTrace; }
        }

        public List<ChannelData> ChannelLinkList
        {
            get { return channelLinkList; }
        }

        public ScopeAcquisition Acquisition { get; private set; }

        /// <summary>
        /// Imported traces (Type Extern), each shown as its own chart channel.
        /// </summary>
        public List<TraceData> ExternTraces
        {
            get { return externTraces; }
        }

        public IEnumerable<TraceData> TraceDataList
        {
            get
            {
                List<TraceData> list = new List<TraceData>();
                foreach (ChannelData channel in channelLinkList.ToArray())
                {
                    foreach (TraceData trace in channel.Traces)
                    {
                        if (trace != null)
                        {
                            list.Add(trace);
                        }
                    }
                }
                list.AddRange(externTraces);
                return list;
            }
        }

        /// <summary>
        /// True when any trace holds data.
        /// </summary>
        public bool HasTrace
        {
            get
            {
                foreach (TraceData trace in TraceDataList)
                {
                    if (trace.Data.Count > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public TraceData GetTraceData(string traceId)
        {
            foreach (TraceData trace in TraceDataList)
            {
                if (trace.Id == traceId)
                {
                    return trace;
                }
            }
            return null;
        }

        /// <summary>
        /// Keep trace: switched on, every channel gets ChannelData.KeptTraceSlots trace slots. Switched off, the kept
        /// traces stay until the controller calls ChannelData.DropKeptTraces (after removing them from the chart).
        /// Raises KeepTraceChanged.
        /// </summary>
        public bool KeepTrace
        {
            get { return keepTrace; }
            set
            {
                if (keepTrace == value)
                {
                    return;
                }
                keepTrace = value;
                if (keepTrace)
                {
                    foreach (ChannelData channel in channelLinkList)
                    {
                        channel.AddKeptTraceSlots();
                    }
                }
                Raise(KeepTraceChanged);
            }
        }

        private int nextActiveTrace;

        /// <summary>
        /// The keep-trace slot the next recording goes to (1 to 4; 0 before the first).
        /// </summary>
        public int NextActiveTrace
        {
            get { return nextActiveTrace; }
        }

        public void ResetNextActiveTrace()
        {
            nextActiveTrace = 0;
        }

        public void IncrementNextActiveTrace()
        {
            nextActiveTrace = (nextActiveTrace % ChannelData.KeptTraceSlots) + 1;
        }

        public List<EnumDataObject> FmkTriggerViewsList
        {
            get { return triggerViews; }
        }

        /// <summary>
        /// The FFT view's settings (start 0, 128 points, Power at first), edited in place by the FFT dialog.
        /// </summary>
        public FftSettings FftSettings
        {
            get { return fftSettings; }
        }

        /// <summary>
        /// The chart's display mode chosen in the channel widget (Scope at first).
        /// </summary>
        public TraceDisplayType DisplayType { get; set; }

        /// <summary>
        /// The channel with traces of the parameter at path of the device, or null.
        /// </summary>
        public ChannelData FindChannelData(string path, string deviceName)
        {
            return channelLinkList.Find(c => c.ChannelParamInfo != null && c.ChannelParamInfo.Is(path, deviceName));
        }

        /// <summary>
        /// The channel with traces that holds the trace, or null (also for an imported trace).
        /// </summary>
        public ChannelData FindChannelDataByTrace(string traceId)
        {
            return channelLinkList.Find(c => c.FindTrace(traceId) != null);
        }

        /// <summary>
        /// The channel with traces of the parameter; a new one (one empty trace, or the keep-trace slots with the next
        /// slot active) is added to ChannelLinkList when there is none.
        /// </summary>
        public ChannelData GetOrCreateChannelData(ChannelParameterInfo parameter)
        {
            ChannelData channel = FindChannelData(parameter.Path, parameter.DeviceName);
            if (channel != null)
            {
                channel.ChannelParamInfo = parameter;
                return channel;
            }
            channel = new ChannelData(parameter);
            if (keepTrace)
            {
                channel.AddKeptTraceSlots();
                channel.ActiveTrace = Math.Max(1, nextActiveTrace);
            }
            channelLinkList.Add(channel);
            return channel;
        }

        /// <summary>
        /// Takes the channel of the parameter at path out of ChannelLinkList; returns it, or null when there is none.
        /// </summary>
        public ChannelData RemoveChannelData(string path, string deviceName)
        {
            ChannelData channel = FindChannelData(path, deviceName);
            if (channel != null)
            {
                channelLinkList.Remove(channel);
            }
            return channel;
        }

        /// <summary>
        /// Adds an imported trace (its Type becomes Extern).
        /// </summary>
        public void AddExternTrace(TraceData trace)
        {
            trace.Type = TraceType.Extern;
            externTraces.Add(trace);
        }

        /// <summary>
        /// Deletes a trace: an imported one is removed, a channel's trace loses its data. False when there is none.
        /// </summary>
        public bool RemoveTrace(string traceId)
        {
            TraceData externTrace = externTraces.Find(t => t.Id == traceId);
            if (externTrace != null)
            {
                externTraces.Remove(externTrace);
                return true;
            }
            ChannelData channel = FindChannelDataByTrace(traceId);
            if (channel == null)
            {
                return false;
            }
            channel.FindTrace(traceId).Clear();
            return true;
        }

        /// <summary>
        /// Removes the imported traces and empties every channel trace.
        /// </summary>
        public void DeleteAllTraces()
        {
            externTraces.Clear();
            foreach (ChannelData channel in channelLinkList)
            {
                foreach (TraceData trace in channel.Traces)
                {
                    if (trace != null)
                    {
                        trace.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// The drive's parameters as a tree: one child node per group (Text = group name), leaves with Text = parameter
        /// name and Tag = makeInfo(parameter); a parameter for which makeInfo returns null is left out.
        /// </summary>
        public TreeNode BuildParameterTree(Func<IParameter, ParameterInfo> makeInfo)
        {
            TreeNode root = new TreeNode(DeviceName);
            Dictionary<string, TreeNode> groups = new Dictionary<string, TreeNode>();
            foreach (IParameter parameter in Drive.Parameters)
            {
                ParameterInfo info = makeInfo(parameter);
                if (info == null)
                {
                    continue;
                }
                TreeNode group;
                string groupName = parameter.Group ?? string.Empty;
                if (!groups.TryGetValue(groupName, out group))
                {
                    group = new TreeNode(groupName);
                    groups.Add(groupName, group);
                    root.Nodes.Add(group);
                }
                TreeNode leaf = new TreeNode(parameter.Name);
                leaf.Tag = info;
                leaf.ToolTipText = info.GetTooltip();
                group.Nodes.Add(leaf);
            }
            return root;
        }

        /// <summary>
        /// The folder of the persistence state and of the persisted traces.
        /// </summary>
        public string PersistenceDirectory { get; set; }

        public bool IsTraceDataPersisted { get; private set; }

        public void InitializeTraceDataPersistedState()
        {
            string file = PersistenceStateFile;
            bool state = false;
            if (File.Exists(file))
            {
                bool.TryParse(File.ReadAllText(file).Trim(), out state);
            }
            IsTraceDataPersisted = state && Capabilities.TraceDataPersistenceSupported;
        }

        /// <summary>
        /// Stores the persistence state; when on, the traces are written to PersistedTraceFile now and after each acquisition.
        /// </summary>
        public void SetTraceDataPersisted(bool persisted)
        {
            IsTraceDataPersisted = persisted;
            Directory.CreateDirectory(PersistenceDirectory);
            File.WriteAllText(PersistenceStateFile, persisted.ToString());
            if (persisted)
            {
                PersistTraces();
            }
        }

        /// <summary>
        /// The traces written while persistence was on (empty list when there is no file).
        /// </summary>
        public List<TraceData> LoadPersistedTraces()
        {
            return File.Exists(PersistedTraceFile) ? TraceFile.Read(PersistedTraceFile) : new List<TraceData>();
        }

        /// <summary>
        /// The file of the persisted traces.
        /// </summary>
        public string PersistedTraceFile
        {
            get { return Path.Combine(PersistenceDirectory, SafeName + ".traces"); }
        }

        /// <summary>
        /// Writes the traces holding data to PersistedTraceFile when persistence is on.
        /// </summary>
        internal void PersistTraces()
        {
            if (!IsTraceDataPersisted)
            {
                return;
            }
            Directory.CreateDirectory(PersistenceDirectory);
            TraceFile.Write(PersistedTraceFile, TraceDataList);
        }

        /// <summary>
        /// Raised after KeepTrace changed.
        /// </summary>
        public event EventHandler KeepTraceChanged;

        /// <summary>
        /// Raised after SelectedScopeType changed (the traces are gone; the widgets reload).
        /// </summary>
        public event EventHandler ActiveScopeChanged;

        /// <summary>
        /// Raised after a configuration file was loaded into the scopes (the widgets reload).
        /// </summary>
        public event EventHandler ConfigurationLoaded;

        /// <summary>
        /// Raises ConfigurationLoaded (called by ConfigFile.Load).
        /// </summary>
        internal void OnConfigurationLoaded()
        {
            Acquisition.RefreshEnables();
            Raise(ConfigurationLoaded);
        }

        private string PersistenceStateFile
        {
            get { return Path.Combine(PersistenceDirectory, SafeName + ".persist"); }
        }

        private string SafeName
        {
            get
            {
                string name = DeviceName;
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    name = name.Replace(c, '_');
                }
                return name;
            }
        }

        private void OnDriveValueChanged(string path)
        {
            foreach (ScopeModel scope in scopes.Values)
            {
                scope.Capture.ReportValue(path, DeviceName);
                foreach (ChannelInfo channel in scope.Channels)
                {
                    if (channel.ChannelParamInfo != null)
                    {
                        channel.ChannelParamInfo.CheckUnit();
                    }
                }
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
