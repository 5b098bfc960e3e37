/*
 * Implements a Windows Forms view that hosts a ScopeControl chart and a toolbar with start, stop,
 * force trigger, keep trace, grid, multi view, full screen and help buttons. A TraceController is
 * attached through Presenter, which also points the controller back at this view. Button commands
 * go to the presenter, and chart events about trace selection, removal and comments go to it or to
 * the bound configuration. LoadData binds an IScopeConfiguration and subscribes to its acquisition
 * events, which are marshalled onto the UI thread before they change buttons, the status label or
 * the progress bar. Toolbar, ColorManager and LoadData must be set before the members that
 * dereference them are used, such as DisplayType, ScopesStatusManagement, AddChannel(TraceData)
 * and UpdateTrace.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel.Design;

using ArchitectureLayer.Architecture;
using Oscilloscope.Graph;
using Oscilloscope.Graph.Components;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.Controller;
using ScopeGUI.IView;
using ScopeGUI.Services;
using DD.FM;
using GUILibraryInterfaces.Architecture;
using GUILibraryInterfaces.Oscilloscope;
using Oscilloscope.Graph.Data;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Drawing;
using ScopeGUI;
using ScopePanel.CommonControls;

namespace ScopePanel.Widgets.Trace
{
    using Properties = ScopePanel.Properties.Resources;

    /// <summary>
    /// Hidden from the designer toolbox by ToolboxItem(false). Almost all drawing is forwarded to
    /// scopeControl and all acquisition commands to presenter. The widget itself keeps only the
    /// sampling values, the keep trace flags and the state needed to enable buttons.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class TraceWidget : UserControl, ITraceView, IUICulture
    {
        /// <summary>
        /// This delegate is declared to invoke the UpdateTrace method in case of crossthread violation
        /// </summary>
        /// <param name="traceId"></param>
        /// <param name="data"></param>
        private delegate void InvokeUpdateTrace(string traceId, Dictionary<double, double> data);

        /// <summary>
        /// This delegate is declared to invoke SetForceTriggerVisible method in case of crossthread violation
        /// </summary>
        /// <param name="isVisible"></param>
        private delegate void InvokeSetForceTriggerVisible(bool isVisible);

        /// <summary>
        /// This event is raised to invoke the FullScreen method when the full screen button of the toolbar is clicked
        /// </summary>
        public event EventHandler<EventArgs> TraceFullScreenEvent = delegate { };

        /// <summary>
        /// Raised by the KeepTrace setter on every assignment, even when the value does not change.
        /// The empty delegate means it can be invoked without a null check.
        /// </summary>
        public event EventHandler KeepTraceChanged = delegate { };

        /// <summary>
        /// Raised by the help button click, which passes the button as sender and the original
        /// event args.
        /// </summary>
        public event EventHandler<EventArgs> ShowHelpEvent = delegate { };

        /// <summary>
        /// Tooltip declared for the hints that appear when the mouse hovers some commands
        /// </summary>
        private readonly ToolTip toolTip;

        /// <summary>
        /// Flag for forcetrigger support for PLC device
        /// </summary>
        private bool forceTriggerSupported;

        /// <summary>
        /// Flag for keeping the trace
        /// </summary>
        private bool keepTrace;

        /// <summary>
        /// Declaration of a variable of type IKernel
        /// </summary>
        private readonly IKernel kernel;

        /// <summary>
        /// Time after which scope data recording will stop
        /// </summary>
        private int remainingRecordingTime;

        /// <summary>
        /// Flag to check whether remaining recording time will be displayed on the GUI
        /// </summary>
        private bool remainingRecordingTimeVisible;

        /// <summary>
        /// Flag to check whether remaining recording time is available
        /// </summary>
        private bool supportedRemainingRecordingTime;

        /// <summary>
        /// Assigned only through the write-only ColorManager property. AddChannel(TraceData) and
        /// RemoveChannel(string) dereference it, so it must be set before either runs.
        /// </summary>
        private TraceColorManager colorManager;

        /// <summary>
        /// Last sampling duration given to the widget. It is applied to scopeControl again when
        /// acquisition starts and after multi view is toggled, because those steps can change the
        /// chart layout.
        /// </summary>
        private double _samplingDuration;

        /// <summary>
        /// Set by LoadData. Only the KeepTrace setter checks it for null; every other member that
        /// reads it needs LoadData to have run first.
        /// </summary>
        private IScopeConfiguration scopeConfiguration;

        /// <summary>
        /// Current scope state as set through ScopesStatusManagement. It decides which buttons
        /// UpdateButtonStatus enables.
        /// </summary>
        private ScopeStates scopesStatusManagement;

        /// <summary>
        /// State held just before the latest ScopesStatusManagement assignment. It is used to
        /// detect a generic trace scope leaving TimedRun.
        /// </summary>
        private ScopeStates lastScopeState;

        private TraceController presenter;

        /// <summary>
        /// Mirror of the chart display type. It is pushed to scopeControl only when the value
        /// actually changes.
        /// </summary>
        private TraceDisplayType displayType;

        /// <summary>
        /// Window size kept for GenericTrace scopes. It is applied together with _samplingDuration
        /// when acquisition starts.
        /// </summary>
        private double _windowSize;

        /// <summary>
        /// Controls created by InitializeComponent. pnlTraceToolbar holds the buttons, the status
        /// label and the progress bar, and pnlChart holds scopeControl.
        /// </summary>
        private GradientPanel pnlTraceToolbar;
        private Label lblRecordingStatus;
        private ToggleButton btnFullScreen;
        private ToggleButton btnShowGrid;
        private ToggleButton btnMultiView;
        private Button btnForceTrigger;
        private Button btnStopTrace;
        private Button btnStartTrace;
        private Panel pnlChart;
        private IContainer components;
        private ScopeControl scopeControl;
        private ToggleButton btnKeepTrace;
        private PSProgressBar pbRemainingTime;
        private Button btnHelp;

        /// <summary>
        /// Write-only, because the widget only allocates and releases colors through the manager
        /// and never hands it out again.
        /// </summary>
        public TraceColorManager ColorManager
        {
            set { colorManager = value; }
        }

        /// <summary>
        /// Scope toolbar
        /// </summary>
        public Tools Toolbar { get; set; }

        /// <summary>
        /// Constructor of TraceWidget class
        /// </summary>
        /// <param name="kernel"></param>        
        public TraceWidget(IKernel kernel)
        {
            // Stored before anything else because the comment and warning dialogs pass it to
            // DialogService.
            this.kernel = kernel;
            InitializeComponent();
            // The tooltip has to exist before SetLanguage runs, and SetLanguage has to come after
            // InitializeComponent, because it attaches tooltips to buttons that
            // InitializeComponent creates.
            toolTip = new ToolTip();
            this.SetLanguage();
            //Add Subscription to Trace Events
            scopeControl.TraceSelected += scopeTrace_TraceSelected;
            scopeControl.TraceRemoved += scopeTrace_TraceRemoved;
            scopeControl.TraceCommentAdd += scopeTrace_TraceCommentAdd;
            // InitializeComponent leaves gridlines off. Turning them on here and checking the grid
            // button keeps the chart and the toggle in the same state from the start.
            scopeControl.ShowGridlines = true;
            btnShowGrid.Checked = true;
        }

        /// <summary>
        /// Gives callers access to the inner chart. AddTraceComment also reads the current
        /// selection through it.
        /// </summary>
        public ScopeControl ScopeControl
        {
            get
            {
                return scopeControl;
            }
        }

        /// <summary>
        /// Handles the chart's request to comment a trace. It scans TraceDataList for the first
        /// entry whose Id matches the event's trace id and shows the AddTraceComment dialog
        /// prefilled with that trace's current comment. If no entry matches, nothing happens.
        /// </summary>
        private void scopeTrace_TraceCommentAdd(object sender, TraceEventArgs args)
        {            
            foreach (TraceData trace in scopeConfiguration.TraceDataList)
            {
                if (trace.Id.Equals(args.TraceId))
                {
                    // A null return means the dialog panel could not be shown. The user then gets
                    // an error message that names the missing "AddTraceComment" panel, and the
                    // comment stays as it was.
                    object[] dialogResult = DialogService.ShowDialog("AddTraceComment", kernel, 
                        new object[] { trace.Comments });

                    if (dialogResult == null)
                    {
                        List<string> msgParam = new List<string>();
                        msgParam.Add(string.Format(Properties.Exception_DialogPanelNotDefined, "AddTraceComment"));

                        DialogService.DisplayMessageDialogBox(
                            new MsgConf(MsgIco.Error, MsgStyle.OK, MsgBt.OK, Properties.Message_Title_Error), kernel, msgParam);

                        return;
                    }

                    // The dialog result is read as a nested array: element 0 is the button text
                    // and element 1 is the edited comment.
                    object[] result = dialogResult[0] as object[];

                    // Both early exits leave the comment untouched. Break ends the search just as
                    // return would, because only the first matching trace is ever handled.
                    if (result == null) { return; }//Dialog canceled
                    if (result.Length == 0) { break; }

                    string buttonClicked = result[0] as string;
                    // Any button other than "OK" leaves the stored comment as it was.
                    if (!buttonClicked.Equals("OK")) { break; }

                    trace.Comments = result[1] as string;
                    // Stops after the first matching trace, so duplicate ids never get a second
                    // dialog.
                    break;
                }
            }
        }

        /// <summary>        
        /// Obtains or sets the border color of the control.
        /// </summary>
        [Browsable(true)]
        public Color BorderColor
        {
            // Reads the color field that is declared further down in the Fields region; its
            // default is SystemColors.ButtonShadow.
            get { return color; }
            set
            {
                color = value;
                // Setting the color invalidates the control so it repaints.
                Invalidate(Bounds);
            }
        }
        /// <summary>
        /// Sets & initializes the traceview
        /// </summary>
        public TraceController Presenter
        {
            set
            {
                presenter = value;
                // The back reference lets the controller drive this widget through ITraceView. The
                // property has no getter, so the controller can only be replaced, never read back.
                presenter.View = this;
            }
        }

        public TraceDisplayType DisplayType 
        {
          
            get { return displayType; }
            set
            {
                // Assigning the same value does nothing. A new value reaches scopeControl and
                // brings the toolbar FFT switch into line with it.
                if (displayType != value)
                {
                    displayType = value;
                    scopeControl.DisplayType = displayType;
                    // For example, changing from ScopeFFT to Scope while the switch is checked
                    // unchecks it, and changing to ScopeFFT checks it. Toolbar must be assigned,
                    // or this line throws.
                    if (!(displayType == TraceDisplayType.ScopeFFT) && Toolbar.SwitchFftChecked)
                    {
                        Toolbar.SwitchFftChecked = false;
                    }
                    else if(displayType == TraceDisplayType.ScopeFFT)
                    {
                        Toolbar.SwitchFftChecked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Adds channel to the scope
        /// </summary>
        /// <param name="channelData">ChannelData object is used as the parameter</param>
        public void AddChannel(ChannelData channelData)
        {
            // The Y axis label defaults to a single space rather than an empty string, so an empty
            // or null AxisLabelY never reaches the chart.
            string yAxisLabel = " ";
            if (!string.IsNullOrEmpty(channelData.ActiveTraceData.AxisLabelY))
            {
                yAxisLabel = channelData.ActiveTraceData.AxisLabelY;
            }

            // The channel name is the first parameter caption. When that caption is null or empty,
            // the parameter Id is used instead.
            string name = channelData.ChannelParamInfo.ParameterCaption(0);

            if (string.IsNullOrEmpty(name))
            {
                name = channelData.ChannelParamInfo.Id;
            }

            // The chart channel uses the ChannelData id, and its color and visibility come from
            // the channel's parameter info, so the channel keeps its configured color.
            ChannelGraphInfo channelInfo = new ChannelGraphInfo(channelData.Id, //Channel ID
                                                            name,
                                                            channelData.ActiveTraceData.AxisLabelX, //AxisLabelX
                                                            yAxisLabel,
                                                            channelData.ChannelParamInfo.ChannelColor, //Color
                                                            channelData.ChannelParamInfo.ChannelEnabled); //Visibility

            // Device name and parameter path identify the channel for later unit changes, which
            // ChannelParamInfo_UnitChanged passes to scopeControl.UpdateUnit.
            channelInfo.DeviceName = channelData.ChannelParamInfo.DeviceName;
            channelInfo.ParameterPath = channelData.ChannelParamInfo.Path;

            // A new channel takes the chart's current grid setting, so channels added after the
            // grid button was toggled still match it.
            channelInfo.ShowGridLines = scopeControl.ShowGridlines;

            //Add each channel
            scopeControl.AddChannel(channelInfo);

            //Add trace within a channel
            var trace = new TraceGraphInfo(channelData.ActiveTraceData.Id, //TraceId
                                         channelData.Id, //ChannelId
                                         TraceAge.Current, //TraceAge
                                         channelData.ActiveTraceData.Type); //TraceType            
            // Only the active trace is added, as TraceAge.Current and under the channel id. The
            // older keep trace slots are added later by UpdateChannel.
            scopeControl.AddTrace(trace, channelData.Id);

            // Points are loaded after the trace is registered with the chart, and the view is then
            // refreshed and rescaled so the new data fits.
            trace.AddTracePoints(channelData.ActiveTraceData.Data);

            scopeControl.RefreshScopeControl();
            scopeControl.AutoScale();
            // Unsubscribing before subscribing keeps a single handler when the same ChannelData is
            // added again.
            channelData.ChannelParamInfo.UnitChanged -= ChannelParamInfo_UnitChanged;
            // The handler is removed and then added again, so adding the same ChannelData more
            // than once leaves a single subscription.
            channelData.ChannelParamInfo.UnitChanged += ChannelParamInfo_UnitChanged;
        }

        /// <summary>
        /// Passes a unit change to the chart, which finds the channel by device name and parameter
        /// path.
        /// </summary>
        private void ChannelParamInfo_UnitChanged(object sender, UnitChangedEventArgs e)
        {
            scopeControl.UpdateUnit(e.DeviceName, e.Path, e.Unit);
        }

        /// <summary>
        /// Adds a channel for a bare TraceData, where the channel and its single trace share
        /// traceData.Id. The next unused color is taken from colorManager and marked used, so the
        /// following call gets a different color; RemoveChannel(string) gives it back.
        /// </summary>
        public void AddChannel(TraceData traceData)
        {
            string yAxisLabel = " ";
            if (!string.IsNullOrEmpty(traceData.AxisLabelY))
            {
                yAxisLabel = traceData.AxisLabelY;
            }

            Color color = colorManager.GetUnUsedColor();
            colorManager.SetColorAsUsed(color);

            // Uses the trace name when it is set; otherwise it falls back to the parameter id.
            string name = string.IsNullOrEmpty(traceData.Name) ? traceData.ParameterId : traceData.Name;

            ChannelGraphInfo channelInfo = new ChannelGraphInfo(traceData.Id, //Channel ID
                                                            name,//Name
                                                            traceData.AxisLabelX, //AxisLabelX
                                                            yAxisLabel,
                                                            color); //Color

            channelInfo.ShowGridLines = scopeControl.ShowGridlines;

            scopeControl.AddChannel(channelInfo);

            var trace = new TraceGraphInfo(traceData.Id, //TraceId
                                         traceData.Id, //ChannelId
                                         TraceAge.Current, //TraceAge
                                         traceData.Type); //TraceType            
            scopeControl.AddTrace(trace, traceData.Id);

            trace.AddTracePoints(traceData.Data);

            scopeControl.RefreshScopeControl();
            // Goes through the AutoScale wrapper, which forwards to scopeControl.AutoScale like
            // the ChannelData overload does.
            AutoScale();
        }

        public void ClearDataPoints()
        {
            scopeControl.ClearDataPoints();
        }

        /// <summary>
        /// The presenter deletes the traces first. Then the configuration's next-active-trace
        /// counter is reset so keep trace numbering starts over, and the chart is redrawn.
        /// </summary>
        public void DeleteAllTrace()
        {
            this.presenter.DeleteAllTrace();
            scopeConfiguration.ResetNextActiveTrace();
            scopeControl.RefreshScopeControl();
        }

        /// <summary>
        /// Clears the traces in the trace display
        /// </summary>
        public void ClearTraceHMI()
        {
            scopeControl.ClearTraceHMI();
        }

        /// <summary>
        /// Clears the datapoints of a particular trace
        /// </summary>
        /// <param name="traceId"></param>
        public void ClearDataPoints(string traceId)
        {
            scopeControl.ClearDataPoints(traceId);
        }


        /// <summary>
        /// The duration is kept as well as applied, so PrepareScopeDataAcquisition and
        /// btnMultiView_Click can apply it again later.
        /// </summary>
        public void SetTraceSampling(double samplingDuration)
        {
            _samplingDuration = samplingDuration;
            scopeControl.SetTraceSampling(samplingDuration);
        }

        /// <summary>
        /// Calling this method is too check whether any data exists in the scope display
        /// </summary>
        /// <returns>True if any data exists else false</returns>

        private bool IsTracePresentInKeepTrace()
        {
            // Stays false unless a linked channel that belongs to the active scope holds at least
            // one trace with data.
            bool traceWithDataFound = false;

            // Only channels of the active scope that carry parameter info take part in the match.
            List<ChannelInfo> channelInfoOfActiveScope = this.scopeConfiguration.ActiveScope.Channels
                .FindAll(_ => _.ChannelParamInfo != null);

            for (int channelIdx = 0; channelIdx < this.scopeConfiguration.ChannelLinkList.Count; channelIdx++)
            {
                // A channel link counts only if it has parameter info and the active scope has a
                // channel with the same device name and parameter path.
                if (this.scopeConfiguration.ChannelLinkList[channelIdx].ChannelParamInfo != null
                 && channelInfoOfActiveScope.Find(_ => _.ChannelParamInfo != null 
                            ? _.DeviceName == this.scopeConfiguration.ChannelLinkList[channelIdx].ChannelParamInfo.DeviceName 
                            && _.ParameterPath == this.scopeConfiguration.ChannelLinkList[channelIdx].ChannelParamInfo.Path 
                            : true) != null)
                {
                    // Null trace slots and traces with an empty Data collection are passed over.
                    // The first trace with data ends both loops.
                    for (int i = 0; i < this.scopeConfiguration.ChannelLinkList[channelIdx].Traces.Count; i++)
                    {
                        if (this.scopeConfiguration.ChannelLinkList[channelIdx].Traces[i] != null
                            && this.scopeConfiguration.ChannelLinkList[channelIdx].Traces[i].Data.Count != 0)
                        {
                            traceWithDataFound = true;
                            break;
                        }
                    }
                    if (traceWithDataFound)
                        break;
                }
            }
            return traceWithDataFound;
        }

        /// <summary>
        /// Calling this method will set the trace sampling duration of the scope display 
        /// </summary>
        private void SetTraceSampling()
        {
            double duration;
            // A stored duration of -1 means the duration is derived from the rate. For example,
            // Rate 20 gives 50 * 20 = 1000, which becomes 1.0 after the division below; an
            // explicit Duration of 500 becomes 0.5.
            if (this.scopeConfiguration.ActiveScope.Sampling.Duration == -1)
                duration = 50 * scopeConfiguration.ActiveScope.Sampling.Rate;
            else duration = this.scopeConfiguration.ActiveScope.Sampling.Duration;
            duration = duration / 1000;
            // The value is only stored here and is not applied to scopeControl.
            _samplingDuration = duration;
        }

        public void SetTraceSamplingWindow(double windowSize, double duration)
        {
            // Both values are stored so a GenericTrace restart can reapply them through
            // SetTraceSamplingWindow.
            _windowSize = windowSize;
            _samplingDuration = duration;
            scopeControl.SetTraceSamplingWindow(windowSize, duration);
        }

        public void SetTraceDelay(double tDelay)
        {
            scopeControl.SetTraceDelay(tDelay);
        }

        public void AutoScale()
        {
            scopeControl.AutoScale();
        }

        /// <summary>
        /// With keepTraceActive, every trace of the channel is added to the chart, and each trace's
        /// age is its zero-based position cast to TraceAge. Without it, every trace except the
        /// active one is removed.
        /// </summary>
        public void UpdateChannel(ChannelData channelData, bool keepTraceActive)
        {
            if (keepTraceActive)
            {
                int traceAge = 0;
                foreach (TraceData traceData in channelData.Traces)
                {
                    var trace = new TraceGraphInfo(traceData.Id, //TraceId
                                                 channelData.Id, //ChannelId
                                                 (TraceAge)traceAge, //TraceAge
                                                 traceData.Type); //TraceType            

                    trace.AddTracePoints(traceData.Data);
                    scopeControl.AddTrace(trace, channelData.Id);
                    // The age counter counts positions and not traces with data, so slot 2 always
                    // gets (TraceAge)2.
                    traceAge++;
                }
                // Legends are rebuilt once, after all traces have been added.
                scopeControl.UpdateLegends();
            }
            else
            {
                // Positions are counted from 1 to match ActiveTrace. For example, with ActiveTrace
                // 2 and four traces, the traces at positions 1, 3 and 4 are removed and position 2
                // stays.
                int activeTraceIndex = 1;
                foreach (TraceData traceData in channelData.Traces)
                {
                    if (channelData.ActiveTrace != activeTraceIndex)
                    {
                        // A null slot is skipped, but it still advances the position counter.
                        if (traceData != null)
                            scopeControl.RemoveTrace(traceData.Id);
                    }
                    activeTraceIndex++;
                }
                scopeControl.RefreshScopeControl();
            }
        }

        /// <summary>
        /// Remove the specified channel from the channel channelCollection.
        /// </summary>
        /// <param name="channelData"></param>
        public void RemoveChannel(ChannelData channelData)
        {
            scopeControl.RemoveChannel(channelData.Id);
        }

        /// <summary>
        /// Remove the specified channel based on traceId from the channel channelCollection.
        /// </summary>
        /// <param name="traceId"></param>
        public void RemoveChannel(string traceId)
        {
            TraceGraphInfo trace;
            ChannelGraphInfo channel;
            // Finds the channel that owns the trace so its color can go back to the color manager
            // before the channel is removed.
            scopeControl.GetChannelAndTraceByTraceId(out trace, out channel, traceId);
            if (channel != null)
                colorManager.SetColorAsUnUsed(channel.Color);
            scopeControl.RemoveChannel(traceId);
        }

        /// <summary>
        /// Change the specified channel color in the db display.
        /// </summary>
        /// <param name="channelColor"></param>
        public void ChangeTraceColor(string channelId, Color channelColor)
        {
            scopeControl.SetChannelColor(channelId, channelColor);
        }

        /// <summary>
        /// Show or hide the specified trace in the display.
        /// </summary>
        /// <param name="showTrace"></param>
        public void ShowTrace(string channelId, bool showTrace)
        {
            scopeControl.SetChannelVisibility(channelId, showTrace);
        }

        /// <summary>
        /// Update the scope display for each trace
        /// </summary>
        /// <param name="traceId"></param>
        /// <param name="data"></param>
        public void UpdateTrace(string traceId, Dictionary<double, double> data)
        {
            // Calls from other threads are queued with BeginInvoke and return at once. The same
            // method then runs again on the UI thread with the same arguments.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new InvokeUpdateTrace(UpdateTrace), new object[] { traceId, data });
            }
            else
            {
                // The update path depends on the active scope type; updates for any other scope
                // type are dropped.
                if (scopeConfiguration.ActiveScopeType == ScopeType.XYTTrace)
                {
                    UpdateTraceData(traceId, data);
                }
                else if (scopeConfiguration.ActiveScopeType == ScopeType.GenericTrace)
                {
                    UpdateGenericTrace(traceId, data);
                }
            }


        }

        /// <summary>
        /// Generic traces are updated through scopeControl.UpdateTrace and are not rescaled, unlike
        /// XYT data.
        /// </summary>
        public void UpdateGenericTrace(string traceId, Dictionary<double, double> data)
        {
            scopeControl.UpdateTrace(traceId, data);
            scopeControl.UpdateLegends();
        }

        public void UpdateTraceData(string traceId, Dictionary<double, double> data)
        {
            scopeControl.UpdateTraceData(traceId, data);
            scopeControl.UpdateLegends();
            // The type is checked again so that direct callers also get automatic rescaling only
            // for XYT scopes.
            if (scopeConfiguration.ActiveScopeType == ScopeType.XYTTrace)
            {
                scopeControl.AutoScale();
            }
        }


        /// <summary>
        /// BeginUpdate and EndUpdate are forwarded to the chart as a pair. ScopesStatusManagement
        /// puts its own data replay between the same two calls.
        /// </summary>
        public void BeginUpdate()
        {
            scopeControl.BeginUpdate();
        }

        public void EndUpdate()
        {
            scopeControl.EndUpdate();
        }

        public void ChangeTraceSelection(string channelId, bool isSelected)
        {
            scopeControl.SelectChannel(channelId);
        }

        /// <summary>
        /// Stores the configuration and subscribes to its five acquisition change events. The
        /// current start, stop and status values are then copied into the controls so they are
        /// right before the first event arrives.
        /// </summary>
        public void LoadData(IScopeConfiguration iScopeConfiguration)
        {
            this.scopeConfiguration = iScopeConfiguration;
            scopeConfiguration.Acquisition.RemainingTimeChange += Acquisition_RemainingTimeChange;
            scopeConfiguration.Acquisition.RunChange += Acquisition_RunChange;
            scopeConfiguration.Acquisition.StartEnableChange += Acquisition_StartEnableChange;
            scopeConfiguration.Acquisition.StatusChange += Acquisition_StatusChange;
            scopeConfiguration.Acquisition.StopEnableChange += Acquisition_StopEnableChange;

            StartEnable = scopeConfiguration.Acquisition.StartEnable;
            StopEnable = scopeConfiguration.Acquisition.StopEnable;
            // The keep trace button follows the start command: it can only be toggled while
            // acquisition can be started.
            btnKeepTrace.Enabled = scopeConfiguration.Acquisition.StartEnable;
            lblRecordingStatus.Text = scopeConfiguration.Acquisition.Status;
        }

        /// <summary>
        /// Each acquisition handler ignores senders that are not a ScopeAcquisition. Off the UI
        /// thread it queues the change with BeginInvoke; otherwise it sets the property directly.
        /// </summary>
        private void Acquisition_StopEnableChange(object sender, EventArgs e)
        {
            var scopeAcquisition = sender as ScopeAcquisition;
            if (scopeAcquisition != null)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => StopEnable = scopeAcquisition.StopEnable));
                }
                else
                    StopEnable = scopeAcquisition.StopEnable;
            }
        }

        private void Acquisition_StatusChange(object sender, EventArgs e)
        {
            var scopeAcquisition = sender as ScopeAcquisition;
            if (scopeAcquisition != null)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => AcquisitionStatus = scopeAcquisition.Status));
                }
                else
                    AcquisitionStatus = scopeAcquisition.Status;
            }
        }

        private void Acquisition_StartEnableChange(object sender, EventArgs e)
        {
            var scopeAcquisition = sender as ScopeAcquisition;
            if (scopeAcquisition != null)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => this.StartEnable = scopeAcquisition.StartEnable));
                }
                else
                    this.StartEnable = scopeAcquisition.StartEnable;
            }
        }

        /// <summary>
        /// Starting is enabled exactly when acquisition is not running.
        /// </summary>
        private void Acquisition_RunChange(object sender, EventArgs e)
        {
            var scopeAcquisition = sender as ScopeAcquisition;
            if (scopeAcquisition != null)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => this.StartEnable = !scopeAcquisition.Run));
                }
                else
                    this.StartEnable = !scopeAcquisition.Run;
            }
        }

        /// <summary>
        /// Casting to int drops the fractional part of the remaining time. A jump from 0 straight
        /// to 100 is ignored, so a bar at 0 stays at 0. A bar at 40 that receives 100 moves to 100,
        /// and a value of 37.8 shows as 37.
        /// </summary>
        private void Acquisition_RemainingTimeChange(object sender, EventArgs e)
        {
            var scopeAcquisition = sender as ScopeAcquisition;
            if (scopeAcquisition != null)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => RemainingRecordingTime = RemainingRecordingTime == 0
                                                              && (int)scopeAcquisition.RemainingTime == 100
                                                              ? 0
                                                              : (int)scopeAcquisition.RemainingTime));
                }
                else
                    RemainingRecordingTime = RemainingRecordingTime == 0
                                         && (int)scopeAcquisition.RemainingTime == 100
                                         ? 0
                                         : (int)scopeAcquisition.RemainingTime;
            }
        }

        /// <summary>
        /// This method sets the language for the tooltip of the commands
        /// </summary>
        private void SetLanguage()
        {
            // Resource strings are read each time this runs, so calling it from ChangeUICulture
            // refreshes every tooltip.
            toolTip.SetToolTip(btnKeepTrace, Properties.Tooltip_Command_Trace_KeeTrace);
            toolTip.SetToolTip(btnFullScreen, Properties.Tooltip_Command_Trace_ToggleFullScreen);
            toolTip.SetToolTip(btnShowGrid, Properties.Tooltip_Command_Trace_ToggleGridLine);
            toolTip.SetToolTip(btnMultiView, Properties.Tooltip_Command_Trace_ToggleMultiView);
            toolTip.SetToolTip(btnStartTrace, Properties.Tooltip_Command_Trace_StartTrace);
            toolTip.SetToolTip(btnStopTrace, Properties.Tooltip_Command_Trace_StopTrace);
            toolTip.SetToolTip(btnForceTrigger, Properties.Tooltip_Command_Trace_ForceTrigger);
            toolTip.SetToolTip(this.lblRecordingStatus, Properties.Tooltip_Command_TraceRecordingStatus);
            toolTip.SetToolTip(pbRemainingTime, Properties.Tooltip_Command_Trace_RemainingTimeStatus);
        }

        private void scopeTrace_TraceRemoved(object sender, TraceEventArgs args)
        {
            if (this.KeepTrace)
            {
                for (int i = 0; i < this.scopeConfiguration.ChannelLinkList.Count; i++)
                {
                    if (this.scopeConfiguration.ChannelLinkList[i].ActiveTrace > 0 
                        && this.scopeConfiguration.ChannelLinkList[i].Traces[0].Id == args.TraceId)
                    { break; }
                }
            }
            // The presenter is told about every removal, whether or not keep trace is on.
            presenter.TraceDeleted(args.TraceId);
        }

        /// <summary>
        /// This method will pop up to warn the primary trace deletation
        /// </summary>
        private void ShowWarning()
        {
            // Builds a one-line warning with its own title about deleting the primary trace and
            // shows it through DialogService.
            string msg = Properties.CANNOT_DELETE_PRIMARY_TRACE;

            List<string> msgParam = new List<string>();
            msgParam.Add(msg);  

            DialogService.DisplayMessageDialogBox(
                new MsgConf(MsgIco.Warning, MsgStyle.OK, MsgBt.OK, Properties.CANNOT_DELETE_PRIMARY_TRACE_TITLE), kernel, msgParam);
        }

        private void scopeTrace_TraceSelected(object sender, TraceEventArgs args)
        {
            // Selection in the chart is passed to the presenter with both the channel and the
            // trace id.
            presenter.SelectTrace(args.ChannelId, args.TraceId);
        }

        #region physical paint and properties

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The border is skipped at design time. At run time a one-pixel gray rounded frame
            // with radius 5 is drawn over the base painting.
            if (!DesignMode)
            {
                using (Pen pen = new Pen(Color.Gray, 1))
                {
                    // Width - 1 and Height - 1 keep the right and bottom edges of the frame inside
                    // the client area, where they stay visible.
                    DrawRoundRect(e.Graphics, pen, 0, 0, Width - 1, Height - 1, 5);
                }
            }
        }

        /// <summary>
        /// Builds a closed path of four straight edges joined by quarter arcs, going clockwise from
        /// the top edge. Each arc sits in a square whose side is twice the radius; with radius 5
        /// each corner uses a 10 by 10 box.
        /// </summary>
        private void DrawRoundRect(Graphics g, Pen p, float x, float y, float width, float height, float radius)
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddLine(x + radius, y, x + width - (radius * 2), y);
            gp.AddArc(x + width - (radius * 2), y, (radius * 2), (radius * 2), 270, 90);
            gp.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
            gp.AddArc(x + width - (radius * 2), y + height - (radius * 2), (radius * 2), (radius * 2), 0, 90);
            gp.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
            gp.AddArc(x, y + height - (radius * 2), (radius * 2), (radius * 2), 90, 90);
            gp.AddLine(x, y + height - (radius * 2), x, y + radius);
            gp.AddArc(x, y, (radius * 2), (radius * 2), 180, 90);
            gp.CloseFigure();
            g.DrawPath(p, gp);

            // The path is disposed right after drawing, because it is created anew on every paint.
            gp.Dispose();
        }

        #endregion

        #region Command Events

        private void btnShowGrid_Click(object sender, EventArgs e)
        {
            // Only the chart's gridline flag is flipped; the button manages its own checked state.
            scopeControl.ShowGridlines = !scopeControl.ShowGridlines;
        }

        private void btnMultiView_Click(object sender, EventArgs e)
        {
            // The enabled states are saved so they can be restored exactly. A button that was
            // disabled before the toggle stays disabled afterward.
            bool multiViewButtonEnabled = this.btnMultiView.Enabled;
            bool keepTraceButtonEnabled = this.btnKeepTrace.Enabled;
            bool fullScreenButtonEnabled = this.btnFullScreen.Enabled;
            bool showGridButtonEnabled = this.btnShowGrid.Enabled;

            // These four buttons are disabled while the chart relayouts, so they cannot be pressed
            // in the middle of the switch.
            btnMultiView.Enabled = false;
            btnKeepTrace.Enabled = false;
            btnFullScreen.Enabled = false;
            btnShowGrid.Enabled = false;

            scopeControl.AllowMultiview = !scopeControl.AllowMultiview;
            // After the multi view switch, an XYT scope gets its stored sampling duration again so
            // the time axis matches the new layout.
            if (this.scopeConfiguration.ActiveScopeType == ScopeType.XYTTrace)
            {
                scopeControl.SetTraceSampling(_samplingDuration);
            }

            btnMultiView.Enabled = multiViewButtonEnabled;
            btnKeepTrace.Enabled = keepTraceButtonEnabled;
            btnFullScreen.Enabled = fullScreenButtonEnabled;
            btnShowGrid.Enabled = showGridButtonEnabled;
        }

        private void btnFullScreen_Click(object sender, EventArgs e)
        {
            // Full screen is handled by whoever subscribes to TraceFullScreenEvent; the widget
            // does not resize itself.
            TraceFullScreenEvent(this, EventArgs.Empty);
        }

        private void btnForceTrigger_Click(object sender, EventArgs e)
        {
            this.presenter.ForceTrigger();
        }

        private void btnStopTrace_Click(object sender, EventArgs e)
        {
            this.presenter.StopDataAcquisition();
        }

        private void btnStartTrace_Click(object sender, EventArgs e)
        {
            // Starting goes through the presenter's preparation step and not straight to
            // StartDataAcquisition.
            presenter.PrepareStartDataAcquisition();
        }

        /// <summary>
        /// Applies the stored sampling to the chart by scope type and then asks the presenter to
        /// start acquisition. XYT scopes use only the duration and GenericTrace scopes use the
        /// window as well; any other type starts without either.
        /// </summary>
        public void PrepareScopeDataAcquisition()
        {
            if (this.scopeConfiguration.KeepTrace)
            {
                if (this.presenter.ScopeConfiguration.ActiveScopeType == ScopeType.XYTTrace)
                {
                    scopeControl.SetTraceSampling(_samplingDuration);
                }
                else if (this.presenter.ScopeConfiguration.ActiveScopeType == ScopeType.GenericTrace)
                {
                    scopeControl.SetTraceSamplingWindow(_windowSize, _samplingDuration);
                }
            }
            else
            {
                // Without keep trace, ResetActiveTraces runs before the sampling is applied.
                ResetActiveTraces();
                if (this.presenter.ScopeConfiguration.ActiveScopeType == ScopeType.XYTTrace)
                {
                    scopeControl.SetTraceSampling(_samplingDuration);
                }
                else if (this.presenter.ScopeConfiguration.ActiveScopeType == ScopeType.GenericTrace)
                {
                    scopeControl.SetTraceSamplingWindow(_windowSize, _samplingDuration);
                }
            }
            this.presenter.StartDataAcquisition();
        }

        /// <summary>
        /// Acts only when keep trace is on. The first call after KeepTrace was set just clears
        /// firstRun; each later call moves every linked channel to its next trace slot and
        /// reassigns the ages of its four traces. Every call that gets past the keep trace check
        /// advances the configuration's next-active-trace counter.
        /// </summary>
        public void ManageKeepTrace()
        {
            if (this.scopeConfiguration.KeepTrace)
            {
                scopeConfiguration.ActiveScope.SettingsData.UpdateParameterSettingsModel();                
                if (!firstRun)
                {
                    foreach (ChannelData channelData in scopeConfiguration.ChannelLinkList)
                    {
                        if (channelData.ChannelParamInfo != null)
                        {
                            // The old and new slot numbers go to the chart first, before the ages
                            // of the individual trace ids are reassigned.
                            int traceNo = channelData.ActiveTrace;
                            channelData.ActiveTrace++;
                            scopeControl.UpdateTraceAge(channelData.Id, traceNo, channelData.ActiveTrace);
                            // Any exception inside the switch is swallowed. The rest of that
                            // channel's age updates are then skipped, and the loop goes on with
                            // the next channel.
                            try
                            {
                                // The new slot becomes Current, the following slot First, then
                                // Second and Third, wrapping round. For example, ActiveTrace 2
                                // makes Traces[1] Current, Traces[2] First, Traces[3] Second and
                                // Traces[0] Third. Values above 4 match no case, so no trace ages
                                // are changed.
                                switch (channelData.ActiveTrace)
                                {
                                    case 1:
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[0].Id, TraceAge.Current);
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[1].Id, TraceAge.First);
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[2].Id, TraceAge.Second);
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[3].Id, TraceAge.Third);
                                        break;
                                    case 2:
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[0].Id, TraceAge.Third);
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[1].Id, TraceAge.Current);
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[2].Id, TraceAge.First);
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[3].Id, TraceAge.Second);
                                        break;
                                    case 3:
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[0].Id, TraceAge.Second);
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[1].Id, TraceAge.Third);
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[2].Id, TraceAge.Current);
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[3].Id, TraceAge.First);
                                        break;
                                    case 4:
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[0].Id, TraceAge.First);
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[1].Id, TraceAge.Second);
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[2].Id, TraceAge.Third);
                                        scopeControl.UpdateTraceAge(channelData.Id, channelData.Traces[3].Id, TraceAge.Current);
                                        break;
                                }
                            }
                            catch (Exception)
                            {
                                //Do Nothing, if no such Id exists
                            }
                        }
                    }
                }
                else
                {
                    // The first recording after keep trace is switched on fills the current slot
                    // without rotating the others.
                    firstRun = false;
                }
                // The counter is also advanced on the first run, so it moves once per call for as
                // long as keep trace is on.
                this.scopeConfiguration.IncrementNextActiveTrace();
            }
        }

        private void ResetActiveTraces()
        {
            foreach (ChannelData channelData in scopeConfiguration.ChannelLinkList)
            {
                if (channelData.ChannelParamInfo != null)
                {
                }
            }
        }

        /// <summary>
        /// Clears the chart's fifth-trace flag and moves the channel's age numbering from 0 to 1.
        /// </summary>
        public void ResetTraceAge(ChannelData channelData)
        {
            scopeControl.FifthTraceReached = false;
            scopeControl.UpdateTraceAge(channelData.Id, 0, 1);
        }

        #endregion

        internal void CopyTraceImage(string fileName, ImageFormat imgFormat)
        {
            // Saves the chart image to the given file in the given format.
            scopeControl.SaveTraceImage(fileName, imgFormat);
        }

        #region Fields

        /// <summary>
        /// Color to draw the border around the control, overrides user control self border color.
        /// </summary>
        private Color color = SystemColors.ButtonShadow;

        #endregion

        #region UI Commands

        private void btnKeepTrace_Click(object sender, EventArgs e)
        {
            // Toggles through the KeepTrace property, so the button, the configuration and the
            // KeepTraceChanged event all stay in sync.
            this.KeepTrace = !this.KeepTrace; 
        }

        /// <summary>
        /// Function to return whether the TraceFullScreen display is enabled.
        /// </summary>
        public bool TraceFullScreenEnabled
        {
            get
            {
                // Always true, so full screen can never be reported as unavailable.
                return true;
            }
        }

        /// <summary>
        /// Property to get or set the acquisition status on the GUI
        /// </summary>
        public string AcquisitionStatus
        {
            // This and the enable properties below read and write control state directly. Callers
            // from other threads must marshal first, as the acquisition handlers do.
            get { return lblRecordingStatus.Text; }
            set { lblRecordingStatus.Text = value; }
        }

        /// <summary>
        /// Enables/Disables Start trace command.
        /// </summary>
        public bool StartEnable
        {
            get { return btnStartTrace.Enabled; }
            set { btnStartTrace.Enabled = value; }
        }

        /// <summary>
        /// Enables/Disables Stop trace command.
        /// </summary>
        public bool StopEnable
        {
            get { return btnStopTrace.Enabled; }
            set { btnStopTrace.Enabled = value; }
        }


        public bool ForceTriggerStartEnable
        {
            get { return btnForceTrigger.Enabled; }
            set { btnForceTrigger.Enabled = value; }
        }

        /// <summary>
        /// Reads and writes the button's visibility directly, without the thread marshalling or
        /// field update that ForceTriggerSupported performs.
        /// </summary>
        public bool IsForceTriggerSupported
        {
            get
            {
                return btnForceTrigger.Visible;
            }
            set { btnForceTrigger.Visible = value; }
        }

        /// <summary>
        /// Time after which scope data recording will stop
        /// </summary>
        public int RemainingRecordingTime
        {
            get
            {
                return remainingRecordingTime;
            }
            set
            {
                // Accepts only 0 to 100, which matches the Minimum and Maximum set on
                // pbRemainingTime. Out-of-range values are ignored rather than clamped, and an
                // unchanged value skips the redraw.
                if (value >= 0 && value <= 100 && remainingRecordingTime != value)
                {
                    remainingRecordingTime = value;
                    pbRemainingTime.Value = remainingRecordingTime;
                    pbRemainingTime.Refresh();
                }
            }
        }

        /// <summary>
        /// Flag to check if remaining recording time is to be displayed on the GUI
        /// </summary>
        public bool RemainingRecordingTimeVisible
        {
            get
            {
                return remainingRecordingTimeVisible;
            }
            set
            {
                remainingRecordingTimeVisible = value;
                // The field and the bar's visibility are always set together.
                pbRemainingTime.Visible = remainingRecordingTimeVisible;
            }
        }

        /// <summary>
        /// Property to check if remainingrecording time is supported
        /// </summary>
        public bool SupportedRemainingRecordingTime
        {
            get
            {
                return supportedRemainingRecordingTime;
            }
            set
            {
                supportedRemainingRecordingTime = value;
                // Without real remaining-time support the bar shows a marquee at speed 30 instead
                // of a percentage; with support it goes back to blocks.
                if (!supportedRemainingRecordingTime)
                {
                    pbRemainingTime.Style = ProgressBarStyle.Marquee;
                    pbRemainingTime.MarqueeAnimationSpeed = 30;
                }
                else
                {
                    pbRemainingTime.Style = ProgressBarStyle.Blocks;
                }
            }
        }

        /// <summary>
        /// Shows or hides the force trigger command
        /// </summary>
        /// <param name="isVisible"></param>
        private void SetForceTriggerVisible(bool isVisible)
        {
            // Uses the blocking Invoke, so a background caller waits until the UI thread has set
            // the visibility.
            if (this.InvokeRequired)
            {
                InvokeSetForceTriggerVisible caller = new InvokeSetForceTriggerVisible(this.SetForceTriggerVisible);
                this.Invoke(caller, isVisible);
            }
            else
                this.btnForceTrigger.Visible = isVisible;
        }

        public bool ForceTriggerSupported
        {
            get { return forceTriggerSupported; }
            set 
            {
                forceTriggerSupported = value;
                // The flag is stored first and the button visibility follows it, from any thread.
                this.SetForceTriggerVisible(value);
            }
        }

        /// <summary>
        /// Property to check if KeepTrace data is active or not
        /// </summary>
        public bool KeepTrace
        {
            get
            {
                return keepTrace;
            }
            set
            {                
                // Every assignment updates the button, raises KeepTraceChanged and sets firstRun,
                // so the next ManageKeepTrace call skips rotation.
                keepTrace = value;
                btnKeepTrace.Checked = value;
                KeepTraceChanged(this, EventArgs.Empty);
                firstRun = true;

                // Before LoadData only the widget state changes. After it, both the acquisition
                // and the configuration get the flag, and switching keep trace off resets the
                // next-active-trace counter.
                if (this.scopeConfiguration != null)
                {
                    this.scopeConfiguration.Acquisition.KeepTrace = this.keepTrace;
                    this.scopeConfiguration.KeepTrace = this.keepTrace;

                    if (!keepTrace)
                    { this.scopeConfiguration.ResetNextActiveTrace(); }
                }
            }
        }

        /// <summary>
        /// This property gets and sets whether clear, stop, start and collapse buttons are enabled, according to the current state
        /// </summary>        
        public ScopeStates ScopesStatusManagement
        {
            get
            {
                return scopesStatusManagement;
            }
            set
            {
                // The previous state is captured before the new one is stored, so the TimedRun
                // check below looks at the state being left.
                lastScopeState = scopesStatusManagement;
                scopesStatusManagement = value;
                scopeControl.ScopesStatusManagement = scopesStatusManagement;

                // When a generic trace scope leaves TimedRun, the chart is cleared and every
                // trace's stored data is written back and rescaled inside one update pair. This
                // happens even when the new state is TimedRun again.
                if (scopeConfiguration.ActiveScopeType == ScopeType.GenericTrace && lastScopeState == ScopeStates.TimedRun)
                {
                    scopeControl.BeginUpdate();
                    scopeControl.ClearDataPoints();
                    foreach (TraceData traceData in scopeConfiguration.TraceDataList)
                    {
                        scopeControl.UpdateTraceData(traceData.Id, traceData.Data);
                    }
                    scopeControl.AutoScale();
                    scopeControl.EndUpdate();
                } 
                // Button states are updated after the state and any data replay, so they always
                // reflect the new state.
                UpdateButtonStatus();
            }
        }

        /// <summary>
        /// Runs after every state assignment. It needs Toolbar to be assigned, because the cursor
        /// tools live there.
        /// </summary>
        private void UpdateButtonStatus()
        {
            // Keep trace, multi-view and the cursor tools are enabled only while the scope is
            // READY (not acquiring). This prevents the layout or trace history from changing during a run.
            this.btnKeepTrace.Enabled = scopesStatusManagement == ScopeStates.READY;
            this.btnMultiView.Enabled = scopesStatusManagement == ScopeStates.READY;
            this.Toolbar.CursorEnabled = scopesStatusManagement == ScopeStates.READY;            
            // Every non-READY state disables delete-all. The two timed states show the
            // remaining-time bar, and READY and Run hide it; any other state leaves the bar and
            // the delete command as they were.
            switch (scopesStatusManagement)
            {
                case ScopeStates.READY:
                    RemainingRecordingTimeVisible = false;
                    scopeControl.RefreshScopeControl();
                    break;
                case ScopeStates.Run:
                    RemainingRecordingTimeVisible = false;
                    scopeControl.DisableDeleteAllTrace();
                    break;
                case ScopeStates.TimedRun:
                    RemainingRecordingTimeVisible = true;
                    scopeControl.DisableDeleteAllTrace();
                    break;
                case ScopeStates.TimedRunCompleted:
                    RemainingRecordingTimeVisible = true;
                    scopeControl.DisableDeleteAllTrace();
                    break;
            }
        }

        /// <summary>
        /// Starts true, is cleared by the first ManageKeepTrace call while keep trace is on, and is
        /// set again by every KeepTrace assignment.
        /// </summary>
        bool firstRun = true;

        /// <summary>
        /// Property to get/set whether the trace is currently run for the first time
        /// </summary>
        public bool FirstRun
        {
            get
            {
                return firstRun;
            }
            set
            {
                firstRun = value;
            }
        }

        #endregion

        #region Property - Implementation of IUICulture

        /// <summary>
        /// This method permit to change the current UI culture of the user interface.
        /// </summary>
        /// <param name="newCulture">culture of the language.</param>
        public void ChangeUICulture(CultureInfo newCulture)
        {
            // Tooltips are refreshed first. Then each direct child gets its resources for
            // newCulture, delegates to its own ChangeUICulture if it has one, and has its children
            // walked by ChangeCulture. The widget's own "$this" resources come last.
            this.SetLanguage();
            ComponentResourceManager res = new ComponentResourceManager(this.GetType());
            foreach (Control c in this.Controls)
            {
                res.ApplyResources(c, c.Name, newCulture);
                if (c is IUICulture)
                {
                    (c as IUICulture).ChangeUICulture(newCulture);
                }
              ChangeCulture(c, res, newCulture);
            }           
            res.ApplyResources(this, "$this", newCulture);
        }

        /// <summary>
        /// Walks all descendants depth-first. Nested IUICulture controls handle themselves, while
        /// other controls get resources by name, and any exception from that is ignored so the walk
        /// goes on into their children.
        /// </summary>
        private void ChangeCulture(Control parentControl, ComponentResourceManager resources, CultureInfo newCulture)
        {            
            foreach (Control c in parentControl.Controls)
            {
                if (c is IUICulture)
                {
                    (c as IUICulture).ChangeUICulture(newCulture);
                }
                else
                {
                    try
                    {
                        resources.ApplyResources(c, c.Name, newCulture);
                    }
                    catch { }
                }
                ChangeCulture(c, resources, newCulture);
            }
        }

        /// <summary>
        /// This methods suspends the UI drawing while updating (due to language switch etc.)
        /// </summary>
        public void SuspendUI()
        {
            // SuspendUI and ResumeUI are meant as a pair around culture changes, so the layout is
            // recalculated once.
            this.SuspendLayout();
        }

        /// <summary>
        /// This methods resume the UI drawing after updating (due to language switch etc.)
        /// </summary>
        public void ResumeUI()
        {
            this.ResumeLayout();
        }

        #endregion

        /// <summary>
        /// Comments the trace currently selected in the chart and looks up its TraceData by id. It
        /// uses the same dialog result layout as scopeTrace_TraceCommentAdd, and comparing with
        /// "OK".Equals means a null button text also leaves the comment unchanged.
        /// </summary>
        public void AddTraceComment()
        {
            TraceGraphInfo t;
            ChannelGraphInfo c;
            if (this.ScopeControl.GetChannelAndTraceSelected(out t, out c) 
                && t != null && c != null)
            {
                TraceData trace = scopeConfiguration.GetTraceData(t.Id);
                if (trace != null)
                {
                    object[] dialogResult = DialogService.ShowDialog("AddTraceComment", kernel, new object[] { trace.Comments });

                    if (dialogResult == null)
                    {
                        List<string> msgParam = new List<string>();
                        msgParam.Add(string.Format(Properties.Exception_DialogPanelNotDefined, "AddTraceComment"));

                        DialogService.DisplayMessageDialogBox(
                            new MsgConf(MsgIco.Error, MsgStyle.OK, MsgBt.OK, Properties.Message_Title_Error), kernel, msgParam);

                        return;
                    }

                    object[] result = dialogResult[0] as object[];

                    if (result == null) { return; }//Dialog canceled
                    if (result.Length == 0) { return; }

                    string buttonClicked = result[0] as string;
                    if ("OK".Equals(buttonClicked))
                    {
                        trace.Comments = result[1] as string;
                    }
                }
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The button is passed on as sender; whoever subscribes opens the help.
            ShowHelpEvent(sender, e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Base size handling is queued to run after the current message, and before the handle
            // exists it is not run at all, so SizeChanged is not raised during early construction.
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(() => base.OnSizeChanged(e)));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer-created components are disposed here. The tooltip created in the
            // constructor is not part of components, so it is disposed on its own.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Every child is built inside BeginInit/SuspendLayout and
        /// EndInit/ResumeLayout, so positions and text from the TraceWidget resource file are
        /// applied in one pass. The chart starts in READY state, single view, with gridlines and
        /// legends off.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TraceWidget));
            this.pnlTraceToolbar = new GradientPanel();
            this.btnHelp = new Button();
            this.pbRemainingTime = new PSProgressBar();
            this.btnKeepTrace = new ToggleButton();
            this.lblRecordingStatus = new Label();
            this.btnFullScreen = new ToggleButton();
            this.btnShowGrid = new ToggleButton();
            this.btnMultiView = new ToggleButton();
            this.btnForceTrigger = new Button();
            this.btnStopTrace = new Button();
            this.btnStartTrace = new Button();
            this.pnlChart = new Panel();
            this.scopeControl = new ScopeControl();
            ((ISupportInitialize)this.pnlTraceToolbar).BeginInit();
            this.pnlTraceToolbar.SuspendLayout();
            this.pnlChart.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTraceToolbar
            // 
            this.pnlTraceToolbar.BackgroundColor = new BrushInfo(GradientStyle.BackwardDiagonal, Color.LightGray, Color.Silver);
            this.pnlTraceToolbar.Border3DStyle = Border3DStyle.Flat;
            this.pnlTraceToolbar.BorderColor = Color.Black;
            this.pnlTraceToolbar.BorderStyle = BorderStyle.None;
            this.pnlTraceToolbar.Controls.Add(this.btnHelp);
            this.pnlTraceToolbar.Controls.Add(this.pbRemainingTime);
            this.pnlTraceToolbar.Controls.Add(this.btnKeepTrace);
            this.pnlTraceToolbar.Controls.Add(this.lblRecordingStatus);
            this.pnlTraceToolbar.Controls.Add(this.btnFullScreen);
            this.pnlTraceToolbar.Controls.Add(this.btnShowGrid);
            this.pnlTraceToolbar.Controls.Add(this.btnMultiView);
            this.pnlTraceToolbar.Controls.Add(this.btnForceTrigger);
            this.pnlTraceToolbar.Controls.Add(this.btnStopTrace);
            this.pnlTraceToolbar.Controls.Add(this.btnStartTrace);
            resources.ApplyResources(this.pnlTraceToolbar, "pnlTraceToolbar");
            this.pnlTraceToolbar.Name = "pnlTraceToolbar";
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Image = Properties.help;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Tag = "HHID=DTMHelp::IDH_SCOPE_DISPLAY;";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            // 
            // pbRemainingTime
            // 
            resources.ApplyResources(this.pbRemainingTime, "pbRemainingTime");
            this.pbRemainingTime.MarqueeAnimationSpeed = 100;
            this.pbRemainingTime.Maximum = 100;
            this.pbRemainingTime.Minimum = 0;
            this.pbRemainingTime.Name = "pbRemainingTime";
            this.pbRemainingTime.Step = 10;
            this.pbRemainingTime.Style = ProgressBarStyle.Blocks;
            this.pbRemainingTime.Value = 0;
            // 
            // btnKeepTrace
            // 
            resources.ApplyResources(this.btnKeepTrace, "btnKeepTrace");
            this.btnKeepTrace.Image = Properties.keep_trace;
            this.btnKeepTrace.Name = "btnKeepTrace";
            this.btnKeepTrace.UseVisualStyleBackColor = true;
            this.btnKeepTrace.Click += new EventHandler(this.btnKeepTrace_Click);
            // 
            // lblRecordingStatus
            // 
            this.lblRecordingStatus.BackColor = Color.Transparent;
            this.lblRecordingStatus.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblRecordingStatus, "lblRecordingStatus");
            this.lblRecordingStatus.ForeColor = Color.Black;
            this.lblRecordingStatus.Name = "lblRecordingStatus";
            // 
            // btnFullScreen
            // 
            resources.ApplyResources(this.btnFullScreen, "btnFullScreen");
            this.btnFullScreen.Image = Properties.fullscreen;
            this.btnFullScreen.Name = "btnFullScreen";
            this.btnFullScreen.UseVisualStyleBackColor = true;
            this.btnFullScreen.Click += new EventHandler(this.btnFullScreen_Click);
            // 
            // btnShowGrid
            // 
            resources.ApplyResources(this.btnShowGrid, "btnShowGrid");
            this.btnShowGrid.Checked = true;
            this.btnShowGrid.CheckState = CheckState.Checked;
            this.btnShowGrid.Image = Properties.show_grid;
            this.btnShowGrid.Name = "btnShowGrid";
            this.btnShowGrid.UseVisualStyleBackColor = true;
            this.btnShowGrid.Click += new EventHandler(this.btnShowGrid_Click);
            // 
            // btnMultiView
            // 
            resources.ApplyResources(this.btnMultiView, "btnMultiView");
            this.btnMultiView.Image = Properties.multiview;
            this.btnMultiView.Name = "btnMultiView";
            this.btnMultiView.UseVisualStyleBackColor = true;
            this.btnMultiView.Click += new EventHandler(this.btnMultiView_Click);
            // 
            // btnForceTrigger
            // 
            resources.ApplyResources(this.btnForceTrigger, "btnForceTrigger");
            this.btnForceTrigger.Image = Properties.force_trigger;
            this.btnForceTrigger.Name = "btnForceTrigger";
            this.btnForceTrigger.UseVisualStyleBackColor = true;
            this.btnForceTrigger.Click += new EventHandler(this.btnForceTrigger_Click);
            // 
            // btnStopTrace
            // 
            resources.ApplyResources(this.btnStopTrace, "btnStopTrace");
            this.btnStopTrace.Image = Properties.stop_trace;
            this.btnStopTrace.Name = "btnStopTrace";
            this.btnStopTrace.UseVisualStyleBackColor = true;
            this.btnStopTrace.Click += new EventHandler(this.btnStopTrace_Click);
            // 
            // btnStartTrace
            // 
            this.btnStartTrace.Image = Properties.start_trace;
            resources.ApplyResources(this.btnStartTrace, "btnStartTrace");
            this.btnStartTrace.Name = "btnStartTrace";
            this.btnStartTrace.UseVisualStyleBackColor = true;
            this.btnStartTrace.Click += new EventHandler(this.btnStartTrace_Click);
            // 
            // pnlChart
            // 
            this.pnlChart.Controls.Add(this.scopeControl);
            resources.ApplyResources(this.pnlChart, "pnlChart");
            this.pnlChart.Name = "pnlChart";
            // 
            // scopeControl
            // 
            this.scopeControl.AllowMultiview = false;
            resources.ApplyResources(this.scopeControl, "scopeControl");
            this.scopeControl.BackColor = SystemColors.ControlDark;
            this.scopeControl.DisplayType = TraceDisplayType.Scope;
            this.scopeControl.FifthTraceReached = false;
            this.scopeControl.IsTracePresent = false;
            this.scopeControl.LegendsVisible = false;
            this.scopeControl.Name = "scopeControl";
            this.scopeControl.PanChecked = false;
            this.scopeControl.ScopesStatusManagement = ScopeStates.READY;
            this.scopeControl.ShowGridlines = false;
            this.scopeControl.ShowLegendChecked = false;
            this.scopeControl.ZoomAreaChecked = false;
            // 
            // TraceWidget
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.pnlChart);
            this.Controls.Add(this.pnlTraceToolbar);
            this.Name = "TraceWidget";
            ((ISupportInitialize)this.pnlTraceToolbar).EndInit();
            this.pnlTraceToolbar.ResumeLayout(false);
            this.pnlTraceToolbar.PerformLayout();
            this.pnlChart.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
