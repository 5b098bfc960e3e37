/*
 * A DynamicTextControl that always passes true for bParameterSynchonized. It therefore subscribes
 * to attribute changes, writes edits back to the parameter store and reports its editing state on
 * the parameter.
 */
using ParametersManager.Valorizations.Parameters;
using ScopeGUI.Services;
using ParametersManager.Valorizations.Attributes;
using ScopeGUI.Architecture.ScopeModel;
using System.Windows.Forms;

namespace ScopePanel.CommonControls
{
    public class DynamicControl : DynamicTextControl
    {
        #region Constructors
        public DynamicControl(IParameter parameter, DeviceScopeAttributeMapping scopeAttributeMapping, ExtGUILibrary.Controls.Syncfusion.ExtPSGridGrouping.Dictionaries.EditionWidgetDictionary widgetType, ScopeGUI.Services.ScopeParameterManagerService parameterManagerService)
            :base(parameter, scopeAttributeMapping, widgetType, parameterManagerService, true)
        {
        }
        #endregion
    }
}
