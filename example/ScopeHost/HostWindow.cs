/*
 * Builds a desktop window that wires the kernel, function manager, drive and scope brick together,
 * hosts the scope panel and offers each scope service as a menu entry. The constructor creates
 * these objects, seeds the function states, registers elements, dialogs and an internal service,
 * and adds the panel and menu. OnLoad then hands the kernel and controller to the panel and builds
 * its layout. Menu clicks go through RunFunction, which builds a service for the name and runs it.
 * State changes from the function manager flow back into the menu's check marks and enabled flags,
 * on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using DD.FM;
using DD.FM.Architecture;
using DD.SysDev.Device;
using GUILibraryInterfaces.Architecture;
using GUILibraryInterfaces.DialogBox;
using ScopeGUI;
using ScopePanel;
using ScopePanel.CommonControls;
using ScopePanel.UserFunction;

namespace ScopeHost
{
    /// <summary>
    /// The host's part: creates the kernel, the function manager, the drive and the scope brick,
    /// registers the dialogs, shows the scope panel and offers the scope services in a menu.
    /// </summary>
    public sealed class HostWindow : Form
    {
        /// <summary>
        /// Function group under which every state in this window is set, read and filtered; state
        /// events for any other group are ignored.
        /// </summary>
        private const string Group = "SystemFunctions";

        /// <summary>
        /// Maps each function name to its menu item so state-change events can find the item to
        /// update; filled once in CreateMenu, before the handler is attached.
        /// </summary>
        private readonly Dictionary<string, ToolStripMenuItem> functionItems = new Dictionary<string, ToolStripMenuItem>();

        public HostWindow()
        {
            Text = "Scope";
            Width = 1280;
            Height = 800;

            // The drive needs the kernel, and the brick needs the kernel, drive and function
            // manager, so these are created first and in this order.
            Kernel = new Kernel();
            FunctionManager = new FunctionsProvider();
            Drive = new Drive(Kernel, "Drive");
            // The channel, trigger and parameter-settings services start checked, before the brick
            // is created.
            foreach (string function in new[] { "ScopeChannelService", "ScopeTriggerService", "ScopeParameterSettingsService" })
            {
                FunctionManager.ChangeFunctionState(Group, function, "Status.checked", "true");
            }
            Brick = new ScopeGUIBrick(Kernel, Drive, FunctionManager);
            // The scope service is chosen from the brick's controller, so it can only be marked
            // once the brick exists: a slow scope checks ScopeSlowService, any other type
            // ScopeFastService.
            string scopeFunction = Brick.Controller.SelectedScopeType == ScopeType.SlowScope ? "ScopeSlowService" : "ScopeFastService";
            FunctionManager.ChangeFunctionState(Group, scopeFunction, "Status.checked", "true");
            Kernel.ElementsProvider.Register(Drive);
            Kernel.ElementsProvider.Register(Brick);
            // Dialog panels are registered by name with a factory that creates a new dialog each
            // time it is called; AddTraceComment is the name the channel widget's AddComment asks
            // for.
            Kernel.RegisterDialogPanel("SelectScopeParameter", () => new PSSelectParameterDialog());
            Kernel.RegisterDialogPanel("AddTraceComment", () => new PSTraceComments());
            Kernel.RegisterDialogPanel("FftConfiguration", () => new PSFftConfiguration());
            // Both arguments of the tab-activation service are ignored; any call just brings this
            // window to the front.
            Kernel.ServicesManager.RegisterInternalService("DeviceView.TabsPanel.ActivateTab", (group, tab) => Activate());
            // A help request shows an information box whose only line is the help id it carries.
            Kernel.HelpRequested += helpId => DialogHost.ShowMessage(new MsgConf(MsgIco.Information, MsgStyle.OK, MsgBt.OK, "Help"), new List<string> { helpId });

            // The menu is added after the fill-docked panel, so it docks first at the top and the
            // panel fills the space left below it.
            Panel = new ScopePanelContainer { Dock = DockStyle.Fill };
            Controls.Add(Panel);
            Controls.Add(CreateMenu());
        }

        public Kernel Kernel { get; private set; }

        public FunctionsProvider FunctionManager { get; private set; }

        public Drive Drive { get; private set; }

        public ScopeGUIBrick Brick { get; private set; }

        public ScopePanelContainer Panel { get; private set; }

        /// <summary>
        /// Sets the panel up in the host's order once the window has its size.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The panel gets its kernel and controller only here, after base.OnLoad, and
            // BuildLayout runs last so the layout is built with both in place.
            base.OnLoad(e);
            Panel.SetKernel(Kernel);
            Panel.SetPropertyValue("ScopeController", Brick.Controller);
            Panel.BuildLayout("Scope");
        }

        /// <summary>
        /// Runs a menu function as the host does: BeforeRun, ExecuteFunction, AfterRun.
        /// </summary>
        public void RunFunction(string function)
        {
            // A new service object is created for every run; nothing is kept between runs.
            FunctionService service = CreateFunction(function);
            service.Run();
        }

        private FunctionService CreateFunction(string function)
        {
            switch (function)
            {
                case "ScopeSlowService": return new ScopeSlowService(Drive);
                case "ScopeFastService": return new ScopeFastService(Drive);
                case "ScopeImportService": return new ScopeImportService(Drive);
                case "ScopeExportService": return new ScopeExportService(Drive);
                case "ScopeChannelService": return new ScopeChannelService(Drive);
                case "ScopeTriggerService": return new ScopeTriggerService(Drive);
                case "ScopeParameterSettingsService": return new ScopeParameterSettingsService(Drive);
                case "ScopeCaptureDataService": return new ScopeCaptureDataService(Drive);
                case "ScopeOpenConfigurationService": return new ScopeOpenConfigurationService(Drive);
                case "ScopeSaveConfigurationService": return new ScopeSaveConfigurationService(Drive);
                case "ScopeFFTConfigurationService": return new ScopeFFTConfigurationService(Drive);
                case "ScopeAddTraceCommentService": return new ScopeAddTraceCommentService(Drive);
                // Any name not listed above, an unknown one included, yields the copy-trace-image
                // service.
                default: return new ScopeCopyTraceImageService(Drive);
            }
        }

        private MenuStrip CreateMenu()
        {
            ToolStripMenuItem functions = new ToolStripMenuItem("Functions");
            foreach (string function in new[] { "ScopeSlowService", "ScopeFastService", "ScopeImportService", "ScopeExportService",
                "ScopeChannelService", "ScopeTriggerService", "ScopeParameterSettingsService", "ScopeCaptureDataService",
                "ScopeOpenConfigurationService", "ScopeSaveConfigurationService", "ScopeFFTConfigurationService",
                "ScopeAddTraceCommentService", "ScopeCopyTraceImageService" })
            {
                // Each foreach iteration has its own loop variable, so each item's lambda runs its
                // own function name.
                ToolStripMenuItem item = new ToolStripMenuItem(function, null, (sender, e) => RunFunction(function));
                // The initial check mark comes from the manager's current state, so the states
                // seeded in the constructor show as checked.
                item.Checked = (bool)FunctionManager.GetFunctionState(Group, function, "Status.checked");
                functionItems.Add(function, item);
                functions.DropDownItems.Add(item);
            }
            // Subscribed only after every item is in functionItems, so the handler can find every
            // item it should update.
            FunctionManager.FunctionStateChanged += FunctionManager_FunctionStateChanged;

            // Editing mode starts checked, but the panel receives EDITING_MODE only when the user
            // toggles the item.
            ToolStripMenuItem editing = new ToolStripMenuItem("Editing mode") { Checked = true, CheckOnClick = true };
            editing.CheckedChanged += (sender, e) => Panel.SetPropertyValue("EDITING_MODE", editing.Checked);
            ToolStripMenuItem language = new ToolStripMenuItem("Language");
            foreach (string culture in new[] { "en-US", "fr-FR" })
            {
                // Each culture item passes a new CultureInfo for its own name to the panel's
                // IUICulture implementation.
                language.DropDownItems.Add(culture, null, (sender, e) => ((IUICulture)Panel).ChangeUICulture(new CultureInfo(culture)));
            }

            MenuStrip menu = new MenuStrip();
            menu.Items.AddRange(new ToolStripItem[] { functions, editing, language });
            return menu;
        }

        private void FunctionManager_FunctionStateChanged(string group, string function, string key, string value)
        {
            // The panel changes some states on the acquisition's thread; the menu takes them on its own.
            if (InvokeRequired)
            {
                // BeginInvoke posts the same call to the UI thread and returns at once, so the
                // raising thread is not blocked.
                BeginInvoke(new Action(() => FunctionManager_FunctionStateChanged(group, function, key, value)));
                return;
            }
            ToolStripMenuItem item;
            // Events from another group, or for a function with no menu item, are dropped.
            if (group != Group || !functionItems.TryGetValue(function, out item))
            {
                return;
            }
            // Only text equal to true ignoring case counts as true; any other value, null
            // included, gives false. Keys other than Status.checked and Status.enabled change
            // nothing.
            bool state = string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
            if (key == "Status.checked")
            {
                item.Checked = state;
            }
            else if (key == "Status.enabled")
            {
                item.Enabled = state;
            }
        }
    }
}
