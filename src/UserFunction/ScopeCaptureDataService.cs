/*
 * Flips the capture view between shown and hidden when the function runs, then stores the inverted
 * state in the function manager's Status.checked entry under SystemFunctions. When a view is
 * attached, the current state comes from the capture widget's IsVisible before the toggle. Without
 * a view, it comes from the stored checked state, so the entry alternates on every call. False is
 * returned only when ScopeGui is missing, and then nothing changes.
 */
using ArchitectureLayer.Architecture;
using ScopeGUI;
using ScopeGUI.Controller;
using ScopeGUI.Services;
using DD.FM;
using System.Windows.Forms;
using FunctionsManager.Managers;
using ScopeGUI.IView;

namespace ScopePanel.UserFunction
{
    public class ScopeCaptureDataService : ScopeFunction
    {
        private const string _functionModelId = "ScopeCaptureDataService";
        private const string _ServiceId = "ScopeCaptureDataService";

        public ScopeCaptureDataService(IArchitectureElement serviceOwner)
            : base(_ServiceId, _functionModelId, serviceOwner)
        {
        }

        protected override bool ExecuteFunction()
        {
            if (ScopeGui != null)
            {
                bool currentState;
                if (ScopeGui.Controller.View != null)
                {
                    ICaptureView captureView = ScopeGui.Controller.View.GetWidget<ICaptureView>(WidgetType.CaptureDataWidgetType);
                    currentState = captureView.IsVisible;
                    ScopeGui.Controller.View.ToggleWidget(WidgetType.CaptureDataWidgetType, !currentState);
                }
                else
                {
                    currentState = (bool)FunctionManager.GetFunctionState("SystemFunctions",
                  _functionModelId, "Status.checked"); //true or false
                }

                // bool.ToString writes "True" or "False": for example, a visible view gives
                // currentState true, so "False" is stored.
                FunctionManager.ChangeFunctionState("SystemFunctions", _functionModelId, "Status.checked", (!currentState).ToString());
                return true;
            }
            return false;
        }
    }
}
