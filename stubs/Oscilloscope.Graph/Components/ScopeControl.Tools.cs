// Stand-in for the Oscilloscope.Graph chart library: the chart's tools (zoom, pan, cursors, legend, trace selection)
// driven by the toolbar, the mouse and the keyboard, and the tool events the toolbar follows.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Oscilloscope.Graph.Data;
using ScopeGUI.Architecture.ScopeModel;

namespace Oscilloscope.Graph.Components
{
    public partial class ScopeControl
    {
        private const int PickDistance = 5;
        private static readonly string[] ToolNames =
        {
            "SwitchFft", "CopyTrace", "ZoomArea", "ZoomIn", "ZoomOut", "AutoScale", "Pan", "Cursor", "Legend", "DeleteAllTrace"
        };

        private readonly Dictionary<string, bool> toolEnabled = new Dictionary<string, bool>();
        private ContextMenuStrip traceMenu;
        private ToolStripMenuItem deleteTraceItem;
        private ToolStripMenuItem addCommentItem;
        private bool panMode;
        private bool zoomAreaMode;
        private bool legendVisible;
        private bool cursorsVisible;
        private double cursor1;
        private double cursor2;
        private int draggedCursor;
        private Point dragStart;
        private Point dragPoint;
        private bool dragging;
        private int dragArea = -1;

        /// <summary>A tool became usable or unusable.</summary>
        public event EventHandler<ToolEnabledEventArgs> ToolEnabledEvent;

        /// <summary>A switchable tool was switched on or off.</summary>
        public event EventHandler<ToolCheckedEventArgs> ToolCheckedEvent;

        /// <summary>Left-dragging pans the view (set by the toolbar's check box; Pan(bool) also raises the event).</summary>
        public bool PanChecked
        {
            get { return panMode; }
            set
            {
                panMode = value;
                Cursor = CurrentMouseCursor();
            }
        }

        /// <summary>Left-dragging zooms to the dragged area (applied and announced by ZoomArea()).</summary>
        public bool ZoomAreaChecked
        {
            get { return zoomAreaMode; }
            set
            {
                zoomAreaMode = value;
                Cursor = CurrentMouseCursor();
            }
        }

        public bool ShowLegendChecked
        {
            get { return legendVisible; }
            set
            {
                legendVisible = value;
                Repaint();
            }
        }

        public bool LegendsVisible
        {
            get { return legendVisible; }
            set
            {
                legendVisible = value;
                Repaint();
            }
        }

        public void ZoomIn()
        {
            ZoomAroundCentre(0.5);
        }

        public void ZoomOut()
        {
            ZoomAroundCentre(2.0);
        }

        /// <summary>
        /// Switches the zoom-to-area mode to ZoomAreaChecked (pan is switched off when it goes on).
        /// </summary>
        public void ZoomArea()
        {
            if (zoomAreaMode && panMode)
            {
                panMode = false;
                RaiseChecked("Pan", false);
            }

            Cursor = CurrentMouseCursor();
            RaiseChecked("ZoomArea", zoomAreaMode);
        }

        /// <summary>Fits the view to the data and lets it follow new data again.</summary>
        public void AutoScale()
        {
            autoFollow = true;
            ScaleAll();
            Repaint();
        }

        public void Pan(bool on)
        {
            panMode = on;
            if (on && zoomAreaMode)
            {
                zoomAreaMode = false;
                RaiseChecked("ZoomArea", false);
            }

            Cursor = CurrentMouseCursor();
            RaiseChecked("Pan", on);
        }

        /// <summary>Shows two vertical cursors, dragged with the mouse, and the values of the traces at them.</summary>
        public void ShowCursors(bool show)
        {
            if (show && (!cursorsVisible || cursor1 < xMin || cursor1 > xMax || cursor2 < xMin || cursor2 > xMax))
            {
                cursor1 = xMin + (xMax - xMin) / 3.0;
                cursor2 = xMin + (xMax - xMin) * 2.0 / 3.0;
            }

            cursorsVisible = show;
            RaiseChecked("Cursor", show);
            Repaint();
        }

        public void ShowLegend(bool show)
        {
            legendVisible = show;
            RaiseChecked("Legend", show);
            Repaint();
        }

        public void DisableDeleteAllTrace()
        {
            toolEnabled["DeleteAllTrace"] = false;
            RaiseEnabled("DeleteAllTrace", false);
        }

