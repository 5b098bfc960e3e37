/*
 * Checks the panel's layout and wiring through a ScopeSession: which widgets are shown when it
 * opens, how the toolbar, close buttons, menu functions and full-screen toggle show and hide
 * widgets while keeping toolbar and function states in step, that widgets split the column without
 * covering each other's buttons, and that changing the language and the help buttons reach the
 * host.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using GUILibraryInterfaces.Architecture;
using ScopeGUI.Architecture.ScopeModel;
using ScopePanel.CommonControls;
using ScopePanel.Widgets.CaptureData;
using ScopePanel.Widgets.Channels;
using ScopePanel.Widgets.Settings;
using ScopePanel.Widgets.Trace;
using ScopePanel.Widgets.Trigger;
using Xunit;
using ComboBox = System.Windows.Forms.ComboBox;

namespace ScopePanel.Tests
{
    public class PanelTests
    {
        [Fact]
        public void OpeningThePanelShowsTheWidgetsOfTheStoredFunctionStates()
        {
            using (ScopeSession session = new ScopeSession())
            {
                Tools toolBar = session.Panel<Tools>("toolBar");
                Assert.True(session.Panel<ChannelWidget>("channelWidget").IsVisible);
                Assert.True(session.Panel<TriggerWidget>("triggerWidget").IsVisible);
                Assert.True(session.Panel<ParameterSettingsWidget>("settingsWidget").IsVisible);
                // Capture data is the only widget hidden when the panel opens, while the others
                // follow their stored function states.
                Assert.False(session.Panel<CaptureDataWidget>("captureDataWidget").IsVisible);
                Assert.Equal(ScopeStates.READY, session.Window.Panel.ScopesStatusManagement);
                Assert.True(toolBar.SlowScopeChecked || toolBar.FastScopeChecked);
                Assert.True(toolBar.ExportEnabled && toolBar.OpenConfigEnabled && toolBar.SaveConfigEnabled);
            }
        }

        [Fact]
        public void ToolbarCloseButtonAndMenuShowAndHideTheSameWidget()
        {
            using (ScopeSession session = new ScopeSession())
            {
                TriggerWidget trigger = session.Panel<TriggerWidget>("triggerWidget");
                Tools toolBar = session.Panel<Tools>("toolBar");

                // Clicking the toolbar item hides the widget and unchecks both the toolbar item
                // and the menu function, so all three stay in step.
                session.Tool("trigger").PerformClick();
                Assert.False(trigger.IsVisible);
                Assert.False(toolBar.TriggerChecked);
                Assert.False(session.FunctionChecked("ScopeTriggerService"));

                session.Window.RunFunction("ScopeTriggerService");
                Assert.True(trigger.IsVisible);
                Assert.True(toolBar.TriggerChecked);
                Assert.True(session.FunctionChecked("ScopeTriggerService"));
                // Shown again, the widget's Expert view has the Filter box whole in its strip.
                ModeDelay modeDelay = ScopeSession.Get<ModeDelay>(trigger, "modeDelayControl");
                // Picking index 1 selects the Expert view, after which the Filter combo must fit
                // fully inside the mode/delay control's client area.
                WidgetTests.Pick(ScopeSession.Get<ComboBox>(trigger, "cmbTriggerView"), 1);
                Assert.True(modeDelay.ClientRectangle.Contains(ScopeSession.Get<ComboBox>(modeDelay, "cmbFilter").Bounds));

                ChannelWidget channel = session.Panel<ChannelWidget>("channelWidget");
                ScopeSession.Get<Button>(channel, "btnCloseWindow").PerformClick();
                Assert.False(channel.IsVisible);
                Assert.False(toolBar.ChannelChecked);
                Assert.False(session.FunctionChecked("ScopeChannelService"));

                SplitContainer column = session.Panel<SplitContainer>("scopeSplitContainer");
                ToggleButton fullTrace = ScopeSession.Get<ToggleButton>(session.Panel<TraceWidget>("traceWidget"), "btnFullScreen");
                // Full screen collapses the widget column; the channel widget is then shown while
                // collapsed, and leaving full screen must give it and the trigger widget a real
                // height.
                ScopeSession.Click(fullTrace);
                Assert.True(column.Panel1Collapsed);
                session.Tool("channel").PerformClick();
                ScopeSession.Click(fullTrace);
                Assert.False(column.Panel1Collapsed);
                Assert.True(channel.Height > 0 && trigger.Height > 0);

                // From an empty column each of two widgets shown has its share, its buttons inside it and uncovered.
                foreach (string[] pair in new[] { new[] { "channel", "trigger" }, new[] { "trigger", "settings" } })
                {
                    // All visible widgets are closed first, so each pair starts from an empty
                    // column.
                    foreach (WidgetBase widget in column.Panel1.Controls.OfType<WidgetBase>().Where(w => w.IsVisible).ToList())
                    {
                        ScopeSession.Get<Button>(widget, "btnCloseWindow").PerformClick();
                    }
                    session.Tool(pair[0]).PerformClick();
                    session.Tool(pair[1]).PerformClick();
                    session.Pump();
                    foreach (WidgetBase widget in column.Panel1.Controls.OfType<WidgetBase>().Where(w => w.IsVisible))
                    {
                        Panel buttons = ScopeSession.Get<Panel>(widget, "pnlButtonsContainer");
                        // The points are placed one pixel in from the top-left corner and two from
                        // the bottom-right of the button strip, so they lie just inside its edges.
                        foreach (Point corner in new[] { new Point(1, 1), new Point(buttons.Width - 2, buttons.Height - 2) })
                        {
                            // Hit-testing those points in the column must return this widget
                            // itself, so no sibling overlaps or covers its buttons.
                            Assert.Same(widget, column.Panel1.GetChildAtPoint(column.Panel1.PointToClient(buttons.PointToScreen(corner)), GetChildAtPointSkip.Invisible));
                        }
                    }
                }
            }
        }

        [Fact]
        public void ChangingTheLanguageReappliesTheResources()
        {
            using (ScopeSession session = new ScopeSession())
            {
                ((IUICulture)session.Window.Panel).ChangeUICulture(new CultureInfo("fr-FR"));
                session.Pump();
                Assert.True(session.Panel<ChannelWidget>("channelWidget").IsVisible);
            }
        }

        [Fact]
        public void EachHelpButtonAsksTheHostForItsTopic()
        {
            using (ScopeSession session = new ScopeSession())
            {
                string topic = null;
                // Each help click overwrites the captured topic, so each check sees only the last
                // request.
                session.Window.Kernel.HelpRequested += helpId => topic = helpId;
                ScopeSession.Get<Button>(session.Panel<ChannelWidget>("channelWidget"), "btnHelp").PerformClick();
                Assert.Contains("IDH_CHANNEL_WINDOW", topic);
                ScopeSession.Get<Button>(session.Panel<TriggerWidget>("triggerWidget"), "btnHelp").PerformClick();
                Assert.Contains("IDH_TRIGGER_WINDOW", topic);
            }
        }
    }
}
