/*
 * Internal constants shared within the assembly: two width ratios, a minimum widget height, the
 * key strings "Label", "Value" and "Id", and the integers 0, 1 and 2.
 */
using System;

namespace ScopePanel.CommonControls
{
    class ScopeConstants
    {
        #region Internal Field
        internal const Double _MinSettingPanelWidthRatio = 0.2;
        internal const Double _MinTracePanelWidthRatio = 0.65;
        internal const Int32 _MinWidgetHeight = 80;
        internal const string LABEL = "Label";
        internal const string VALUE = "Value";
        internal const string ID = "Id";
        
        internal const int Number_0 = 0;
        internal const int Number_1 = 1;
        internal const int Number_2 = 2;
       
        #endregion
    }
}
