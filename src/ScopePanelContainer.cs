/*
 * Hosts a scope screen: four side widgets (channel, trigger, parameter settings, capture data) are
 * stacked in the left panel of a split container, and the trace widget and toolbar sit in the
 * right panel. SetKernel must run first, because it creates all child controls and wires their
 * open, close, help and trace events. BuildLayout then fetches the scope controller,
 * configuration, services and function manager, restores widget visibility from function states,
 * and subscribes to acquisition and service events. Unload detaches those handlers again. State
 * and enable changes coming from other threads are marshalled onto the UI thread and passed on to
 * the widgets, the toolbar and the function manager. Toolbar actions are handed to the scope
 * controller, and failures are shown in error dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using GUILibraryInterfaces.Architecture;
using ScopeGUI.IView;
using ScopeGUI;
using ScopeGUI.Controller;
using ScopePanel.Widgets.Channels;
using ScopePanel.Widgets.Trace;
using ScopePanel.Widgets.Settings;
using ScopePanel.Widgets.Trigger;
using GUILibraryInterfaces.FunctionalPanel;
using System.Drawing;
using DD.FM;
using DD.FM.Architecture;
using KernelInterfaces.Architecture;
using Syncfusion.Shared;
using ScopeGUI.Architecture;
using ScopeGUI.Architecture.ScopeModel;
using Oscilloscope.Graph.Components;
using System.IO;
using System.Linq.Expressions;
using GUILibraryInterfaces.DialogBox;
using ScopeGUI.Services;
using ExtGUILibrary.Core;
using System.Drawing.Imaging;
using ScopePanel.Widgets.CaptureData;
using ScopeGUI.Services.PluginSerialization;
using ScopePanel.CommonControls;

namespace ScopePanel
{
    /// <summary>
    /// This is a userControl used as a Scope Container
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public sealed class ScopePanelContainer : FunctionalPanel, IUICulture, IScopeView
    {
        /// <summary>
        /// Obtained from the service manager in BuildLayout. Its seven events are attached there
        /// and detached in Unload, so it stays null until BuildLayout has run.
        /// </summary>
        private IScopeServices iScopeServices;
        /// <summary>
        /// Obtained in BuildLayout. Unload removes the ScopeStateCurrentChanged handler before
        /// nulling this field, because the handler can only be detached while the reference still
        /// exists.
        /// </summary>
        private IScopeConfiguration scopeConfiguration;
        /// <summary>
        /// Read from the "ScopeController" property in BuildLayout. Most toolbar and state methods
        /// dereference it with no check, so they can only be used after BuildLayout.
        /// </summary>
        private ScopeController scopeController;
        /// <summary>
        /// Last state given to ScopesStatusManagement. It is stored even when no handle exists yet
        /// and the widgets could not be updated.
        /// </summary>
        private ScopeStates scopesStatus;

        /// <summary>
        /// Event Constant in which user switches editing mode to On/Off
        /// </summary>
        private const string _EDITING_MODE = "EDITING_MODE";

        /// <summary>
        /// Taken from the first ScopeGUIBrick in BuildLayout. It mirrors widget and scope-type
        /// state into "SystemFunctions" entries as string values such as "true" or "False".
        /// </summary>
        private IFunctionsProvider functionManager;
        /// <summary>
        /// True while the trace panel is expanded over the widget column. It is toggled by the
        /// trace widget's full-screen event and read by SetTracePanelSize.
        /// </summary>
        private bool isShowTraceFull;
        private System.ComponentModel.IContainer components;
        private ChannelWidget channelWidget;
        private SplitContainer scopeSplitContainer;
        private Splitter splitterChannel;
        private TriggerWidget triggerWidget;
        private Splitter splitterTrigger;
        private CaptureDataWidget captureDataWidget;
        private Splitter splitterSettings;
        private TraceWidget traceWidget;
        private Tools toolBar;
        private ParameterSettingsWidget settingsWidget;
        /// <summary>
        /// Holds only the four side widgets, filled in SetKernel. The trace widget is never added,
        /// so GetWidget or ToggleWidget with any other key throws KeyNotFoundException.
        /// </summary>
        private Dictionary<WidgetType, IWidgetBase> widgets = new Dictionary<WidgetType, IWidgetBase>();
        /// <summary>
        /// One instance shared by the channel and trace widgets so that both use the same trace
        /// colours. Both CheckedChanged handlers replace it with a fresh one whenever the scope
        /// type actually changes.
        /// </summary>
        private TraceColorManager traceColorManager = new TraceColorManager();

        /// <summary>
        /// Starts with an empty handler, so it can be raised without a null check even when nobody
        /// has subscribed.
        /// </summary>
        public event EventHandler BaseControlVisibilityChangedEvent = (c, e) => { };

        /// <summary>
        /// Initialize New Instance of ScopePanelContainer.
        /// </summary>
        public ScopePanelContainer()
        {
            // Builds the controls here only in design mode. At run time InitializeComponent is
            // deferred to SetKernel, because every widget constructor takes the kernel.
            if (DesignMode)
            {
                InitializeComponent();
                channelWidget.ColorManager = traceColorManager;
                traceWidget.ColorManager = traceColorManager;
            }
        }

        #region Widgets Events

        /// <summary>
        /// Shows the help topic named by the sender's Tag. Senders that are not controls, or whose
        /// Tag is not a non-empty string, are ignored.
        /// </summary>
        private void Widget_ShowHelp(object sender, EventArgs e)
        {
            Control widget = sender as Control;
            if (widget != null)
            {
                var helpId = widget.Tag as string;
                if (!string.IsNullOrEmpty(helpId))
                {
                    this.ShowHelp(helpId);
                }
            }
        }

        #endregion

        /// <summary>
        /// Unloads just before Scope Closes
        /// </summary>
        public override void Unload()
        {
            // Each block detaches exactly the handlers SetKernel attached to that widget before
            // disposing it. The null checks let Unload run even if SetKernel never did.
            if (channelWidget != null)
            {
                channelWidget.ControlClosedEvent -= Widget_ControlClosedEvent;
                channelWidget.TraceSelectChanged -= channelWidget_TraceSelectChanged;
                channelWidget.ControlOpenEvent -= Widget_ControlOpenEvent;
                channelWidget.ShowHelpEvent -= Widget_ShowHelp;
                channelWidget.Dispose();
            }

            if (captureDataWidget != null)
            {
                captureDataWidget.ControlClosedEvent -= Widget_ControlClosedEvent;
                captureDataWidget.ControlOpenEvent -= Widget_ControlOpenEvent;
                captureDataWidget.ShowHelpEvent -= Widget_ShowHelp;
                captureDataWidget.Dispose();
            }
            if (triggerWidget != null)
            {
                triggerWidget.ControlOpenEvent -= Widget_ControlOpenEvent;
                triggerWidget.ControlClosedEvent -= Widget_ControlClosedEvent;
                triggerWidget.ShowHelpEvent -= Widget_ShowHelp;
                triggerWidget.Dispose();
            }
            if (settingsWidget != null)
            {
                settingsWidget.ControlOpenEvent -= Widget_ControlOpenEvent;
               
                settingsWidget.ControlClosedEvent -= Widget_ControlClosedEvent;
                settingsWidget.ShowHelpEvent -= Widget_ShowHelp;
                settingsWidget.Dispose();
            }
            if (traceWidget != null)
            {
                traceWidget.TraceFullScreenEvent -= TraceWidget_TraceFullScreenEvent;
                traceWidget.KeepTraceChanged -= traceWidget_KeepTraceChanged;
                traceWidget.ShowHelpEvent -= Widget_ShowHelp;
                traceWidget.Dispose();
            }

            // Null when BuildLayout never ran; otherwise the handlers attached in BuildLayout are
            // removed here.
            if(iScopeServices != null)
            {
                iScopeServices.ScopeConfigureEnable -= iScopeServices_ScopeConfigureEnable;
                iScopeServices.ScopeForceTriggerStartEnable -= iScopeServices_ScopeForceTriggerStartEnable;
                iScopeServices.ScopeForceTriggerStopEnable -= iScopeServices_ScopeForceTriggerStopEnable;
                iScopeServices.ScopeStartEnable -= iScopeServices_ScopeStartEnable;
                iScopeServices.ScopeStopEnable -= iScopeServices_ScopeStopEnable;
                iScopeServices.PrepareToExecute -= iScopeServices_PrepareToExecute;
                iScopeServices.ProcessKeepTrace -= iScopeServices_ProcessKeepTrace;
            }

            // Clearing the references after disposal keeps the panel from holding disposed
            // widgets. base.Unload runs last, once this control's own cleanup is done.
            channelWidget = null;
            triggerWidget = null;
            settingsWidget = null;
            captureDataWidget = null;
            traceWidget = null;
            widgets = null;
            scopeController = null;
            if (scopeConfiguration != null)
                scopeConfiguration.Acquisition.ScopeStateCurrentChanged -= Acquisition_ScopeStateCurrentChanged;
            scopeConfiguration = null;
            base.Unload();
        }

        /// <summary>
        /// Sets the Kernel Layer.
        /// </summary>
        /// <param name="kernel">The <see cref="IKernel"/> instance.</param>
        public override void SetKernel(IKernel kernel)
        {
            // The base call must come first: InitializeComponent passes kernel to each widget
            // constructor, and the base sets it.
            base.SetKernel(kernel);
            InitializeComponent();
            // Must follow InitializeComponent, since it uses toolBar and traceWidget.ScopeControl,
            // which only exist after that call.
            InitToolbar();

            //Setting splitter height - SplitContainer cannot host 'Splitter' Control
            splitterTrigger.MinimumSize = new Size(0, 4);
            // Equal minimum and maximum heights pin every splitter to exactly 4 pixels.
            splitterTrigger.MaximumSize = new Size(0, 4);
            splitterChannel.MinimumSize = new Size(0, 4);
            splitterChannel.MaximumSize = new Size(0, 4);
            splitterSettings.MinimumSize = new Size(0, 4);
            splitterSettings.MaximumSize = new Size(0, 4);

            // Both widgets get the same instance so channel entries and plotted traces share
            // colours.
            channelWidget.ColorManager = traceColorManager;
            traceWidget.ColorManager = traceColorManager;

            // Registers the side widgets for lookup by WidgetType in ToggleWidget and GetWidget.
            widgets.Add(WidgetType.ChannelWidgetType, channelWidget);
            widgets.Add(WidgetType.SettingsWidgetType, settingsWidget);
            widgets.Add(WidgetType.TriggerWidgetType, triggerWidget);
            widgets.Add(WidgetType.CaptureDataWidgetType, captureDataWidget);

            // All four widgets share one close handler and one open handler, and SetClosedWidget
            // and SetOpenWidget work out which widget sent the event from its type.
            channelWidget.ControlClosedEvent += Widget_ControlClosedEvent;
            triggerWidget.ControlClosedEvent += Widget_ControlClosedEvent;
            settingsWidget.ControlClosedEvent += Widget_ControlClosedEvent;
            captureDataWidget.ControlClosedEvent += Widget_ControlClosedEvent;

            channelWidget.ControlOpenEvent += Widget_ControlOpenEvent;
            triggerWidget.ControlOpenEvent += Widget_ControlOpenEvent;
            settingsWidget.ControlOpenEvent += Widget_ControlOpenEvent;
            captureDataWidget.ControlOpenEvent += Widget_ControlOpenEvent;
            // The trace widget raises no open or close events; it reports only full-screen toggles
            // and keep-trace changes.
            traceWidget.TraceFullScreenEvent += TraceWidget_TraceFullScreenEvent;
            traceWidget.KeepTraceChanged += traceWidget_KeepTraceChanged;

            channelWidget.TraceSelectChanged += channelWidget_TraceSelectChanged;
            channelWidget.ShowHelpEvent += Widget_ShowHelp;
            triggerWidget.ShowHelpEvent += Widget_ShowHelp;
            settingsWidget.ShowHelpEvent += Widget_ShowHelp;
            captureDataWidget.ShowHelpEvent += Widget_ShowHelp;
            traceWidget.ShowHelpEvent += Widget_ShowHelp;

            // Applies localized text once the widgets are constructed and wired.
            channelWidget.SetLanguage();
            triggerWidget.SetLanguage();
            settingsWidget.SetLanguage();
            captureDataWidget.SetLanguage();

        }

        /// <summary>
        /// Connects the toolbar and the graph tools to the panel.
        /// </summary>
        private void InitToolbar()
        {
            // Gives the toolbar a back-reference to the panel. The click handlers decide whether a
            // scope-type switch is allowed and set the check marks; the CheckedChanged handlers
            // then perform the actual switch.
            toolBar.ScopePanel = this;
            toolBar.FastScopeCheckedChangedEvent += fastToolStripMenuItem_CheckedChanged;
            toolBar.SlowScopeCheckedChangedEvent += slowToolStripMenuItem_CheckedChanged;
            toolBar.SlowScopeClickEvent += slowToolStripMenuItem_Click;
            toolBar.FastScopeClickEvent += fastToolStripMenuItem_Click;
            // Tool state changes inside the graph control are mirrored onto the matching toolbar
            // buttons by the two handlers below.
            traceWidget.ScopeControl.ToolCheckedEvent += ScopeControl_ToolCheckedEvent;
            traceWidget.ScopeControl.ToolEnabledEvent += ScopeControl_ToolEnabledEvent;
            traceWidget.Toolbar = toolBar;
        }

        /// <summary>
        /// Maps a graph tool name to the enable flag of the matching toolbar button. Names not
        /// listed leave the toolbar unchanged.
        /// </summary>
        private void ScopeControl_ToolEnabledEvent(object sender, ToolEnabledEventArgs e)
        {
            switch (e.Name)
            {
                case "SwitchFft":
                    toolBar.SwitchFftEnabled = e.Enabled;
                    break;
                case "CopyTrace":
                    toolBar.CopyTraceEnabled = e.Enabled;
                    break;
                case "ZoomArea":
                    toolBar.ZoomAreaEnabled = e.Enabled;
                    break;
                case "ZoomIn":
                    toolBar.ZoomInEnabled = e.Enabled;
                    break;
                case "ZoomOut":
                    toolBar.ZoomOutEnabled = e.Enabled;
                    break;
                case "AutoScale":
                    toolBar.AutoScaleEnabled = e.Enabled;
                    break;
                case "Pan":
                    toolBar.PanEnabled = e.Enabled;
                    break;
                case "Cursor":
                    toolBar.CursorEnabled = e.Enabled;
                    break;
                case "Legend":
                    toolBar.LegendEnabled = e.Enabled;
                    break;
                case "DeleteAllTrace":
                    toolBar.DeleteAllTraceEnabled = e.Enabled;
                    break;
            }
        }

        /// <summary>
        /// Only the four toggle tools carry a checked state. Any other name is ignored.
        /// </summary>
        private void ScopeControl_ToolCheckedEvent(object sender, ToolCheckedEventArgs e)
        {
            switch (e.Name)
            {
                case "ZoomArea":
                    toolBar.ZoomAreaChecked = e.Checked;
                    break;
                case "Pan":
                    toolBar.PanChecked = e.Checked;
                    break;
                case "Cursor":
                    toolBar.CursorChecked = e.Checked;
                    break;
                case "Legend":
                    toolBar.LegendChecked = e.Checked;
                    break;
            }
        }

        #region Scope Panel Container Operation

        /// <summary>
        /// Set the Persistence state
        /// </summary>
        /// <param name="state">Trace Data Persistence state</param>
        public void SetTraceDataPersistanceState(bool state)
        {
            // Forwards directly to the controller, which must already have been set by
            // BuildLayout.
            scopeController.SetTraceDataPersistence(state);
        }
        /// <summary>
        /// Clear All traces from HMI, Intern, extern and chart list.
        /// </summary>
        public void DeleteAllTraces()
        {
            // Asks in a blocking Yes/No dialog. Only Yes deletes the traces and clears the
            // keep-trace label in the settings widget; No leaves everything as it is.
            MsgBt retVal = DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Question, MsgStyle.Blocking, MsgBt.YesNo, ScopePanel.Properties.Resources.Message_Title_DeleteAllTrace), kernel, new List<string> { ScopePanel.Properties.Resources.Message_DeleteAllTraces });
            if (retVal == MsgBt.Yes)
            {
                traceWidget.DeleteAllTrace();
                settingsWidget.ClearKeeptraceLabel();
            }
        }


        /// <summary>
        /// Gets and Sets Scope Status.
        /// </summary>
        public ScopeStates ScopesStatusManagement
        {
            get { return scopesStatus; }
            set
            {
                // The value is stored before the handle check, so the getter returns it even when
                // the widgets could not be updated yet.
                scopesStatus = value;
                // Off the UI thread the update is queued with BeginInvoke and the setter returns
                // at once. The state is passed as an argument at queue time, so a later set does
                // not change what this queued call applies.
                if (this.InvokeRequired)
                {
                    if (this.IsHandleCreated)
                        this.BeginInvoke(new InvokeScopesStatusManagement(UpdateScopeStatus), scopesStatus);
                }
                else
                {
                    if (this.IsHandleCreated)
                        UpdateScopeStatus(scopesStatus);
                }
            }
        }

        /// <summary>
        /// Passes the state to all five widgets. Every toolbar file and view action is enabled only
        /// in READY; for example, any other state disables export, import, save, open, save-all,
        /// copy, comment and FFT settings together.
        /// </summary>
        private void UpdateScopeStatus(ScopeStates newScopesStatus)
        {
            this.settingsWidget.ScopesStatusManagement = newScopesStatus;
            this.channelWidget.ScopesStatusManagement = newScopesStatus;
            this.triggerWidget.ScopesStatusManagement = newScopesStatus;
            this.traceWidget.ScopesStatusManagement = newScopesStatus;
            this.captureDataWidget.ScopesStatusManagement = newScopesStatus;
            toolBar.ExportEnabled = newScopesStatus == ScopeStates.READY ? true : false;
            toolBar.ImportEnabled = newScopesStatus == ScopeStates.READY ? true : false;
            toolBar.SaveConfigEnabled = newScopesStatus == ScopeStates.READY ? true : false;
            toolBar.OpenConfigEnabled = newScopesStatus == ScopeStates.READY ? true : false;
            toolBar.SaveAllEnabled = newScopesStatus == ScopeStates.READY ? true : false;
            toolBar.CopyTraceEnabled = newScopesStatus == ScopeStates.READY ? true : false;
            toolBar.AddCommentEnabled = newScopesStatus == ScopeStates.READY ? true : false;
            toolBar.FFTSettingsEnabled = newScopesStatus == ScopeStates.READY ? true : false;

            // This piece is added for Reenabling the ScopeSlow and Fast when making the state READY.

            if (scopeController != null && kernel != null && kernel.UserLevel != UserLevel.Templates)
            {
                // A button is enabled only when the state is READY and the controller supports
                // that type. For instance, READY with SlowScopeSupported false gives a disabled
                // slow button and writes "False" to ScopeSlowService.
                toolBar.SlowScopeEnabled = (newScopesStatus == ScopeStates.READY) && scopeController.SlowScopeSupported;
                functionManager.ChangeFunctionState("SystemFunctions", "ScopeSlowService", "Status.enabled", ((newScopesStatus == ScopeStates.READY) && scopeController.SlowScopeSupported).ToString());
                toolBar.FastScopeEnabled = (newScopesStatus == ScopeStates.READY) && scopeController.FastScopeSupported;
                functionManager.ChangeFunctionState("SystemFunctions", "ScopeFastService", "Status.enabled", ((newScopesStatus == ScopeStates.READY) && scopeController.FastScopeSupported).ToString());
            }
        }

        /// <summary>
        /// Gets or Sets the Width of the Setting Panel
        /// </summary>
        public int SettingPanelWidth
        {
            // Reads and writes Panel1MinSize, not the current splitter position, so it sets the
            // narrowest the widget column may become. SetSettingsFrameControlsMinSize overwrites
            // it whenever the container is resized with a widget visible.
            get
            {
                return scopeSplitContainer.Panel1MinSize;
            }
            set
            {
                scopeSplitContainer.Panel1MinSize = value;
            }
        }

        /// <summary>
        /// Clear the traces displayed in HMI.
        /// </summary>
        public void ClearTraceHMI()
        {
            // Invoke blocks the caller and re-enters this method on the UI thread, where the else
            // branch clears the trace widget.
            if (this.InvokeRequired)
                this.Invoke(new InvokeClearTraceHMI(ClearTraceHMI));
            else
                traceWidget.ClearTraceHMI();
        }

        /// <summary>
        /// Show/Hide the Specified GUI widget.
        /// </summary>
        /// <param name="widgetType">Specifies widget to be visible/invisible.</param>
        /// <param name="show">Boolean value specifing Show/Hide the <paramref id="widgetType"/></param>
        public void ToggleWidget(WidgetType widgetType, bool show)
        {
            // The dictionary indexer throws for a widget type that SetKernel did not register.
            widgets[widgetType].IsVisible = show;

        }

        /// <summary>
        /// Expands the Trace Panel to full width to 
        /// display Trace.
        /// </summary>
        public void ShowTraceFull(bool show)
        {
            // Invoke runs the method again on the UI thread and waits for it to finish.
            if (this.InvokeRequired)
                this.Invoke(new InvokeShowTraceFull(ShowTraceFull), new object[] { show });
            else
            {
                isShowTraceFull = show;
                // Expanding always collapses the widget column. Returning from full view collapses
                // it only if all four side widgets are hidden, which is the same rule
                // SetTracePanelSize uses.
                if (isShowTraceFull)
                {
                    scopeSplitContainer.Panel1Collapsed = isShowTraceFull;
                }
                else
                {
                    scopeSplitContainer.Panel1Collapsed = !channelWidget.IsVisible && !triggerWidget.IsVisible
                                                  && !settingsWidget.IsVisible && !captureDataWidget.IsVisible;

                }
            }
        }

        /// <summary>
        /// Gets the Specified GUI Widget Control.
        /// </summary>
        public T GetWidget<T>(WidgetType widgetType)
        {
            // The cast throws InvalidCastException if T does not match the registered widget's
            // type.
            return (T)widgets[widgetType];
        }

        public ITraceView GetTraceWidget()
        {
            return traceWidget;
        }

        /// <summary>
        /// Scope Type Change - Slow Or Fast
        /// </summary>
        /// <param name="scopeType">Scope Type <see cref="ScopeType"/></param>
        public void ScopeTypeChanged(ScopeType scopeType)
        {
            // Runs synchronously on the UI thread through Invoke, so callers on other threads wait
            // until every widget has been updated.
            if (this.InvokeRequired)
                this.Invoke(new InvokeScopeTypeChanged(ScopeTypeChanged), new object[] { scopeType });
            else
            {
                // Sets the toolbar check marks directly from the given type. A type that is
                // neither slow nor fast leaves them unchanged.
                if (scopeType == ScopeType.SlowScope)
                {
                    toolBar.SlowScopeChecked = true;
                    toolBar.FastScopeChecked = false;
                }
                else if (scopeType == ScopeType.FastScope)
                {
                    toolBar.SlowScopeChecked = false;
                    toolBar.FastScopeChecked = true;
                }
                // Keep-trace is switched off on every type change before the widgets are told
                // about the new type.
                this.traceWidget.KeepTrace = false;
                settingsWidget.ScopeTypeChanged(scopeType);
                channelWidget.ScopeTypeChanged(scopeType);
                triggerWidget.ScopeTypeChanged(scopeType);
                captureDataWidget.ScopeTypeChanged(scopeType);
                // Capture, force-trigger and remaining-time support are re-read from the
                // controller after the widgets have been updated, so they match the newly selected
                // type.
                toolBar.CaptureEnabled = scopeController.CaptureSupported;
                traceWidget.ForceTriggerSupported = scopeController.ForceTriggerSupported;
                traceWidget.SupportedRemainingRecordingTime = scopeController.SupportedRemainingRecordingTime;
                // Pushes the channel widget's current sampling selection to its presenter so the
                // model uses the value shown in the widget.
                channelWidget.Presenter.SetSamplingDuration(channelWidget.GetSelectedSamplingDuration());
                if (kernel != null && kernel.UserLevel != UserLevel.Templates)
                {
                    functionManager.ChangeFunctionState("SystemFunctions", "ScopeCaptureDataService", "Status.enabled", scopeController.CaptureSupported.ToString());
                }
                toolBar.SetToolBarButtonVisibility(scopeController.IsTraceDataPersistenceSuported);
            }
        }

        /// <summary>
        /// Update HMI with model data.
        /// </summary>
        public void ReloadData()
        {
            // Must run on the UI thread, because it touches controls without marshalling. It
            // reloads the toolbar check marks from the controller's selected type.
            if (scopeController.SelectedScopeType == ScopeType.SlowScope)
            {
                toolBar.SlowScopeChecked = true;
                toolBar.FastScopeChecked = false;
            }
            else if (scopeController.SelectedScopeType == ScopeType.FastScope)
            {
                toolBar.SlowScopeChecked = false;
                toolBar.FastScopeChecked = true;
            }
            // Stray channels are removed before the presenters reload, so the reloaded views do
            // not show traces whose channel configuration is gone.
            RemoveAnyStrayChannels();
            settingsWidget.Presenter.ReloadData();
            channelWidget.Presenter.ReloadData();
            captureDataWidget.Presenter.ReloadData();
            triggerWidget.Presenter.ReloadData();
            // User preferences are optional. When they are null, the current width and widget
            // visibility are kept.
            if (scopeController.UserPreferenceData != null)
            {
                SettingPanelWidth = scopeController.UserPreferenceData.SettingPanelWidth;
                settingsWidget.IsVisible = scopeController.UserPreferenceData.SettingsVisible;
                triggerWidget.IsVisible = scopeController.UserPreferenceData.TriggerVisible;
                channelWidget.IsVisible = scopeController.UserPreferenceData.ChannelVisible;
                captureDataWidget.IsVisible = scopeController.UserPreferenceData.CaptureVisible;
            }
            traceWidget.ForceTriggerSupported = scopeController.ForceTriggerSupported;
        }

        public void RemoveAnyStrayChannels()
        {
            // Collects every active channel that is bound to a device parameter. Links are then
            // matched against this list by device name and parameter path.
            List<ChannelInfo> stepIOChannels = scopeConfiguration.ActiveScope.Channels.FindAll(c => (c.ChannelParamInfo != null));

            // remove any channels which currently have a trace but no longer have any channel config (due to device load/unload)
            for (int channelIdx = 0; channelIdx < scopeConfiguration.ChannelLinkList.Count; channelIdx++)
            {
                // Links without parameter information are skipped entirely.
                if (scopeConfiguration.ChannelLinkList[channelIdx].ChannelParamInfo != null)
                {
                    // For example, a link to device A with path P whose device was unloaded finds
                    // no active channel with A and P. Its empty internal traces are then dropped.
                    if (stepIOChannels.Find(delegate(ChannelInfo c)
                                            { return (c.ChannelParamInfo != null) && (c.DeviceName == scopeConfiguration.ChannelLinkList[channelIdx].ChannelParamInfo.DeviceName)
                                                        && (c.ParameterPath == scopeConfiguration.ChannelLinkList[channelIdx].ChannelParamInfo.Path); }) == null)
                    {
                        for (int traceIndex = 0; traceIndex < scopeConfiguration.ChannelLinkList[channelIdx].Traces.Count; traceIndex++)
                        {
                            // Only an internal trace with zero samples qualifies. A trace that
                            // already holds data, or one that is already external, is kept.
                            if ((scopeConfiguration.ChannelLinkList[channelIdx].Traces[traceIndex] != null)
                                && (scopeConfiguration.ChannelLinkList[channelIdx].Traces[traceIndex].Data.Count == 0)
                                && (scopeConfiguration.ChannelLinkList[channelIdx].Traces[traceIndex].Type == TraceType.Intern))
                            {
                                // The trace is marked Extern before the trace widget removes the
                                // channel.
                                scopeConfiguration.ChannelLinkList[channelIdx].Traces[traceIndex].Type = TraceType.Extern;
                                traceWidget.RemoveChannel(scopeConfiguration.ChannelLinkList[channelIdx]);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region User Controls Communication

        /// <summary>
        /// Queues the change on the UI thread with BeginInvoke, and does nothing before the handle
        /// exists. Every exception is swallowed, so a failed culture change never reaches the
        /// caller.
        /// </summary>
        void IUICulture.ChangeUICulture(System.Globalization.CultureInfo newCulture)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    if (this.IsHandleCreated)
                        this.BeginInvoke(new InvokeChangeCulture(ChangeCulture), newCulture );
                }
                else
                {
                    if(this.IsHandleCreated)
                        ChangeCulture(newCulture);
                }

            }
            catch
            {
                //Not Required to do anything
            }
        }

        /// <summary>
        /// Pairs with ResumeUI; layout changes made between the two calls are applied once
        /// ResumeLayout runs.
        /// </summary>
        void IUICulture.SuspendUI()
        {
            this.SuspendLayout();
        }

        void IUICulture.ResumeUI()
        {
            this.ResumeLayout();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Selecting a trace in the channel list makes the settings widget show that trace's
        /// parameters.
        /// </summary>
        private void channelWidget_TraceSelectChanged(object sender, TraceSelectChangedEvent e)
        {
            settingsWidget.SelectedTraceId = e.TraceId;
        }



        /// <summary>
        /// Copies the trace widget's keep-trace flag to the settings and channel widgets so all
        /// three agree.
        /// </summary>
        private void traceWidget_KeepTraceChanged(object sender, EventArgs e)
        {
            settingsWidget.KeepTrace = traceWidget.KeepTrace;
            channelWidget.KeepTraceActive = traceWidget.KeepTrace;
        }



        /// <summary>
        /// Changes the UI culture of the User Controls.
        /// </summary>
        /// <param name="newCulture">New culture <see cref="System.Globalization.CultureInfo"/></param>
        private void ChangeCulture(System.Globalization.CultureInfo newCulture)
        {
            // Child controls are localized first through the recursive walk, and then the
            // container's own resources ("$this") are applied for the new culture.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(GetType());
            ChangeControlCulture(this, newCulture);
            resources.ApplyResources(this, "$this", newCulture);
        }

        /// <summary>
        /// Changes the UI culture for all the controls in the User Control.
        /// </summary>
        /// <param name="parentControl">User Control which need to change the culture <see cref="Control"/></param>
        /// <param name="newCulture">New culture <see cref="System.Globalization.CultureInfo"/></param>
        private static void ChangeControlCulture(Control parentControl, System.Globalization.CultureInfo newCulture)
        {
            // Visits every descendant depth-first and calls ChangeUICulture on each one that
            // implements IUICulture. The walk starts at the children, so it never calls the
            // container itself and cannot loop back into ChangeCulture.
            foreach (Control control in parentControl.Controls)
            {
                if (control is IUICulture)
                {
                    (control as IUICulture).ChangeUICulture(newCulture);
                }
                ChangeControlCulture(control, newCulture);
            }
        }

        /// <summary>
        /// Event Raised when Trace Full Screen Link is clicked
        /// </summary>
        private void TraceWidget_TraceFullScreenEvent(object sender, EventArgs e)
        {
            // Flips the stored flag and applies it. ShowTraceFull stores the same value again.
            isShowTraceFull = !isShowTraceFull;
            ShowTraceFull(isShowTraceFull);
        }
        #endregion

        /// <summary>
        /// Builds Layout of the User Control.
        /// </summary>
        /// <param name="context">Context of chart data</param>
        public override void BuildLayout(string context)
        {
            // The base call comes first so that GetPropertyValue and kernel are available below.
            base.BuildLayout(context);
            
            // The property must hold a ScopeController, because scopeController.View is set a few
            // lines later with no null check.
            scopeController = GetPropertyValue("ScopeController") as ScopeController;
            // At least one ScopeGUIBrick must be registered, since element 0 supplies both the
            // service manager and the function manager.
            IList<ScopeGUIBrick> elements = kernel.ElementsProvider.GetElements<ScopeGUIBrick>();
            ScopeGUI.Services.ServiceManager serviceManager = elements[0].ServicesManager;
            scopeConfiguration = serviceManager.GetService<IScopeConfiguration>();
            functionManager = elements[0].FunctionManager;
            scopeController.View = this;
            // The HMI reload is requested only when exactly one scope brick exists.
            if (elements.Count == 1)
                elements[0].ReloadScopeHmi();

            // Checks the toolbar button for the selected type only if the controller supports that
            // type. Otherwise neither button is checked here.
            if (scopeController.SelectedScopeType == ScopeType.FastScope && scopeController.FastScopeSupported)
            {
                toolBar.FastScopeChecked = true;
            }
            else if (scopeController.SelectedScopeType == ScopeType.SlowScope && scopeController.SlowScopeSupported)
            {
                toolBar.SlowScopeChecked = true;
            }

            // Each function state is unboxed to bool, so these entries must hold boxed booleans or
            // an InvalidCastException is thrown.
            bool channelWidgetShown =(bool)functionManager.GetFunctionState("SystemFunctions", "ScopeChannelService", "Status.checked");
            bool triggerWidgetShown =(bool)functionManager.GetFunctionState("SystemFunctions", "ScopeTriggerService", "Status.checked");
            bool settingWidgetShown =(bool)functionManager.GetFunctionState("SystemFunctions", "ScopeParameterSettingsService", "Status.checked");
            bool captureDataWidgetShown =(bool)functionManager.GetFunctionState("SystemFunctions", "ScopeCaptureDataService", "Status.checked");


            // Toolbar buttons and trace widget options are enabled from the controller's
            // capabilities.
            toolBar.FastScopeEnabled = scopeController.FastScopeSupported;
            toolBar.SlowScopeEnabled = scopeController.SlowScopeSupported;
            toolBar.CaptureEnabled = scopeController.CaptureSupported;
            traceWidget.ForceTriggerSupported = scopeController.ForceTriggerSupported;
            traceWidget.SupportedRemainingRecordingTime = scopeController.SupportedRemainingRecordingTime;

            // In the Templates user level the function states are left untouched; the same guard
            // appears wherever capability-driven enable states are written.
            if (kernel != null && kernel.UserLevel != UserLevel.Templates)
            {
                functionManager.ChangeFunctionState("SystemFunctions", "ScopeCaptureDataService", "Status.enabled", scopeController.CaptureSupported.ToString());
            }

            // Restores each side widget's visibility from the checked state of its function.
            ToggleWidget(WidgetType.ChannelWidgetType, channelWidgetShown);
            ToggleWidget(WidgetType.TriggerWidgetType, triggerWidgetShown);
            ToggleWidget(WidgetType.SettingsWidgetType, settingWidgetShown);
            ToggleWidget(WidgetType.CaptureDataWidgetType, captureDataWidgetShown);

            if (scopeConfiguration != null)
            {
                // Unload removes the handler again.
                scopeConfiguration.Acquisition.ScopeStateCurrentChanged += new EventHandler(Acquisition_ScopeStateCurrentChanged);
            }

            // The enable handlers below are attached before the initial values are applied, so a
            // change arriving during startup is not lost.
            iScopeServices = serviceManager.GetService<IScopeServices>();

            iScopeServices.ScopeConfigureEnable += iScopeServices_ScopeConfigureEnable; 
            iScopeServices.ScopeForceTriggerStartEnable += iScopeServices_ScopeForceTriggerStartEnable; 
            iScopeServices.ScopeForceTriggerStopEnable += iScopeServices_ScopeForceTriggerStopEnable; 
            iScopeServices.ScopeStartEnable += iScopeServices_ScopeStartEnable; 
            iScopeServices.ScopeStopEnable += iScopeServices_ScopeStopEnable; 
            iScopeServices.PrepareToExecute += iScopeServices_PrepareToExecute;
            iScopeServices.ProcessKeepTrace += iScopeServices_ProcessKeepTrace;

            // Wraps the service's current enable flags in event arguments and passes them straight
            // to the handlers. The widgets reflect the present state before any event arrives.
            ScopeStateEnableEventArgs start = new ScopeStateEnableEventArgs(iScopeServices.StartEnable);
            ScopeStateEnableEventArgs stop = new ScopeStateEnableEventArgs(iScopeServices.StopEnable);
            ScopeStateEnableEventArgs startForce = new ScopeStateEnableEventArgs(iScopeServices.ForceStartEnable);
            ScopeStateEnableEventArgs stopForce = new ScopeStateEnableEventArgs(iScopeServices.ForceStopEnable);
            ScopeStateEnableEventArgs config = new ScopeStateEnableEventArgs(iScopeServices.ConfigureEnable);

            iScopeServices_ScopeStartEnable(this, start);
            iScopeServices_ScopeStopEnable(this, stop);
            iScopeServices_ScopeConfigureEnable(this, config);
            iScopeServices_ScopeForceTriggerStartEnable(this, startForce);
            iScopeServices_ScopeForceTriggerStopEnable(this, stopForce);

            // Hides the capture widget regardless of the ScopeCaptureDataService state applied by
            // ToggleWidget above, because this later assignment wins.
            captureDataWidget.IsVisible = false;
            toolBar.SetToolBarButtonVisibility(scopeController.IsTraceDataPersistenceSuported);
            // Initializes the persisted state before IsTraceDataPersisted is read for the toolbar
            // item.
            scopeConfiguration.InitializeTraceDataPersistedState();
            toolBar.InitializeTraceDataPersistedToolBarItem(scopeConfiguration.IsTraceDataPersisted);
            // Heights are distributed last, once widget visibility is final.
            AutoSizeWidgets();

        }

        /// <summary>
        /// Sets PropertyName and Propertyvalue.
        /// </summary>
        /// <param name="propertyName">Name of the Property to set</param>
        /// <param name="propertyValue">Value of the Property to set</param>
        public override void SetPropertyValue(string propertyName, object propertyValue)
        {
            // The base class stores the property first. Only EDITING_MODE has an effect here: it
            // enables or disables the whole panel, and its value must be a boxed bool.
            base.SetPropertyValue(propertyName, propertyValue);
            switch (propertyName)
            {
                case _EDITING_MODE:
                    this.Enabled = (bool)propertyValue;
                    break;
            }
        }


        #region Event Handlers For UI Control State Mgmt

        /// <summary>
        /// Acquisition state changes may come from any thread; the property setter does the
        /// marshalling onto the UI thread.
        /// </summary>
        private void Acquisition_ScopeStateCurrentChanged(object sender, EventArgs e)
        {
            ScopesStatusManagement = scopeConfiguration.Acquisition.ScopeStateCurrent;
        }

        /// <summary>
        /// Uses Invoke, so the raising thread blocks until the UI thread has applied the stop flag.
        /// </summary>
        private void iScopeServices_ScopeStopEnable(object sender, ScopeStateEnableEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(
                    () =>
                    {
                        traceWidget.StopEnable = e.Enable;
                    }));
            }
            else
            {
                traceWidget.StopEnable = e.Enable;
            }
        }

        /// <summary>
        /// Queued with BeginInvoke, so the raising thread does not wait. Before the handle exists
        /// the update is dropped.
        /// </summary>
        private void iScopeServices_ScopeStartEnable(object sender, ScopeStateEnableEventArgs e)
        {
            if (this.InvokeRequired)
            {
                if (this.IsHandleCreated)
                    this.BeginInvoke(new MethodInvoker(
                        () =>
                        {
                            traceWidget.StartEnable = e.Enable;
                        }));
            }
            else
            {
                if (this.IsHandleCreated)
                    traceWidget.StartEnable = e.Enable;
            }
        }

        private void iScopeServices_ScopeForceTriggerStopEnable(object sender, ScopeStateEnableEventArgs e)
        {
        }

        /// <summary>
        /// Marshalled in the same non-blocking way as the start flag. It is dropped while no handle
        /// exists.
        /// </summary>
        private void iScopeServices_ScopeForceTriggerStartEnable(object sender, ScopeStateEnableEventArgs e)
        {
            if (this.InvokeRequired)
            {
                if (this.IsHandleCreated)
                    this.BeginInvoke(new MethodInvoker(
                        () =>
                        {
                            traceWidget.ForceTriggerStartEnable = e.Enable;
                        }));
            }
            else
            {
                if (this.IsHandleCreated)
                    traceWidget.ForceTriggerStartEnable = e.Enable;
            }
        }

        /// <summary>
        /// Enables or disables the whole widget column at once. The UI part is marshalled, while
        /// the function states below are written on the calling thread.
        /// </summary>
        private void iScopeServices_ScopeConfigureEnable(object sender, ScopeStateEnableEventArgs e)
        {
            if (this.InvokeRequired)
            {
                if (this.IsHandleCreated)
                    this.BeginInvoke(new MethodInvoker(
                        () =>
                        {
                            scopeSplitContainer.Panel1.Enabled = e.Enable;
                        }));
            }
            else
            {
                if (this.IsHandleCreated)
                    scopeSplitContainer.Panel1.Enabled = e.Enable;
            }
            if (kernel != null && kernel.UserLevel != UserLevel.Templates)
            {
                // Seven configuration, import/export, FFT, comment and image services follow the
                // same flag, written as "True" or "False".
                functionManager.ChangeFunctionState("SystemFunctions", "ScopeOpenConfigurationService", "Status.enabled", e.Enable.ToString());
                functionManager.ChangeFunctionState("SystemFunctions", "ScopeSaveConfigurationService", "Status.enabled", e.Enable.ToString());
                functionManager.ChangeFunctionState("SystemFunctions", "ScopeImportService", "Status.enabled", e.Enable.ToString());
                functionManager.ChangeFunctionState("SystemFunctions", "ScopeExportService", "Status.enabled", e.Enable.ToString());
                functionManager.ChangeFunctionState("SystemFunctions", "ScopeFFTConfigurationService", "Status.enabled", e.Enable.ToString());
                functionManager.ChangeFunctionState("SystemFunctions", "ScopeAddTraceCommentService", "Status.enabled", e.Enable.ToString());
                functionManager.ChangeFunctionState("SystemFunctions", "ScopeCopyTraceImageService", "Status.enabled", e.Enable.ToString());
            }
        }

        /// <summary>
        /// Switches the channel widget to display mode true, the same call SwitchFFT(true) makes,
        /// before the trace widget prepares for acquisition.
        /// </summary>
        private void iScopeServices_PrepareToExecute(object sender, PrepareToExecuteEventArgs e)
        {
            channelWidget.ChangeDisplayMode(true);
            traceWidget.PrepareScopeDataAcquisition();
        }

        /// <summary>
        /// When Enable is false nothing happens. Otherwise the sampling duration is synced to the
        /// presenter before keep-trace handling, so that step sees the current selection.
        /// </summary>
        private void iScopeServices_ProcessKeepTrace(object sender, ScopeStateEnableEventArgs e)
        {
            if (e.Enable)
            {
                channelWidget.Presenter.SetSamplingDuration(channelWidget.GetSelectedSamplingDuration());
                traceWidget.ManageKeepTrace();
            }
        }
        #endregion

        /// <summary>
        /// If there are more than one widget in split container, devide the space between the visible widgets.
        /// </summary>
        private void AutoSizeWidgets()
        {
            int visibleWidgetsCount = 0;
            // Find out how many widgets are visible . Splitters also Comes under control so width should be --;
            foreach (Control control in scopeSplitContainer.Panel1.Controls)
            {
                // Splitters are not WidgetBase, so only widgets are counted.
                WidgetBase widget = control as WidgetBase;

                if (widget != null && widget.IsVisible)
                {
                    visibleWidgetsCount++;
                }
            }
            // When no widget is visible, heights are left alone, which also avoids dividing by
            // zero.
            if (visibleWidgetsCount != 0)
            {
                // Integer division drops the remainder; with a 301-pixel panel and two visible
                // widgets each gets 150. The column is as high as the split container, also while
                // Panel1 is collapsed (under Mono it is then 0 high).
                int height = scopeSplitContainer.Height / visibleWidgetsCount; // Find the Height in each widget

                foreach (Control control in scopeSplitContainer.Panel1.Controls)
                {
                    if (control is WidgetBase)
                    {
                        // An open Sampling section keeps the extra height that LblSampling_Click gives.
                        control.Height = control == channelWidget ? height + channelWidget.SamplingHeight : height;
                    }
                }
            }
        }

        /// <summary>
        /// Widget Closed Eventhandler.Sets the solitter to open/close state.
        /// </summary>
        /// <param name="sender">Sending Object <see cref="object"/></param>
        /// <param name="args">Event arguments <see cref="EventArgs"/></param>
        private void Widget_ControlClosedEvent(object sender, System.EventArgs args)
        {
            // Updates the toolbar, function state and splitters first, then the column collapse,
            // then notifies listeners, and finally re-docks the widgets.
            SetClosedWidget(sender as Control);
            SetTracePanelSize();
            this.BaseControlVisibilityChangedEvent(this, args);
            RefreshControlsInWidgetPanel();
        }

        /// <summary>
        /// Widget Open Eventhandler.Sets the solitter to open/close state.
        /// </summary>
        /// <param name="sender">Sending Object <see cref="object"/></param>
        /// <param name="args">Event arguments <see cref="EventArgs"/></param>
        private void Widget_ControlOpenEvent(object sender, System.EventArgs args)
        {
            // The same order as for closing; SetOpenWidget also redistributes heights among the
            // visible widgets.
            SetOpenWidget(sender as Control);
            SetTracePanelSize();
            this.BaseControlVisibilityChangedEvent(this, args);
            RefreshControlsInWidgetPanel();
        }

        /// <summary>
        /// Refresh Controls In SplitPanel1.
        /// </summary>
        internal void RefreshControlsInWidgetPanel()
        {
            // find out the last visible control.
            // so that its dock style could be set to fill. to take full space at bottom.
            Control filledControl = null;
            // Walks the tab order inside Panel1 starting from the channel widget, and each visible
            // widget found replaces the previous one. The last visible widget in that order
            // becomes the one that fills the remaining space.
            for (Control p = channelWidget; p != null; p = this.scopeSplitContainer.Panel1.GetNextControl(p, true))
            {
                WidgetBase widgetBase = p as WidgetBase;
                if (widgetBase != null && widgetBase.IsVisible)
                {
                    filledControl = p;
                }
            }

            // If no widget is visible, every dock setting is left as it was.
            if (filledControl != null)
            {
                // set the bottom most visible control to fill the remaining place.
                filledControl.Dock = DockStyle.Fill;

                // Set the other controls to dock to top.
                foreach (Control c in scopeSplitContainer.Panel1.Controls)
                {
                    if (c != filledControl)
                    {
                        // Visible widgets dock to the top, hidden widgets are undocked, and
                        // splitters always dock to the top.
                        if (c as WidgetBase != null)
                        {
                            if ((c as WidgetBase).IsVisible)
                            {
                                c.Dock = DockStyle.Top;
                            }
                            else
                            {
                                c.Dock = DockStyle.None;
                            }
                        }
                        else
                        {
                            c.Dock = DockStyle.Top;
                        }
                    }
                }
            }

            // Refresh repaints immediately so the new docking is shown at once.
            this.Refresh();
        }
        #region DimensionSetter

        /// <summary>
        /// Event Raised on Size change
        /// </summary>
        private void ScopeContainer_SizeChanged(object sender, EventArgs e)
        {
            // Every resize recomputes the minimum panel widths from the new width.
            SetSettingsFrameControlsMinSize();
        }

        /// <summary>
        /// Sets the minimum sizes of the widget and trace panels when any widget is visible.
        /// </summary>
        internal void SetSettingsFrameControlsMinSize()
        {
            // Counts visible widgets the same way AutoSizeWidgets does.
            int visibleWidgetsCount = 0;
            foreach (Control control in scopeSplitContainer.Panel1.Controls)
            {
                WidgetBase widget = control as WidgetBase;
                if (widget != null && widget.IsVisible)
                {
                    visibleWidgetsCount++;
                }
            }
            if (visibleWidgetsCount > 0)
            {
                // Minimum widths are fractions of the current width. Convert.ToInt32 rounds to the
                // nearest integer and sends halves to the even value, so 250.5 becomes 250. With
                // no widget visible, the old minimums stay in place.
                scopeSplitContainer.Panel1MinSize = Convert.ToInt32(scopeSplitContainer.Width * ScopeConstants._MinSettingPanelWidthRatio);
                scopeSplitContainer.Panel2MinSize = Convert.ToInt32(scopeSplitContainer.Width * ScopeConstants._MinTracePanelWidthRatio);
            }
            this.Refresh();
        }

        /// <summary>
        /// The four write-only properties below only set a toolbar check mark; the widgets
        /// themselves are not touched.
        /// </summary>
        private bool ChannelWidgetShown
        {
            set
            {
                toolBar.ChannelChecked = value;
            }
        }

        private bool SettingWidgetShown
        {
            set
            {
                toolBar.SettingsChecked = value;
            }
        }

        private bool CaptureWidgetShown
        {
            set
            {
                toolBar.CaptureChecked = value;
            }
        }

        private bool TriggerWidgetShown
        {
            set
            {
                toolBar.TriggerChecked = value;
            }
        }

        /// <summary>
        /// Exposes the concrete trace widget, while GetTraceWidget returns it as ITraceView.
        /// </summary>
        public ScopePanel.Widgets.Trace.TraceWidget TraceWidget
        {
            get
            {
                return traceWidget;
            }
        }

        private void SetClosedWidget(Control widget)
        {
            // Maps the sender's type to its function name. A sender of any other type still
            // updates the splitters but changes no function state.
            string functionName = string.Empty;
            if (widget is ChannelWidget)
            {
                ChannelWidgetShown = false;
                functionName = "ScopeChannelService";
            }
            else if (widget is TriggerWidget)
            {
                TriggerWidgetShown = false;
                functionName = "ScopeTriggerService";
            }
            else if (widget is ParameterSettingsWidget)
            {
                SettingWidgetShown = false;
                functionName = "ScopeParameterSettingsService";
            }
            else if (widget is CaptureDataWidget)
            {
                CaptureWidgetShown = false;
                functionName = "ScopeCaptureDataService";
            }
            ManageSplitControl();
            if(!string.IsNullOrEmpty(functionName))
            {
                // Marks the widget's function as unchecked so the stored state matches the now
                // closed widget.
                functionManager.ChangeFunctionState("SystemFunctions", functionName, "Status.checked", "false");
            }
        }

        private void SetOpenWidget(Control widget)
        {
            // Mirrors SetClosedWidget, and additionally enables function-manager notifications and
            // redistributes widget heights.
            string functionName = string.Empty;
            if (widget is ChannelWidget)
            {
                ChannelWidgetShown = true;
                functionName = "ScopeChannelService";
            }
            else if (widget is TriggerWidget)
            {
                TriggerWidgetShown = true;
                functionName = "ScopeTriggerService";
            }
            else if (widget is ParameterSettingsWidget)
            {
                SettingWidgetShown = true;
                functionName = "ScopeParameterSettingsService";
            }
            else if (widget is CaptureDataWidget)
            {
                CaptureWidgetShown = true;
                functionName = "ScopeCaptureDataService";
            }
            ManageSplitControl();
            if (!string.IsNullOrEmpty(functionName))
            {
                functionManager.ChangeFunctionState("SystemFunctions", functionName, "Status.checked", "true");
                functionManager.EnableNotifications(true);
            }
            AutoSizeWidgets();
        }

        private void ManageSplitControl()
        {
            // A splitter is shown only when the widget above it and at least one widget below it
            // are visible. For example, with only channel and capture visible, only
            // splitterChannel is shown. The non-short-circuit & operator gives the same result as
            // && for these bools.
            splitterChannel.Visible = channelWidget.IsVisible;
            splitterTrigger.Visible = triggerWidget.IsVisible;
            splitterSettings.Visible = ((settingsWidget.IsVisible) & (captureDataWidget.IsVisible));
            if ((!settingsWidget.IsVisible) & (!captureDataWidget.IsVisible))
                splitterTrigger.Visible = false;
            if ((!triggerWidget.IsVisible) & (!settingsWidget.IsVisible) & (!captureDataWidget.IsVisible))
                splitterChannel.Visible = false;
        }

        /// <summary>
        /// Sets the Trace Panal Size
        /// </summary>
        internal void SetTracePanelSize()
        {
                // && binds tighter than ||, so the column collapses when all four widgets are
                // hidden or when full-trace view is on. For example, one visible widget with
                // isShowTraceFull true still collapses it.
                scopeSplitContainer.Panel1Collapsed = !channelWidget.IsVisible && !triggerWidget.IsVisible
                                              && !settingsWidget.IsVisible && !captureDataWidget.IsVisible || isShowTraceFull;
        }

        #region TOOLBAR - SAVE OPTIONS

        public void ImportScopeTrace()
        {
            // Invoke re-enters on the UI thread and blocks the caller until the import has
            // finished.
            if (this.InvokeRequired)
                this.Invoke(new InvokeDelegate(ImportScopeTrace));
            else
            {
                string filepath = ScopeGUI.Utility.GetFileOfTypeDialog(functionManager, kernel, new FileDialogSettings("OpenFileDialog", Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "", ScopePanel.Properties.Resources.TraceImport_FileFilter, false));

                // A null path means the dialog was cancelled, and nothing changes.
                if (filepath != null)
                {
                    // Display mode true is set before importing, the same value PrepareToExecute
                    // uses before acquisition.
                    channelWidget.ChangeDisplayMode(true);
                    try
                    {
                        // A false result shows the import-failed message, while any exception
                        // shows the invalid-file message instead.
                        if (!scopeController.ImportTrace(filepath))
                        {
                            List<string> errNotes = new List<string>();
                            errNotes.Add(ScopePanel.Properties.Resources.Exception_ImportTrace_Failed);
                            DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Error), kernel, errNotes);
                        }
                    }
                    catch
                    {
                        List<string> errNotes = new List<string>();
                        errNotes.Add(ScopePanel.Properties.Resources.Exception_ImportTrace_InvalidFile);
                        DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Error), kernel, errNotes);
                    }
                }

            }
        }

        public void ExportScopeTrace()
        {
            if (this.InvokeRequired)
                this.Invoke(new InvokeDelegate(ExportScopeTrace));
            else
            {

                // Holds the chosen path so the access-denied message can name it. It stays empty
                // if the dialog call itself threw.
                string filepath = string.Empty;

                try
                {
                    string file = ScopeGUI.Utility.GetFileOfTypeDialog(functionManager, kernel, new FileDialogSettings("SaveFileDialog", Environment.GetFolderPath(Environment.SpecialFolder.Desktop), ScopePanel.Properties.Resources.Setting_Untitled_FileName, ScopePanel.Properties.Resources.TraceExport_FileFilter, false));

                    if (file != null)
                    {
                        filepath = file;
                        scopeController.ExportTrace(this.kernel.DomainId, file);
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    List<string> errNotes = new List<string>();
                    errNotes.Add(string.Format(ScopePanel.Properties.Resources.Exception_UnAuthorisedFileAccess, filepath));
                    DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Error), kernel, errNotes);
                }
                catch
                {
                    List<string> errNotes = new List<string>();
                    errNotes.Add(ScopePanel.Properties.Resources.Exception_ExportTrace_Failed);
                    DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Error), kernel, errNotes);
                }
            }
        }

        /// <summary>
        /// Set Scope type as slow
        /// </summary>
        /// <param name="sender"> as <see cref="object"/></param>
        /// <param name="e">events<see cref="EventArgs"/></param>
        private void slowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts only when slow is not already checked and the controller reports fast scope
            // support. The actual switch happens in slowToolStripMenuItem_CheckedChanged, which is
            // wired to the toolbar's check-changed event.
            if (!toolBar.SlowScopeChecked && scopeController.FastScopeSupported)
            {
                if (scopeController.HasTrace)
                {
                    // With traces present the user is asked first, and answering No leaves both
                    // check marks unchanged.
                    if (AskUserConfirmationOnTypeChange())
                    {
                        toolBar.SlowScopeChecked = true;
                        toolBar.FastScopeChecked = false;
                    }
                }
                else
                {
                    toolBar.SlowScopeChecked = true;
                    toolBar.FastScopeChecked = false;
                }
            }
        }

        /// <summary>
        /// Method to Invoke when the Open Live Data is invoked from Function
        /// </summary>
        public void SelectSlowScope()
        {
            // Runs the same checks and confirmation as the toolbar click.
            slowToolStripMenuItem_Click(this, new EventArgs());
        }

        /// <summary>
        /// Set Scope type as fast
        /// </summary>
        /// <param name="sender"> as <see cref="object"/></param>
        /// <param name="e">events<see cref="EventArgs"/></param>
        private void fastToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Mirrors the slow click: it acts only when fast is unchecked and the controller
            // reports slow scope support, and it asks before discarding existing traces.
            if (!toolBar.FastScopeChecked && scopeController.SlowScopeSupported)
            {
                if (scopeController.HasTrace)
                {
                    if (AskUserConfirmationOnTypeChange())
                    {
                        toolBar.SlowScopeChecked = false;
                        toolBar.FastScopeChecked = true;
                    }
                }
                else
                {
                    toolBar.SlowScopeChecked = false;
                    toolBar.FastScopeChecked = true;
                }
            }
        }

        public void SelectFastScope()
        {
            // Runs the same checks and confirmation as the toolbar click.
            fastToolStripMenuItem_Click(this, new EventArgs());
        }

        private void slowToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking is ignored. A fresh colour manager and the controller's type change are
            // applied only when the type really changes, but both function states are written
            // every time.
            if (toolBar.SlowScopeChecked)
            {
                if (scopeController.SelectedScopeType != ScopeType.SlowScope)
                {
                    traceColorManager = new TraceColorManager();
                    channelWidget.ColorManager = traceColorManager;
                    traceWidget.ColorManager = traceColorManager;
                    scopeController.SelectedScopeType = ScopeType.SlowScope;
                    
                }
                functionManager.ChangeFunctionState("SystemFunctions", "ScopeSlowService", "Status.checked", "true");
                functionManager.ChangeFunctionState("SystemFunctions", "ScopeFastService", "Status.checked", "false");

            }
        }

        private void fastToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The same logic as for slow, with the roles of the two types swapped.
            if (toolBar.FastScopeChecked)
            {
                if (scopeController.SelectedScopeType != ScopeType.FastScope)
                {
                    traceColorManager = new TraceColorManager();
                    channelWidget.ColorManager = traceColorManager;
                    traceWidget.ColorManager = traceColorManager;
                    scopeController.SelectedScopeType = ScopeType.FastScope;
                }
                functionManager.ChangeFunctionState("SystemFunctions", "ScopeFastService", "Status.checked", "true");
                functionManager.ChangeFunctionState("SystemFunctions", "ScopeSlowService", "Status.checked", "false");
            }
        }

        /// <summary>
        /// Asks User Confirmation Before Changing Scope Type level.
        /// </summary>
        private bool AskUserConfirmationOnTypeChange()
        {
            // Returns false without asking when there are no traces. The click handlers only call
            // it after checking HasTrace themselves.
            bool confirmed = false;
            if (scopeController.HasTrace)
            {
                List<string> errNotes = new List<string>();
                errNotes.Add(ScopePanel.Properties.Resources.USER_CONFIRMATION_ON_TYPE_CHANGE);
                MsgBt retVal = DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Question, MsgStyle.Blocking, MsgBt.YesNo, ScopePanel.Properties.Resources.USER_CONFIRMATION_ON_TYPE_CHANGE_TITLE), kernel, errNotes);
                if (retVal == MsgBt.Yes)
                {
                    confirmed = true;
                }
                else
                {
                    confirmed = false;
                }
            }
            return confirmed;
        }

        public void SaveScopeConfiguration()
        {
            if (this.InvokeRequired)
                this.Invoke(new InvokeDelegate(SaveScopeConfiguration));
            else
            {
                // Passed by ref so the controller can report the chosen path, which the
                // access-denied message then includes.
                string fPath = string.Empty;
                try
                {
                    scopeController.SaveConfig(this, ref fPath);
                }
                catch (UnauthorizedAccessException)
                {
                    List<string> errNotes = new List<string>();
                    errNotes.Add(string.Format(ScopePanel.Properties.Resources.Exception_UnAuthorisedFileAccess, fPath));
                    DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Error), kernel, errNotes);
                }
                catch
                {
                    List<string> errNotes = new List<string>();
                    errNotes.Add(ScopePanel.Properties.Resources.Exception_SaveConfig_Failed);
                    DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Error), kernel, errNotes);
                }


            }
        }

        public void OpenScopeConfiguration()
        {
            if (this.InvokeRequired)
                this.Invoke(new InvokeDelegate(OpenScopeConfiguration));
            else
            {
                // Answering No to the overwrite warning keeps the current configuration.
                if (DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Warning, MsgStyle.Blocking, MsgBt.YesNo, ScopePanel.Properties.Resources.Message_Title_Warning), kernel, new List<string> { ScopePanel.Properties.Resources.Message_ConfigOverwrite }) == MsgBt.No)
                    return;
                // Reached only after the user answers Yes to the overwrite warning. A false
                // result, a device mismatch and an invalid file each show a different message, and
                // any other exception propagates to the caller.
                try
                {
                    if (!scopeController.OpenConfig(this))
                    {
                        List<string> errNotes = new List<string>();
                        errNotes.Add(ScopePanel.Properties.Resources.Exception_OpenConfig_Failed);
                        ScopeGUI.Services.DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Error), kernel, errNotes);
                    }
                }
                catch (DeviceMismatchException)
                {
                    List<string> errNotes = new List<string>();
                    errNotes.Add(ScopePanel.Properties.Resources.Exception_OpenConfig_DeviceMisMatch);
                    ScopeGUI.Services.DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Error), kernel, errNotes);
                }
                catch (InvalidScopeConfigFileException)
                {
                    List<string> errNotes = new List<string>();
                    errNotes.Add(ScopePanel.Properties.Resources.Exception_OpenConfig_InvalidFile);
                    ScopeGUI.Services.DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Error), kernel, errNotes);
                }
            }
        }

        public void SaveAll()
        {

            // Day, month, two-digit year, then hours, minutes and seconds. Both file names share
            // this one timestamp, so the pair can be matched.
            string strDate = DateTime.Now.ToString("dd-MM-yy-HHmmss");
            string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string fileName = string.Format("scopeconfig_{0}.ps3sconfig", strDate);
            string traceFile = string.Format("scopetrace_{0}.ps3trace", strDate);

            fileName = Path.Combine(desktopPath, fileName);
            traceFile = Path.Combine(desktopPath, traceFile);

            // The user is told both target paths before anything is written.
            string message = string.Format(ScopePanel.Properties.Resources.Message_Save_Scope_Configuration_Trace, fileName, traceFile);
            List<string> errNotes = new List<string>() { message };
            DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Information, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Information), kernel, errNotes);
            // The configuration and the trace are saved in separate try blocks, so a failure in
            // one still lets the other be attempted.
            try
            {
                scopeController.SaveConfig(fileName, true);
            }
            catch (UnauthorizedAccessException)
            {
                errNotes = new List<string>();
                errNotes.Add(string.Format(ScopePanel.Properties.Resources.Exception_UnAuthorisedFileAccess, fileName));
                DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Error), kernel, errNotes);
            }
            catch
            {
                errNotes = new List<string>();
                errNotes.Add(ScopePanel.Properties.Resources.Exception_SaveConfig_Failed);
                DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Error), kernel, errNotes);
            }
            try
            {
                scopeController.ExportTrace(this.kernel.DomainId, traceFile);
            }
            catch (UnauthorizedAccessException)
            {
                errNotes = new List<string>();
                errNotes.Add(string.Format(ScopePanel.Properties.Resources.Exception_UnAuthorisedFileAccess, traceFile));
                DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Error), kernel, errNotes);
            }
            catch
            {
                errNotes = new List<string>();
                errNotes.Add(ScopePanel.Properties.Resources.Exception_ExportTrace_Failed);
                DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Error), kernel, errNotes);
            }
        }


        #endregion

        #region TOOLBAR - VIEW OPTIONS

        /// <summary>
        /// Adds a Comment to current trace
        /// </summary>
        public void AddTraceComment()
        {
            if (this.InvokeRequired)
                this.Invoke(new InvokeDelegate(AddTraceComment));
            else
            {
                // The channel widget gets the first chance; the trace widget adds the comment only
                // when the channel widget returns false.
                if (!channelWidget.AddComment())
                {
                    traceWidget.AddTraceComment();
                }
            }
        }

        /// <summary>
        /// COnverts to Image File
        /// </summary>
        public void CopyTraceImage(string fileName, ImageFormat imgFormat)
        {
            // Invoke marshals to the UI thread and waits, passing both arguments through.
            if (this.InvokeRequired)
                this.Invoke(new InvokeCopyTraceDelegate(CopyTraceImage), new object[] { fileName, imgFormat });
            else
            {
                traceWidget.CopyTraceImage(fileName, imgFormat);
            }
        }
        #endregion

        /// <summary>
        /// Save the Image file in diff formats(.bmp,.gif, .jpeg,.png)
        /// </summary>
        public void SaveCopyTraceImage()
        {
            object[] dialogResults = functionManager.DisplayFileDialogBox(new FileDialogSettings("SaveFileDialog", Environment.GetFolderPath(Environment.SpecialFolder.Desktop), ScopePanel.Properties.Resources.TraceImage_FileName, ScopePanel.Properties.Resources.CopyTrace_Filter, false));
            if (dialogResults != null)
            {
                // Proceeds only when the first dialog result is 1. The second result carries the
                // chosen file and the filter index.
                if ((int)dialogResults[0] == 1)
                {
                    FileDialogSettings fileDialogSettings = (FileDialogSettings)dialogResults[1];
                    
                    ImageFormat preferedsaveformat = null;
                    ImageFormat extensionsaveformat = null;
                    string extension = Path.GetExtension(fileDialogSettings.SelectedFile);
                    bool unknownExtension = false;
                    // Only .bmp, .jpeg and .png are recognized, case-insensitively. Any other
                    // extension, including .jpg, marks the name unknown and nothing is saved.
                    if (!extension.Equals(string.Empty))
                    {
                        if (extension.Equals(".bmp", StringComparison.CurrentCultureIgnoreCase))
                            extensionsaveformat = ImageFormat.Bmp;
                        else if (extension.Equals(".jpeg", StringComparison.CurrentCultureIgnoreCase))
                            extensionsaveformat = ImageFormat.Jpeg;
                        else if (extension.Equals(".png", StringComparison.CurrentCultureIgnoreCase))
                            extensionsaveformat = ImageFormat.Png;
                        else
                            unknownExtension = true;
                    }

                    // Filter index 0, 1 and 2 choose PNG, BMP and JPEG respectively.
                    switch (fileDialogSettings.FilterIndex)
                    {
                        case 0:
                            preferedsaveformat = ImageFormat.Png;
                            break;
                        case 1:
                            preferedsaveformat = ImageFormat.Bmp;
                            break;
                        case 2:
                            preferedsaveformat = ImageFormat.Jpeg;
                            break;
                    }
                    if (!unknownExtension)
                    {
                        // The file's own extension wins over the filter. For example, "trace.bmp"
                        // saved with filter 0 is written as BMP, while a name with no extension
                        // takes the filter's format.
                        if (extensionsaveformat == preferedsaveformat || extension.Equals(string.Empty))
                        {
                            CopyTraceImage(fileDialogSettings.SelectedFile, preferedsaveformat);
                        }
                        else
                        {
                            CopyTraceImage(fileDialogSettings.SelectedFile, extensionsaveformat);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scope Configuration using FFt
        /// </summary>
        public void GetFftConfiguration()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // An InvalidOperationException from the controller is shown as an error dialog
                    // with its message instead of reaching the caller.
                    this.Invoke(new InvokeDelegate(GetFftConfiguration));
                }
                else
                    scopeController.GetFftConfiguration();
            }
            catch (InvalidOperationException e)
            {
                List<string> errNotes = new List<string>();
                errNotes.Add(e.Message);                
                ScopeGUI.Services.DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Modal, MsgBt.OK, ScopePanel.Properties.Resources.Message_Title_Error), kernel, errNotes);

            }

        }

        public void SwitchFFT(bool time)
        {
            // The flag is passed straight to the channel widget; PrepareToExecute and
            // ImportScopeTrace always pass true.
            channelWidget.ChangeDisplayMode(time);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (this.IsHandleCreated)
            {
                // The base handling, which raises SizeChanged and so reaches
                // ScopeContainer_SizeChanged, is queued to run after the current message. Before
                // the handle exists, size changes are not forwarded at all.
                this.BeginInvoke(new MethodInvoker(() => base.OnSizeChanged(e)));
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose also disposes child controls, including the widgets still parented to
            // the split container.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every widget constructor receives kernel, so this must run after the kernel is set.
        /// Panel1 controls are added bottom-up: the capture widget first and the channel widget
        /// last, which puts the channel widget at the top with top docking.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScopePanelContainer));
            this.scopeSplitContainer = new System.Windows.Forms.SplitContainer();
            this.captureDataWidget = new ScopePanel.Widgets.CaptureData.CaptureDataWidget(kernel);
            this.splitterSettings = new System.Windows.Forms.Splitter();
            this.settingsWidget = new ScopePanel.Widgets.Settings.ParameterSettingsWidget(kernel);
            this.splitterTrigger = new System.Windows.Forms.Splitter();
            this.triggerWidget = new ScopePanel.Widgets.Trigger.TriggerWidget(kernel);
            this.splitterChannel = new System.Windows.Forms.Splitter();
            this.channelWidget = new ScopePanel.Widgets.Channels.ChannelWidget(kernel);
            this.traceWidget = new ScopePanel.Widgets.Trace.TraceWidget(kernel);
            this.toolBar = new Tools();
            this.scopeSplitContainer.Panel1.SuspendLayout();
            this.scopeSplitContainer.Panel2.SuspendLayout();
            this.scopeSplitContainer.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // scopeSplitContainer
            // 
            resources.ApplyResources(this.scopeSplitContainer, "scopeSplitContainer");
            this.scopeSplitContainer.Name = "scopeSplitContainer";
            this.scopeSplitContainer.Panel1.Controls.Add(this.captureDataWidget);
            this.scopeSplitContainer.Panel1.Controls.Add(this.splitterSettings);
            this.scopeSplitContainer.Panel1.Controls.Add(this.settingsWidget);
            this.scopeSplitContainer.Panel1.Controls.Add(this.splitterTrigger);
            this.scopeSplitContainer.Panel1.Controls.Add(this.triggerWidget);
            this.scopeSplitContainer.Panel1.Controls.Add(this.splitterChannel);
            this.scopeSplitContainer.Panel1.Controls.Add(this.channelWidget);
            this.scopeSplitContainer.Panel2.Controls.Add(this.traceWidget);
            this.scopeSplitContainer.Panel2.Controls.Add(this.toolBar);
            // 
            // captureDataWidget
            // 
            this.captureDataWidget.BackColor = System.Drawing.Color.White;
            this.captureDataWidget.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            resources.ApplyResources(this.captureDataWidget, "captureDataWidget");
            this.captureDataWidget.ForeColor = System.Drawing.SystemColors.ControlText;
            this.captureDataWidget.TitleText = "Capture Data";
            this.captureDataWidget.IsCaptureSupported = false;
            this.captureDataWidget.IsVisible = true;
            this.captureDataWidget.Name = "captureDataWidget";
            this.captureDataWidget.WidgetIcon = ScopePanel.Properties.Resources.capturedata1;
            // 
            // splitterSettings
            // 
            this.splitterSettings.BackColor = System.Drawing.SystemColors.Control;
            this.splitterSettings.Cursor = System.Windows.Forms.Cursors.HSplit;
            resources.ApplyResources(this.splitterSettings, "splitterSettings");
            this.splitterSettings.Name = "splitterSettings";
            this.splitterSettings.TabStop = false;
            // 
            // settingsWidget
            // 
            this.settingsWidget.BackColor = System.Drawing.SystemColors.Control;
            this.settingsWidget.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            resources.ApplyResources(this.settingsWidget, "settingsWidget");
            this.settingsWidget.ForeColor = System.Drawing.SystemColors.ControlText;
            this.settingsWidget.TitleText = "Settings";
            this.settingsWidget.IsVisible = true;
            this.settingsWidget.KeepTrace = false;
            this.settingsWidget.Name = "settingsWidget";
            this.settingsWidget.SelectedTraceId = null;
            this.settingsWidget.WidgetIcon = ScopePanel.Properties.Resources.settings;
            // 
            // splitterTrigger
            // 
            this.splitterTrigger.BackColor = System.Drawing.SystemColors.Control;
            this.splitterTrigger.Cursor = System.Windows.Forms.Cursors.HSplit;
            resources.ApplyResources(this.splitterTrigger, "splitterTrigger");
            this.splitterTrigger.Name = "splitterTrigger";
            this.splitterTrigger.TabStop = false;
            // 
            // triggerWidget
            // 
            this.triggerWidget.BackColor = System.Drawing.SystemColors.Control;
            this.triggerWidget.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            resources.ApplyResources(this.triggerWidget, "triggerWidget");
            this.triggerWidget.ForeColor = System.Drawing.SystemColors.ControlText;
            this.triggerWidget.TitleText = "Triggers";
            this.triggerWidget.IsVisible = true;
            this.triggerWidget.Name = "triggerWidget";
            this.triggerWidget.SelectedTriggerType = ScopeGUI.TriggerType.NONE;
            this.triggerWidget.WidgetIcon = ScopePanel.Properties.Resources.trigger;
            // 
            // splitterChannel
            // 
            this.splitterChannel.BackColor = System.Drawing.SystemColors.Control;
            this.splitterChannel.Cursor = System.Windows.Forms.Cursors.HSplit;
            resources.ApplyResources(this.splitterChannel, "splitterChannel");
            this.splitterChannel.Name = "splitterChannel";
            this.splitterChannel.TabStop = false;
            // 
            // channelWidget
            // 
            this.channelWidget.BackColor = System.Drawing.SystemColors.Control;
            this.channelWidget.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            resources.ApplyResources(this.channelWidget, "channelWidget");
            this.channelWidget.ForeColor = System.Drawing.SystemColors.ControlText;
            this.channelWidget.TitleText = "Channels";
            this.channelWidget.IsVisible = true;
            this.channelWidget.Name = "channelWidget";
            this.channelWidget.WidgetIcon = ScopePanel.Properties.Resources.channel;
            // 
            // traceWidget
            // 
            resources.ApplyResources(this.traceWidget, "traceWidget");
            this.traceWidget.BackColor = System.Drawing.SystemColors.Control;
            this.traceWidget.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.traceWidget.ForceTriggerSupported = false;
            this.traceWidget.KeepTrace = false;
            this.traceWidget.Name = "traceWidget";
            this.traceWidget.RemainingRecordingTime = 0;
            this.traceWidget.RemainingRecordingTimeVisible = false;
            this.traceWidget.StartEnable = true;
            this.traceWidget.StopEnable = true;
            // 
            // toolBar
            // 
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBar.Name = "toolBar";
            // 
            // ScopePanelContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scopeSplitContainer);
            this.Name = "ScopePanelContainer";
            this.PSWidgetIdentifer.AttributeName = "";
            this.PSWidgetIdentifer.AttributeType = "";
            this.SizeChanged += new System.EventHandler(this.ScopeContainer_SizeChanged);
            this.scopeSplitContainer.Panel1.ResumeLayout(false);
            this.scopeSplitContainer.Panel2.ResumeLayout(false);
            this.scopeSplitContainer.Panel2.PerformLayout();
            this.scopeSplitContainer.ResumeLayout(false);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Typed delegates for Invoke and BeginInvoke; each signature matches the method it
        /// re-enters on the UI thread.
        /// </summary>
        private delegate void InvokeChangeCulture(System.Globalization.CultureInfo newCulture);
        private delegate void InvokeClearTraceHMI();
        private delegate void InvokeCopyTraceDelegate(string fileName, ImageFormat imgFormat);
        private delegate void InvokeDelegate();
        private delegate void InvokeScopeTypeChanged(ScopeType scopeType);
        private delegate void InvokeScopesStatusManagement(ScopeStates scopesStatus);
        private delegate void InvokeShowTraceFull(bool show);

    }
    #endregion
}
