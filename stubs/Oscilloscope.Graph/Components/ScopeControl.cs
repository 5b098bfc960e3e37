// Stand-in for the Oscilloscope.Graph chart library: the oscilloscope chart control (channels, traces, axes and tool state).
// Axis scaling is in ScopeControl.Scaling.cs, drawing in ScopeControl.Drawing.cs, mouse, keyboard and toolbar tools
// in ScopeControl.Tools.cs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Oscilloscope.Graph.Data;
using ScopeGUI.Architecture.ScopeModel;

namespace Oscilloscope.Graph.Components
{
    /// <summary>
    /// Chart control that draws the traces of its channels over a time axis (or a spectrum over a frequency axis
    /// in the FFT display), in one plot area or one per channel, with grid, zoom, pan, cursors and legend.
    /// </summary>
    public partial class ScopeControl : Control
    {
        private readonly List<ChannelGraphInfo> channels = new List<ChannelGraphInfo>();
        private double xMin;
        private double xMax = 1.0;
        private bool autoFollow = true;
        private double samplingSpan;
        private double samplingWindow;
        private bool rolling;
        private double traceDelay;
        private TraceDisplayType displayType = TraceDisplayType.Scope;
        private ScopeStates scopeState = ScopeStates.READY;
        private bool showGridlines = true;
        private bool allowMultiview;
        private bool isTracePresent;
        private string selectedTraceId;
        private int updateDepth;

        public ScopeControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            TabStop = true;
            BackColor = SystemColors.ControlDark;
            CreateTraceMenu();
        }

        /// <summary>The user selected a trace by clicking it.</summary>
        public event EventHandler<TraceEventArgs> TraceSelected;

        /// <summary>The user asked to delete the selected trace (context menu or Delete key).</summary>
        public event EventHandler<TraceEventArgs> TraceRemoved;

        /// <summary>The user asked to comment the selected trace.</summary>
        public event EventHandler<TraceEventArgs> TraceCommentAdd;

        public bool ShowGridlines
        {
            get { return showGridlines; }
            set
            {
                showGridlines = value;
                foreach (ChannelGraphInfo channel in channels)
                {
                    channel.ShowGridLines = value;
                }

                Repaint();
            }
        }

        /// <summary>One plot area per visible channel, stacked vertically, instead of one for all.</summary>
        public bool AllowMultiview
        {
            get { return allowMultiview; }
            set
            {
                allowMultiview = value;
                Repaint();
            }
        }

        /// <summary>Scope: traces over time; ScopeFFT: the given data is a spectrum over frequency.</summary>
        public TraceDisplayType DisplayType
        {
            get { return displayType; }
            set
            {
                if (displayType != value)
                {
                    displayType = value;
                    AutoScale();
                }
            }
        }

        /// <summary>The acquisition state; the tools are usable only in READY.</summary>
        public ScopeStates ScopesStatusManagement
        {
            get { return scopeState; }
            set
            {
                bool wasAcquiring = IsAcquiring;
                scopeState = value;
                if (IsAcquiring && !wasAcquiring)
                {
                    autoFollow = true;
                }

                UpdateTools(true);
                Repaint();
            }
        }

        /// <summary>Set when the keep-trace history of a channel is full.</summary>
        public bool FifthTraceReached { get; set; }

        /// <summary>Tells the chart that traces exist even before it holds points; the tools follow it.</summary>
        public bool IsTracePresent
        {
            get { return isTracePresent; }
            set
            {
                isTracePresent = value;
                UpdateTools(true);
            }
        }

        private bool IsAcquiring
        {
            get { return scopeState == ScopeStates.Run || scopeState == ScopeStates.TimedRun; }
        }

        public void AddChannel(ChannelGraphInfo channelInfo)
        {
            if (channelInfo == null)
            {
                return;
            }

            int index = channels.FindIndex(c => c.Id == channelInfo.Id);
            if (index >= 0)
            {
                channelInfo.Traces.AddRange(channels[index].Traces);
                channels[index] = channelInfo;
            }
            else
            {
                channels.Add(channelInfo);
            }

            ScaleChannelY(channelInfo, false);
            Repaint();
        }

