// Stand-in for the Oscilloscope.Graph chart library: GDI+ drawing of the chart (plot areas, axes, grid, traces,
// cursors, legend), used by OnPaint and by SaveTraceImage.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Oscilloscope.Graph.Data;
using ScopeGUI.Architecture.ScopeModel;

namespace Oscilloscope.Graph.Components
{
    public partial class ScopeControl
    {
        private const int LeftMargin = 66;
        private const int RightMargin = 12;
        private const int TopMargin = 10;
        private const int BottomMargin = 40;
        private const int AreaGap = 10;

        private readonly List<PlotArea> plotAreas = new List<PlotArea>();
        private readonly List<KeyValuePair<TraceGraphInfo, PointF[]>> drawnLines = new List<KeyValuePair<TraceGraphInfo, PointF[]>>();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                PaintChart(e.Graphics, ClientRectangle, true);
            }
            catch (Exception ex)
            {
                e.Graphics.DrawString(ex.Message, Font, Brushes.Red, 4, 4);
            }
        }

        /// <summary>
        /// Draws the whole chart into bounds; interactive remembers the areas and lines for the mouse tools.
        /// </summary>
        private void PaintChart(Graphics graphics, Rectangle bounds, bool interactive)
        {
            List<PlotArea> areas = BuildAreas(bounds);
            List<KeyValuePair<TraceGraphInfo, PointF[]>> lines = new List<KeyValuePair<TraceGraphInfo, PointF[]>>();
            graphics.Clear(BackColor);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
            {
                for (int i = 0; i < areas.Count; i++)
                {
                    DrawArea(graphics, areas[i], i == areas.Count - 1, font, lines);
                }

                Rectangle last = areas[areas.Count - 1].Plot;
                string label = XAxisLabel();
                SizeF size = graphics.MeasureString(label, font);
                graphics.DrawString(label, font, Brushes.Black, last.Left + (last.Width - size.Width) / 2f, last.Bottom + 20);
            }

            if (interactive)
            {
                plotAreas.Clear();
                plotAreas.AddRange(areas);
                drawnLines.Clear();
                drawnLines.AddRange(lines);
                if (dragging && zoomAreaMode && draggedCursor == 0)
                {
                    using (Pen pen = new Pen(Color.Black) { DashStyle = DashStyle.Dash })
                    {
                        graphics.DrawRectangle(pen, DragRectangle());
                    }
                }
            }
        }

        private List<PlotArea> BuildAreas(Rectangle bounds)
        {
            List<ChannelGraphInfo> visible = channels.FindAll(c => c.Visible);
            int left = bounds.Left + LeftMargin;
            int width = Math.Max(bounds.Width - LeftMargin - RightMargin, 10);
            int height = Math.Max(bounds.Height - TopMargin - BottomMargin, 10);
            List<PlotArea> areas = new List<PlotArea>();
            if (allowMultiview && visible.Count > 1)
            {
                int areaHeight = Math.Max((height - AreaGap * (visible.Count - 1)) / visible.Count, 10);
                for (int i = 0; i < visible.Count; i++)
                {
                    Rectangle plot = new Rectangle(left, bounds.Top + TopMargin + i * (areaHeight + AreaGap), width, areaHeight);
                    areas.Add(new PlotArea(plot, new List<ChannelGraphInfo> { visible[i] }, visible[i]));
                }
            }
            else
            {
                TraceGraphInfo trace;
                ChannelGraphInfo axisChannel;
                GetChannelAndTraceSelected(out trace, out axisChannel);
                ChannelGraphInfo dataChannel = visible.Find(c => c.Traces.Exists(t => t.Count > 0));
                if (axisChannel == null || !axisChannel.Visible || (dataChannel != null && !axisChannel.Traces.Exists(t => t.Count > 0)))
                {
                    axisChannel = dataChannel;
                    if (axisChannel == null && visible.Count > 0)
                    {
                        axisChannel = visible[0];
                    }
                }

                areas.Add(new PlotArea(new Rectangle(left, bounds.Top + TopMargin, width, height), visible, axisChannel));
            }

            return areas;
        }

        private void DrawArea(Graphics graphics, PlotArea area, bool bottom, Font font, List<KeyValuePair<TraceGraphInfo, PointF[]>> lines)
        {
            Rectangle plot = area.Plot;
            ChannelGraphInfo axis = area.AxisChannel;
            double yLow = axis == null ? -1.0 : axis.YMin;
            double yHigh = axis == null ? 1.0 : axis.YMax;
            graphics.FillRectangle(Brushes.White, plot);

            double xStep;
            double yStep;
            List<double> xTicks = Ticks(xMin, xMax, Math.Max(plot.Width / 90, 2), out xStep);
            List<double> yTicks = Ticks(yLow, yHigh, Math.Max(plot.Height / 35, 2), out yStep);
            bool grid = showGridlines && (axis == null || axis.ShowGridLines);
            Color axisColor = axis == null ? Color.Black : axis.Color;
            using (Pen gridPen = new Pen(Color.FromArgb(220, 220, 220)))
            using (Brush axisBrush = new SolidBrush(axisColor))
            {
                foreach (double x in xTicks)
                {
                    float px = PixelFromX(plot, x);
                    if (grid)
                    {
                        graphics.DrawLine(gridPen, px, plot.Top, px, plot.Bottom);
                    }

                    graphics.DrawLine(Pens.Black, px, plot.Bottom, px, plot.Bottom + 4);
                    if (bottom)
                    {
                        string text = FormatValue(x, xStep);
                        SizeF size = graphics.MeasureString(text, font);
                        graphics.DrawString(text, font, Brushes.Black, px - size.Width / 2f, plot.Bottom + 5);
                    }
                }

                foreach (double y in yTicks)
                {
                    float py = PixelFromY(plot, y, yLow, yHigh);
                    if (grid)
                    {
                        graphics.DrawLine(gridPen, plot.Left, py, plot.Right, py);
                    }

                    graphics.DrawLine(Pens.Black, plot.Left - 4, py, plot.Left, py);
                    string text = FormatValue(y, yStep);
                    SizeF size = graphics.MeasureString(text, font);
                    graphics.DrawString(text, font, axisBrush, plot.Left - 5 - size.Width, py - size.Height / 2f);
                }

                if (axis != null)
                {
                    string label = string.IsNullOrWhiteSpace(axis.AxisLabelY) ? axis.Name : axis.Name + " [" + axis.AxisLabelY.Trim() + "]";
                    GraphicsState state = graphics.Save();
                    graphics.TranslateTransform(plot.Left - LeftMargin + 2, plot.Top + plot.Height / 2f);
                    graphics.RotateTransform(-90f);
                    SizeF size = graphics.MeasureString(label, font);
                    graphics.DrawString(label, font, axisBrush, -size.Width / 2f, 0f);
                    graphics.Restore(state);
                }
            }

            graphics.SetClip(plot);
            DrawTraces(graphics, area, lines);
            if (cursorsVisible)
            {
                DrawCursorLines(graphics, plot, font);
            }

            graphics.ResetClip();
            graphics.DrawRectangle(Pens.Black, plot);
            if (cursorsVisible)
            {
                DrawCursorValues(graphics, area, font);
            }

            if (legendVisible)
            {
                DrawLegend(graphics, area, font);
            }
        }

        private void DrawTraces(Graphics graphics, PlotArea area, List<KeyValuePair<TraceGraphInfo, PointF[]>> lines)
        {
            List<KeyValuePair<TraceGraphInfo, ChannelGraphInfo>> order = new List<KeyValuePair<TraceGraphInfo, ChannelGraphInfo>>();
            foreach (ChannelGraphInfo channel in area.Channels)
            {
                foreach (TraceGraphInfo trace in channel.Traces)
                {
                    order.Add(new KeyValuePair<TraceGraphInfo, ChannelGraphInfo>(trace, channel));
                }
            }

            // Older traces first, the selected one last, so the live and selected lines stay on top.
            order.Sort((a, b) => SortKey(b.Key).CompareTo(SortKey(a.Key)));
            foreach (KeyValuePair<TraceGraphInfo, ChannelGraphInfo> item in order)
            {
                PointF[] points = BuildLine(item.Key, item.Value, area.Plot);
                if (points.Length == 0)
                {
                    continue;
                }

                lines.Add(new KeyValuePair<TraceGraphInfo, PointF[]>(item.Key, points));
                using (Pen pen = TracePen(item.Value.Color, item.Key.Age, item.Key.Id == selectedTraceId))
                {
                    if (points.Length == 1)
                    {
                        using (Brush brush = new SolidBrush(pen.Color))
                        {
                            graphics.FillEllipse(brush, points[0].X - 2f, points[0].Y - 2f, 4f, 4f);
                        }

                        continue;
                    }

                    if (displayType == TraceDisplayType.ScopeFFT && points.Length <= area.Plot.Width / 4)
                    {
                        float baseLine = PixelFromY(area.Plot, Math.Max(item.Value.YMin, Math.Min(0.0, item.Value.YMax)),
                            item.Value.YMin, item.Value.YMax);
                        foreach (PointF point in points)
                        {
                            graphics.DrawLine(pen, point.X, baseLine, point.X, point.Y);
                        }
                    }

                    graphics.DrawLines(pen, points);
                }
            }
        }

        private int SortKey(TraceGraphInfo trace)
        {
            return trace.Id == selectedTraceId ? -1 : (int)trace.Age;
        }

        private static Pen TracePen(Color color, TraceAge age, bool selected)
        {
            int[] alphas = { 255, 170, 120, 80 };
            DashStyle[] dashes = { DashStyle.Solid, DashStyle.Dash, DashStyle.DashDot, DashStyle.Dot };
            int index = Math.Max(0, Math.Min(3, (int)age));
            float width = selected ? 3f : (age == TraceAge.Current ? 1.5f : 1f);
            Pen pen = new Pen(Color.FromArgb(alphas[index], color), width);
            pen.DashStyle = dashes[index];
            return pen;
        }

        /// <summary>
        /// Screen points of the trace inside the X range (plus one on each side); long runs are reduced to the
        /// first, lowest, highest and last point of each pixel column.
        /// </summary>
        private PointF[] BuildLine(TraceGraphInfo trace, ChannelGraphInfo channel, Rectangle plot)
        {
            List<PointF> points = new List<PointF>();
            if (trace.Count == 0)
            {
                return points.ToArray();
            }

            int start = Math.Max(0, trace.LowerBound(xMin) - 1);
            int end = Math.Min(trace.Count - 1, trace.LowerBound(xMax));
            bool reduce = end - start > plot.Width * 4;
            int column = int.MinValue;
            float first = 0f;
            float low = 0f;
            float high = 0f;
            float last = 0f;
            for (int i = start; i <= end; i++)
            {
                float px = PixelFromX(plot, trace.X(i));
                float py = PixelFromY(plot, trace.Y(i), channel.YMin, channel.YMax);
                if (!reduce)
                {
                    points.Add(new PointF(px, py));
                    continue;
                }

                if ((int)px != column)
                {
                    AddColumn(points, column, first, low, high, last);
                    column = (int)px;
                    first = low = high = py;
                }

                low = Math.Min(low, py);
                high = Math.Max(high, py);
                last = py;
            }

            AddColumn(points, column, first, low, high, last);
            return points.ToArray();
        }

        private static void AddColumn(List<PointF> points, int column, float first, float low, float high, float last)
        {
            if (column == int.MinValue)
            {
                return;
            }

            points.Add(new PointF(column, first));
            points.Add(new PointF(column, low));
            points.Add(new PointF(column, high));
            points.Add(new PointF(column, last));
        }

        private void DrawCursorLines(Graphics graphics, Rectangle plot, Font font)
        {
            using (Pen pen = new Pen(Color.FromArgb(60, 60, 60)) { DashStyle = DashStyle.Dash })
            {
                double[] positions = { cursor1, cursor2 };
                for (int i = 0; i < 2; i++)
                {
                    float px = PixelFromX(plot, positions[i]);
                    graphics.DrawLine(pen, px, plot.Top, px, plot.Bottom);
                    graphics.DrawString((i + 1).ToString(), font, Brushes.Black, px + 2f, plot.Bottom - 14f);
                }
            }
        }

        private void DrawCursorValues(Graphics graphics, PlotArea area, Font font)
        {
            double step = (xMax - xMin) / 1000.0;
            string header = "x1 = " + FormatValue(cursor1, step) + "   x2 = " + FormatValue(cursor2, step)
                + "   \u0394x = " + FormatValue(cursor2 - cursor1, step);
            if (displayType != TraceDisplayType.ScopeFFT && cursor2 != cursor1)
            {
                header += "   1/\u0394x = " + FormatValue(1.0 / Math.Abs(cursor2 - cursor1), Math.Abs(1.0 / (cursor2 - cursor1)) / 1000.0);
            }

            List<KeyValuePair<string, Color>> rows = new List<KeyValuePair<string, Color>>();
            rows.Add(new KeyValuePair<string, Color>(header, Color.Black));
            foreach (ChannelGraphInfo channel in area.Channels)
            {
                TraceGraphInfo trace = channel.MainTrace();
                double y1;
                double y2;
                if (trace == null)
                {
                    continue;
                }

                double yStep = (channel.YMax - channel.YMin) / 1000.0;
                bool has1 = trace.TryGetValueAt(cursor1, out y1);
                bool has2 = trace.TryGetValueAt(cursor2, out y2);
                string text = channel.Name + ":  y1 = " + (has1 ? FormatValue(y1, yStep) : "-") + "   y2 = "
                    + (has2 ? FormatValue(y2, yStep) : "-") + (has1 && has2 ? "   \u0394y = " + FormatValue(y2 - y1, yStep) : string.Empty);
                rows.Add(new KeyValuePair<string, Color>(text, channel.Color));
            }

            DrawBox(graphics, font, area.Plot.Left + 6, area.Plot.Top + 6, rows, false);
        }

        private void DrawLegend(Graphics graphics, PlotArea area, Font font)
        {
            List<KeyValuePair<string, Color>> rows = new List<KeyValuePair<string, Color>>();
            List<TraceAge> ages = new List<TraceAge>();
            foreach (ChannelGraphInfo channel in area.Channels)
            {
                foreach (TraceGraphInfo trace in channel.Traces.FindAll(t => t.Count > 0))
                {
                    string name = trace.Age == TraceAge.Current ? channel.Name : channel.Name + " (-" + (int)trace.Age + ")";
                    rows.Add(new KeyValuePair<string, Color>(name, channel.Color));
                    ages.Add(trace.Age);
                }
            }

            if (rows.Count == 0)
            {
                return;
            }

            float width = 0f;
            foreach (KeyValuePair<string, Color> row in rows)
            {
                width = Math.Max(width, graphics.MeasureString(row.Key, font).Width);
            }

            float x = area.Plot.Right - width - 40f;
            Rectangle box = DrawBox(graphics, font, x, area.Plot.Top + 6, rows, true);
            float lineHeight = font.GetHeight(graphics) + 2f;
            for (int i = 0; i < rows.Count; i++)
            {
                using (Pen pen = TracePen(rows[i].Value, ages[i], false))
                {
                    float y = box.Top + 4f + i * lineHeight + lineHeight / 2f;
                    graphics.DrawLine(pen, box.Left + 4f, y, box.Left + 26f, y);
                }
            }
        }

        /// <summary>
        /// Draws rows of coloured text in a framed, half-transparent box; sampleSpace leaves room for a line sample.
        /// </summary>
        private static Rectangle DrawBox(Graphics graphics, Font font, float x, float y, List<KeyValuePair<string, Color>> rows,
            bool sampleSpace)
        {
            float lineHeight = font.GetHeight(graphics) + 2f;
            float indent = sampleSpace ? 30f : 4f;
            float width = 0f;
            foreach (KeyValuePair<string, Color> row in rows)
            {
                width = Math.Max(width, graphics.MeasureString(row.Key, font).Width);
            }

            Rectangle box = new Rectangle((int)x, (int)y, (int)(width + indent + 6f), (int)(rows.Count * lineHeight + 8f));
            using (Brush background = new SolidBrush(Color.FromArgb(220, 255, 255, 255)))
            {
                graphics.FillRectangle(background, box);
            }

            graphics.DrawRectangle(Pens.Gray, box);
            for (int i = 0; i < rows.Count; i++)
            {
                using (Brush brush = new SolidBrush(rows[i].Value))
                {
                    graphics.DrawString(rows[i].Key, font, brush, box.Left + indent, box.Top + 4f + i * lineHeight);
                }
            }

            return box;
        }

        private string XAxisLabel()
        {
            if (displayType == TraceDisplayType.ScopeFFT)
            {
                return "Frequency [Hz]";
            }

            ChannelGraphInfo channel = channels.Find(c => c.Visible && !string.IsNullOrWhiteSpace(c.AxisLabelX));
            return channel == null ? "Time [s]" : channel.AxisLabelX;
        }

        private float PixelFromX(Rectangle plot, double x)
        {
            double span = xMax - xMin;
            return Clamp(plot.Left + (span > 0.0 ? (x - xMin) / span : 0.5) * plot.Width);
        }

        private double XFromPixel(Rectangle plot, int px)
        {
            return xMin + (double)(px - plot.Left) / Math.Max(plot.Width, 1) * (xMax - xMin);
        }

        private static float PixelFromY(Rectangle plot, double y, double low, double high)
        {
            double span = high - low;
            return Clamp(plot.Bottom - (span > 0.0 ? (y - low) / span : 0.5) * plot.Height);
        }

        private static float Clamp(double value)
        {
            return (float)Math.Max(-20000.0, Math.Min(20000.0, value));
        }

        /// <summary>
        /// Tick positions at a round step (1, 2 or 5 times a power of ten) giving at most about maxCount ticks.
        /// </summary>
        private static List<double> Ticks(double low, double high, int maxCount, out double step)
        {
            List<double> ticks = new List<double>();
            double span = high - low;
            step = 0.0;
            if (!(span > 0.0) || double.IsInfinity(span))
            {
                return ticks;
            }

            double raw = span / maxCount;
            double magnitude = Math.Pow(10.0, Math.Floor(Math.Log10(raw)));
            double normal = raw / magnitude;
            step = (normal <= 1.0 ? 1.0 : normal <= 2.0 ? 2.0 : normal <= 5.0 ? 5.0 : 10.0) * magnitude;
            for (double value = Math.Ceiling(low / step) * step; value <= high + step * 1e-9 && ticks.Count < 200; value += step)
            {
                ticks.Add(value);
            }

            return ticks;
        }

        private static string FormatValue(double value, double step)
        {
            if (step > 0.0 && Math.Abs(value) < step * 1e-6)
            {
                value = 0.0;
            }

            int decimals = step > 0.0 ? Math.Max(0, (int)Math.Ceiling(-Math.Log10(step) - 1e-9)) : 3;
            if (decimals > 6 || Math.Abs(value) >= 1e7)
            {
                return value.ToString("G4");
            }

            return value.ToString("F" + decimals);
        }

        /// <summary>A plot rectangle, the channels drawn in it and the channel whose Y scale its axis shows.</summary>
        private sealed class PlotArea
        {
            public PlotArea(Rectangle plot, List<ChannelGraphInfo> channels, ChannelGraphInfo axisChannel)
            {
                Plot = plot;
                Channels = channels;
                AxisChannel = axisChannel;
            }

            public Rectangle Plot { get; private set; }

            public List<ChannelGraphInfo> Channels { get; private set; }

            public ChannelGraphInfo AxisChannel { get; private set; }
        }
    }
}
