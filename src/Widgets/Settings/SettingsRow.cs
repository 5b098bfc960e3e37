/*
 * Builds one settings row for a single parameter. The constructor stores the parameter, the
 * mapping and the service, then LoadParameterInfo sets the caption and tooltip and swaps the
 * designer's text box for the editor that a DynamicControl produces. The DynamicControl's
 * ValueChanged is relayed as ParameterValueChanged, and clicks on the row or its caption raise
 * ParameterSelectionChanged. A second cell holds the keep-trace label, whose text is stored in
 * display form and can be pushed back into the editor by ApplyKeepTrace. OnPaint draws the
 * selection gradient and border, ChangeUICulture reapplies resources down the child tree, and
 * OnDispose detaches the editor handler and clears both events.
 */
using ExtGUILibrary.Controls.Syncfusion.ExtPSGridGrouping.Dictionaries;
using GUILibraryInterfaces.Architecture;
using ParametersManager;
using ParametersManager.Valorizations.Attributes;
using ParametersManager.Valorizations.Attributes.Enum;
using Syncfusion.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ParametersManager.Valorizations.Mode;
using ParametersManager.Valorizations.Representation;
using Types;
using ArchitectureLayer.Architecture;
using ScopeGUI;
using ScopeGUI.Architecture.ScopeModel;
using ScopePanel.CommonControls;
using ScopeGUI.Services;
using ParametersManager.Valorizations.Attributes.Numeric;
using ParametersManager.Valorizations.Attributes.ValueEntry;

namespace ScopePanel.Widgets.Settings
{
    /// <summary>
    /// Row Control representing a scope attribute
    /// </summary>
    [ToolboxItem(false)]
    public sealed partial class SettingsRow : UserControl, IUICulture
    {
        #region Events

        /// <summary>
        /// Event fired when a value is applied
        /// </summary>
        public event EventHandler<EventArgs> ParameterValueChanged = (c, e) => { };

        /// <summary>
        /// Event fired when a user click on a parameter
        /// </summary>
        public event EventHandler<EventArgs> ParameterSelectionChanged = (c, e) => { };

        #endregion

        #region Fields/Properties

        private readonly DeviceScopeAttributeMapping scopeAttributeMapping;
        private const int CONTROL_WIDTH = 65;
        /// <summary>
        /// The editor currently shown in cell 0,0 of dbTableLayout1. It is taken from
        /// dynamicControl.ChildControl and replaced whenever LoadParameterInfo runs again.
        /// </summary>
        private Control editingControl;

        private readonly EditionWidgetDictionary EditionWidgetSettings;

        private readonly ToolTip tooltip = new ToolTip();

        private bool isSelected;
        /// <summary>
        /// True only until the first LoadParameterInfo call. It tells that call there is no
        /// previous editor to remove from the layout.
        /// </summary>
        private bool newControl;

        private SettingParameterInfo settingsParameterInfo;
        
        private readonly IKernel kernel;
        
        private Color color = Color.LightGray;

        private DynamicControl dynamicControl;

        private readonly ScopeParameterManagerService parameterManagerService;

        private int defaultWidth;
        private bool loading;
        /// <summary>
        /// Minimum width of the layout, applied only while the keep-trace label is visible. It is
        /// stored by the EditingMinimumWidth setter and read by the KeepTraceLabelVisible setter.
        /// </summary>
        private int editingMinimumWidth;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="kernel"></param>
        /// <param name="parameter"></param>
        /// <param name="scopeAttributeMapping"></param>
        /// <param name="parameterManagerService"></param>
        public SettingsRow(IKernel kernel, SettingParameterInfo parameter, DeviceScopeAttributeMapping scopeAttributeMapping, ScopeParameterManagerService parameterManagerService)
        {
            InitializeComponent();

            EditionWidgetSettings = new EditionWidgetDictionary();
            
            #region Local aliases

            this.scopeAttributeMapping = scopeAttributeMapping;
            this.kernel = kernel;
            this.settingsParameterInfo = parameter;
            this.parameterManagerService = parameterManagerService;
            
            #endregion

            Dock = DockStyle.Fill;
            // LoadParameterInfo must see newControl as true here, because editingControl is still
            // null and there is nothing to remove.
            newControl = true;
            LoadParameterInfo();

            // Captured after the caption and editor are in place, so the parent gets the width of
            // the filled row. The designer sets AutoSize and a minimum width of 370.
            defaultWidth = Width;

            // The designer code creates no components container for this control, so it is created
            // here to hold the disposal hook.
            if (components == null)
            {
                components = new Container();
            }

            // Holding OnDispose in components ties it to the designer's Dispose(true), which
            // disposes components before the base class.
            components.Add(new Disposer(OnDispose));
        }