        /// <summary>
        /// Adds the trace to the channel; a trace with the same id elsewhere is replaced.
        /// </summary>
        public void AddTrace(TraceGraphInfo trace, string channelId)
        {
            ChannelGraphInfo channel = FindChannel(channelId);
            if (trace == null || channel == null)
            {
                return;
            }

            DetachTrace(trace.Id);
            trace.ChannelId = channelId;
            channel.Traces.Add(trace);
            if (autoFollow)
            {
                FollowData();
            }

            UpdateTools(false);
            Repaint();
        }

        public void RemoveTrace(string traceId)
        {
            DetachTrace(traceId);
            UpdateTools(false);
            Repaint();
        }

        /// <summary>
        /// Removes the channel with this id, or else the channel holding the trace with this id.
        /// </summary>
        public void RemoveChannel(string id)
        {
            ChannelGraphInfo channel = FindChannel(id);
            if (channel == null)
            {
                TraceGraphInfo trace;
                GetChannelAndTraceByTraceId(out trace, out channel, id);
            }

            if (channel != null)
            {
                channels.Remove(channel);
            }

            UpdateTools(false);
            Repaint();
        }

        public void SetChannelColor(string channelId, Color color)
        {
            ChannelGraphInfo channel = FindChannel(channelId);
            if (channel != null)
            {
                channel.Color = color;
                Repaint();
            }
        }

        public void SetChannelVisibility(string channelId, bool visible)
        {
            ChannelGraphInfo channel = FindChannel(channelId);
            if (channel != null)
            {
                channel.Visible = visible;
                Repaint();
            }
        }

        /// <summary>
        /// Highlights the channel's trace (the selected one if it is in this channel, else its Current trace); no event.
        /// </summary>
        public void SelectChannel(string channelId)
        {
            ChannelGraphInfo channel = FindChannel(channelId);
            TraceGraphInfo selected;
            ChannelGraphInfo selectedChannel;
            if (GetChannelAndTraceSelected(out selected, out selectedChannel) && selectedChannel == channel)
            {
                return;
            }

            TraceGraphInfo trace = null;
            if (channel != null)
            {
                trace = channel.Traces.Find(t => t.Age == TraceAge.Current);
                if (trace == null && channel.Traces.Count > 0)
                {
                    trace = channel.Traces[0];
                }
            }

            selectedTraceId = trace == null ? null : trace.Id;
            Repaint();
        }

        /// <summary>
        /// Sets the Y-axis unit of the channels recording this device parameter.
        /// </summary>
        public void UpdateUnit(string deviceName, string path, string unit)
        {
            foreach (ChannelGraphInfo channel in channels)
            {
                if (channel.DeviceName == deviceName && channel.ParameterPath == path)
                {
                    channel.AxisLabelY = unit;
                }
            }

            Repaint();
        }

        /// <summary>
        /// Makes the trace at the 1-based position newActiveTrace of the channel Current; the following ones
        /// (in ring order) become First, Second and Third.
        /// </summary>
        public void UpdateTraceAge(string channelId, int oldActiveTrace, int newActiveTrace)
        {
            ChannelGraphInfo channel = FindChannel(channelId);
            if (channel == null)
            {
                return;
            }

            int active = Math.Max(newActiveTrace - 1, 0);
            for (int i = 0; i < channel.Traces.Count; i++)
            {
                int age = ((i - active) % 4 + 4) % 4;
                channel.Traces[i].Age = (TraceAge)age;
            }

            Repaint();
        }

        /// <summary>
        /// Sets the age of a trace of the channel; throws ArgumentException when the channel or trace is unknown.
        /// </summary>
        public void UpdateTraceAge(string channelId, string traceId, TraceAge age)
        {
            ChannelGraphInfo channel = FindChannel(channelId);
            TraceGraphInfo trace = channel == null ? null : channel.FindTrace(traceId);
            if (trace == null)
            {
                throw new ArgumentException("Unknown trace " + traceId + " in channel " + channelId);
            }

            trace.Age = age;
            Repaint();
        }

        /// <summary>
        /// Finds the trace with this id and its channel; both null when not found.
        /// </summary>
        public void GetChannelAndTraceByTraceId(out TraceGraphInfo trace, out ChannelGraphInfo channel, string traceId)
        {
            foreach (ChannelGraphInfo candidate in channels)
            {
                TraceGraphInfo found = candidate.FindTrace(traceId);
                if (found != null)
                {
                    trace = found;
                    channel = candidate;
                    return;
                }
            }

            trace = null;
            channel = null;
        }