        /// <summary>
        /// Works out which tools are usable (traces present, state READY) and raises ToolEnabledEvent for
        /// those that changed (all of them when force is set); a mode whose tool became unusable is switched off.
        /// </summary>
        private void UpdateTools(bool force)
        {
            bool present = isTracePresent || HasPoints();
            bool ready = scopeState == ScopeStates.READY;
            foreach (string name in ToolNames)
            {
                bool enabled;
                if (name == "SwitchFft")
                {
                    enabled = ready;
                }
                else if (name == "Legend")
                {
                    enabled = present;
                }
                else
                {
                    enabled = ready && present;
                }

                bool old;
                if (force || !toolEnabled.TryGetValue(name, out old) || old != enabled)
                {
                    toolEnabled[name] = enabled;
                    RaiseEnabled(name, enabled);
                }
            }

            if (!toolEnabled["Pan"] && panMode)
            {
                Pan(false);
            }

            if (!toolEnabled["ZoomArea"] && zoomAreaMode)
            {
                zoomAreaMode = false;
                ZoomArea();
            }

            if (!toolEnabled["Cursor"] && cursorsVisible)
            {
                ShowCursors(false);
            }
        }

        private bool HasPoints()
        {
            foreach (ChannelGraphInfo channel in channels)
            {
                if (channel.Traces.Exists(t => t.Count > 0))
                {
                    return true;
                }
            }

            return false;
        }

        private void RaiseEnabled(string name, bool enabled)
        {
            EventHandler<ToolEnabledEventArgs> handler = ToolEnabledEvent;
            if (handler != null)
            {
                handler(this, new ToolEnabledEventArgs(name, enabled));
            }
        }

        private void RaiseChecked(string name, bool isChecked)
        {
            EventHandler<ToolCheckedEventArgs> handler = ToolCheckedEvent;
            if (handler != null)
            {
                handler(this, new ToolCheckedEventArgs(name, isChecked));
            }
        }

        private void RaiseTraceEvent(EventHandler<TraceEventArgs> handler)
        {
            TraceGraphInfo trace;
            ChannelGraphInfo channel;
            if (handler != null && GetChannelAndTraceSelected(out trace, out channel))
            {
                handler(this, new TraceEventArgs(trace.Id, channel.Id));
            }
        }

        private void CreateTraceMenu()
        {
            traceMenu = new ContextMenuStrip();
            deleteTraceItem = new ToolStripMenuItem("Delete trace");
            deleteTraceItem.Click += (sender, e) => DeleteSelectedTrace();
            addCommentItem = new ToolStripMenuItem("Add comment");
            addCommentItem.Click += (sender, e) => RaiseTraceEvent(TraceCommentAdd);
            traceMenu.Items.Add(deleteTraceItem);
            traceMenu.Items.Add(addCommentItem);
        }

        private void DeleteSelectedTrace()
        {
            if (scopeState == ScopeStates.READY)
            {
                RaiseTraceEvent(TraceRemoved);
                TraceGraphInfo trace;
                ChannelGraphInfo channel;
                if (!GetChannelAndTraceSelected(out trace, out channel))
                {
                    selectedTraceId = null;
                }

                Repaint();
            }
        }

        private void ZoomAroundCentre(double factor)
        {
            autoFollow = false;
            double centre = (xMin + xMax) / 2.0;
            double half = (xMax - xMin) / 2.0 * factor;
            xMin = centre - half;
            xMax = centre + half;
            foreach (ChannelGraphInfo channel in channels)
            {
                centre = (channel.YMin + channel.YMax) / 2.0;
                half = (channel.YMax - channel.YMin) / 2.0 * factor;
                channel.YMin = centre - half;
                channel.YMax = centre + half;
            }

            Repaint();
        }

        /// <summary>
        /// Zooms to a pixel rectangle of an area: X for all channels, Y for the channels of that area.
        /// </summary>
        private void ZoomToRectangle(int area, Rectangle rectangle)
        {
            Rectangle plot = plotAreas[area].Plot;
            autoFollow = false;
            double left = XFromPixel(plot, rectangle.Left);
            double right = XFromPixel(plot, rectangle.Right);
            double top = (double)(plot.Bottom - rectangle.Top) / plot.Height;
            double bottom = (double)(plot.Bottom - rectangle.Bottom) / plot.Height;
            xMin = left;
            xMax = right;
            foreach (ChannelGraphInfo channel in plotAreas[area].Channels)
            {
                double span = channel.YMax - channel.YMin;
                double low = channel.YMin + bottom * span;
                channel.YMax = channel.YMin + top * span;
                channel.YMin = low;
            }
        }

        private void PanBy(int area, int dx, int dy)
        {
            Rectangle plot = plotAreas[area].Plot;
            autoFollow = false;
            double shiftX = (xMax - xMin) * dx / plot.Width;
            xMin -= shiftX;
            xMax -= shiftX;
            foreach (ChannelGraphInfo channel in plotAreas[area].Channels)
            {
                double shiftY = (channel.YMax - channel.YMin) * dy / plot.Height;
                channel.YMin += shiftY;
                channel.YMax += shiftY;
            }
        }