        private void OnDispose(bool disposing)
        {
            // The handler is detached before the events are nulled. Otherwise a late ValueChanged
            // would call a null ParameterValueChanged.
            if (dynamicControl != null)
                dynamicControl.ValueChanged -= dynamicControl_ValueChanged;


            // Setting the events to null drops subscribers' references. Because of this,
            // OnParameterSelect checks for null before raising.
            ParameterValueChanged = null;
            ParameterSelectionChanged = null;
        }

        /// <summary>
        /// Preferred width value (used by parent container - Shrink PSDockLayoutDiv)
        /// </summary>
        public int DefaultWidth
        {
            get
            {
                return defaultWidth;
            }
        }

        /// <summary>
        /// Updates the actual UI with parameterInfo values
        /// </summary>
        private void LoadParameterInfo()
        {
            SetLanguage();

            // The old editor and its DynamicControl are remembered before they are overwritten, so
            // the else branch below can remove and dispose them.
            Control controlToBeReplaced = editingControl;
            DynamicControl dynamicControlToBeReplaced = dynamicControl;
            // Preparing a new control with the new transfer function instance

            if (dynamicControl != null)
                dynamicControl.ValueChanged -= dynamicControl_ValueChanged;

            // A fresh DynamicControl is built from the current parameter every time. The old one
            // is unsubscribed first, so it can no longer raise ParameterValueChanged for this row.
            dynamicControl = new DynamicControl(settingsParameterInfo.Parameter, scopeAttributeMapping, EditionWidgetSettings, parameterManagerService);

            dynamicControl.ValueChanged += dynamicControl_ValueChanged;
            // replacing it

            editingControl = dynamicControl.ChildControl;
            txtValue.Visible = false;
            // The designer's text box is hidden and removed so the dynamic editor alone occupies
            // cell 0,0. Later calls repeat this without effect.
            dbTableLayout1.Controls.Remove(txtValue);

            if (newControl)
            {
                dbTableLayout1.Controls.Add(editingControl, 0, 0);
            }
            else
            {
                // On reloads triggered by the SettingsParameterInfo setter, the previous editor is
                // removed and disposed, with its DynamicControl, before the new one is added to the
                // same cell.
                dbTableLayout1.Controls.Remove(controlToBeReplaced);
                controlToBeReplaced.Dispose();
                dynamicControlToBeReplaced.Dispose();
                dbTableLayout1.Controls.Add(editingControl, 0, 0);
            }

            editingControl.BringToFront();
            newControl = false;
        }

        private void dynamicControl_ValueChanged(object sender, EventArgs e)
        {
            // Subscribers receive the row, not the DynamicControl, as sender.
            ParameterValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets or sets the control border color
        /// </summary>
        [Browsable(true)]
        public Color BorderColor
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Reference to Device to which the parameter belongs
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Is the row selected
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // The setter repaints so OnPaint can switch between the Khaki gradient and plain
                // white.
                isSelected = value;
                Invalidate();
            }
        }

        /// <summary>
        /// if keep trace column visible
        /// </summary>
        public bool KeepTraceLabelVisible
        {
            get
            {
                return lblKeepTrace.Visible;
            }
            set
            {
                lblKeepTrace.Visible = value;
                // When the label is shown, the layout is undocked at x = 200 and given
                // editingMinimumWidth as its minimum width. When hidden, it docks right and has no
                // minimum, so it shrinks to the editor.
                dbTableLayout1.Left = 200;
                dbTableLayout1.Dock = lblKeepTrace.Visible ? DockStyle.None : DockStyle.Right;
                if (KeepTraceLabelVisible)
                    dbTableLayout1.MinimumSize = new Size(editingMinimumWidth, 0);
                else
                    dbTableLayout1.MinimumSize = new Size(0, 0);

                Invalidate();
            }
        }

