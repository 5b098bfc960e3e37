// Stand-in for the ScopeGUI library (controllers): the presenter of the Channels widget. It keeps the active scope's
// channels and sampling and shows each channel in the chart.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.IView;

namespace ScopeGUI.Controller
{
    /// <summary>
    /// Presenter of the Channels widget (IChannelView).
    /// </summary>
    public class ChannelController
    {
        private readonly ScopeConfiguration configuration;
        private readonly TraceController traceController;
        private IChannelView view;

        internal ChannelController(ScopeConfiguration configuration, TraceController traceController)
        {
            this.configuration = configuration;
            this.traceController = traceController;
        }

        /// <summary>
        /// The Channels widget; set by the widget when it gets this presenter.
        /// </summary>
        public IChannelView View
        {
            set { view = value; }
        }

        private ScopeModel Scope
        {
            get { return configuration.ActiveScope; }
        }

        /// <summary>
        /// Gives the widget the active scope's channel data; chart channels no longer configured are removed.
        /// </summary>
        public void ReloadData()
        {
            foreach (ChannelData channel in configuration.ChannelLinkList.ToArray())
            {
                if (channel.ChannelParamInfo != null && Scope.FindChannel(channel.ChannelParamInfo.Path, channel.ChannelParamInfo.DeviceName) == null)
                {
                    traceController.HideChannel(channel);
                    configuration.RemoveChannelData(channel.ChannelParamInfo.Path, channel.ChannelParamInfo.DeviceName);
                }
            }
            if (view != null)
            {
                view.LoadData(Scope.ChannelsData, configuration);
            }
        }

        /// <summary>
        /// Shows a configured channel in the chart (while the widget loads).
        /// </summary>
        public void AddChannelInfoToTrace(ChannelInfo channelInfo)
        {
            if (channelInfo != null && channelInfo.ChannelParamInfo != null)
            {
                traceController.ShowChannel(configuration.GetOrCreateChannelData(channelInfo.ChannelParamInfo), true);
            }
        }

        /// <summary>
        /// Recording duration in ms (-1: until Stop).
        /// </summary>
        public void SetSamplingDuration(double duration)
        {
            Scope.Sampling.Duration = duration;
            traceController.ApplySampling();
        }

        /// <summary>
        /// Sampling rate in ms per sample.
        /// </summary>
        public void SetSamplingRate(double rate)
        {
            Scope.Sampling.Rate = rate;
            traceController.ApplySampling();
        }

        /// <summary>
        /// The chosen preset's label (null: none).
        /// </summary>
        public void SetSamplingLevel(string presetLabel)
        {
            Scope.Sampling.PresetRate = presetLabel;
        }

        public void SetTraceDisplayMode(TraceDisplayType displayType)
        {
            traceController.SetDisplayType(displayType);
        }

        /// <summary>
        /// The drive's parameters, grouped, with a ChannelParameterInfo in each leaf's Tag.
        /// </summary>
        public TreeNode GetParameterList()
        {
            return configuration.BuildParameterTree(p => new ChannelParameterInfo(p, configuration.DeviceName));
        }

        public List<ParameterInfo> GetSelectedParameters()
        {
            List<ParameterInfo> parameters = new List<ParameterInfo>();
            foreach (ChannelInfo channel in Scope.Channels)
            {
                if (channel.ChannelParamInfo != null)
                {
                    parameters.Add(channel.ChannelParamInfo);
                }
            }
            return parameters;
        }

        /// <summary>
        /// Adds a channel and shows it in the chart; false when it is a channel already or the scope is full.
        /// </summary>
        public bool AddParameter(ChannelParameterInfo parameter)
        {
            if (!Scope.AddChannel(parameter))
            {
                return false;
            }
            traceController.ShowChannel(configuration.GetOrCreateChannelData(parameter), true);
            return true;
        }

        /// <summary>
        /// Removes the channel with its traces.
        /// </summary>
        public bool RemoveParameter(ChannelParameterInfo parameter)
        {
            if (parameter == null || !Scope.RemoveChannel(parameter.Path, parameter.DeviceName))
            {
                return false;
            }
            ChannelData channel = configuration.RemoveChannelData(parameter.Path, parameter.DeviceName);
            if (channel != null)
            {
                traceController.HideChannel(channel);
            }
            return true;
        }

        public ChannelParameterInfo GetParameter(string path, string deviceName)
        {
            ChannelInfo channel = Scope.FindChannel(path, deviceName);
            return channel == null ? null : channel.ChannelParamInfo;
        }

        /// <summary>
        /// Gives the channel of oldParameter the signal newParameter; the chart shows the new signal.
        /// </summary>
        public bool ModifyParameter(ChannelParameterInfo oldParameter, ChannelParameterInfo newParameter)
        {
            if (!Scope.ReplaceChannel(oldParameter, newParameter))
            {
                return false;
            }
            if (!oldParameter.Is(newParameter.Path, newParameter.DeviceName))
            {
                ChannelData old = configuration.RemoveChannelData(oldParameter.Path, oldParameter.DeviceName);
                if (old != null)
                {
                    traceController.HideChannel(old);
                }
            }
            traceController.ShowChannel(configuration.GetOrCreateChannelData(newParameter), true);
            return true;
        }

        public void SetChannelColor(string path, string deviceName, Color color)
        {
            ChannelParameterInfo parameter = GetParameter(path, deviceName);
            if (parameter != null)
            {
                parameter.ChannelColor = color;
            }
            ChannelData channel = traceController.FindShownChannel(path, deviceName);
            if (channel != null)
            {
                traceController.TraceView.ChangeTraceColor(channel.Id, color);
            }
        }

        public void ChangeTraceSelection(string path, string deviceName, bool selected)
        {
            ChannelData channel = traceController.FindShownChannel(path, deviceName);
            if (channel != null)
            {
                if (channel.FindTrace(traceController.SelectedTraceId) == null)
                {
                    // The selected trace is another channel's: the chart now selects this channel's current trace.
                    traceController.SelectedTraceId = null;
                }
                traceController.TraceView.ChangeTraceSelection(channel.Id, selected);
            }
        }

        /// <summary>
        /// Switches the channel on or off (recorded and shown, or not).
        /// </summary>
        public void SetChannelEnable(string path, string deviceName, bool enabled)
        {
            Scope.SetChannelEnabled(path, deviceName, enabled);
            ChannelData channel = traceController.FindShownChannel(path, deviceName);
            if (channel != null)
            {
                traceController.TraceView.ShowTrace(channel.Id, enabled);
            }
        }

        /// <summary>
        /// The channel's trace selected in the chart, else its current trace; null for no channel.
        /// </summary>
        public TraceData GetTraceData(string path, string deviceName)
        {
            ChannelData channel = configuration.FindChannelData(path, deviceName);
            return channel == null ? null : channel.FindTrace(traceController.SelectedTraceId) ?? channel.ActiveTraceData;
        }
    }
}
