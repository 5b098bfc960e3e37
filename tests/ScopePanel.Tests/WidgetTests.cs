/*
 * Drives the channel, sampling, trigger, parameter settings and capture-data widgets of the scope
 * panel as a user would, then checks the scope model reached through the "scopeConfiguration"
 * panel. session.Choose sets up what the next parameter dialog picks, with an optional callback on
 * the dialog, before an Add or Edit button opens it. Pick, TypeValue and Raise invoke protected
 * Control methods so the widgets' commit handlers fire as for real input. Rows are read in order
 * from each widget's flpWorkspace flow layout, and model values come from ActiveScope.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DD.FM;
using GUILibraryInterfaces.Architecture;
using GUILibraryInterfaces.DialogBox;
using Oscilloscope.Graph.Data;
using ScopeGUI;
using ScopeGUI.Architecture.ScopeModel;
using ScopePanel.CommonControls;
using ScopePanel.Widgets.CaptureData;
using ScopePanel.Widgets.Channels;
using ScopePanel.Widgets.Settings;
using ScopePanel.Widgets.Trace;
using ScopePanel.Widgets.Trigger;
using Syncfusion.Windows.Forms.Tools;
using Xunit;
using ComboBox = System.Windows.Forms.ComboBox;

namespace ScopePanel.Tests
{
    public class WidgetTests
    {
        [Fact]
        public void ChosenChannelsBecomeNumberedRowsWithFreeColours()
        {
            using (ScopeSession session = new ScopeSession())
            {
                ChannelWidget channels = session.Panel<ChannelWidget>("channelWidget");
                List<string> listed = null;
                // The callback collects the text of every node in the dialog's parameter tree,
                // depth first, before the two names are chosen.
                session.Choose(panel => listed = Names(Tree(panel).Nodes).ToList(), "Speed", "Current");
                Button(channels, "btnAdd").PerformClick();

                // xUnit's Subset takes the superset first, so this checks that every drive
                // parameter name appears in the dialog's tree.
                Assert.Subset(new HashSet<string>(listed), new HashSet<string>(session.Window.Drive.Parameters.Select(p => p.Name)));
                // Each row caption combines the channel number, the parameter name and its unit,
                // numbered in the order the rows were added.
                Assert.Equal(new[] { "Channel-1 : Speed : rpm", "Channel-2 : Current : A" }, channels.ChannelRowControls.Select(Caption));
                // Every row fills its parent's client width less 6 pixels.
                Assert.All(channels.ChannelRowControls, row => Assert.Equal(row.Parent.ClientSize.Width - 6, row.Width));
                Assert.NotEqual(channels.ChannelRowControls[0].ChannelColor, channels.ChannelRowControls[1].ChannelColor);
                Assert.Equal(new[] { "Motor/Speed", "Motor/Current" }, Channels(session).Select(c => c.Path));
                Assert.Equal(channels.ChannelRowControls[1].ChannelColor, Channels(session)[1].ChannelColor);

                // Clicking a row's caption selects it. Edit then replaces the selected row's
                // parameter and keeps its channel number.
                ScopeSession.Click(ScopeSession.Get<Label>(channels.ChannelRowControls[1], "lblChannelText"));
                session.Choose(null, "Torque");
                Button(channels, "btnEdit").PerformClick();
                Assert.Equal("Channel-2 : Torque : Nm", Caption(channels.ChannelRowControls[1]));
                Assert.Equal(new[] { "Motor/Speed", "Motor/Torque" }, Channels(session).Select(c => c.Path));

                // Delete removes the selected row, here Channel-2.
                Button(channels, "btnDelete").PerformClick();
                Assert.Equal(new[] { "Channel-1 : Speed : rpm" }, Rows(channels).Select(Caption));
                Assert.Equal(new[] { "Motor/Speed" }, Channels(session).Select(c => c.Path));

                // A channel removed through its closed trace or by its parameter leaves the rows the widget lists.
                session.Choose(null, "Current", "Torque");
                Button(channels, "btnAdd").PerformClick();
                // Removing through the closed trace (with a null second argument) or through the
                // channel must keep ChannelRowControls equal to the rows actually in the
                // workspace.
                channels.RemoveTrace(Channels(session)[1], null);
                Assert.Equal(Rows(channels), channels.ChannelRowControls);
                channels.RemoveChannel(Channels(session)[1]);
                Assert.Equal(Rows(channels), channels.ChannelRowControls);
                Assert.Equal(new[] { "Motor/Speed" }, Channels(session).Select(c => c.Path));
            }
        }

        [Fact]
        public void SamplingChoicesReachTheConfigurationAndTheDisplayModeSwitchesTheChart()
        {
            using (ScopeSession session = new ScopeSession())
            {
                ChannelWidget channels = session.Panel<ChannelWidget>("channelWidget");
                Sampling sampling = Scope(session).Sampling;

                // With Sampling open the column is divided again for Capture Data: the buttons, the header and the boxes stay in reach.
                ScopeSession.Click(ScopeSession.Get<GradientLabel>(channels, "lblSampling"));
                session.Tool("capture").PerformClick();
                Assert.All(new[] { "btnAdd", "lblSampling", "cmbSamplingRateLevel", "cmbDisplayMode" }, name => Assert.True(Reachable(session, ScopeSession.Get<Control>(channels, name)), name));

                // Picking a rate by hand sets the rate in milliseconds and marks the preset as
                // "User defined". A duration of 30 s is stored as 30000 ms.
                PickSampling(channels, "cmbSamplingRate", "100 ms");
                Assert.Equal(100.0, sampling.Rate);
                Assert.Equal("User defined", sampling.PresetRate);
                PickSampling(channels, "cmbSamplingDuration", "30 s");
                Assert.Equal(30000.0, sampling.Duration);

                TraceWidget trace = session.Panel<TraceWidget>("traceWidget");
                ComboBox displayMode = ScopeSession.Get<ComboBox>(channels, "cmbDisplayMode");
                // Display mode index 2 switches the chart to FFT and checks the toolbar's FFT
                // button. The toolbar button switches back, and the combo returns to index 0.
                Pick(displayMode, 2);
                Assert.Equal(TraceDisplayType.ScopeFFT, trace.DisplayType);
                Assert.True(session.Panel<Tools>("toolBar").SwitchFftChecked);
                session.Tool("switchFFT").PerformClick();
                Assert.Equal(TraceDisplayType.Scope, trace.DisplayType);
                Assert.Equal(0, displayMode.SelectedIndex);
            }
        }

        [Fact]
        public void APickedPresetSetsItsRateAndDuration()
        {
            using (ScopeSession session = new ScopeSession())
            {
                Sampling sampling = Scope(session).Sampling;
                PickSampling(session.Panel<ChannelWidget>("channelWidget"), "cmbSamplingRateLevel", "Medium (50 ms, 30 s)");
                // One preset item sets the rate, the duration and the preset name together.
                Assert.Equal(new object[] { 50.0, 30000.0, "Medium (50 ms, 30 s)" }, new object[] { sampling.Rate, sampling.Duration, sampling.PresetRate });
            }
        }

        [Fact]
        public void AColourInUseWarnsAndTheLastEnabledChannelCannotBeSwitchedOff()
        {
            using (ScopeSession session = new ScopeSession())
            {
                ChannelWidget channels = session.Panel<ChannelWidget>("channelWidget");
                session.Choose(null, "Speed", "Current");
                Button(channels, "btnAdd").PerformClick();
                ChannelRowControl speed = channels.ChannelRowControls[0];
                ChannelRowControl current = channels.ChannelRowControls[1];
                Color currentColor = current.ChannelColor;

                // Picking the colour already used by Speed shows the warning and reopens the
                // dialog. The second opening is cancelled, so the count is 2 and the colour stays
                // unchanged in both the row and the model.
                Assert.Equal(2, PickColour(channels, current, speed.ChannelColor));
                Assert.Equal(new[] { "Please select a different color." }, session.Messages);
                Assert.Equal(currentColor, current.ChannelColor);
                Assert.Equal(currentColor, Channels(session)[1].ChannelColor);

                // A colour no row uses is accepted at the first opening and adds no message.
                PickColour(channels, current, Color.FromArgb(10, 20, 30));
                Assert.Equal(Color.FromArgb(10, 20, 30), Channels(session)[1].ChannelColor);
                Assert.Single(session.Messages);

                ScopeSession.Click(ScopeSession.Get<CheckBoxAdv>(current, "cbChannelEnabled"));
                Assert.False(Channels(session)[1].ChannelEnabled);
                // Speed is now the only enabled channel, so clicking its check box leaves it
                // enabled.
                ScopeSession.Click(ScopeSession.Get<CheckBoxAdv>(speed, "cbChannelEnabled"));
                Assert.True(speed.ChannelEnabled);
                Assert.True(Channels(session)[0].ChannelEnabled);

                // A parameter given to a row shows its enabled state, also on the last enabled row.
                ChannelParameterInfo model = speed.ChannelParameter;
                // Assigning a parameter with ChannelEnabled false shows the row unchecked, even
                // though the last-enabled rule would block the same change by click.
                speed.ChannelParameter = new ChannelParameterInfo(model.Parameter, model.DeviceName) { ChannelColor = model.ChannelColor, ChannelEnabled = false };
                Assert.False(speed.ChannelEnabled);
                speed.ChannelParameter = model;
                Assert.True(speed.ChannelEnabled);

                // After running ScopeFastService and adding Torque, the widget lists exactly one
                // row. Being the only row, its check box cannot switch it off.
                session.Window.RunFunction("ScopeFastService");
                session.Choose(null, "Torque");
                Button(channels, "btnAdd").PerformClick();
                ChannelRowControl torque = Rows(channels).Single();
                ScopeSession.Click(ScopeSession.Get<CheckBoxAdv>(torque, "cbChannelEnabled"));
                Assert.True(torque.ChannelEnabled);
                Assert.True(Channels(session).Single().ChannelEnabled);
            }
        }

        [Fact]
        public void TriggerRowsAndTheirSettingsReachTheScopeConfiguration()
        {
            using (ScopeSession session = new ScopeSession())
            {
                TriggerWidget triggers = session.Panel<TriggerWidget>("triggerWidget");
                ModeDelay modeDelay = ScopeSession.Get<ModeDelay>(triggers, "modeDelayControl");
                AddTrigger(session, "Speed");
                Assert.Equal(new[] { "Motor/Speed" }, Conditions(session, 0).Select(p => p.Path));
                // In the standard view, one condition disables Add.
                Assert.False(Button(triggers, "btnAdd").Enabled);
                // A language change leaves the Mode/Delay/Filter strip as the widget fitted it.
                Action relabel = () => Array.ForEach(new[] { "fr-FR", "en-US" }, name => ((IUICulture)session.Window.Panel).ChangeUICulture(new CultureInfo(name)));
                relabel();
                // After relabelling, the strip keeps its 27-pixel height and the Mode combo stays
                // inside it.
                Assert.True(modeDelay.Height == 27 && modeDelay.ClientRectangle.Contains(ScopeSession.Get<ComboBox>(modeDelay, "cmbMode").Bounds));

                // Index 1 of the view combo selects the expert view, which allows more conditions
                // and must still fit the strip, Filter included, within the workspace width.
                Pick(ScopeSession.Get<ComboBox>(triggers, "cmbTriggerView"), 1);
                Assert.Equal(TriggerType.Expert, Scope(session).Triggers.SelectedDisplay);
                Panel workspace = ScopeSession.Get<Panel>(triggers, "pnlflpWorkspaceContainer");
                relabel();
                Assert.True(modeDelay.Right <= workspace.DisplayRectangle.Width && modeDelay.ClientRectangle.Contains(ScopeSession.Get<ComboBox>(modeDelay, "cmbFilter").Bounds));
                AddTrigger(session, "Current");
                Assert.Equal(new[] { "Motor/Speed", "Motor/Current" }, TriggerRows(triggers).Select(r => r.ParameterPath));

                TriggerControl current = TriggerRows(triggers)[1];
                // Scrolling so that the second row's bottom is at the top must still leave the
                // whole row inside the visible part of the workspace.
                workspace.AutoScrollPosition = new Point(0, current.Bottom);
                Assert.True(new Rectangle(0, 0, workspace.DisplayRectangle.Width, workspace.ClientSize.Height).Contains(workspace.RectangleToClient(current.RectangleToScreen(current.ClientRectangle))));
                // A binary type shows the value and mask boxes whole in the row, each beside its label.
                PickById(ScopeSession.Get<ComboBox>(current, "cmbTriggerType"), "BinaryAnd");
                TableLayoutPanel grid = ScopeSession.Get<TableLayoutPanel>(current, "tableLayoutPanel1");
                foreach (string level in new[] { "H", "L" })
                {
                    Control box = ScopeSession.Get<ExtTextBox>(current, "txtLevel" + level), label = ScopeSession.Get<Label>(current, "lblLevel" + level);
                    // For each of H and L, the box must sit inside the row's grid, start at or
                    // right of its label's right edge, and overlap the label vertically.
                    Assert.True(box.Parent == grid && grid.ClientRectangle.Contains(box.Bounds) && box.Left >= label.Right && box.Top < label.Bottom && box.Bottom > label.Top, level);
                }
                PickById(ScopeSession.Get<ComboBox>(current, "cmbTriggerType"), "FallingEdge");
                // Clicking Enable on the second row switches it off, and clicking the first row's
                // link label changes it to "Or". Both changes appear on the conditions below.
                ScopeSession.Click(ScopeSession.Get<CheckBoxAdv>(current, "cbEnable"));
                Label link = ScopeSession.Get<Label>(TriggerRows(triggers)[0], "lblCondition");
                ScopeSession.Click(link);
                Assert.Equal("Or", link.Text);
                // The values asserted below show that delay index 2 reads back as 50.0 and filter
                // index 1 as 1.0 on the first trigger list.
                Pick(ScopeSession.Get<ComboBox>(modeDelay, "cmbDelay"), 2);
                Pick(ScopeSession.Get<ComboBox>(modeDelay, "cmbFilter"), 1);
                PickById(ScopeSession.Get<ComboBox>(modeDelay, "cmbMode"), "Auto");

                TriggerSettings trigger = Scope(session).Triggers.ActiveTrigger;
                Assert.Equal("Auto", trigger.Mode.Id);
                Assert.Equal(50.0, trigger.TriggerList[0].Delay);
                Assert.Equal(1.0, trigger.TriggerList[0].Filter);
                Assert.Equal("Or", Conditions(session, 0)[0].ConditionLinkWithNext.Id);
                Assert.Equal("FallingEdge", Conditions(session, 0)[1].Type.Id);
                Assert.False(Conditions(session, 0)[1].Enabled);

                session.Choose(null, "Torque");
                // This Edit replaces the second condition, and Delete then removes it again.
                Button(triggers, "btnEdit").PerformClick();
                Assert.Equal(new[] { "Motor/Speed", "Motor/Torque" }, Conditions(session, 0).Select(p => p.Path));
                Button(triggers, "btnDelete").PerformClick();
                Assert.Equal(new[] { "Motor/Speed" }, Conditions(session, 0).Select(p => p.Path));

                // StartStop keeps Speed in list 0 as the start condition and adds a single stop
                // condition in list 1.
                PickById(ScopeSession.Get<ComboBox>(modeDelay, "cmbMode"), "StartStop");
                Assert.Equal("StartStop", trigger.Mode.Id);
                Assert.Equal(new[] { "Motor/Speed" }, Conditions(session, 0).Select(p => p.Path));
                Assert.Single(Conditions(session, 1));

                // Back to Single, the strip shows the delay and filter the start row gave the first entry.
                TriggerControl start = ScopeSession.Get<StartStopTrigger>(triggers, "startStopTriggerControl").StartTriggerControl;
                Pick(ScopeSession.Get<ComboBox>(start, "cmbDelay"), 3);
                Pick(ScopeSession.Get<ComboBox>(start, "cmbFilter"), 2);
                PickById(ScopeSession.Get<ComboBox>(modeDelay, "cmbMode"), "Single");
                Assert.Equal(new[] { start.SelectedDelay, start.SelectedFilter }, new[] { trigger.TriggerList[0].Delay, trigger.TriggerList[0].Filter });
                Assert.Equal(new[] { start.SelectedDelay, start.SelectedFilter }, new[] { modeDelay.SelectedTriggerDelay, modeDelay.SelectedTriggerFilter });

                // Closing the scope takes the rows with the widget; their conditions stay in the configuration.
                session.Window.Panel.Unload();
                Assert.Equal(new[] { "Motor/Speed" }, trigger.TriggerList[0].SetConditions.Select(p => p.Path));
            }
        }

        [Fact]
        public void AStartStopRunBeginsOnTheStartConditionAndEndsOnTheStopConditionItsRowShows()
        {
            using (ScopeSession session = new ScopeSession())
            {
                session.AddRow("channelWidget", "Speed");
                session.Choose(null, "SpeedReference", "AccelerationRamp");
                Button(session.Panel<ParameterSettingsWidget>("settingsWidget"), "btnAdd").PerformClick();
                TriggerWidget triggers = session.Panel<TriggerWidget>("triggerWidget");
                AddTrigger(session, "Speed");
                TypeLevel(TriggerRows(triggers)[0], "dynamicEdit_ControlH", "1000");
                Pick(ScopeSession.Get<ComboBox>(triggers, "cmbTriggerView"), 1);
                PickById(ScopeSession.Get<ComboBox>(ScopeSession.Get<ModeDelay>(triggers, "modeDelayControl"), "cmbMode"), "StartStop");
                TriggerControl stopRow = ScopeSession.Get<StartStopTrigger>(triggers, "startStopTriggerControl").StopTriggerControl;
                TriggerParameterInfo stop = Conditions(session, 1).Single();
                // The stop condition in the model shows the same type and high level as the stop
                // row.
                Assert.Equal(new[] { stopRow.SelectedType.Id, stopRow.HighLevel }, new[] { stop.Type?.Id, stop.HighLevel });

                // The drive is stopped, then driven through the start level (1000 rpm) and on through the stop level (1500 rpm).
                TypeLevel(stopRow, "dynamicEdit_ControlH", "1500");
                List<SettingsRow> settings = SettingsRows(session.Panel<ParameterSettingsWidget>("settingsWidget"));
                // Settings row 0 sets the speed reference and row 1 the acceleration ramp. The
                // drive is first brought to 0 rpm, then ramped toward 3000 rpm.
                TypeValue(Editor(settings[0]), "0");
                Assert.True(session.WaitFor(() => session.Window.Drive.ReadNumeric("Motor/Speed") == 0));
                TypeValue(Editor(settings[1]), "2000");
                TypeValue(Editor(settings[0]), "3000");
                TraceWidget trace = session.Panel<TraceWidget>("traceWidget");
                Button(trace, "btnStartTrace").PerformClick();
                Assert.True(session.WaitFor(() => trace.AcquisitionStatus == ScopeAcquisition.StatusCompleted && trace.StartEnable));
                // The first sample falls in a 200 rpm window above the start level and the last
                // one above the stop level, which allows for the ramp's movement between samples.
                Assert.InRange(Speeds(session).First(), 1000, 1200);
                Assert.InRange(Speeds(session).Last(), 1500, 1700);
            }
        }

        [Fact]
        public void AWindowTriggerWithLowAboveHighWarnsAndLeavingExpertViewAsksFirst()
        {
            using (ScopeSession session = new ScopeSession())
            {
                TriggerWidget triggers = session.Panel<TriggerWidget>("triggerWidget");
                ComboBox view = ScopeSession.Get<ComboBox>(triggers, "cmbTriggerView");
                Pick(view, 1);
                AddTrigger(session, "Current");
                AddTrigger(session, "Torque");
                TriggerControl current = TriggerRows(triggers)[0];
                PickById(ScopeSession.Get<ComboBox>(current, "cmbTriggerType"), "WindowsIn");
                TypeLevel(current, "dynamicEdit_ControlH", "5");
                TypeLevel(current, "dynamicEdit_ControlL", "2");
                Assert.Empty(session.Messages);
                // Typing H 5 and L 2 stores the levels as the raw strings the assertion lists.
                Assert.Equal(new[] { "200", "500" }, new[] { Conditions(session, 0)[0].LowLevel, Conditions(session, 0)[0].HighLevel });

                // L 7 above H 5 shows the warning and leaves the stored low level as it was.
                TypeLevel(current, "dynamicEdit_ControlL", "7");
                Assert.Equal(new[] { "L value should be less than H value." }, session.Messages);
                Assert.Equal("200", Conditions(session, 0)[0].LowLevel);

                // Leaving the expert view asks first. No keeps the expert view, its two conditions
                // and the combo at index 1. Yes returns to the standard view with only the first
                // condition and one row.
                session.Answer = MsgBt.No;
                Pick(view, 0);
                Assert.Equal(2, session.Messages.Count);
                Assert.Equal(1, view.SelectedIndex);
                Assert.Equal(TriggerType.Expert, Scope(session).Triggers.SelectedDisplay);
                Assert.Equal(2, Conditions(session, 0).Count);

                session.Answer = MsgBt.Yes;
                Pick(view, 0);
                Assert.Equal(TriggerType.Standard, Scope(session).Triggers.SelectedDisplay);
                Assert.Equal(new[] { "Motor/Current" }, Conditions(session, 0).Select(p => p.Path));
                Assert.Single(TriggerRows(triggers));
            }
        }

        [Fact]
        public void SettingsRowsShowTheDriveValuesAndAnEditedValueIsWrittenToTheDrive()
        {
            using (ScopeSession session = new ScopeSession())
            {
                ParameterSettingsWidget settings = session.Panel<ParameterSettingsWidget>("settingsWidget");
                session.Choose(null, "SpeedReference", "AccelerationRamp");
                Button(settings, "btnAdd").PerformClick();
                // Each editor shows the drive's current value with its unit, and the model lists
                // the paths in the order they were added.
                Assert.Equal(new[] { "1500.0 rpm", "500 ms" }, SettingsRows(settings).Select(r => Editor(r).Text));
                Assert.Equal(new[] { "Control/SpeedReference", "Control/AccelerationRamp" }, Scope(session).SettingsData.ParameterList.Select(p => p.Path));

                TypeValue(Editor(SettingsRows(settings)[0]), "1234.5");
                // Typing 1234.5 writes the raw value 12345 to the drive and to the model's stored
                // values.
                Assert.Equal("12345", session.Window.Drive.ReadRaw("Control/SpeedReference"));
                Assert.Equal("12345", Scope(session).SettingsData.ParameterValues[0]);
                // A fine-grained wheel's small upward step raises the value by one step.
                Raise(Editor(SettingsRows(settings)[0]), typeof(Control), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 60));
                Assert.Equal("12346", session.Window.Drive.ReadRaw("Control/SpeedReference"));

                // Clicking the title selects the first row. Edit replaces its parameter in place
                // and Delete then removes it.
                ScopeSession.Click(ScopeSession.Get<Label>(SettingsRows(settings)[0], "lblTitle"));
                session.Choose(null, "SerialNumber");
                Button(settings, "btnEdit").PerformClick();
                Assert.Equal(new[] { "Info/SerialNumber", "Control/AccelerationRamp" }, Scope(session).SettingsData.ParameterList.Select(p => p.Path));
                Assert.Equal("Info/SerialNumber", SettingsRows(settings)[0].ParameterPath);

                Button(settings, "btnDelete").PerformClick();
                Assert.Single(SettingsRows(settings));
                Assert.Single(Scope(session).SettingsData.ParameterList);
            }
        }

        [Fact]
        public void WithKeepTraceTheValuesOfTheSelectedTraceAreShownAndApplyWritesThemBack()
        {
            using (ScopeSession session = new ScopeSession())
            {
                ParameterSettingsWidget settings = session.Panel<ParameterSettingsWidget>("settingsWidget");
                TraceWidget trace = session.Panel<TraceWidget>("traceWidget");
                session.Choose(null, "SpeedReference");
                Button(settings, "btnAdd").PerformClick();
                session.Choose(null, "Speed");
                Button(session.Panel<ChannelWidget>("channelWidget"), "btnAdd").PerformClick();
                Record(session);
                SettingsRow row = SettingsRows(settings)[0];
                TypeValue(Editor(row), "42");
                // Typing 42 writes the raw value 420, so the drive no longer holds the value it
                // had during the recorded run.
                Assert.Equal("420", session.Window.Drive.ReadRaw("Control/SpeedReference"));

                ScopeSession.Click(ScopeSession.Get<Control>(trace, "btnKeepTrace"));
                // With Keep Trace on, selecting the recorded trace shows the speed reference as it
                // was during that run.
                ClickTheTrace(session);
                Assert.Equal("1500.0 rpm", row.KeepTraceParameterValue);
                Button apply = Button(settings, "btnApplyOnKeepTrace");
                Assert.True(apply.Visible && apply.Enabled);
                // The Apply button is placed with its right edge 10 pixels in from its parent's
                // right.
                Assert.Equal(apply.Parent.ClientSize.Width - 10, apply.Right);
                // Apply writes the kept value back to the drive (raw 15000) and refreshes the
                // editor.
                apply.PerformClick();
                Assert.Equal("15000", session.Window.Drive.ReadRaw("Control/SpeedReference"));
                Assert.Equal("1500.0 rpm", Editor(row).Text);
            }
        }

        [Fact]
        public void CaptureRowsShowTheValuesTheDriveReports()
        {
            using (ScopeSession session = new ScopeSession())
            {
                CaptureDataWidget capture = session.Panel<CaptureDataWidget>("captureDataWidget");
                session.Tool("capture").PerformClick();
                Assert.True(capture.IsVisible);
                session.Choose(null, "SpeedReference", "AccelerationRamp");
                Button(capture, "btnAdd").PerformClick();
                Assert.Equal(new[] { "Control/SpeedReference", "Control/AccelerationRamp" }, CaptureRows(capture).Select(r => r.ParameterPath));
                // Values appear only once the drive reports them, so both rows start empty.
                Assert.Equal(new[] { "", "" }, CaptureRows(capture).Select(CapturedValue));

                session.Window.Drive.WriteRaw("Control/SpeedReference", "990");
                session.Pump();
                // Only the written parameter gains a value.
                Assert.Equal(new[] { "99.0 rpm", "" }, CaptureRows(capture).Select(CapturedValue));

                // A measured parameter shows its value where a run triggers: without a trigger, where the trace begins.
                session.AddRow("captureDataWidget", "Speed");
                session.AddRow("channelWidget", "Speed");
                foreach (string reference in new[] { "990", "500" })
                {
                    session.Window.Drive.WriteRaw("Control/SpeedReference", reference);
                    // Waits until the speed is within 5 rpm of the reference divided by 10, then
                    // records. The third capture row must lie within 1 rpm of the trace's first
                    // sample.
                    Assert.True(session.WaitFor(() => Math.Abs(session.Window.Drive.ReadNumeric("Motor/Speed") - int.Parse(reference) / 10.0) < 5));
                    Record(session);
                    double captured = double.Parse(CapturedValue(CaptureRows(capture)[2]).Replace(" rpm", ""), CultureInfo.InvariantCulture);
                    double first = Speeds(session).First();
                    Assert.InRange(captured, first - 1, first + 1);
                }

                ScopeSession.Click(ScopeSession.Get<Label>(CaptureRows(capture)[0], "lblTitle"));
                session.Choose(null, "OperatingMode");
                Button(capture, "btnEdit").PerformClick();
                // Edit replaces the selected first capture row in place. Raw value 2 of the new
                // parameter is shown as "Jog".
                Assert.Equal(new[] { "Control/OperatingMode", "Control/AccelerationRamp", "Motor/Speed" }, Scope(session).Capture.ParametersList.Select(p => p.Path));
                session.Window.Drive.WriteRaw("Control/OperatingMode", "2");
                session.Pump();
                Assert.Equal("Jog", CapturedValue(CaptureRows(capture)[0]));

                // Delete removes the selected row from both the widget and the model.
                Button(capture, "btnDelete").PerformClick();
                Assert.Equal(2, CaptureRows(capture).Count);
                Assert.Equal(2, Scope(session).Capture.ParametersList.Count);
            }
        }

        private static ScopeModel Scope(ScopeSession session)
        {
            return session.Panel<IScopeConfiguration>("scopeConfiguration").ActiveScope;
        }

        /// <summary>
        /// The samples of the first channel's trace, in time order.
        /// </summary>
        private static List<double> Speeds(ScopeSession session)
        {
            // Orders the data by key (the time) before taking the values, so First and Last are
            // the earliest and latest samples.
            return session.Panel<IScopeConfiguration>("scopeConfiguration").ChannelLinkList[0].ActiveTraceData.Data.OrderBy(p => p.Key).Select(p => p.Value).ToList();
        }

        private static List<ChannelParameterInfo> Channels(ScopeSession session)
        {
            // Channel slots without a parameter are skipped, so indexes count only filled
            // channels.
            return Scope(session).Channels.Where(c => c.ChannelParamInfo != null).Select(c => c.ChannelParamInfo).ToList();
        }

        internal static List<TriggerParameterInfo> Conditions(ScopeSession session, int list)
        {
            // Index 0 is the main or start condition list and index 1 the StartStop stop list.
            return Scope(session).Triggers.ActiveTrigger.TriggerList[list].SetConditions;
        }

        /// <summary>
        /// Whether a click on the middle of the control reaches it, so that no other control covers it.
        /// </summary>
        private static bool Reachable(ScopeSession session, Control control)
        {
            Point middle = control.PointToScreen(new Point(control.Width / 2, control.Height / 2));
            Control hit = session.Window;
            // Starting at the window, each step descends to the visible child under the point,
            // until no child is found. hit then holds the deepest control under the point.
            for (Control child = hit; child != null; child = hit.GetChildAtPoint(hit.PointToClient(middle), GetChildAtPointSkip.Invisible))
            {
                hit = child;
            }
            // Control.Contains is true when hit is a descendant of control, so a click on an inner
            // part of the control also counts.
            return hit == control || control.Contains(hit);
        }

        private static Button Button(Control widget, string name)
        {
            return ScopeSession.Get<Button>(widget, name);
        }

        private static List<ChannelRowControl> Rows(ChannelWidget widget)
        {
            return Workspace(widget).OfType<ChannelRowControl>().ToList();
        }

        private static List<TriggerControl> TriggerRows(TriggerWidget widget)
        {
            return Workspace(widget).OfType<TriggerControl>().ToList();
        }

        private static List<SettingsRow> SettingsRows(ParameterSettingsWidget widget)
        {
            return Workspace(widget).OfType<SettingsRow>().ToList();
        }

        private static List<CaptureRowControl> CaptureRows(CaptureDataWidget widget)
        {
            return Workspace(widget).OfType<CaptureRowControl>().ToList();
        }

        private static IEnumerable<Control> Workspace(WidgetBase widget)
        {
            // The rows in their display order.
            return ScopeSession.Get<DBFlowLayout>(widget, "flpWorkspace").Controls.Cast<Control>();
        }

        private static string Caption(ChannelRowControl row)
        {
            return ScopeSession.Get<Label>(row, "lblChannelText").Text;
        }

        private static string CapturedValue(CaptureRowControl row)
        {
            return ScopeSession.Get<GradientLabel>(row, "glParameterValue").Text;
        }

        private static Control Editor(SettingsRow row)
        {
            return ScopeSession.Get<Control>(row, "editingControl");
        }

        private static PSTreeViewAdv Tree(PSDialogBoxGeneric panel)
        {
            return ScopeSession.Get<PSTreeViewAdv>(panel, "tVParameter");
        }

        private static void AddTrigger(ScopeSession session, string name)
        {
            session.Choose(null, name);
            Button(session.Panel<TriggerWidget>("triggerWidget"), "btnAdd").PerformClick();
        }

        private static void Raise(Control control, Type type, string method, EventArgs args)
        {
            type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
        }

        /// <summary>
        /// The person picks an item of a drop-down list: the selection changes, then it is committed.
        /// </summary>
        internal static void Pick(ComboBox combo, int index)
        {
            // Setting SelectedIndex from code does not raise SelectionChangeCommitted, which the
            // widgets handle. The helper raises it as a user pick would.
            combo.SelectedIndex = index;
            Raise(combo, typeof(ComboBox), "OnSelectionChangeCommitted", EventArgs.Empty);
        }

        internal static void PickById(ComboBox combo, string id)
        {
            // FindIndex returns -1 when no item has the id, which clears the selection. Items that
            // are not EnumDataObject make Cast throw.
            Pick(combo, combo.Items.Cast<EnumDataObject>().ToList().FindIndex(item => item.Id == id));
        }

        /// <summary>
        /// Picks a sampling item by its label, as a person does.
        /// </summary>
        private static void PickSampling(ChannelWidget channels, string comboName, string label)
        {
            ComboBox combo = ScopeSession.Get<ComboBox>(channels, comboName);
            // FindStringExact returns -1 for a label not in the list.
            Pick(combo, combo.FindStringExact(label));
        }

        /// <summary>
        /// Clicks a row's colour swatch; the first time the colour dialog opens, picks the colour and presses OK,
        /// any later time Cancel. Returns how often the dialog opened.
        /// </summary>
        private static int PickColour(ChannelWidget channels, ChannelRowControl row, Color colour)
        {
            int opened = 0;
            using (Timer timer = new Timer { Interval = 50 })
            {
                // The colour dialog is modal, so a Windows Forms timer answers it from the UI
                // message loop that the dialog runs. Each tick that finds the dialog presses OK
                // the first time, after setting the colour, and Cancel at each later opening.
                timer.Tick += (sender, e) =>
                {
                    ColorDialog dialog = ScopeSession.Get<ColorDialog>(channels, "colorDlg");
                    if (dialog != null)
                    {
                        bool pick = opened == 0;
                        if (pick)
                        {
                            dialog.Color = colour;
                        }
                        opened++;
                        ScopeSession.Get<Button>(dialog, pick ? "okButton" : "cancelButton").PerformClick();
                    }
                };
                timer.Start();
                ScopeSession.Click(ScopeSession.Get<Panel>(row, "pnlChannelColor"));
            }
            return opened;
        }

        /// <summary>
        /// Enters a level editor of a trigger row, types the text and leaves it.
        /// </summary>
        internal static void TypeLevel(TriggerControl row, string editorName, string text)
        {
            // Searches nested controls and uses the first editor with that name.
            TypeValue(row.Controls.Find(editorName, true)[0], text);
        }

        private static void TypeValue(Control editor, string text)
        {
            // Raising Enter, setting the text, then raising Leave fires the handlers that commit a
            // value when focus leaves.
            Raise(editor, typeof(Control), "OnEnter", EventArgs.Empty);
            editor.Text = text;
            Raise(editor, typeof(Control), "OnLeave", EventArgs.Empty);
        }

        /// <summary>
        /// A short run of the slow scope: Start, some samples, Stop.
        /// </summary>
        private static void Record(ScopeSession session)
        {
            TraceWidget trace = session.Panel<TraceWidget>("traceWidget");
            Button(trace, "btnStartTrace").PerformClick();
            // Waits only for Stop to be enabled, then lets 300 ms of samples arrive.
            Assert.True(session.WaitFor(() => trace.StopEnable));
            session.Pump(300);
            Button(trace, "btnStopTrace").PerformClick();
            Assert.True(session.WaitFor(() => session.Window.Panel.ScopesStatusManagement == ScopeStates.READY && trace.StartEnable));
            session.Pump();
        }

        /// <summary>
        /// Clicks with the mouse on the middle of the line the chart drew.
        /// </summary>
        private static void ClickTheTrace(ScopeSession session)
        {
            Control chart = session.Panel<TraceWidget>("traceWidget").ScopeControl;
            chart.Refresh();
            PointF[] line = ScopeSession.Get<List<KeyValuePair<TraceGraphInfo, PointF[]>>>(chart, "drawnLines").First(l => l.Value.Length > 1).Value;
            // Uses the middle point of the first line of at least two points.
            PointF point = line[line.Length / 2];
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(point.X), (int)Math.Round(point.Y), 0);
            Raise(chart, typeof(Control), "OnMouseDown", args);
            Raise(chart, typeof(Control), "OnMouseUp", args);
            session.Pump();
        }

        private static IEnumerable<string> Names(TreeNodeAdvCollection nodes)
        {
            // Yields each node before its children, so the names come out depth first in tree
            // order.
            foreach (TreeNodeAdv node in nodes)
            {
                yield return node.Text;
                foreach (string name in Names(node.Nodes))
                {
                    yield return name;
                }
            }
        }
    }
}
