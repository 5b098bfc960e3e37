// Stand-in for the Oscilloscope.Graph chart library: the arguments of the chart's trace events.
using System;

namespace Oscilloscope.Graph
{
    /// <summary>
    /// Names the trace (and its channel) the user selected, deleted or asked to comment in the chart.
    /// </summary>
    public class TraceEventArgs : EventArgs
    {
        public TraceEventArgs(string traceId, string channelId)
        {
            TraceId = traceId;
            ChannelId = channelId;
        }

        /// <summary>Id of the trace.</summary>
        public string TraceId { get; private set; }

        /// <summary>Id of the channel the trace belongs to.</summary>
        public string ChannelId { get; private set; }
    }
}
