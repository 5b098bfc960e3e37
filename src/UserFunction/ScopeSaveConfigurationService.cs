/*
 * Saves the scope configuration when the function runs. When a view is attached, the view's own
 * save routine is used; otherwise the controller saves directly with a null argument. Both paths
 * report success, and false is returned only when ScopeGui is missing.
 */
using ArchitectureLayer.Architecture;
using System.Windows.Forms;
using ScopeGUI.Controller;
using Properties = ScopePanel.Properties;
using ScopeGUI.Services;
using DD.FM;

namespace ScopePanel.UserFunction
{
    public class ScopeSaveConfigurationService : ScopeFunction
    {
        private const string _functionModelId = "ScopeSaveConfigurationService";
        private const string _ServiceId = "ScopeSaveConfigurationService";

        public ScopeSaveConfigurationService(IArchitectureElement serviceOwner)
            : base(_ServiceId, _functionModelId, serviceOwner)
        {
        }

        protected override bool ExecuteFunction()
        {
            if (ScopeGui != null)
            {
                if (ScopeGui.Controller.View != null)
                {
                    ScopeGui.Controller.View.SaveScopeConfiguration();
                    return true;
                }
                else
                {
                    ScopeGui.Controller.SaveConfig(null);
                    return true;
                }
            }
            return false;
        }
    }
}
