/*
 * Base class for scope-related services run on a device element. Its constructor casts the owner
 * to IDeviceBrick, takes the first ScopeGUIBrick the kernel's elements provider returns, and keeps
 * that brick's function manager. BeforeRun fetches both references again, runs the base step and
 * asks the services manager to activate the scope tab page. AfterRun sets both references to null.
 * Each subclass overrides ExecuteFunction and reaches the GUI through ScopeGui, which is why each
 * checks it for null. The subclasses switch between slow and fast scope, import or export a trace,
 * or toggle the channel, trigger or settings widget and store the new checked state in the
 * function manager.
 */
using ArchitectureLayer.Architecture;
using DD.FM.Architecture;
using DD.SysDev.Architecture;
using DD.SysDev.Device;
using ScopeGUI;
using ScopeGUI.IView;

namespace ScopePanel.UserFunction
{
    /// <summary>
    /// Subclasses pass their own model and service id strings; the device, GUI brick and function
    /// manager are resolved here rather than by each subclass.
    /// </summary>
    public abstract class ScopeFunction : FunctionService
    {
        private IFunctionsProvider functionManager;
        private ScopeGUIBrick scopeGui;
        private IDeviceBrick systemDevice;

        protected ScopeFunction(string _functionModelId, string _ServiceId, IArchitectureElement serviceOwner)
            : base(_functionModelId, _ServiceId, serviceOwner)
        {
            // An explicit cast, so an owner that is not an IDeviceBrick makes construction throw
            // InvalidCastException.
            systemDevice = (IDeviceBrick) serviceOwner;
            // Only the first ScopeGUIBrick returned is used; any others are ignored.
            scopeGui = systemDevice.Kernel.ElementsProvider.GetElements<ScopeGUIBrick>()[0];
            functionManager = scopeGui.FunctionManager;
        }

        public IFunctionsProvider FunctionManager
        {
            get { return functionManager; }
        }

        public ScopeGUIBrick ScopeGui
        {
            get { return scopeGui; }
        }

        public IDeviceBrick SystemDevice
        {
            get { return systemDevice; }
        }

        public override bool BeforeRun(params object[] arguments)
        {
            // AfterRun nulls these references, so they are fetched again here for a run to see the
            // current GUI brick and function manager.
            scopeGui = systemDevice.Kernel.ElementsProvider.GetElements<ScopeGUIBrick>()[0];
            functionManager = scopeGui.FunctionManager;
            // The base result is not used; this override returns true whatever it reports.
            base.BeforeRun(arguments);
            // Runs the internal tab-activation service with "System" and "ScopeTabPage" as
            // arguments, so the scope page is shown before the service does its work.
            kernel.ServicesManager.ExecuteInternalService("DeviceView.TabsPanel.ActivateTab", "System",
                "ScopeTabPage");
            return true;
        }

        /// <summary>
        /// Default for a subclass that does not override: the run reports failure.
        /// </summary>
        protected override bool ExecuteFunction()
        {
            return false;
        }

        public override object[] AfterRun(bool interupted, params object[] arguments)
        {
            // After this, ScopeGui is null until the next BeforeRun, so the null guards in the
            // subclasses' ExecuteFunction take their false or no-op path.
            scopeGui = null;
            functionManager = null;
            return base.AfterRun(interupted, arguments);
        }
    }

    public class ScopeSlowService : ScopeFunction
    {
        /// <summary>
        /// Model id and service id are the same string and both go to the base constructor.
        /// </summary>
        private const string _functionModelId = "ScopeSlowService";

        private const string _ServiceId = "ScopeSlowService";

        public ScopeSlowService(IArchitectureElement serviceOwner)
            : 
            base(_functionModelId, _ServiceId, serviceOwner)
        {
        }

        protected override bool ExecuteFunction()
        {
            // Switches only when the slow scope is not already selected. Returns true even when
            // ScopeGui is null and nothing happened.
            if (ScopeGui != null && ScopeGui.Controller.SelectedScopeType != ScopeType.SlowScope)
            {
                ScopeGui.Controller.SelectSlowScope();
            }
            return true;
        }
    }

    public class ScopeFastService : ScopeFunction
    {
        private const string _functionModelId = "ScopeFastService";
        private const string _ServiceId = "ScopeFastService";

        public ScopeFastService(IArchitectureElement serviceOwner)
            : base(_functionModelId, _ServiceId, serviceOwner)
        {
        }

        protected override bool ExecuteFunction()
        {
            // Same pattern as the slow service. The fast scope is selected only when it is not
            // already active, and true is returned in every case.
            if (ScopeGui != null && ScopeGui.Controller.SelectedScopeType != ScopeType.FastScope)
            {
                ScopeGui.Controller.SelectFastScope();
            }
            return true;
        }
    }

    public class ScopeImportService : ScopeFunction
    {
        private const string _functionModelId = "ScopeImportService";
        private const string _ServiceId = "ScopeImportService";

        public ScopeImportService(IArchitectureElement serviceOwner)
            : base(_functionModelId, _ServiceId, serviceOwner)
        {
        }

