// Stand-in for the Oscilloscope.Graph chart library: a channel of the chart (a group of traces sharing a colour and a Y axis).
using System.Collections.Generic;
using System.Drawing;

namespace Oscilloscope.Graph.Data
{
    /// <summary>
    /// A chart channel: its name, axis labels, colour and visibility, the traces it holds and its Y range.
    /// </summary>
    public class ChannelGraphInfo
    {
        public ChannelGraphInfo(string channelId, string name, string axisLabelX, string axisLabelY, Color color, bool visible)
        {
            Id = channelId;
            Name = name;
            AxisLabelX = axisLabelX;
            AxisLabelY = axisLabelY;
            Color = color;
            Visible = visible;
            ShowGridLines = true;
            Traces = new List<TraceGraphInfo>();
            YMin = -1.0;
            YMax = 1.0;
        }

        public ChannelGraphInfo(string channelId, string name, string axisLabelX, string axisLabelY, Color color)
            : this(channelId, name, axisLabelX, axisLabelY, color, true)
        {
        }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public Color Color { get; internal set; }

        /// <summary>Device of the recorded parameter; with ParameterPath the key UpdateUnit matches.</summary>
        public string DeviceName { get; set; }

        public string ParameterPath { get; set; }

        public bool ShowGridLines { get; set; }

        internal string AxisLabelX { get; private set; }

        internal string AxisLabelY { get; set; }

        internal bool Visible { get; set; }

        internal List<TraceGraphInfo> Traces { get; private set; }

        internal double YMin { get; set; }

        internal double YMax { get; set; }

        /// <summary>True once the Y range was taken from data (then following only widens it).</summary>
        internal bool YFromData { get; set; }

        internal TraceGraphInfo FindTrace(string traceId)
        {
            return Traces.Find(t => t.Id == traceId);
        }

        /// <summary>
        /// The trace the cursors read: the Current one, else the first one with points.
        /// </summary>
        internal TraceGraphInfo MainTrace()
        {
            TraceGraphInfo found = Traces.Find(t => t.Age == TraceAge.Current && t.Count > 0);
            return found ?? Traces.Find(t => t.Count > 0);
        }
    }
}
