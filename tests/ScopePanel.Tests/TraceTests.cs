/*
 * Drives the scope panel's trace widget, chart and toolbar from end to end inside a ScopeSession.
 * Each test adds rows to the channel, trigger or settings widgets, clicks buttons or tools, and
 * waits with WaitFor until the acquisition and the panel settle. What was drawn is checked in two
 * ways. Private chart fields (drawn lines, plot areas, axis limits, selected trace) are read by
 * name through ScopeSession.Get, and pixels of a bitmap rendering of the chart are counted by
 * colour. Record runs one short start/stop cycle, and IsReady is the condition most waits end on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DD.FM;
using GUILibraryInterfaces.DialogBox;
using Oscilloscope.Graph.Components;
using Oscilloscope.Graph.Data;
using ScopeGUI.Architecture.ScopeModel;
using ScopePanel.CommonControls;
using ScopePanel.Widgets.Channels;
using ScopePanel.Widgets.Settings;
using ScopePanel.Widgets.Trace;
using Syncfusion.Windows.Forms.Tools;
using Xunit;

namespace ScopePanel.Tests
{
    public class TraceTests
    {
        [Fact]
        public void StartDrawsTheEnabledChannelsInTheirColoursWhileStatusAndRemainingTimeMove()
        {
            using (ScopeSession session = new ScopeSession())
            {
                session.Window.RunFunction("ScopeFastService");
                session.AddRow("channelWidget", "Speed");
                session.AddRow("channelWidget", "Current");
                TraceWidget trace = session.Panel<TraceWidget>("traceWidget");
                Label status = ScopeSession.Get<Label>(trace, "lblRecordingStatus");
                ProgressBar bar = ScopeSession.Get<ProgressBar>(trace, "pbRemainingTime");
                List<string> statuses = new List<string>();
                List<int> remaining = new List<int>();
                bool barShown = false;
                // Counts the red-ish pixels already on the chart before any run, so the later
                // check measures only what the run adds. Blue must be absent at this point.
                int redAxis = Pixels(session, Color.Red);
                Assert.Equal(0, Pixels(session, Color.Blue));

                Click(trace, "btnStartTrace");
                // The predicate is polled until it returns true. As a side effect it appends each
                // status text and bar value that differs from the last one stored, so the lists
                // record changes, not polls. Because LastOrDefault of an empty list is null or 0,
                // the first status is always stored, but a starting bar value of 0 is not.
                Assert.True(session.WaitFor(() =>
                {
                    if (statuses.LastOrDefault() != status.Text)
                    {
                        statuses.Add(status.Text);
                    }
                    if (remaining.LastOrDefault() != bar.Value)
                    {
                        remaining.Add(bar.Value);
                    }
                    barShown |= bar.Visible;
                    return IsReady(session) && status.Text == ScopeAcquisition.StatusCompleted;
                }));

                // Only the last two statuses are compared, so any earlier status (such as waiting)
                // is tolerated. With fewer than two entries, Skip receives a negative count and
                // returns the whole list, so the comparison fails on length.
                Assert.Equal(new[] { ScopeAcquisition.StatusRecording, ScopeAcquisition.StatusCompleted }, statuses.Skip(statuses.Count - 2));
                Assert.True(barShown);
                // Consecutive repeats were filtered out, so more than five entries means the bar
                // moved at least five times. The message lists the values on failure.
                Assert.True(remaining.Count > 5, string.Join(",", remaining));
                // The list must equal its own descending sort. Because repeats were dropped, this
                // means each stored value is lower than the one before.
                Assert.Equal(remaining.OrderByDescending(v => v), remaining);
                // The margin of 300 pixels keeps small antialiasing differences from passing as a
                // drawn trace.
                Assert.True(Pixels(session, Color.Red) > redAxis + 300);
                Assert.True(Pixels(session, Color.Blue) > 300);
                Assert.True(trace.StartEnable);
                Assert.False(trace.StopEnable);
            }
        }

        [Fact]
        public void ForceTriggerStartsARunWaitingForItsTriggerAndStopEndsIt()
        {
            using (ScopeSession session = new ScopeSession())
            {
                session.AddRow("channelWidget", "Speed");
                session.AddRow("triggerWidget", "Temperature");
                TraceWidget trace = session.Panel<TraceWidget>("traceWidget");

                Click(trace, "btnStartTrace");
                // With a trigger row present, Start leaves the run waiting for its trigger, and
                // Force Trigger becomes available.
                Assert.True(session.WaitFor(() => trace.AcquisitionStatus == ScopeAcquisition.StatusWaiting && trace.ForceTriggerStartEnable));
                session.Pump(200);
                // After 200 ms of waiting, no samples may have been collected yet.
                Assert.Empty(Model(session).ChannelLinkList[0].ActiveTraceData.Data);

                Click(trace, "btnForceTrigger");
                // A count of one drawn line means the Speed trace now has at least two points,
                // because DrawnLines drops shorter lines.
                Assert.True(session.WaitFor(() => trace.AcquisitionStatus == ScopeAcquisition.StatusRecording && DrawnLines(session).Count == 1));
                Assert.True(trace.StopEnable);
                Assert.False(trace.StartEnable);

                Click(trace, "btnStopTrace");
                Assert.True(session.WaitFor(() => IsReady(session) && trace.StartEnable));
                Assert.Equal(ScopeAcquisition.StatusStopped, trace.AcquisitionStatus);
                Assert.False(trace.StopEnable);
                Assert.NotEmpty(Model(session).ChannelLinkList[0].ActiveTraceData.Data);
            }
        }

        [Fact]
        public void KeepTraceKeepsTheLastFourTracesOfAChannel()
        {
            using (ScopeSession session = new ScopeSession())
            {
                session.AddRow("channelWidget", "Speed");
                TraceWidget trace = session.Panel<TraceWidget>("traceWidget");
                Click(trace, "btnKeepTrace");
                Assert.True(trace.KeepTrace);

                for (int run = 1; run <= 5; run++)
                {
                    Record(session);
                    // Runs 1 to 4 show 1 to 4 lines. Run 5 still shows 4 because Math.Min(5, 4) is
                    // 4, so the oldest trace has been dropped.
                    Assert.Equal(Math.Min(run, 4), DrawnLines(session).Count);
                }
                ChannelData channel = Model(session).ChannelLinkList[0];
                Assert.Equal(4, channel.Traces.Count(t => t.Data.Count > 0));

                Click(trace, "btnKeepTrace");
                session.Pump();
                // Switching Keep Trace off leaves only the latest trace drawn.
                Assert.Single(DrawnLines(session));
            }
        }

        [Fact]
        public void GridAndMultiViewButtonsToggleTheChart()
        {
            using (ScopeSession session = new ScopeSession())
            {
                session.AddRow("channelWidget", "Speed");
                session.AddRow("channelWidget", "Current");
                Record(session);
                TraceWidget trace = session.Panel<TraceWidget>("traceWidget");
                ScopeControl chart = Chart(session);
                Assert.True(chart.ShowGridlines);
                // Counts pixels close to the light grey used for the gridlines. Pixels allows a
                // summed RGB difference below 60, so a tenth of this count is the bound used once
                // the grid is hidden.
                int gridPixels = Pixels(session, Color.FromArgb(220, 220, 220));

                Click(trace, "btnShowGrid");
                Assert.False(chart.ShowGridlines);
                Assert.True(Pixels(session, Color.FromArgb(220, 220, 220)) < gridPixels / 10);
                Click(trace, "btnShowGrid");
                Assert.True(chart.ShowGridlines);

                Click(trace, "btnMultiView");
                session.Pump();
                // With two channels, multi-view splits the chart into one plot area per channel.
                Assert.Equal(2, PlotAreas(session));
                Click(trace, "btnMultiView");
                session.Pump();
                Assert.Equal(1, PlotAreas(session));
            }
        }

        [Fact]
        public void ToolbarZoomPanCursorAndLegendChangeTheChartView()
        {
            using (ScopeSession session = new ScopeSession())
            {
                session.AddRow("channelWidget", "Speed");
                Record(session);
                ScopeControl chart = Chart(session);
                Tools toolBar = session.Panel<Tools>("toolBar");
                double span = XSpan(chart);

                session.Tool("zoomIn").PerformClick();
                // Spans are compared to six decimal places. Zoom In halves the span. Two Zoom Outs
                // from half the span give span / 2 * 2 * 2 = span * 2. Auto Scale restores the
                // original span.
                Assert.Equal(span / 2, XSpan(chart), 6);
                session.Tool("zoomOut").PerformClick();
                session.Tool("zoomOut").PerformClick();
                Assert.Equal(span * 2, XSpan(chart), 6);
                session.Tool("autoScale").PerformClick();
                Assert.Equal(span, XSpan(chart), 6);

                session.Tool("zoomArea").PerformClick();
                Assert.True(toolBar.ZoomAreaChecked && chart.ZoomAreaChecked);
                // Zoom Area and Pan are exclusive: checking Pan clears Zoom Area on both the
                // toolbar and the chart.
                session.Tool("pan").PerformClick();
                Assert.True(toolBar.PanChecked && chart.PanChecked);
                Assert.False(toolBar.ZoomAreaChecked || chart.ZoomAreaChecked);

                // Baseline of dark grey pixels, so that turning the cursor on must add more than
                // 100 of them.
                int dark = Pixels(session, Color.FromArgb(60, 60, 60));
                session.Tool("cursor").PerformClick();
                Assert.True(toolBar.CursorChecked);
                Assert.True(Pixels(session, Color.FromArgb(60, 60, 60)) > dark + 100);
                session.Tool("legend").PerformClick();
                Assert.True(toolBar.LegendChecked && chart.LegendsVisible);
            }
        }

        [Fact]
        public void ASelectedTraceIsHighlightedSelectsItsChannelRowAndKeepsItsComment()
        {
            using (ScopeSession session = new ScopeSession())
            {
                session.AddRow("channelWidget", "Speed");
                session.AddRow("channelWidget", "Current");
                Click(session.Panel<TraceWidget>("traceWidget"), "btnKeepTrace");
                Record(session);
                Record(session);
                ScopeControl chart = Chart(session);
                // The second channel, after two recorded runs with Keep Trace on, holds exactly
                // two traces with data: the active one and one older.
                ChannelData channel = Model(session).ChannelLinkList[1];
                TraceData current = channel.ActiveTraceData;
                TraceData older = channel.Traces.Single(t => t != current && t.Data.Count > 0);
                IList<ChannelRowControl> rows = session.Panel<ChannelWidget>("channelWidget").ChannelRowControls;
                Assert.True(rows[0].IsSelected);
                // Baseline blue count before selecting. With integer arithmetic, 400 blue pixels
                // would require more than 600 afterwards.
                int blue = Pixels(session, Color.Blue);

                // A right click on the current trace selects it on the chart, draws it with more
                // blue, and moves the row selection in the channel widget from the first row to
                // the second.
                ClickTrace(session, current.Id, MouseButtons.Right);
                Assert.Equal(current.Id, ScopeSession.Get<string>(chart, "selectedTraceId"));
                Assert.True(Pixels(session, Color.Blue) > blue * 3 / 2);
                Assert.True(rows[1].IsSelected);
                Assert.False(rows[0].IsSelected);

                // PanelAnswer is the callback run on the next dialog panel. Here it types "ramp"
                // and presses OK in the comment dialog opened from the chart's context menu item.
                session.PanelAnswer = panel => AnswerComment(panel, "ramp", true);
                ScopeSession.Get<ToolStripMenuItem>(chart, "addCommentItem").PerformClick();
                Assert.Equal("ramp", current.Comments);

                // shown captures the text the dialog opened with, proving the existing comment is
                // prefilled before it is replaced.
                string shown = null;
                session.PanelAnswer = panel =>
                {
                    shown = ScopeSession.Get<RichTextBox>(panel, "txtComment").Text;
                    AnswerComment(panel, "ramp up", true);
                };
                session.Tool("addComment").PerformClick();
                Assert.Equal("ramp", shown);
                Assert.Equal("ramp up", current.Comments);

                // A left click selects the older trace. The toolbar comment then goes to that
                // trace and leaves the current trace's comment untouched.
                ClickTrace(session, older.Id, MouseButtons.Left);
                session.PanelAnswer = panel => AnswerComment(panel, "older", true);
                session.Tool("addComment").PerformClick();
                Assert.Equal("older", older.Comments);
                Assert.Equal("ramp up", current.Comments);

                // Opening the same dialog through the function manager shows the older trace's
                // comment. Cancel discards the typed text.
                session.PanelAnswer = panel =>
                {
                    shown = ScopeSession.Get<RichTextBox>(panel, "txtComment").Text;
                    AnswerComment(panel, "dropped", false);
                };
                session.Window.RunFunction("ScopeAddTraceCommentService");
                Assert.Equal("older", shown);
                Assert.Equal("older", older.Comments);

                // The context menu's delete item empties the selected older trace. Three lines
                // remain: two Speed traces and the current Current trace.
                ScopeSession.Get<ToolStripMenuItem>(chart, "deleteTraceItem").PerformClick();
                session.Pump();
                Assert.Empty(older.Data);
                Assert.Equal(3, DrawnLines(session).Count);
            }
        }

        [Fact]
        public void DeleteAllTracesAsksAndYesEmptiesTheChartAndTheKeepTraceColumn()
        {
            using (ScopeSession session = new ScopeSession())
            {
                session.AddRow("channelWidget", "Speed");
                session.AddRow("settingsWidget", "SpeedReference");
                TraceWidget trace = session.Panel<TraceWidget>("traceWidget");
                Click(trace, "btnKeepTrace");
                Record(session);
                // Selecting the recorded trace with Keep Trace on fills the settings row's Keep
                // Trace column.
                ClickTrace(session, Model(session).ChannelLinkList[0].ActiveTraceData.Id, MouseButtons.Left);
                SettingsRow row = ScopeSession.Get<Control>(session.Panel<ParameterSettingsWidget>("settingsWidget"), "flpWorkspace").Controls.OfType<SettingsRow>().Single();
                Assert.NotEqual(string.Empty, row.KeepTraceParameterValue);

                // Answering No to the confirmation leaves the one drawn trace in place. Exactly
                // one message was shown.
                session.Answer = MsgBt.No;
                session.Tool("deleteAllTrace").PerformClick();
                Assert.Single(session.Messages);
                Assert.Single(DrawnLines(session));

                // Answering Yes removes all traces from the model and the chart, and clears the
                // Keep Trace column.
                session.Answer = MsgBt.Yes;
                session.Tool("deleteAllTrace").PerformClick();
                session.Pump();
                Assert.Empty(DrawnLines(session));
                Assert.False(Model(session).HasTrace);
                Assert.Equal(string.Empty, row.KeepTraceParameterValue);
            }
        }

        [Fact]
        public void PersistCheckBoxSetsTheControllersPersistenceState()
        {
            using (ScopeSession session = new ScopeSession())
            {
                ToolStripCheckBox persist = (ToolStripCheckBox)session.Tool("tsCBPersistTraceData");
                Assert.True(persist.Visible);
                bool before = persist.Checked;
                // The finally block puts the check box back to its starting state even when an
                // assertion fails.
                try
                {
                    persist.Checked = !before;
                    Assert.Equal(!before, Model(session).IsTraceDataPersisted);
                    persist.Checked = before;
                    Assert.Equal(before, Model(session).IsTraceDataPersisted);
                }
                finally
                {
                    persist.Checked = before;
                }
            }
        }

        [Fact]
        public void CommandsFollowTheScopeStateAndEditingModeOffDisablesThePanel()
        {
            using (ScopeSession session = new ScopeSession())
            {
                session.AddRow("channelWidget", "Speed");
                TraceWidget trace = session.Panel<TraceWidget>("traceWidget");
                Tools toolBar = session.Panel<Tools>("toolBar");
                Button add = ScopeSession.Get<Button>(session.Panel<ChannelWidget>("channelWidget"), "btnAdd");

                // While the run is going, file, configuration, comment and delete commands are
                // disabled on the toolbar and in the function menus. Adding channels, starting and
                // Keep Trace are also disabled, and only Stop stays enabled.
                Click(trace, "btnStartTrace");
                Assert.True(session.WaitFor(() => session.Window.Panel.ScopesStatusManagement == ScopeStates.Run && DrawnLines(session).Count == 1));
                session.Pump();
                Assert.False(toolBar.ExportEnabled || toolBar.ImportEnabled || toolBar.SaveConfigEnabled || toolBar.OpenConfigEnabled
                    || toolBar.SaveAllEnabled || toolBar.AddCommentEnabled || toolBar.DeleteAllTraceEnabled);
                Assert.False(MenuEnabled(session, "ScopeOpenConfigurationService") || MenuEnabled(session, "ScopeSlowService"));
                Assert.False(add.Enabled || trace.StartEnable || ScopeSession.Get<ButtonBase>(trace, "btnKeepTrace").Enabled);
                Assert.True(trace.StopEnable);

                Click(trace, "btnStopTrace");
                // After Stop, every command disabled above is enabled again.
                Assert.True(session.WaitFor(() => IsReady(session)));
                session.Pump();
                Assert.True(toolBar.ExportEnabled && toolBar.ImportEnabled && toolBar.SaveConfigEnabled && toolBar.OpenConfigEnabled
                    && toolBar.SaveAllEnabled && toolBar.AddCommentEnabled && toolBar.DeleteAllTraceEnabled);
                Assert.True(MenuEnabled(session, "ScopeOpenConfigurationService") && MenuEnabled(session, "ScopeSlowService"));
                Assert.True(add.Enabled && trace.StartEnable && ScopeSession.Get<ButtonBase>(trace, "btnKeepTrace").Enabled);

                // The Editing mode item of the window's main menu toggles the whole panel's
                // Enabled state.
                ToolStripMenuItem editing = session.Window.Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Editing mode");
                editing.PerformClick();
                Assert.False(session.Window.Panel.Enabled);
                editing.PerformClick();
                Assert.True(session.Window.Panel.Enabled);

                // The host unloads the panel while the acquisition lives on.
                IScopeConfiguration configuration = ScopeSession.Get<IScopeConfiguration>(session.Window.Panel, "scopeConfiguration");
                session.Window.Panel.Unload();
                Assert.True(configuration.Acquisition.Start());
                configuration.Acquisition.Stop();
                Assert.True(session.WaitFor(() => configuration.Acquisition.ScopeStateCurrent == ScopeStates.READY));
            }
        }

        /// <summary>
        /// Clicks a button or a toggle button (a check box drawn as a button) of the owner.
        /// </summary>
        private static void Click(Control owner, string button)
        {
            // Asserting Enabled first makes a click on a disabled button fail the test with the
            // button's name.
            ButtonBase control = ScopeSession.Get<ButtonBase>(owner, button);
            Assert.True(control.Enabled, button + " is disabled");
            ScopeSession.Click(control);
        }

        /// <summary>
        /// A short run of the slow scope (continuous): Start, some samples, Stop.
        /// </summary>
        private static void Record(ScopeSession session)
        {
            TraceWidget trace = session.Panel<TraceWidget>("traceWidget");
            Click(trace, "btnStartTrace");
            // Waits until Stop is enabled and the model has a trace, then lets 200 ms of samples
            // arrive before stopping.
            Assert.True(session.WaitFor(() => trace.StopEnable && Model(session).HasTrace));
            session.Pump(200);
            Click(trace, "btnStopTrace");
            // Waits until both the acquisition and the panel are READY and Start is enabled again,
            // then pumps once more so the chart repaints.
            Assert.True(session.WaitFor(() => IsReady(session) && trace.StartEnable));
            session.Pump();
        }

        /// <summary>
        /// Clicks with the mouse on the point of the trace's drawn line farthest from the other lines.
        /// </summary>
        private static void ClickTrace(ScopeSession session, string traceId, MouseButtons button)
        {
            var lines = DrawnLines(session);
            PointF[] line = lines.Single(l => l.Key.Id == traceId).Value;
            List<PointF> others = lines.Where(l => l.Key.Id != traceId).SelectMany(l => l.Value).ToList();
            // Scores each point of the trace by its Manhattan distance to the nearest point of any
            // other line, and takes the point with the highest score. With no other lines,
            // DefaultIfEmpty(0) gives every point a score of 0, so the first point is used.
            PointF point = line.OrderByDescending(p => others.Select(o => Math.Abs(o.X - p.X) + Math.Abs(o.Y - p.Y)).DefaultIfEmpty(0).Min()).First();
            MouseEventArgs args = new MouseEventArgs(button, 1, (int)Math.Round(point.X), (int)Math.Round(point.Y), 0);
            foreach (string method in new[] { "OnMouseDown", "OnMouseUp" })
            {
                // OnMouseDown and OnMouseUp are protected. Invoking them by reflection on Control
                // still dispatches to the chart's overrides, which behaves like a real click at
                // that point.
                typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Chart(session), new object[] { args });
            }
            session.Pump();
        }

        /// <summary>
        /// Types the comment in the AddTraceComment dialog and presses OK or Cancel.
        /// </summary>
        private static void AnswerComment(PSDialogBoxGeneric panel, string comment, bool ok)
        {
            ScopeSession.Get<RichTextBox>(panel, "txtComment").Text = comment;
            // The OK and Cancel buttons are looked up by name among the command bar's child
            // controls.
            Control bar = ScopeSession.Get<CommandBar>(panel, "commandBar");
            ((Button)bar.Controls[ok ? "btnOk" : "btnCancel"]).PerformClick();
        }

        private static bool MenuEnabled(ScopeSession session, string function)
        {
            // Reads the enabled flag the function manager keeps for the function in the
            // SystemFunctions group.
            return (bool)session.Window.FunctionManager.GetFunctionState("SystemFunctions", function, "Status.enabled");
        }

        /// <summary>
        /// The lines the chart drew at its last paint, by trace; only traces with points are drawn.
        /// </summary>
        private static List<KeyValuePair<TraceGraphInfo, PointF[]>> DrawnLines(ScopeSession session)
        {
            // Refresh paints synchronously, so drawnLines reflects the current state before it is
            // read. Lines of fewer than two points are dropped.
            Chart(session).Refresh();
            return ScopeSession.Get<List<KeyValuePair<TraceGraphInfo, PointF[]>>>(Chart(session), "drawnLines").Where(l => l.Value.Length > 1).ToList();
        }

        private static int PlotAreas(ScopeSession session)
        {
            Chart(session).Refresh();
            return ScopeSession.Get<System.Collections.IList>(Chart(session), "plotAreas").Count;
        }

        private static double XSpan(ScopeControl chart)
        {
            return ScopeSession.Get<double>(chart, "xMax") - ScopeSession.Get<double>(chart, "xMin");
        }

        private static bool IsReady(ScopeSession session)
        {
            // Both the acquisition's state and the panel's status must be READY.
            return Model(session).Acquisition.ScopeStateCurrent == ScopeStates.READY
                && session.Window.Panel.ScopesStatusManagement == ScopeStates.READY;
        }

        private static ScopeConfiguration Model(ScopeSession session)
        {
            return session.Panel<ScopeConfiguration>("scopeConfiguration");
        }

        private static ScopeControl Chart(ScopeSession session)
        {
            return session.Panel<TraceWidget>("traceWidget").ScopeControl;
        }

        /// <summary>
        /// The number of pixels of the drawn chart in about this colour.
        /// </summary>
        private static int Pixels(ScopeSession session, Color color)
        {
            ScopeControl chart = Chart(session);
            int count = 0;
            using (Bitmap bitmap = new Bitmap(chart.Width, chart.Height))
            {
                // Renders the chart into a bitmap of its own size and counts, pixel by pixel,
                // colours whose summed RGB difference from the target is below 60. For example,
                // (230, 230, 230) against (220, 220, 220) differs by 30 and counts. Alpha is
                // ignored.
                chart.DrawToBitmap(bitmap, new Rectangle(0, 0, chart.Width, chart.Height));
                for (int x = 0; x < bitmap.Width; x++)
                {
                    for (int y = 0; y < bitmap.Height; y++)
                    {
                        Color pixel = bitmap.GetPixel(x, y);
                        if (Math.Abs(pixel.R - color.R) + Math.Abs(pixel.G - color.G) + Math.Abs(pixel.B - color.B) < 60)
                        {
                            count++;
                        }
                    }
                }
            }
            return count;
        }
    }
}