        protected override bool ExecuteFunction()
        {
            // True whenever the GUI brick exists, even with no open view and so no import. The
            // export service below returns false in that case.
            if (ScopeGui != null)
            {
                if (ScopeGui.Controller.View != null)
                {
                    ScopeGui.Controller.View.ImportScopeTrace();
                }
                return true;
            }
            return false;
        }
    }

    public class ScopeExportService : ScopeFunction
    {
        private const string _functionModelId = "ScopeExportService";
        private const string _ServiceId = "ScopeExportService";

        public ScopeExportService(IArchitectureElement serviceOwner)
            : base(_functionModelId, _ServiceId, serviceOwner)
        {
        }

        protected override bool ExecuteFunction()
        {
            if (ScopeGui != null && ScopeGui.Controller.View != null)
            {
                ScopeGui.Controller.View.ExportScopeTrace();
                return true;
            }
            // False when no view is open and nothing is exported.
            return false;
        }
    }

    public class ScopeChannelService : ScopeFunction
    {
        private const string _functionModelId = "ScopeChannelService";

        private const string _ServiceId = "ScopeChannelService";

        /// <summary>
        /// This field is never assigned. The base FunctionManager property, not this field, is what
        /// ExecuteFunction uses.
        /// </summary>
        private readonly IFunctionsProvider functionManager;

        public ScopeChannelService(IArchitectureElement serviceOwner)
            : base(_functionModelId, _ServiceId, serviceOwner)
        {
        }

        /// <summary>
        /// Flips the channel widget's visibility and the stored "Status.checked" state together.
        /// With a view open, a visible widget (true) is hidden and "False" is stored. With no view,
        /// the stored state is read instead and its negation is written, so the checked state
        /// changes without any widget change.
        /// </summary>
        protected override bool ExecuteFunction()
        {
            if (ScopeGui != null)
            {
                bool visibilityState;
                if (ScopeGui.Controller.View != null)
                {
                    visibilityState = ScopeGui.Controller.View.GetWidget<IChannelView>(WidgetType.ChannelWidgetType).IsVisible;
                    ScopeGui.Controller.View.ToggleWidget(WidgetType.ChannelWidgetType, !visibilityState);
                }
                else
                {
                    // The stored state must be a boxed bool, or the cast throws
                    // InvalidCastException.
                    visibilityState = (bool) FunctionManager.GetFunctionState("SystemFunctions",
                        _functionModelId,
                        "Status.checked");
                }

                // The flag is written as bool.ToString(), that is "True" or "False", under the
                // "SystemFunctions" group and this class's model id.
                FunctionManager.ChangeFunctionState("SystemFunctions",
                    _functionModelId,
                    "Status.checked",
                    (!visibilityState).ToString());

                return true;
            }
            return false;
        }
    }

    public class ScopeTriggerService : ScopeFunction
    {
        private const string _functionModelId = "ScopeTriggerService";
        private const string _ServiceId = "ScopeTriggerService";

        public ScopeTriggerService(IArchitectureElement serviceOwner)
            : base(_functionModelId, _ServiceId, serviceOwner)
        {
        }

        /// <summary>
        /// Same toggle as the channel service, applied to the trigger widget and this service's own
        /// "Status.checked" entry.
        /// </summary>
        protected override bool ExecuteFunction()
        {
            if (ScopeGui != null)
            {
                bool visibilityState;
                if (ScopeGui.Controller.View != null)
                {
                    visibilityState = ScopeGui.Controller.View.GetWidget<ITriggerView>(WidgetType.TriggerWidgetType).IsVisible;
                    ScopeGui.Controller.View.ToggleWidget(WidgetType.TriggerWidgetType, !visibilityState);
                }
                else
                {
                    visibilityState = (bool) FunctionManager.GetFunctionState("SystemFunctions",
                        _functionModelId,
                        "Status.checked");
                }
                FunctionManager.ChangeFunctionState("SystemFunctions",
                    _functionModelId,
                    "Status.checked",
                    (!visibilityState).ToString());

                return true;
            }
            return false;
        }
    }

    public class ScopeParameterSettingsService : ScopeFunction
    {
        private const string _functionModelId = "ScopeParameterSettingsService";
        private const string _ServiceId = "ScopeParameterSettingsService";

        public ScopeParameterSettingsService(IArchitectureElement serviceOwner)
            : base(_functionModelId, _ServiceId, serviceOwner)
        {
        }

        /// <summary>
        /// Same toggle as the channel service, applied to the settings widget and this service's
        /// own "Status.checked" entry.
        /// </summary>
        protected override bool ExecuteFunction()
        {
            if (ScopeGui != null)
            {
                bool visibilityState;
                if (ScopeGui.Controller.View != null)
                {
                    visibilityState = ScopeGui.Controller.View.GetWidget<ISettingsView>(WidgetType.SettingsWidgetType).IsVisible;
                    ScopeGui.Controller.View.ToggleWidget(WidgetType.SettingsWidgetType, !visibilityState);
                }
                else
                {
                    visibilityState = (bool) FunctionManager.GetFunctionState("SystemFunctions",
                        _functionModelId,
                        "Status.checked");
                }
                FunctionManager.ChangeFunctionState("SystemFunctions",
                    _functionModelId,
                    "Status.checked",
                    (!visibilityState).ToString());

                return true;
            }
            return false;
        }
    }
}
