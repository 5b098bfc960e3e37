// Stand-in for the Oscilloscope.Graph chart library: axis scaling of the chart (auto scale and following new data).
using System;
using Oscilloscope.Graph.Data;
using ScopeGUI.Architecture.ScopeModel;

namespace Oscilloscope.Graph.Components
{
    public partial class ScopeControl
    {
        /// <summary>
        /// Fits the view to the data: X by the display and sampling settings, Y of each channel to its data.
        /// </summary>
        private void ScaleAll()
        {
            ComputeAutoX(out xMin, out xMax);
            foreach (ChannelGraphInfo channel in channels)
            {
                ScaleChannelY(channel, false);
            }
        }

        /// <summary>
        /// Keeps the data in view while the chart follows it: X as in auto scale, Y only widened.
        /// </summary>
        private void FollowData()
        {
            ComputeAutoX(out xMin, out xMax);
            foreach (ChannelGraphInfo channel in channels)
            {
                ScaleChannelY(channel, channel.YFromData);
            }
        }

        private void ComputeAutoX(out double low, out double high)
        {
            double dataLow;
            double dataHigh;
            bool hasData = GetDataExtentX(out dataLow, out dataHigh);
            if (displayType == TraceDisplayType.ScopeFFT || (samplingSpan <= 0.0 && samplingWindow <= 0.0))
            {
                low = hasData ? dataLow : 0.0;
                high = hasData ? dataHigh : 1.0;
            }
            else if (rolling && samplingWindow > 0.0)
            {
                if (!hasData)
                {
                    low = traceDelay;
                    high = traceDelay + samplingWindow;
                }
                else if (IsAcquiring)
                {
                    low = Math.Max(dataLow, dataHigh - samplingWindow);
                    high = low + samplingWindow;
                }
                else
                {
                    low = dataLow;
                    high = Math.Max(dataHigh, dataLow + samplingWindow);
                }
            }
            else
            {
                low = traceDelay;
                high = traceDelay + (samplingSpan > 0.0 ? samplingSpan : samplingWindow);
                if (hasData)
                {
                    low = Math.Min(low, dataLow);
                    high = Math.Max(high, dataHigh);
                }
            }

            if (!(high > low))
            {
                double pad = Math.Abs(low) > 0.0 ? Math.Abs(low) * 0.1 : 1.0;
                low -= pad;
                high += pad;
            }
        }

        private bool GetDataExtentX(out double low, out double high)
        {
            low = double.MaxValue;
            high = double.MinValue;
            foreach (ChannelGraphInfo channel in channels)
            {
                foreach (TraceGraphInfo trace in channel.Traces)
                {
                    if (trace.Count > 0)
                    {
                        low = Math.Min(low, trace.X(0));
                        high = Math.Max(high, trace.X(trace.Count - 1));
                    }
                }
            }

            return low <= high;
        }

        /// <summary>
        /// Fits the channel's Y range to its points in the X range (or all its points), with a 5 % margin.
        /// When widenOnly is set the range only grows.
        /// </summary>
        private void ScaleChannelY(ChannelGraphInfo channel, bool widenOnly)
        {
            double low = double.MaxValue;
            double high = double.MinValue;
            for (int pass = 0; pass < 2 && low > high; pass++)
            {
                foreach (TraceGraphInfo trace in channel.Traces)
                {
                    double traceLow;
                    double traceHigh;
                    bool found = pass == 0
                        ? trace.GetYExtent(xMin, xMax, out traceLow, out traceHigh)
                        : trace.GetYExtent(double.MinValue, double.MaxValue, out traceLow, out traceHigh);
                    if (found)
                    {
                        low = Math.Min(low, traceLow);
                        high = Math.Max(high, traceHigh);
                    }
                }
            }

            if (low > high)
            {
                if (!widenOnly)
                {
                    channel.YMin = -1.0;
                    channel.YMax = 1.0;
                    channel.YFromData = false;
                }

                return;
            }

            double margin = (high - low) * 0.05;
            if (margin <= 0.0)
            {
                margin = low != 0.0 ? Math.Abs(low) * 0.1 : 1.0;
            }

            low -= margin;
            high += margin;
            if (widenOnly)
            {
                if (low >= channel.YMin && high <= channel.YMax)
                {
                    return;
                }

                low = Math.Min(low, channel.YMin);
                high = Math.Max(high, channel.YMax);
            }

            channel.YMin = low;
            channel.YMax = high;
            channel.YFromData = true;
        }
    }
}
