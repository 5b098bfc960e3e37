/*
 * Drives the example host through a ScopeSession to check the panel's file features: trace export
 * and import, saving and opening configurations, Save All, copying the chart as an image, the FFT
 * settings dialog and switching between slow and fast scope. Each test answers dialogs ahead of
 * time by setting the session's File, Answer or PanelAnswer, then clicks a toolbar item or runs a
 * function by name. Assertions read widget rows, chart values and the configuration service,
 * mostly through reflection on non-public fields. Messages collects every message box text, so
 * each test clears it or checks the full sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GUILibraryInterfaces.DialogBox;
using ScopeGUI;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.ScopeData;
using ScopePanel.CommonControls;
using ComboBox = System.Windows.Forms.ComboBox;
using ScopePanel.Widgets.CaptureData;
using ScopePanel.Widgets.Channels;
using ScopePanel.Widgets.Settings;
using ScopePanel.Widgets.Trace;
using ScopePanel.Widgets.Trigger;
using Syncfusion.Windows.Forms.Tools;
using Xunit;

namespace ScopePanel.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the constructor and Dispose bracket every test
    /// with its own empty folder.
    /// </summary>
    public class FileTests : IDisposable
    {
        /// <summary>
        /// The GUID suffix keeps the folder unique, so tests never read each other's files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "FileTests-" + Guid.NewGuid().ToString("N"));

        public FileTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes subfolders created by tests, such as the Desktop
            // and config folders used by Save All.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ExportedTracesAreDrawnAgainWhenImported()
        {
            string file = Path.Combine(folder, "traces.csv");
            List<double> recorded;
            using (ScopeSession session = new ScopeSession())
            {
                session.AddRow("channelWidget", "Speed");
                Acquire(session);
                // Only the Speed channel was added, so exactly one trace holds points, and Single
                // fails if none or several do.
                TraceData trace = Configuration(session).TraceDataList.Single(t => t.Data.Count > 0);
                // Values are taken in key order, which is the order they are compared against the
                // chart of the second session.
                recorded = trace.Data.OrderBy(p => p.Key).Select(p => p.Value).ToList();
                Assert.NotEmpty(recorded);
                session.File = file;
                session.Tool("export").PerformClick();
                Assert.True(File.Exists(file));
            }
            // A fresh session holds nothing from the first one, so anything drawn can only come
            // from the imported file.
            using (ScopeSession session = new ScopeSession())
            {
                session.File = file;
                // Import runs through the function manager instead of the toolbar, which also
                // covers that path to the same service.
                session.Window.RunFunction("ScopeImportService");
                session.Pump();
                Assert.Empty(session.Messages);
                Assert.Equal(recorded, ChartPoints(session)["Speed"]);
            }
        }

        [Fact]
        public void ImportAndExportProblemsShowTheirErrorDialogs()
        {
            string notTraces = Path.Combine(folder, "notes.csv");
            // This file is semicolon-separated text that is not an exported trace, so import
            // rejects it as invalid.
            File.WriteAllText(notTraces, "time;speed\n0;1\n");
            string empty = Path.Combine(folder, "empty.csv");
            using (ScopeSession session = new ScopeSession())
            {
                session.File = notTraces;
                session.Tool("import").PerformClick();
                Assert.Equal(new[] { Text("Exception_ImportTrace_InvalidFile") }, session.Messages);
                // After the error the toolbar must be enabled again; otherwise a failed import
                // would leave the user locked out.
                Assert.True(session.Panel<Tools>("toolBar").Enabled);

                session.Messages.Clear();
                session.File = empty;
                // With no channel added, the export writes a file without trace data and shows no
                // message, because only the later import failure is expected.
                session.Window.RunFunction("ScopeExportService");
                session.Window.RunFunction("ScopeImportService");
                Assert.Equal(new[] { Text("Exception_ImportTrace_Failed") }, session.Messages);

                session.Messages.Clear();
                // The missing subfolder is never created, so writing the export fails and shows
                // the export error.
                session.File = Path.Combine(folder, "missing", "traces.csv");
                session.Tool("export").PerformClick();
                Assert.Equal(new[] { Text("Exception_ExportTrace_Failed") }, session.Messages);
            }
        }

        [Fact]
        public void OpeningASavedConfigurationRestoresEveryWidget()
        {
            string file = Path.Combine(folder, "scope.ps3sconfig");
            string preset;
            using (ScopeSession session = new ScopeSession())
            {
                session.AddRow("channelWidget", "Speed");
                // The sampling-rate combo is read from the channel widget, so its preset text can
                // be compared after the configuration is reopened.
                ComboBox presets = ScopeSession.Get<ComboBox>(session.Panel<ChannelWidget>("channelWidget"), "cmbSamplingRateLevel");
                // Raises the combo's non-public SelectionChangeCommitted handler as a user's pick
                // would, before index 1 is set and its text kept as the expected preset.
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(presets, new object[] { EventArgs.Empty });
                presets.SelectedIndex = 1;
                preset = presets.Text;
                session.AddRow("triggerWidget", "Speed");
                session.AddRow("settingsWidget", "SpeedReference");
                // Capture is toggled on so the capture-data widget is visible and can take a row,
                // which then goes into the saved file.
                session.Tool("capture").PerformClick();
                session.AddRow("captureDataWidget", "Temperature");
                session.File = file;
                session.Tool("saveConfig").PerformClick();
                Assert.Empty(session.Messages);
            }
            using (ScopeSession session = new ScopeSession())
            {
                // The second session switches to fast scope first, so the later check that slow
                // scope is checked shows the opened file restored the scope type.
                session.Tool("fastScopeToolStripMenuItem").PerformClick();
                ChannelWidget channels = session.Panel<ChannelWidget>("channelWidget");
                session.AddRow("channelWidget", "Current");
                session.AddRow("channelWidget", "Torque");
                // The colour of the last added row is kept; after the file replaces the rows, a
                // newly added row should get this colour again.
                System.Drawing.Color replaced = Rows<ChannelRowControl>(channels).Last().ChannelColor;
                session.File = file;
                // Answering No to the overwrite question must leave the two rows added in this
                // session untouched.
                session.Answer = DD.FM.MsgBt.No;
                session.Window.RunFunction("ScopeOpenConfigurationService");
                session.Pump();
                Assert.Equal(2, Rows<ChannelRowControl>(channels).Count);
                session.Answer = DD.FM.MsgBt.Yes;
                session.Window.RunFunction("ScopeOpenConfigurationService");
                session.Pump();
                // Both open attempts ask the overwrite question once, and the accepted one shows
                // no further message.
                Assert.Equal(new[] { Text("Message_ConfigOverwrite"), Text("Message_ConfigOverwrite") }, session.Messages);
                Assert.True(session.FunctionChecked("ScopeSlowService") && !session.FunctionChecked("ScopeFastService"));
                // Every widget then shows exactly the single row saved by the first session, and
                // the other fast-scope rows are gone.
                Assert.Equal("Motor/Speed", Rows<ChannelRowControl>(session.Panel<ChannelWidget>("channelWidget")).Single().ParameterPath);
                Assert.Equal(preset, ScopeSession.Get<ComboBox>(session.Panel<ChannelWidget>("channelWidget"), "cmbSamplingRateLevel").Text);
                Assert.Single(Rows<TriggerControl>(session.Panel<TriggerWidget>("triggerWidget")));
                Assert.Single(Rows<SettingsRow>(session.Panel<ParameterSettingsWidget>("settingsWidget")));
                Assert.Single(Rows<CaptureRowControl>(session.Panel<CaptureDataWidget>("captureDataWidget")));

                // The rows the opened configuration replaced give their colours back.
                session.AddRow("channelWidget", "Current");
                Assert.Equal(replaced, Rows<ChannelRowControl>(channels).Last().ChannelColor);
            }
        }

        [Fact]
        public void OpeningAConfigurationOfAnotherDeviceOrADamagedOneShowsTheError()
        {
            string saved = Path.Combine(folder, "saved.ps3sconfig");
            string otherDevice = Path.Combine(folder, "other.ps3sconfig");
            string otherParameter = Path.Combine(folder, "parameter.ps3sconfig");
            // Three broken copies are made from one saved file: another device name, a changed
            // parameter path, and the first half of the text.
            string damaged = Path.Combine(folder, "damaged.ps3sconfig");
            using (ScopeSession session = new ScopeSession())
            {
                session.AddRow("channelWidget", "Speed");
                session.File = saved;
                session.Window.RunFunction("ScopeSaveConfigurationService");
                string text = File.ReadAllText(saved);
                // Changing either the device attribute or the parameter path must produce the
                // device mismatch error, while the truncated file produces the invalid file error.
                File.WriteAllText(otherDevice, text.Replace("Device=\"Drive\"", "Device=\"Pump\""));
                File.WriteAllText(otherParameter, text.Replace("Motor/Speed", "Motor/Flow"));
                File.WriteAllText(damaged, text.Substring(0, text.Length / 2));

                foreach (string file in new[] { otherDevice, otherParameter, damaged })
                {
                    session.Messages.Clear();
                    session.File = file;
                    // The default Answer is Yes, so each open accepts the overwrite question first
                    // and only then reports the error.
                    session.Tool("openConfig").PerformClick();
                    string expected = file == damaged ? "Exception_OpenConfig_InvalidFile" : "Exception_OpenConfig_DeviceMisMatch";
                    Assert.Equal(new[] { Text("Message_ConfigOverwrite"), Text(expected) }, session.Messages);
                }
                // After all three failures, the row from before the open attempts is still the
                // only row.
                Assert.Equal("Motor/Speed", Rows<ChannelRowControl>(session.Panel<ChannelWidget>("channelWidget")).Single().ParameterPath);
            }
        }

        [Fact]
        public void SaveAllNamesAndWritesAConfigurationAndATraceFileOnTheDesktop()
        {
            string desktop = Path.Combine(folder, "Desktop");
            Directory.CreateDirectory(desktop);
            Directory.CreateDirectory(Path.Combine(folder, "config"));
            // The user-dirs file in the XDG config home names the Desktop folder, so on platforms
            // that follow that convention Save All writes into the test's Desktop folder and not
            // the real one.
            File.WriteAllText(Path.Combine(folder, "config", "user-dirs.dirs"), "XDG_DESKTOP_DIR=\"" + desktop + "\"\n");
            // The previous value is kept so the finally block can restore it, even when it was
            // null.
            string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, "config"));
            try
            {
                using (ScopeSession session = new ScopeSession())
                {
                    session.AddRow("channelWidget", "Speed");
                    Acquire(session);
                    session.Tool("saveAll").PerformClick();
                    // Sorted by name, "scopeconfig_…" comes before "scopetrace_…" because 'c'
                    // sorts before 't', so files[0] is the configuration and files[1] is the
                    // trace.
                    string[] files = Directory.GetFiles(desktop).OrderBy(f => f).ToArray();
                    Assert.Equal(2, files.Length);
                    // One message names both files in the resource format, with the configuration
                    // path first.
                    Assert.Equal(new[] { string.Format(Text("Message_Save_Scope_Configuration_Trace"), files[0], files[1]) }, session.Messages);
                    Assert.Matches(@"scopeconfig_[-0-9]+\.ps3sconfig$", files[0]);
                    Assert.Matches(@"scopetrace_[-0-9]+\.ps3trace$", files[1]);
                    Assert.Contains("Motor/Speed", File.ReadAllText(files[0]));
                    // Line index 1 of the trace file, the second line, must mention the channel
                    // name.
                    Assert.Contains("Speed", File.ReadAllLines(files[1])[1]);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            }
        }

        [Fact]
        public void CopyTraceWritesTheChartInTheFormatOfTheExtensionOrFilter()
        {
            using (ScopeSession session = new ScopeSession())
            {
                session.AddRow("channelWidget", "Speed");
                Acquire(session);
                // Each file name maps to the leading bytes its image format must start with; the
                // name with no extension expects the same bytes as .png, so PNG is the fallback.
                Dictionary<string, byte[]> formats = new Dictionary<string, byte[]>
                {
                    { "trace.bmp", new byte[] { 0x42, 0x4D } },
                    { "trace.jpeg", new byte[] { 0xFF, 0xD8 } },
                    { "trace.png", new byte[] { 0x89, 0x50, 0x4E, 0x47 } },
                    { "trace", new byte[] { 0x89, 0x50, 0x4E, 0x47 } },
                };
                foreach (KeyValuePair<string, byte[]> format in formats)
                {
                    session.File = Path.Combine(folder, format.Key);
                    session.Tool("copyTrace").PerformClick();
                    // Only as many leading bytes as the expected header has are compared, so the
                    // rest of the image content does not matter.
                    Assert.Equal(format.Value, File.ReadAllBytes(session.File).Take(format.Value.Length));
                }
                session.File = Path.Combine(folder, "menu.png");
                // The menu function writes the same image as the toolbar item, and its size must
                // equal the chart control's size.
                session.Window.RunFunction("ScopeCopyTraceImageService");
                using (System.Drawing.Image image = System.Drawing.Image.FromFile(session.File))
                {
                    Assert.Equal(session.Panel<TraceWidget>("traceWidget").ScopeControl.Size, image.Size);
                }
            }
        }

        [Fact]
        public void CopyTraceToAFileOfUnknownExtensionWritesNothing()
        {
            using (ScopeSession session = new ScopeSession())
            {
                session.File = Path.Combine(folder, "trace.gif");
                session.Window.RunFunction("ScopeCopyTraceImageService");
                // The folder holds nothing else in this test, so an empty folder shows that no
                // file was written, and no message was shown either.
                Assert.Empty(Directory.GetFiles(folder));
                Assert.Empty(session.Messages);
            }
        }

        [Fact]
        public void FftSettingsChosenInTheDialogAreAppliedToTheFftView()
        {
            using (ScopeSession session = new ScopeSession())
            {
                session.AddRow("channelWidget", "Speed");
                Acquire(session);
                // The dialog is driven in place of a person: the starting point must start at "0",
                // then it is set to 5, index 1 is picked in both combos, and OK is pressed.
                session.PanelAnswer = panel =>
                {
                    Assert.Equal("0", ScopeSession.Get<TextBox>(panel, "txtStartingPoint").Text);
                    ScopeSession.Get<TextBox>(panel, "txtStartingPoint").Text = "5";
                    ScopeSession.Get<ComboBox>(panel, "cmbNberOfPoints").SelectedIndex = 1;
                    ScopeSession.Get<ComboBox>(panel, "cmbDisplayMode").SelectedIndex = 1;
                    ScopeSession.Get<Button>(ScopeSession.Get<Control>(panel, "commandBar"), "okButton").PerformClick();
                };
                session.Tool("fftSettings").PerformClick();
                session.Pump();
                Assert.Empty(session.Messages);
                Assert.Equal(TraceDisplayType.ScopeFFT, session.Panel<TraceWidget>("traceWidget").ScopeControl.DisplayType);
                // With the 256-point setting chosen, the FFT view draws 129 values for Speed.
                Assert.Equal(129, ChartPoints(session)["Speed"].Count);
                FftSettings settings = Configuration(session).FftSettings;
                // Index 1 of each combo ends up as 256 points and Amplitude mode in the stored
                // settings.
                Assert.Equal(new object[] { 5, 256, FftDisplayMode.Amplitude }, new object[] { settings.StartingPoint, settings.NumberOfPoints, settings.FftDisplayMode });

                // Opened with no settings, the dialog offers and returns the defaults.
                session.PanelAnswer = panel => ScopeSession.Get<Button>(ScopeSession.Get<Control>(panel, "commandBar"), "okButton").PerformClick();
                // ShowDialog returns an object array whose first element is itself an array; its
                // second element holds the FftSettings.
                FftSettings defaults = (FftSettings)((object[])ScopeGUI.Services.DialogService.ShowDialog("FftConfiguration", session.Window.Kernel)[0])[1];
                Assert.Equal(new object[] { 0, 128, FftDisplayMode.Power }, new object[] { defaults.StartingPoint, defaults.NumberOfPoints, defaults.FftDisplayMode });
            }
        }

        [Fact]
        public void FftSettingsWithoutATraceShowTheControllersError()
        {
            using (ScopeSession session = new ScopeSession())
            {
                bool shown = false;
                // The flag stays false only if the dialog panel is never shown.
                session.PanelAnswer = panel => shown = true;
                session.Window.RunFunction("ScopeFFTConfigurationService");
                Assert.False(shown);
                // The controller's refusal without a trace is the single message, and its text
                // must contain "no trace".
                Assert.Contains("no trace", Assert.Single(session.Messages));
            }
        }

        [Fact]
        public void SwitchingToTheFastScopeAsksFirstAndReloadsTheWidgets()
        {
            using (ScopeSession session = new ScopeSession())
            {
                Tools toolBar = session.Panel<Tools>("toolBar");
                ChannelWidget channels = session.Panel<ChannelWidget>("channelWidget");
                Assert.True(toolBar.SlowScopeChecked);
                session.AddRow("channelWidget", "Speed");
                System.Drawing.Color first = Rows<ChannelRowControl>(channels).Single().ChannelColor;
                TriggerWidget triggers = session.Panel<TriggerWidget>("triggerWidget");
                Acquire(session);
                session.AddRow("triggerWidget", "Speed");
                // The slow trigger condition's high level is recorded so it can be compared after
                // switching to fast scope and back.
                string slowLevel = WidgetTests.Conditions(session, 0).Single().HighLevel;

                // Answering No to the type-change question must leave the controller on slow
                // scope.
                session.Answer = DD.FM.MsgBt.No;
                session.Tool("fastScopeToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { Text("USER_CONFIRMATION_ON_TYPE_CHANGE") }, session.Messages);
                Assert.Equal(ScopeType.SlowScope, session.Window.Brick.Controller.SelectedScopeType);

                session.Answer = DD.FM.MsgBt.Yes;
                session.Tool("fastScopeToolStripMenuItem").PerformClick();
                session.Pump();
                Assert.Equal(ScopeType.FastScope, session.Window.Brick.Controller.SelectedScopeType);
                Assert.True(toolBar.FastScopeChecked && !toolBar.SlowScopeChecked);
                Assert.True(session.FunctionChecked("ScopeFastService") && !session.FunctionChecked("ScopeSlowService"));
                // Fast scope starts with no channel rows and an empty chart, so no slow-scope
                // content is visible there.
                Assert.Empty(Rows<ChannelRowControl>(channels));
                Assert.All(ChartPoints(session).Values, Assert.Empty);
                session.AddRow("channelWidget", "Current");
                // The colour freed by the hidden slow row is handed out again, so the first fast
                // row gets the same colour as the first slow row.
                Assert.Equal(first, Rows<ChannelRowControl>(channels).Single().ChannelColor);
                Assert.Empty(Rows<TriggerControl>(triggers));
                session.AddRow("triggerWidget", "Speed");
                // A fast-scope trigger is changed, in level, view and start/stop mode, so its
                // conditions are different from the slow ones.
                WidgetTests.TypeLevel(Rows<TriggerControl>(triggers).Single(), "dynamicEdit_ControlH", "2000");
                WidgetTests.Pick(ScopeSession.Get<ComboBox>(triggers, "cmbTriggerView"), 1);
                WidgetTests.PickById(ScopeSession.Get<ComboBox>(ScopeSession.Get<ModeDelay>(triggers, "modeDelayControl"), "cmbMode"), "StartStop");

                session.Window.RunFunction("ScopeSlowService");
                session.Pump();
                // The count is still the two type-change questions, so switching back through the
                // function asks nothing more.
                Assert.Equal(2, session.Messages.Count);
                Assert.True(toolBar.SlowScopeChecked && !toolBar.FastScopeChecked);
                Assert.True(session.FunctionChecked("ScopeSlowService") && !session.FunctionChecked("ScopeFastService"));
                Assert.Equal("Motor/Speed", Rows<ChannelRowControl>(channels).Single().ParameterPath);
                Assert.Equal("Motor/Speed", Rows<TriggerControl>(triggers).Single().ParameterPath);
                // The slow trigger level survives the round trip through fast scope.
                Assert.Equal(slowLevel, WidgetTests.Conditions(session, 0).Single().HighLevel);

                // Each switch shows the rows of the type switched to, and both types keep their conditions.
                session.Window.RunFunction("ScopeFastService");
                session.Pump();
                Assert.Single(Rows<StartStopTrigger>(triggers));
                Assert.Equal(2, Rows<TriggerControl>(triggers).Count);
                session.Window.RunFunction("ScopeSlowService");
                session.Pump();
                session.Window.RunFunction("ScopeFastService");
                session.Pump();
                Assert.Equal(2, Rows<TriggerControl>(triggers).Count);
                // The configuration keeps the slow trigger condition on Speed, and every fast
                // trigger list also keeps its single Speed condition.
                Assert.Equal("Motor/Speed", Configuration(session).GetScope(ScopeType.SlowScope).Triggers.ActiveTrigger.TriggerList[0].SetConditions.Single().Path);
                Assert.All(Configuration(session).GetScope(ScopeType.FastScope).Triggers.ActiveTrigger.TriggerList, list => Assert.Equal("Motor/Speed", list.SetConditions.Single().Path));
            }
        }

        /// <summary>
        /// A text of the panel's resources, as the user reads it.
        /// </summary>
        private static string Text(string name)
        {
            // The resource manager looks strings up for the current UI culture, so the expected
            // text matches what the panel showed.
            return new System.Resources.ResourceManager("ScopePanel.Properties.Resources", typeof(Tools).Assembly).GetString(name);
        }

        private static ScopeConfiguration Configuration(ScopeSession session)
        {
            // The service is cast to the concrete ScopeConfiguration so tests can read trace data,
            // FFT settings and scopes directly.
            return (ScopeConfiguration)session.Window.Brick.ServicesManager.GetService<IScopeConfiguration>();
        }

        /// <summary>
        /// Runs a short acquisition with the trace widget's Start and Stop buttons.
        /// </summary>
        private static void Acquire(ScopeSession session)
        {
            TraceWidget trace = session.Panel<TraceWidget>("traceWidget");
            ScopeSession.Get<Button>(trace, "btnStartTrace").PerformClick();
            // Messages are processed for 300 ms between start and stop so the acquisition has time
            // to record points.
            session.Pump(300);
            ScopeSession.Get<Button>(trace, "btnStopTrace").PerformClick();
            // The controller must get back to READY within WaitFor's default ten seconds, or the
            // test fails here.
            Assert.True(session.WaitFor(() => session.Window.Panel.ScopesStatusManagement == ScopeStates.READY));
            session.Pump();
        }

        /// <summary>
        /// The values drawn in the chart, by channel name.
        /// </summary>
        private static Dictionary<string, List<double>> ChartPoints(ScopeSession session)
        {
            object chart = session.Panel<TraceWidget>("traceWidget").ScopeControl;
            Dictionary<string, List<double>> points = new Dictionary<string, List<double>>();
            // The chart's non-public "channels" field is read, and each channel's non-public
            // Traces property gives its traces.
            foreach (object channel in ScopeSession.Get<IEnumerable>(chart, "channels"))
            {
                List<double> values = new List<double>();
                foreach (object trace in (IEnumerable)channel.GetType().GetProperty("Traces", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(channel))
                {
                    // Each trace's "ys" values are appended in order, so several traces of one
                    // channel form one list.
                    values.AddRange(ScopeSession.Get<List<double>>(trace, "ys"));
                }
                // The key is the channel's public Name; a later channel with the same name
                // replaces the earlier entry.
                points[(string)channel.GetType().GetProperty("Name").GetValue(channel)] = values;
            }
            return points;
        }

        /// <summary>
        /// The rows of type T a widget shows.
        /// </summary>
        private static List<T> Rows<T>(Control widget) where T : Control
        {
            List<T> rows = new List<T>();
            foreach (Control child in widget.Controls)
            {
                // Search goes depth-first and keeps descending into a matching control too, so
                // rows nested inside a row are also returned.
                if (child is T)
                {
                    rows.Add((T)child);
                }
                rows.AddRange(Rows<T>(child));
            }
            return rows;
        }
    }
}