        private Cursor CurrentMouseCursor()
        {
            if (zoomAreaMode)
            {
                return Cursors.Cross;
            }

            return panMode ? Cursors.SizeAll : Cursors.Default;
        }

        private int AreaAt(Point point)
        {
            for (int i = 0; i < plotAreas.Count; i++)
            {
                if (plotAreas[i].Plot.Contains(point))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// The trace whose drawn line passes within PickDistance pixels of the point, or null.
        /// </summary>
        private TraceGraphInfo TraceAt(Point point)
        {
            TraceGraphInfo best = null;
            double bestDistance = PickDistance;
            foreach (KeyValuePair<TraceGraphInfo, PointF[]> line in drawnLines)
            {
                PointF[] points = line.Value;
                for (int i = 0; i < points.Length; i++)
                {
                    PointF a = points[i];
                    PointF b = i + 1 < points.Length ? points[i + 1] : a;
                    double distance = DistanceToSegment(point, a, b);
                    if (distance <= bestDistance)
                    {
                        bestDistance = distance;
                        best = line.Key;
                    }
                }
            }

            return best;
        }

        private static double DistanceToSegment(Point p, PointF a, PointF b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            double lengthSquared = dx * dx + dy * dy;
            double t = lengthSquared > 0.0 ? ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / lengthSquared : 0.0;
            t = Math.Max(0.0, Math.Min(1.0, t));
            double x = a.X + t * dx - p.X;
            double y = a.Y + t * dy - p.Y;
            return Math.Sqrt(x * x + y * y);
        }

        /// <summary>Selects the trace under the point and raises TraceSelected; clears the selection when none.</summary>
        private bool SelectTraceAt(Point point)
        {
            TraceGraphInfo trace = TraceAt(point);
            selectedTraceId = trace == null ? null : trace.Id;
            Repaint();
            if (trace != null)
            {
                RaiseTraceEvent(TraceSelected);
            }

            return trace != null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            dragArea = AreaAt(e.Location);
            dragStart = e.Location;
            dragPoint = e.Location;
            dragging = false;
            draggedCursor = 0;
            if (e.Button != MouseButtons.Left || dragArea < 0)
            {
                return;
            }

            if (cursorsVisible)
            {
                Rectangle plot = plotAreas[dragArea].Plot;
                if (Math.Abs(PixelFromX(plot, cursor1) - e.X) <= PickDistance)
                {
                    draggedCursor = 1;
                }
                else if (Math.Abs(PixelFromX(plot, cursor2) - e.X) <= PickDistance)
                {
                    draggedCursor = 2;
                }
            }

            dragging = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!dragging || dragArea >= plotAreas.Count)
            {
                dragging = false;
                return;
            }

            Rectangle plot = plotAreas[dragArea].Plot;
            if (draggedCursor != 0)
            {
                double x = XFromPixel(plot, Math.Max(plot.Left, Math.Min(plot.Right, e.X)));
                if (draggedCursor == 1)
                {
                    cursor1 = x;
                }
                else
                {
                    cursor2 = x;
                }
            }
            else if (panMode)
            {
                PanBy(dragArea, e.X - dragPoint.X, e.Y - dragPoint.Y);
            }

            dragPoint = e.Location;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            bool moved = Math.Abs(e.X - dragStart.X) > 3 || Math.Abs(e.Y - dragStart.Y) > 3;
            if (e.Button == MouseButtons.Right)
            {
                if (AreaAt(e.Location) >= 0)
                {
                    SelectTraceAt(e.Location);
                }

                TraceGraphInfo trace;
                ChannelGraphInfo channel;
                if (GetChannelAndTraceSelected(out trace, out channel))
                {
                    deleteTraceItem.Enabled = scopeState == ScopeStates.READY;
                    addCommentItem.Enabled = !IsAcquiring;
                    traceMenu.Show(this, e.Location);
                }
            }
            else if (dragging && draggedCursor == 0 && dragArea < plotAreas.Count)
            {
                if (zoomAreaMode && moved)
                {
                    Rectangle rectangle = Rectangle.Intersect(DragRectangle(), plotAreas[dragArea].Plot);
                    if (rectangle.Width > 3 && rectangle.Height > 3)
                    {
                        ZoomToRectangle(dragArea, rectangle);
                    }
                }
                else if (!moved)
                {
                    SelectTraceAt(e.Location);
                }
            }

            dragging = false;
            draggedCursor = 0;
            Invalidate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete && selectedTraceId != null)
            {
                DeleteSelectedTrace();
                e.Handled = true;
            }
        }

        private Rectangle DragRectangle()
        {
            return Rectangle.FromLTRB(Math.Min(dragStart.X, dragPoint.X), Math.Min(dragStart.Y, dragPoint.Y),
                Math.Max(dragStart.X, dragPoint.X), Math.Max(dragStart.Y, dragPoint.Y));
        }
    }
}
