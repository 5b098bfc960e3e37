/*
 * Opens the FFT setup when the function runs: through the view if one is attached, otherwise
 * through the controller. The controller path catches InvalidOperationException and shows its
 * message in a critical error dialog, so the user sees the controller's own reason for refusing.
 * Any outcome with ScopeGui present returns true.
 */
using System;
using System.Collections.Generic;
using ArchitectureLayer.Architecture;
using System.Windows.Forms;
using ScopeGUI.Controller;
using Properties = ScopePanel.Properties;
using ScopeGUI.Services;
using DD.FM;
using ScopeGUI.IView;

namespace ScopePanel.UserFunction
{
    public class ScopeFFTConfigurationService : ScopeFunction
    {
        private const string _functionModelId = "ScopeFFTConfigurationService";
        private const string _ServiceId = "ScopeFFTConfigurationService";

        public ScopeFFTConfigurationService(IArchitectureElement serviceOwner)
            : base(_ServiceId, _functionModelId, serviceOwner)
        {

        }

        protected override bool ExecuteFunction()
        {
            if (ScopeGui != null)
            {
                if (ScopeGui.Controller.View != null)
                {
                    ScopeGui.Controller.View.GetFftConfiguration();
                }
                else
                {
                    // Only the controller path is guarded, and other exception types still
                    // propagate.
                    try
                    {
                        ScopeGui.Controller.GetFftConfiguration();
                    }
                    catch (InvalidOperationException invalidOperationException)
                    {
                        List<string> errors = new List<string>();
                        // Unlike the open-configuration function, the exception's own text is
                        // shown instead of a fixed resource string.
                        errors.Add(invalidOperationException.Message);
                        DialogService.DisplayMessageDialogBox(
                                   //Message Box Config
                                   new MsgConf(MsgIco.Error,
                                               MsgStyle.OK,
                                               MsgBt.OK,
                                               Properties.Resources.Message_Title_Error),
                                   kernel,
                                   errors);
                    }
                }
                // Reached after success and after a reported error alike.
                return true;
            }
            return false;
        }
    }
}
