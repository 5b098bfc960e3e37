// Stand-in for the Oscilloscope.Graph chart library: a trace of the chart (its points, age and type).
using System;
using System.Collections.Generic;
using ScopeGUI.Architecture.ScopeModel;

namespace Oscilloscope.Graph.Data
{
    /// <summary>
    /// A chart trace: points kept in ascending X order, the channel it belongs to, its age and type.
    /// </summary>
    public class TraceGraphInfo
    {
        private readonly List<double> xs = new List<double>();
        private readonly List<double> ys = new List<double>();

        public TraceGraphInfo(string traceId, string channelId, TraceAge age, TraceType type)
        {
            Id = traceId;
            ChannelId = channelId;
            Age = age;
            Type = type;
        }

        public string Id { get; private set; }

        internal string ChannelId { get; set; }

        internal TraceAge Age { get; set; }

        internal TraceType Type { get; private set; }

        internal int Count
        {
            get { return xs.Count; }
        }

        internal double X(int index)
        {
            return xs[index];
        }

        internal double Y(int index)
        {
            return ys[index];
        }

        /// <summary>
        /// Appends the points (x = time or frequency, y = value); points with a non-finite coordinate are skipped.
        /// </summary>
        public void AddTracePoints(Dictionary<double, double> points)
        {
            if (points == null)
            {
                return;
            }

            bool sorted = true;
            foreach (KeyValuePair<double, double> point in points)
            {
                if (double.IsNaN(point.Key) || double.IsInfinity(point.Key)
                    || double.IsNaN(point.Value) || double.IsInfinity(point.Value))
                {
                    continue;
                }

                if (xs.Count > 0 && point.Key < xs[xs.Count - 1])
                {
                    sorted = false;
                }

                xs.Add(point.Key);
                ys.Add(point.Value);
            }

            if (!sorted)
            {
                double[] keys = xs.ToArray();
                double[] values = ys.ToArray();
                Array.Sort(keys, values);
                xs.Clear();
                ys.Clear();
                xs.AddRange(keys);
                ys.AddRange(values);
            }
        }

        internal void ClearPoints()
        {
            xs.Clear();
            ys.Clear();
        }

        /// <summary>
        /// Index of the first point whose X is not below x (Count when none).
        /// </summary>
        internal int LowerBound(double x)
        {
            int low = 0;
            int high = xs.Count;
            while (low < high)
            {
                int middle = (low + high) / 2;
                if (xs[middle] < x)
                {
                    low = middle + 1;
                }
                else
                {
                    high = middle;
                }
            }

            return low;
        }

        /// <summary>
        /// The value at x, linearly interpolated; false outside the trace.
        /// </summary>
        internal bool TryGetValueAt(double x, out double y)
        {
            y = 0.0;
            if (xs.Count == 0 || x < xs[0] || x > xs[xs.Count - 1])
            {
                return false;
            }

            int index = LowerBound(x);
            if (xs[index] == x || index == 0)
            {
                y = ys[index];
                return true;
            }

            double x0 = xs[index - 1];
            double x1 = xs[index];
            double ratio = x1 > x0 ? (x - x0) / (x1 - x0) : 0.0;
            y = ys[index - 1] + ratio * (ys[index] - ys[index - 1]);
            return true;
        }

        /// <summary>
        /// Smallest and largest Y of the points with x0 &lt;= X &lt;= x1; false when there are none.
        /// </summary>
        internal bool GetYExtent(double x0, double x1, out double min, out double max)
        {
            min = double.MaxValue;
            max = double.MinValue;
            for (int i = LowerBound(x0); i < xs.Count && xs[i] <= x1; i++)
            {
                min = Math.Min(min, ys[i]);
                max = Math.Max(max, ys[i]);
            }

            return min <= max;
        }
    }
}
