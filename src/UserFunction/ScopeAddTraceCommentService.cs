/*
 * Asks the attached view to add a comment to the trace when the function runs. Without a view
 * nothing happens, yet the call still reports true; false comes only from a missing ScopeGui.
 */
using ArchitectureLayer.Architecture;
using System.Windows.Forms;
using ScopeGUI.Controller;
using Properties = ScopePanel.Properties;
using ScopeGUI.Services;
using DD.FM;

namespace ScopePanel.UserFunction
{
    public class ScopeAddTraceCommentService : ScopeFunction
    {
        private const string _functionModelId = "ScopeAddTraceCommentService";
        private const string _ServiceId = "ScopeAddTraceCommentService";

        public ScopeAddTraceCommentService(IArchitectureElement serviceOwner)
            : base(_ServiceId, _functionModelId, serviceOwner)
        {
        }

        protected override bool ExecuteFunction()
        {
            if (ScopeGui != null)
            {
                if (ScopeGui.Controller.View != null)
                {
                    ScopeGui.Controller.View.AddTraceComment();
                }
                // Returned whether or not a view existed.
                return true;
            }
            return false;
        }
    }
}
