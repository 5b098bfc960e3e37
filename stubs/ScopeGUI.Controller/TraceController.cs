// Stand-in for the ScopeGUI library (controllers): the presenter of the trace widget. It runs the acquisition, hands
// the acquired and imported traces to the chart (their spectrum in the FFT display) and deletes and selects traces.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.IView;
using ScopeGUI.Services;

namespace ScopeGUI.Controller
{
    /// <summary>
    /// Presenter of the trace widget (ITraceView).
    /// </summary>
    public class TraceController
    {
        private readonly ScopeConfiguration configuration;
        private readonly ScopeServices services;
        private readonly FftSettings fftSettings;
        private readonly List<ChannelData> shownChannels = new List<ChannelData>();
        private readonly HashSet<string> shownTraces = new HashSet<string>();
        private readonly List<TraceData> shownExtern = new List<TraceData>();
        private ITraceView view;
        private bool loaded;

        internal TraceController(ScopeConfiguration configuration, ScopeServices services, FftSettings fftSettings)
        {
            this.configuration = configuration;
            this.services = services;
            this.fftSettings = fftSettings;
            configuration.Acquisition.AcquisitionStarted += OnAcquisitionStarted;
            configuration.Acquisition.TraceDataUpdated += OnTraceDataUpdated;
            configuration.KeepTraceChanged += OnKeepTraceChanged;
        }

        /// <summary>
        /// The trace widget; set by the widget when it gets this presenter.
        /// </summary>
        public ITraceView View
        {
            set
            {
                if (view != value)
                {
                    view = value;
                    loaded = false;
                    shownChannels.Clear();
                    shownTraces.Clear();
                    shownExtern.Clear();
                }
            }
        }

        /// <summary>
        /// The trace widget, or null.
        /// </summary>
        internal ITraceView TraceView
        {
            get { return view; }
        }

        public IScopeConfiguration ScopeConfiguration
        {
            get { return configuration; }
        }

        /// <summary>
        /// The channel widget, told when a trace is selected in the chart.
        /// </summary>
        internal IChannelView ChannelView { get; set; }

        /// <summary>
        /// The id of the trace last selected in the chart, or null.
        /// </summary>
        internal string SelectedTraceId { get; set; }

        /// <summary>
        /// Deletes every trace: the imported ones leave the chart, the channels' traces lose their data.
        /// </summary>
        public void DeleteAllTrace()
        {
            configuration.DeleteAllTraces();
            if (view == null)
            {
                return;
            }
            foreach (TraceData trace in shownExtern)
            {
                view.RemoveChannel(trace.Id);
            }
            shownExtern.Clear();
            foreach (string traceId in shownTraces)
            {
                view.ClearDataPoints(traceId);
            }
        }

        /// <summary>
        /// The user deleted a trace in the chart.
        /// </summary>
        public void TraceDeleted(string traceId)
        {
            TraceData imported = shownExtern.Find(t => t.Id == traceId);
            if (!configuration.RemoveTrace(traceId) || view == null)
            {
                return;
            }
            if (imported != null)
            {
                shownExtern.Remove(imported);
                view.RemoveChannel(traceId);
            }
            else
            {
                view.ClearDataPoints(traceId);
            }
        }

        /// <summary>
        /// The user selected a trace in the chart: it is remembered and its channel row is selected (none for an
        /// imported trace).
        /// </summary>
        public void SelectTrace(string channelId, string traceId)
        {
            SelectedTraceId = traceId;
            if (ChannelView == null)
            {
                return;
            }
            ChannelData channel = shownChannels.Find(c => c.Id == channelId);
            if (channel != null && channel.ChannelParamInfo != null)
            {
                ChannelView.SelectTrace(channel.ChannelParamInfo.Path, channel.ChannelParamInfo.DeviceName, traceId);
            }
            else
            {
                ChannelView.SelectTrace(string.Empty, string.Empty, traceId);
            }
        }

        public void ForceTrigger()
        {
            configuration.Acquisition.ForceTrigger();
        }

        public void StopDataAcquisition()
        {
            configuration.Acquisition.Stop();
        }

        /// <summary>
        /// First step of Start: the services ask the view to rotate the kept traces and to prepare the chart, and the
        /// view then calls StartDataAcquisition.
        /// </summary>
        public void PrepareStartDataAcquisition()
        {
            services.PrepareStart();
        }

        public void StartDataAcquisition()
        {
            configuration.Acquisition.Start();
        }

        /// <summary>
        /// Gives the view the configuration (once per view) and the sampling of the active scope.
        /// </summary>
        internal void ReloadData()
        {
            if (view == null)
            {
                return;
            }
            if (!loaded)
            {
                view.LoadData(configuration);
                loaded = true;
            }
            ApplySampling();
        }

        /// <summary>
        /// Shows the X span of the active scope's sampling: the recording (fast scope) or the rolling window (slow scope).
        /// </summary>
        internal void ApplySampling()
        {
            if (view == null)
            {
                return;
            }
            Sampling sampling = configuration.ActiveScope.Sampling;
            if (configuration.ActiveScopeType == ScopeType.XYTTrace)
            {
                view.SetTraceSampling((sampling.Duration > 0 ? sampling.Duration : 50 * sampling.Rate) / 1000.0);
            }
            else
            {
                double window = (sampling.Duration > 0 ? sampling.Duration : ScopeAcquisition.RollingWindowMs) / 1000.0;
                view.SetTraceSamplingWindow(window, window);
            }
        }