        /// <summary>
        /// Keeped trace value
        /// </summary>
        public string KeepTraceParameterValue
        {
            get
            {
                return lblKeepTrace.Text;
            }
            set
            {
                // The attribute is looked up by the mapping's edit attribute name, the same lookup
                // SetDisplayedValue uses.
                var attrib = settingsParameterInfo.Parameter.GetAttribute(scopeAttributeMapping.EditParamAttribName);
                
                string raw = value;
                // Only a non-empty value is converted to display form. Null or empty is written to
                // the label unchanged.
                if (!string.IsNullOrEmpty(value))
                     
                    value = parameterManagerService.GetDisplayModeValueFromRawValue(attrib, raw, value);
                    
                lblKeepTrace.Text = value;
            }
        }

        public int EditingMinimumWidth
        {
            // The getter reports the layout's current width, while the setter only stores a
            // minimum that takes effect the next time KeepTraceLabelVisible is set.
            get { return dbTableLayout1.Width; }
            set { editingMinimumWidth = value; }
        }

        /// <summary>
        /// The editing control is enable
        /// </summary>
        public bool EnableEditingControl
        {
            get
            {
                // editingControl is set by the constructor's LoadParameterInfo call, so this is
                // never null on a constructed row.
                return editingControl.Enabled;
            }
            set
            {
                editingControl.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a values what indicates wheater the row is loading or not
        /// </summary>
        public bool Loading
        {
            get{
                // Only stored here. The row itself does not change behaviour based on it.
                return loading;
            }
            set{
                loading = value;
            }
        }
   
        /// <summary>
        /// The parameter hierarchy path
        /// </summary>
        public string ParameterPath { get; set; }
       
        /// <summary>
        /// Settings Parameter linked to UI
        /// </summary>
        public SettingParameterInfo SettingsParameterInfo
        {
            get
            {
                return settingsParameterInfo;
            }
            set
            {
                settingsParameterInfo = value;
                // Reloading rebuilds the caption, tooltip, DynamicControl and editor for the new
                // parameter.
                LoadParameterInfo();
            }
        }
       
        /// <summary>
        /// Tooltip to shown
        /// </summary>
        public string Tooltip
        {
            set
            {
                // Previous tooltips are cleared first. The text is then set on the row and its
                // direct children, lblTitle and dbTableLayout1, but not on nested controls.
                tooltip.RemoveAll();
                tooltip.SetToolTip(this, value);
                
                foreach (Control c in Controls)
                    tooltip.SetToolTip(c, value);
            }
        }
        public string DisplayValue
        {
            get
            {
                return dynamicControl.DisplayValue;
            }
        }

        #endregion

        #region Methods

        public void ChangeUICulture(CultureInfo newCulture)
        {
            // The parameter captions come from settingsParameterInfo rather than from resources.
            // After that, the resources are applied to each direct child, IUICulture children are
            // also told to update, and the whole subtree is walked.
            SetLanguage();

            ComponentResourceManager resources = new ComponentResourceManager(GetType());

            foreach (Control control in Controls)
            {
                resources.ApplyResources(control, control.Name, newCulture);
                
                if (control is IUICulture)
                    (control as IUICulture).ChangeUICulture(newCulture);

                ChangeCulture(control, resources, newCulture);
            }

            // "$this" is the resource key for the row itself.
            resources.ApplyResources(this, "$this", newCulture);
        }

        /// <summary>
        /// Resume the layout
        /// </summary>
        public void ResumeUI()
        {
            ResumeLayout();
        }

        /// <summary>
        /// Suspends the layout
        /// </summary>
        public void SuspendUI()
        {
            SuspendLayout();
        }

        /// <summary>
        /// Invoked when the control is painted
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;

            if (isSelected)
            {
                // Selected rows get a vertical gradient from white to Khaki across the client
                // area; unselected rows are filled with plain white.
                using (LinearGradientBrush lgBrush = new LinearGradientBrush(ClientRectangle, Color.White, Color.Khaki, 90, true))
                {
                    g.FillRectangle(lgBrush, ClientRectangle);
                }
            }
            else
            {
                using (LinearGradientBrush lgBrush = new LinearGradientBrush(ClientRectangle, Color.White, Color.White, 90, true))
                {
                    g.FillRectangle(lgBrush, ClientRectangle);
                }
            }

            using (Pen pen = new Pen(color, 0.1f))
            {
                // The border is drawn as four lines inset one pixel, in the BorderColor color.
                g.DrawLine(pen, 1, 1, 1, Height - 1);
                g.DrawLine(pen, Width - 1, 1, Width - 1, Height - 1);
                g.DrawLine(pen, 1, 1, Width - 1, 1);
                g.DrawLine(pen, 1, Height - 1, Width - 1, Height - 1);
            }
        }

        /// <summary>
        /// Updates the language for child controls
        /// </summary>
        /// <param name="parentControl"></param>
        /// <param name="resources"></param>
        /// <param name="newCulture"></param>
        private void ChangeCulture (Control parentControl, ComponentResourceManager resources, CultureInfo newCulture)
        {
            foreach (Control control in parentControl.Controls)
            {
                // Controls that implement IUICulture update themselves. Others get resources under
                // their Name, and failures are ignored, for example for controls added at run time
                // that have no resource entries. The recursion still continues into both kinds.
                if (control is IUICulture)
                    (control as IUICulture).ChangeUICulture(newCulture);
                else
                try
                {
                    resources.ApplyResources(control, control.Name, newCulture);
                }
                catch { }

                ChangeCulture(control, resources, newCulture);
            }
        }

        /// <summary>
        /// User clicked on control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SettingsRowUserControl_Click(object sender, EventArgs e)
        {
            OnParameterSelect();
        }

        /// <summary>
        /// Fires the ParameterSelectionChanged event
        /// </summary>
        private void OnParameterSelect()
        {
            // The null check covers the events after OnDispose has set them to null.
            if (ParameterSelectionChanged != null)
                ParameterSelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Set the language for spécific parameters captions
        /// </summary>
        private void SetLanguage() 
        {
            if (settingsParameterInfo != null)
            {
                // The title is caption 0, followed by " : " and caption 1 only when caption 1 is
                // non-empty. For example, "Gain" and "CH1" give "Gain : CH1", while "Gain" and ""
                // give "Gain".
                lblTitle.Text = settingsParameterInfo.ParameterCaption(0)
                    + (string.IsNullOrEmpty(settingsParameterInfo.ParameterCaption(1)) ? "" : " : " + settingsParameterInfo.ParameterCaption(1));
                this.Tooltip = settingsParameterInfo.GetTooltip();
            }
        }

        public void ApplyKeepTrace()
        {
            // The label holds the display-form text set through KeepTraceParameterValue; it goes
            // through raw to the edit form, which becomes the editor's value.
            var attrib = settingsParameterInfo.Parameter.GetAttribute(scopeAttributeMapping.EditParamAttribName);
            dynamicControl.EditValue = parameterManagerService.GetEditModeValueFromRawValue(attrib, "", parameterManagerService.GetRawValueFromDisplayModeValue(attrib, KeepTraceParameterValue));
        }

        public void SetDisplayedValue(string value)
        {
            var attrib = settingsParameterInfo.Parameter.GetAttribute(scopeAttributeMapping.EditParamAttribName);
            // The displayed value is read from the attribute's current string. For enum
            // attributes, the stored code is converted to its displayed text.
            value = attrib.AsString();

            if (attrib is AbstractEnumAttribute)
                value = (attrib as IEnumerableAttribute).GetDisplayedValueFromCode(value);

            dynamicControl.RawValue  = value;
            // After RawValue is set, EditValue is assigned to itself so DynamicControl runs its
            // EditValue setter with the current value.
            dynamicControl.EditValue = dynamicControl.EditValue;
        }


        #endregion
    }
}