        public bool GetChannelAndTraceSelected(out TraceGraphInfo trace, out ChannelGraphInfo channel)
        {
            GetChannelAndTraceByTraceId(out trace, out channel, selectedTraceId);
            return trace != null;
        }

        public void RefreshScopeControl()
        {
            if (autoFollow)
            {
                FollowData();
            }

            UpdateTools(false);
            Repaint();
        }

        public void ClearDataPoints()
        {
            foreach (ChannelGraphInfo channel in channels)
            {
                foreach (TraceGraphInfo trace in channel.Traces)
                {
                    trace.ClearPoints();
                }

                channel.YFromData = false;
            }

            autoFollow = true;
            UpdateTools(false);
            Repaint();
        }

        public void ClearDataPoints(string traceId)
        {
            TraceGraphInfo trace;
            ChannelGraphInfo channel;
            GetChannelAndTraceByTraceId(out trace, out channel, traceId);
            if (trace != null)
            {
                trace.ClearPoints();
                UpdateTools(false);
                Repaint();
            }
        }

        /// <summary>
        /// Empties the display: every trace loses its points and the selection is cleared; channels and traces
        /// stay known, so later updates and re-added channels draw again.
        /// </summary>
        public void ClearTraceHMI()
        {
            selectedTraceId = null;
            ClearDataPoints();
        }

        /// <summary>
        /// Appends points to a trace (rolling display).
        /// </summary>
        public void UpdateTrace(string traceId, Dictionary<double, double> data)
        {
            SetTraceData(traceId, data, false);
        }

        /// <summary>
        /// Replaces the points of a trace.
        /// </summary>
        public void UpdateTraceData(string traceId, Dictionary<double, double> data)
        {
            SetTraceData(traceId, data, true);
        }

        public void UpdateLegends()
        {
            Repaint();
        }

        /// <summary>Suspends repainting until the matching EndUpdate.</summary>
        public void BeginUpdate()
        {
            updateDepth++;
        }

        public void EndUpdate()
        {
            if (updateDepth > 0)
            {
                updateDepth--;
            }

            Repaint();
        }

        /// <summary>Fixed X span in seconds (fast scope).</summary>
        public void SetTraceSampling(double seconds)
        {
            samplingSpan = seconds;
            rolling = false;
            FollowIfAuto();
        }

        /// <summary>Rolling X window in seconds over a recording of the given duration (slow scope).</summary>
        public void SetTraceSamplingWindow(double window, double duration)
        {
            samplingWindow = window > 0.0 ? window : duration;
            rolling = true;
            FollowIfAuto();
        }

        /// <summary>Shifts the origin of the time axis.</summary>
        public void SetTraceDelay(double delay)
        {
            traceDelay = delay;
            FollowIfAuto();
        }

        /// <summary>
        /// Draws the chart into a bitmap of the control's size and saves it in the given format.
        /// </summary>
        public void SaveTraceImage(string fileName, ImageFormat format)
        {
            int width = Width > 10 ? Width : 800;
            int height = Height > 10 ? Height : 500;
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    PaintChart(graphics, new Rectangle(0, 0, width, height), false);
                }

                bitmap.Save(fileName, format);
            }
        }

        internal ChannelGraphInfo FindChannel(string channelId)
        {
            return channels.Find(c => c.Id == channelId);
        }

        private void SetTraceData(string traceId, Dictionary<double, double> data, bool replace)
        {
            TraceGraphInfo trace;
            ChannelGraphInfo channel;
            GetChannelAndTraceByTraceId(out trace, out channel, traceId);
            if (trace == null)
            {
                return;
            }

            if (replace)
            {
                trace.ClearPoints();
            }

            trace.AddTracePoints(data);
            if (autoFollow)
            {
                FollowData();
            }

            UpdateTools(false);
            Repaint();
        }

        private void DetachTrace(string traceId)
        {
            TraceGraphInfo trace;
            ChannelGraphInfo channel;
            GetChannelAndTraceByTraceId(out trace, out channel, traceId);
            if (trace != null)
            {
                channel.Traces.Remove(trace);
            }
        }

        private void FollowIfAuto()
        {
            if (autoFollow)
            {
                FollowData();
            }

            Repaint();
        }

        private void Repaint()
        {
            if (updateDepth == 0)
            {
                Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && traceMenu != null)
            {
                traceMenu.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