        /// <summary>
        /// Shows the channel in the chart with its traces; rebuild removes it first when it is shown already.
        /// </summary>
        internal void ShowChannel(ChannelData channel, bool rebuild)
        {
            if (view == null || channel.ChannelParamInfo == null || channel.ActiveTraceData == null)
            {
                return;
            }
            bool shown = shownChannels.Contains(channel);
            if (shown && rebuild)
            {
                HideChannel(channel);
                shown = false;
            }
            if (!shown)
            {
                view.AddChannel(channel);
                shownChannels.Add(channel);
                shownTraces.Add(channel.ActiveTraceData.Id);
            }
            if (channel.Traces.Exists(t => !shownTraces.Contains(t.Id)))
            {
                view.UpdateChannel(channel, true);
                channel.Traces.ForEach(t => shownTraces.Add(t.Id));
            }
            view.ShowTrace(channel.Id, channel.ChannelParamInfo.ChannelEnabled);
            if (view.DisplayType == TraceDisplayType.ScopeFFT)
            {
                channel.Traces.ForEach(ShowTraceData);
            }
        }

        internal void HideChannel(ChannelData channel)
        {
            if (view == null || !shownChannels.Remove(channel))
            {
                return;
            }
            view.RemoveChannel(channel);
            channel.Traces.ForEach(t => shownTraces.Remove(t.Id));
        }

        /// <summary>
        /// The chart channel shown for the channel of the parameter at path, or null.
        /// </summary>
        internal ChannelData FindShownChannel(string path, string deviceName)
        {
            return shownChannels.Find(c => c.ChannelParamInfo != null && c.ChannelParamInfo.Is(path, deviceName));
        }

        /// <summary>
        /// Adds imported traces to the model and shows each as its own chart channel.
        /// </summary>
        internal void ShowImported(IEnumerable<TraceData> traces)
        {
            foreach (TraceData trace in traces)
            {
                configuration.AddExternTrace(trace);
                if (view != null)
                {
                    view.AddChannel(trace);
                    shownExtern.Add(trace);
                    ShowTraceData(trace);
                }
            }
        }

        /// <summary>
        /// Takes every channel and imported trace out of the chart (the scope type changes).
        /// </summary>
        internal void ClearChart()
        {
            foreach (ChannelData channel in shownChannels.ToArray())
            {
                HideChannel(channel);
            }
            if (view != null)
            {
                foreach (TraceData trace in shownExtern)
                {
                    view.RemoveChannel(trace.Id);
                }
            }
            shownExtern.Clear();
            shownTraces.Clear();
        }

        /// <summary>
        /// Time or FFT display: the chart switches and every shown trace is drawn again.
        /// </summary>
        internal void SetDisplayType(TraceDisplayType displayType)
        {
            if (view == null)
            {
                return;
            }
            view.DisplayType = displayType;
            RefreshTraces();
        }

        /// <summary>
        /// Draws every shown trace again in the current display (after the FFT settings changed).
        /// </summary>
        internal void RefreshTraces()
        {
            if (view == null)
            {
                return;
            }
            view.BeginUpdate();
            foreach (TraceData trace in configuration.TraceDataList)
            {
                ShowTraceData(trace);
            }
            view.EndUpdate();
            view.AutoScale();
        }

        /// <summary>
        /// Hands the trace's data to the chart: the samples, or their spectrum in the FFT display.
        /// </summary>
        private void ShowTraceData(TraceData trace)
        {
            if (!shownTraces.Contains(trace.Id) && !shownExtern.Contains(trace))
            {
                return;
            }
            Dictionary<double, double> data = trace.Data;
            if (view.DisplayType == TraceDisplayType.ScopeFFT)
            {
                data = Spectrum.Compute(data, fftSettings);
            }
            view.UpdateTraceData(trace.Id, data);
        }

        private void OnAcquisitionStarted(object sender, EventArgs e)
        {
            OnViewThread(() =>
            {
                foreach (ChannelData channel in configuration.Acquisition.RecordingChannels)
                {
                    ShowChannel(channel, false);
                    view.ClearDataPoints(channel.ActiveTraceData.Id);
                }
            });
        }

        private void OnTraceDataUpdated(object sender, TraceDataUpdatedEventArgs e)
        {
            OnViewThread(() =>
            {
                foreach (TraceUpdate update in e.Updates)
                {
                    ShowTraceData(update.Trace);
                }
            });
        }

        /// <summary>
        /// Keep trace on: the channels' new slots join the chart. Off: only the active traces stay.
        /// </summary>
        private void OnKeepTraceChanged(object sender, EventArgs e)
        {
            foreach (ChannelData channel in configuration.ChannelLinkList)
            {
                bool shown = view != null && shownChannels.Contains(channel);
                if (configuration.KeepTrace)
                {
                    if (shown)
                    {
                        ShowChannel(channel, false);
                    }
                    continue;
                }
                if (shown)
                {
                    view.UpdateChannel(channel, false);
                }
                foreach (TraceData dropped in channel.DropKeptTraces())
                {
                    shownTraces.Remove(dropped.Id);
                }
                if (shown)
                {
                    view.ResetTraceAge(channel);
                }
            }
        }

        /// <summary>
        /// Runs the action on the view's thread (queued when called from the acquisition thread).
        /// </summary>
        private void OnViewThread(Action action)
        {
            if (view == null)
            {
                return;
            }
            ISynchronizeInvoke control = view as ISynchronizeInvoke;
            if (control == null || !control.InvokeRequired)
            {
                action();
                return;
            }
            try
            {
                control.BeginInvoke(action, null);
            }
            catch (InvalidOperationException)
            {
                // The widget was closed: nothing to draw.
            }
        }
    }
}
