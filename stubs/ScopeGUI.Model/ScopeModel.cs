// Stand-in for the ScopeGUI library (scope model): one scope (slow or fast) with its channels, sampling, triggers,
// settings data and capture data (IScopeConfiguration.ActiveScope).
using System;
using System.Collections.Generic;
using ScopeGUI.Architecture;
using ScopeGUI.ScopeData;

namespace ScopeGUI.Architecture.ScopeModel
{
    /// <summary>
    /// One scope of the device: what the widgets put in it and get back.
    /// </summary>
    public class ScopeModel
    {
        /// <summary>
        /// A scope of the type with the capabilities' limits, tables and default sampling; Single mode, Standard view.
        /// </summary>
        public ScopeModel(ScopeType type, ScopeCapabilities capabilities)
        {
            Type = type;
            Channels = new List<ChannelInfo>();
            MaxChannels = capabilities.MaxChannels;
            Sampling = capabilities.GetDefaultSampling(type);
            SettingsData = new SettingsData(capabilities.MaxSettings);
            Capture = new CaptureData(capabilities.MaxCaptures, capabilities.CaptureSupported);

            Triggers = new TriggerData
            {
                SupportedDelays = capabilities.GetDelays(),
                SupportedFilters = capabilities.GetFilters(),
                MultiTriggerSupported = capabilities.MultiTriggerSupported,
                SupportedModes = capabilities.GetModes(),
                SupportedTypes = capabilities.GetTypes(),
                SupportedTriggerConditions = capabilities.GetLinks(),
                SelectedDisplay = TriggerType.Standard
            };
            Triggers.ActiveTrigger.Mode = TriggerData.FindById(Triggers.SupportedModes, "Single");

            ChannelsData = new ChannelData(null)
            {
                ScopeMaxParameters = capabilities.MaxChannels,
                SupportedRates = capabilities.GetRates(type),
                SupportedDurations = capabilities.GetDurations(type),
                SupportedPresetRates = capabilities.GetPresets(type),
                SupportedRdc = capabilities.GetRdc(type)
            };
        }

        /// <summary>
        /// SlowScope or FastScope.
        /// </summary>
        public ScopeType Type { get; private set; }

        /// <summary>
        /// The configured channels, in row order.
        /// </summary>
        public List<ChannelInfo> Channels { get; private set; }

        public int MaxChannels { get; private set; }

        public Sampling Sampling { get; private set; }

        public SettingsData SettingsData { get; private set; }

        public CaptureData Capture { get; private set; }

        public TriggerData Triggers { get; private set; }

        /// <summary>
        /// The channel widget's load data: the channel maximum and the rate, duration, preset and Rdc tables.
        /// </summary>
        public ChannelData ChannelsData { get; private set; }

        /// <summary>
        /// Raised after a channel was added, removed, replaced or switched on or off.
        /// </summary>
        public event EventHandler ChannelsChanged;

        /// <summary>
        /// The channel of the parameter at path of the device, or null.
        /// </summary>
        public ChannelInfo FindChannel(string path, string deviceName)
        {
            return Channels.Find(c => c.ChannelParamInfo != null && c.ChannelParamInfo.Is(path, deviceName));
        }

        /// <summary>
        /// Adds a channel; false when the parameter is a channel already or MaxChannels are configured.
        /// </summary>
        public bool AddChannel(ChannelParameterInfo parameter)
        {
            if (parameter == null || FindChannel(parameter.Path, parameter.DeviceName) != null || Channels.Count >= MaxChannels)
            {
                return false;
            }
            Channels.Add(new ChannelInfo(parameter));
            OnChannelsChanged();
            return true;
        }

        /// <summary>
        /// Removes the channel of the parameter at path of the device; false when there is none.
        /// </summary>
        public bool RemoveChannel(string path, string deviceName)
        {
            ChannelInfo channel = FindChannel(path, deviceName);
            if (channel == null)
            {
                return false;
            }
            Channels.Remove(channel);
            OnChannelsChanged();
            return true;
        }

        /// <summary>
        /// Gives the channel of oldParameter the parameter newParameter (which keeps its own colour and enable); the
        /// same parameter twice commits changed values. False when oldParameter is no channel or newParameter is another one.
        /// </summary>
        public bool ReplaceChannel(ChannelParameterInfo oldParameter, ChannelParameterInfo newParameter)
        {
            if (oldParameter == null || newParameter == null)
            {
                return false;
            }
            ChannelInfo channel = FindChannel(oldParameter.Path, oldParameter.DeviceName);
            ChannelInfo other = FindChannel(newParameter.Path, newParameter.DeviceName);
            if (channel == null || (other != null && other != channel))
            {
                return false;
            }
            channel.ChannelParamInfo = newParameter;
            OnChannelsChanged();
            return true;
        }

        /// <summary>
        /// Switches the channel of the parameter at path on or off; false when there is none.
        /// </summary>
        public bool SetChannelEnabled(string path, string deviceName, bool enabled)
        {
            ChannelInfo channel = FindChannel(path, deviceName);
            if (channel == null)
            {
                return false;
            }
            channel.ChannelParamInfo.ChannelEnabled = enabled;
            OnChannelsChanged();
            return true;
        }

        /// <summary>
        /// The channel parameters that are switched on.
        /// </summary>
        public List<ChannelParameterInfo> EnabledChannels
        {
            get
            {
                List<ChannelParameterInfo> list = new List<ChannelParameterInfo>();
                foreach (ChannelInfo channel in Channels)
                {
                    if (channel.ChannelParamInfo != null && channel.ChannelParamInfo.ChannelEnabled)
                    {
                        list.Add(channel.ChannelParamInfo);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Empties channels, settings, capture data and trigger conditions and puts back the default sampling and
        /// trigger (used before a configuration file is loaded).
        /// </summary>
        public void Reset(ScopeCapabilities capabilities)
        {
            Channels.Clear();
            Sampling defaults = capabilities.GetDefaultSampling(Type);
            Sampling.Rate = defaults.Rate;
            Sampling.Duration = defaults.Duration;
            Sampling.PresetRate = defaults.PresetRate;
            SettingsData.Clear();
            Capture.Clear();
            Triggers.SelectedDisplay = TriggerType.Standard;
            Triggers.ActiveTrigger.Mode = TriggerData.FindById(Triggers.SupportedModes, "Single");
            foreach (TriggerEntry entry in Triggers.ActiveTrigger.TriggerList)
            {
                entry.Clear();
                entry.Delay = 0;
                entry.Filter = 0;
            }
            OnChannelsChanged();
        }

        /// <summary>
        /// Raises ChannelsChanged; call it after changing a channel's ChannelParamInfo directly.
        /// </summary>
        public void OnChannelsChanged()
        {
            EventHandler handler = ChannelsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
