/*
 * Loads a scope configuration when the function runs. When a view is attached, the view's open
 * routine handles the load and its outcome is not inspected. Without a view, the controller opens
 * the file directly. The two configuration errors it can throw, a device mismatch and an invalid
 * file, are each turned into a critical error dialog with a resource message. Any other exception
 * propagates to the caller.
 */
using System.Collections.Generic;
using ArchitectureLayer.Architecture;
using System.Windows.Forms;
using ScopeGUI.Controller;
using Properties = ScopePanel.Properties;
using ScopeGUI.Services;
using DD.FM;
using ScopeGUI;
using ScopeGUI.IView;

namespace ScopePanel.UserFunction
{
    public class ScopeOpenConfigurationService : ScopeFunction
    {
        private const string _functionModelId = "ScopeOpenConfigurationService";
        private const string _ServiceId = "ScopeOpenConfigurationService";

        public ScopeOpenConfigurationService(IArchitectureElement serviceOwner)
            : base(_ServiceId, _functionModelId, serviceOwner)
        {
        }

        protected override bool ExecuteFunction()
        {
            if (ScopeGui != null)
            {
                if (ScopeGui.Controller.View != null)
                {
                    ScopeGui.Controller.View.OpenScopeConfiguration();
                    return true;
                }
                // Only this controller path is guarded; exceptions from the view's
                // OpenScopeConfiguration are not caught here.
                try
                {
                    ScopeGui.Controller.OpenConfig(null);
                    return true;
                }
                catch (DeviceMismatchException deviceMisMatchException)
                {
                    // The dialog shows a fixed resource text and not the exception's own message,
                    // unlike the FFT function.
                    List<string> errors = new List<string>();
                    errors.Add(Properties.Resources.Exception_OpenConfig_DeviceMisMatch);
                    DialogService.DisplayMessageDialogBox(
                                //Message Box Config
                                new MsgConf(MsgIco.Error,
                                            MsgStyle.OK,
                                            MsgBt.OK,
                                            Properties.Resources.Message_Title_Error),
                                kernel,
                                errors);
                    // Still true after a failure: the error has been shown to the user, so the
                    // function counts as handled.
                    return true;
                }
                catch (InvalidScopeConfigFileException invalidConfigFileException)
                {
                    List<string> errors = new List<string>();
                    errors.Add(Properties.Resources.Exception_OpenConfig_InvalidFile);
                    DialogService.DisplayMessageDialogBox(
                                //Message Box Config
                                new MsgConf(MsgIco.Error,
                                            MsgStyle.OK,
                                            MsgBt.OK,
                                            Properties.Resources.Message_Title_Error),
                                kernel,
                                errors);
                    // Same outcome as the device-mismatch case, only with the invalid-file
                    // message.
                    return true;
                }
            }
            return false;
        }
    }
}
