/*
 * Asks the attached view to copy the trace image when the function runs. There is no controller
 * fallback, so without a view the call does nothing but still reports success.
 */
using ArchitectureLayer.Architecture;
using System.Windows.Forms;
using ScopeGUI.Controller;
using System.Drawing.Imaging;
using DD.FM;
using ScopeGUI.Services;
using Properties = ScopePanel.Properties;

namespace ScopePanel.UserFunction
{
    public class ScopeCopyTraceImageService : ScopeFunction
    {
        private const string _functionModelId = "ScopeCopyTraceImageService";
        private const string _ServiceId = "ScopeCopyTraceImageService";

        public ScopeCopyTraceImageService(IArchitectureElement serviceOwner)
            : base(_ServiceId, _functionModelId, serviceOwner)
        {

        }
        protected override bool ExecuteFunction()
        {
            if (ScopeGui != null)
            {
                if (ScopeGui.Controller.View != null)
                {
                    ScopeGui.Controller.View.SaveCopyTraceImage();
                }
                // False is kept for a missing ScopeGui, as in the other scope functions.
                return true;
            }
            return false;
        }
    }
}
