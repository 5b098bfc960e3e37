/*
 * A WinForms user control that edits one scope trigger: its enable flag, delay, filter, trigger
 * type, high and low levels, and the link to the next trigger. Setting TriggerParameter runs
 * LoadParameterInfo. That method builds two DynamicTextControl level editors, swaps them in for
 * the previous ones, and copies the parameter's fields into the UI. The SelectedType setter then
 * lays out the level cells by type: edge types show one editor, window types show two, and binary
 * types show the txtLevel text boxes instead. User edits are written back into the
 * TriggerParameterInfo and raise TriggerDataChanged unless IsLoading is set, while delay and
 * filter changes raise their own events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using DD.FM;
using ExtGUILibrary.Controls.Syncfusion.ExtPSGridGrouping.Dictionaries;
using GUILibraryInterfaces.Architecture;
using ParametersManager.Descriptors.DataTypes;
using ParametersManager.Descriptors.DataTypes.Enums;
using ParametersManager.Descriptors.DataTypes.Mixed;
using ScopeGUI;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.Controller;
using ScopeGUI.Services;
using ScopePanel.CommonControls;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Tools;

namespace ScopePanel.Widgets.Trigger
{
    [System.ComponentModel.ToolboxItem(false)]
    public sealed partial class TriggerControl : UserControl, IUICulture
    {
        private EnumDataObject conditionWithNext;
        private bool destination;
        private string deviceName;
        private bool drawConditionLine;
        private bool isLoading;
        private bool isSelected;
        private string path;
        private double selectedDelay;
        private double selectedFilter;
        private EnumDataObject selectedType;
        private bool showCondition;
        private bool showDelay;
        private bool source;
        /// <summary>
        /// Bound copies of these lists feed cmbDelay, cmbFilter and cmbTriggerType; the fields keep
        /// the caller's lists.
        /// </summary>
        private List<RateDuration> supportedTriggerDelay;
        private List<RateDuration> supportedTriggerFilter;
        private List<EnumDataObject> supportedTriggerType;
        private string triggerName;
        private TriggerParameterInfo triggerParameter;
        private TriggerType trigView;
        private IDataType dataType;
        readonly ScopeParameterManagerService parameterManagerService;
        readonly IKernel kernel;
        private readonly ToolTip toolTip = new ToolTip();
        DeviceScopeAttributeMapping scopeAttributeMapping;
        /// <summary>
        /// One settings dictionary shared by both level editors built in LoadParameterInfo.
        /// </summary>
        readonly EditionWidgetDictionary EditionWidgetSettings = new EditionWidgetDictionary();

        /// <summary>
        /// True until the first LoadParameterInfo run. The first run only adds the value editors;
        /// later runs remove the previous editors from Controls and dispose them before adding the
        /// new ones.
        /// </summary>
        bool newControl = false;
        /// <summary>
        /// Child controls of the two DynamicTextControls; these, not the wrappers, are the controls
        /// added to Controls and to the grid cells.
        /// </summary>
        Control controlH, controlL;
        DynamicTextControl dynamicTextControlH, dynamicTextControlL;
        bool multiTriggerSupported = false;
        /// <summary>
        /// Set only while the TriggerParameter setter runs, so the getter hands back the parameter
        /// as loaded instead of overwriting it from a half-filled UI.
        /// </summary>
        bool isTriggerParameterInLoading = false;
        /// <summary>
        /// Whether the binary value box may be edited, derived from DataType; applied by
        /// BinaryTextBoxEnable and by the binary case of SelectedType.
        /// </summary>
        bool binaryTextBoxEnable = false;
        /// <summary>
        /// Links that lblCondition cycles through; ConditionWithNext and lblCondition_Click read
        /// it, so it should be set before a parameter is loaded.
        /// </summary>
        private List<EnumDataObject> supportedTriggerLinks;
        /// <summary>
        /// Index of the link the next click on lblCondition will apply, the one after the link the
        /// ConditionWithNext setter shows. It goes back to 0 once it reaches the list count, so
        /// clicks cycle through the links in order.
        /// </summary>
        int selectedLinkIndex = 0;

        /// <summary>
        /// Only stores the services and the parameter; no values reach the UI until
        /// LoadParameterInfo runs, directly or through the TriggerParameter setter.
        /// </summary>
        public TriggerControl(IKernel kernel, TriggerParameterInfo parameter, DeviceScopeAttributeMapping scopeAttributeMapping, ScopeParameterManagerService parameterManagerService)
        {
            InitializeComponent();
            
            // AllPaintingInWmPaint with UserPaint and ResizeRedraw makes the whole control repaint
            // on each resize.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true); 
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            
            this.kernel = kernel;
            this.scopeAttributeMapping = scopeAttributeMapping;
            this.triggerParameter = parameter;
            this.parameterManagerService = parameterManagerService;
            this.newControl = true;
            // Keeps the level editors aligned with their labels when the group box changes size.
            groupBox1.Resize += groupBox1_Resize;
        }

        /// <summary>
        /// Puts each editor at its label's bottom-right corner moved up 15 pixels, e.g. a label at
        /// (10,20) with size (50,15) gives (60,20), level with the label's top; nothing moves until
        /// both editors exist.
        /// </summary>
        void groupBox1_Resize(object sender, EventArgs e)
        {
            if (controlH != null && controlL != null)
            {
                controlH.Location = lblLevelH.Location + lblLevelH.Size - new Size(0, 15);
                controlL.Location = lblLevelL.Location + lblLevelL.Size - new Size(0, 15);
            }
        }

        bool showConditionPanel = true;      
		
        /// <summary>
        /// Does nothing when no parameter is set. Each run replaces both level editors, so handlers
        /// and state held by the previous editors are dropped with them.
        /// </summary>
        internal void LoadParameterInfo()
        {
            if (triggerParameter != null)
            {
                // Keeps references to the previous editors so they can be removed from Controls
                // and disposed after controlH and controlL are replaced.
                Control tempControlH = controlH; Control tempControlL = controlL;
                // The link label is set here before the editors exist and again below once the
                // other values are loaded.
                ConditionWithNext = triggerParameter.ConditionLinkWithNext;
                Enable = triggerParameter.Enabled;
                dynamicTextControlH = new DynamicTextControl(triggerParameter.Parameter, ScopeAttributeMapping, EditionWidgetSettings, parameterManagerService, false);
                dynamicTextControlL = new DynamicTextControl(triggerParameter.Parameter, ScopeAttributeMapping, EditionWidgetSettings, parameterManagerService, false);                
                dynamicTextControlL.ValueChanged += dynamicTextControlL_ValueChanged;
                dynamicTextControlH.ValueChanged += dynamicTextControlH_ValueChanged;
                // Takes the previous editors out of the grid cells, if they are there, before the
                // new ones replace them.
                if (tableLayoutPanel1.Controls.Contains(controlH))
                {
                    tableLayoutPanel1.Controls.Remove(controlH);
                }
                if (tableLayoutPanel1.Controls.Contains(controlL))
                {
                    tableLayoutPanel1.Controls.Remove(controlL);
                }
                controlH = dynamicTextControlH.ChildControl;
                controlL = dynamicTextControlL.ChildControl;               

                // A click on either editor selects this trigger, like the other inner controls
                // wired in the designer.
                controlL.Click += OnTriggerSelected; controlH.Click += OnTriggerSelected;
                // These names are the keys ChangeUICulture passes to ApplyResources for these
                // controls.
                controlH.Name = "dynamicEdit_ControlH"; controlL.Name = "dynamicEdit_ControlL";
                                
                // The SelectedType setter shows the text boxes again only for binary types.
                txtLevelH.Visible = false; txtLevelL.Visible = false;
                // On the first run there is nothing to replace; later runs remove and dispose the
                // editors saved above before adding the new ones.
                if (newControl)
                {                    
                    Controls.Add(controlH);  Controls.Add(controlL);
                }
                else
                {
                    Controls.Remove(tempControlH); Controls.Remove(tempControlL);
                    tempControlH.Dispose(); tempControlL.Dispose();
                    Controls.Add(controlH); Controls.Add(controlL);
                }

                // Keeps the editors above the designer-built layout, which is also a direct child
                // of this control.
                controlH.BringToFront(); controlL.BringToFront();
                path = triggerParameter.Path;
                deviceName = triggerParameter.DeviceName;
                // DataType comes before SelectedType so that BinaryTextBoxEnable and the text box
                // width are settled when a binary layout enables txtLevelH.
                DataType = triggerParameter.DataType;
                Enable = triggerParameter.Enabled;
                SelectedDelay = triggerParameter.Delay;
                SelectedFilter = triggerParameter.Filter;
                // SelectedType must be set before LowLevel and HighLevel, because those setters
                // choose between the text box and the editor by SelectedType.Id.
                SelectedType = triggerParameter.Type;
                ConditionWithNext = triggerParameter.ConditionLinkWithNext;
                LowLevel = triggerParameter.LowLevel;
                HighLevel = triggerParameter.HighLevel;
                newControl = false;
                // Refreshes the name label and tooltip from the new parameter.
                SetLanguage();
            }
        }

        /// <summary>
        /// The checkbox state is the only store for this value; no field mirrors it.
        /// </summary>
        public bool Enable
        {
            get { return cbEnable.Checked; }
            set { cbEnable.Checked = value; }
        }

        public string TriggerName
        {
            get { return triggerName; }
            set
            {
                triggerName = value;
                lblTriggerName.Text = triggerName;
            }
        }

        /// <summary>
        /// Delay and filter rows are shown or hidden together.
        /// </summary>
        public bool ShowDelay
        {
            get { return showDelay; }
            set
            {
                showDelay = value;
                lblDelay.Visible = showDelay;
                cmbDelay.Visible = showDelay;
                lblFilter.Visible = showDelay;
                cmbFilter.Visible = showDelay;
            }
        }

        public TriggerType TrigView
        {
            get { return trigView; }
            set
            {
                // The condition panel shows only when the view is not Waveform and
                // ShowConditionPanel is true; the ShowConditionPanel setter applies the same rule,
                // so the two can be set in either order.
                trigView = value;
                // Provide a setter for the trigger panel in case it's used without a connector.
                pnlCondition.Visible = (trigView != TriggerType.Waveform) && ShowConditionPanel;
                Invalidate();
            }
        }

        /// <summary>
        /// The setter needs a non-null list, since it builds a copy for binding; DataSource is
        /// cleared first so the combo rebinds to the new copy, showing Label and keyed by Id.
        /// </summary>
        public List<EnumDataObject> SupportedTriggerTypes
        {
            get { return supportedTriggerType; }
            set
            {
                supportedTriggerType = value;
                cmbTriggerType.DataSource = null;
                cmbTriggerType.DataSource = new List<EnumDataObject>(supportedTriggerType);
                cmbTriggerType.DisplayMember = "Label";
                cmbTriggerType.ValueMember = "Id";
            }
        }

        /// <summary>
        /// The label is repainted only when the value changes: a white-to-khaki diagonal gradient
        /// when selected, plain white otherwise.
        /// </summary>
        public bool IsSelected
        {
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;

                    if (isSelected)
                    {
                        lblTriggerName.BackgroundColor = new BrushInfo(GradientStyle.BackwardDiagonal, Color.White, Color.Khaki);
                    }
                    else
                    {
                        lblTriggerName.BackgroundColor = new BrushInfo(Color.White);
                    }
                }
            }
            get { return isSelected; }
        }

		public bool ShowCondition
		{
			get
			{
			    return showCondition;
			}
			set
            {
                if (showCondition != value)
                {
                    showCondition = value;
                    lblCondition.Visible = showCondition;
                }	
                
			}
		}

        /// <summary>
        /// Items show Label and are matched by Value, which is what the SelectedFilter setter
        /// selects through SelectedValue.
        /// </summary>
        public List<RateDuration> SupportedTriggerFilter
        {
            get { return supportedTriggerFilter; }
            set
            {
                supportedTriggerFilter = value;
                cmbFilter.DataSource = null;
                cmbFilter.DataSource = new List<RateDuration>(supportedTriggerFilter);
                cmbFilter.DisplayMember = "Label";
                cmbFilter.ValueMember = "Value";
            }
        }

        /// <summary>
        /// Same binding as the filter list; SelectedDelay selects items by their Value.
        /// </summary>
        public List<RateDuration> SupportedTriggerDelay
        {
            get { return supportedTriggerDelay; }
            set
            {
                supportedTriggerDelay = value;
                cmbDelay.DataSource = null;
                cmbDelay.DataSource = new List<RateDuration>(supportedTriggerDelay);
                cmbDelay.DisplayMember = "Label";
                cmbDelay.ValueMember = "Value";
            }
        }

        public bool MultiTriggerSupported
        {
            set { multiTriggerSupported = value; }
            get { return multiTriggerSupported; }
        }

        /// <summary>
        /// Write-only; RemoveAll clears the previous text so the name label carries a single
        /// tooltip.
        /// </summary>
        public string Tooltip
        {
            set
            {
                toolTip.RemoveAll();
                toolTip.SetToolTip(lblTriggerName, value);
            }
        }

        /// <summary>
        /// Read only by OnPaintPanelCondition; with it false no link line is drawn whatever Source
        /// and Destination say.
        /// </summary>
        public bool DrawConditionLine
        {
            set { drawConditionLine = value; }
            get { return drawConditionLine; }
        }

        /// <summary>
        /// Marks this trigger as the start of a link line, drawn from the middle of the panel down
        /// to its bottom.
        /// </summary>
        public bool Source
        {
            set { source = value; }
            get { return source; }
        }

        /// <summary>
        /// Marks this trigger as the end of a link line, drawn from the middle of the panel up to
        /// its top; setting it repaints.
        /// </summary>
        public bool Destination
        {
            set
            {
                destination = value;
                Invalidate();
            }
            get { return destination; }
        }

        /// <summary>
        /// The getter has a side effect: outside a load it first copies delay, filter, type, link,
        /// levels and enable state from the UI into the parameter, so callers always get the
        /// current edits.
        /// </summary>
        public TriggerParameterInfo TriggerParameter
        {
            set 
            {
                isTriggerParameterInLoading = true;
                triggerParameter = value;
                LoadParameterInfo();
                isTriggerParameterInLoading = false;
            }
            get
            {
                if (!isTriggerParameterInLoading)
                {
                    triggerParameter.Delay = SelectedDelay;
                    triggerParameter.Filter = SelectedFilter;
                    triggerParameter.Type = SelectedType;
                    triggerParameter.ConditionLinkWithNext = ConditionWithNext;
                    triggerParameter.LowLevel = LowLevel;
                    triggerParameter.HighLevel = HighLevel;
                    triggerParameter.Enabled = Enable;
                }
                return triggerParameter;
            }
        }


        /// <summary>
        /// Raised only by a user change of the delay combo.
        /// </summary>
        public event EventHandler TriggerControlDelayChanged;

        public event EventHandler TriggerControlFilterChanged;

        /// <summary>
        /// TriggerSelected and TriggerDataChanged start with an empty handler, so they are never
        /// null; the delay and filter events have none and are null-checked before raising.
        /// </summary>
        public event EventHandler TriggerSelected = (c, e) => { };

        public event EventHandler<TriggerInfoUpdatedEventArgs> TriggerDataChanged = (c, e) => { };

        /// <summary>
        /// The getter returns the stored field, not the combo's current item; SelectedTriggerDelay
        /// is the one that reads the combo.
        /// </summary>
        public double SelectedFilter
        {
            set
            {
                selectedFilter = value;
                cmbFilter.SelectedValue = selectedFilter;
            }
            get
            {
                return selectedFilter;
            }
        }

        public double SelectedDelay
        {
            set
            {
                selectedDelay = value;
                cmbDelay.SelectedValue = selectedDelay;
            }
            get
            {
                return selectedDelay;
            }
        }

        /// <summary>
        /// For BinaryAnd and BinaryOr the value lives in txtLevelH, otherwise in the high editor's
        /// RawValue. A null or empty value is ignored and the previous value stays; SelectedType
        /// must not be null when this runs.
        /// </summary>
        public string HighLevel
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                if (SelectedType.Id.Equals("BinaryAnd") || SelectedType.Id.Equals("BinaryOr"))
                {
                    txtLevelH.Text = value;
                }
                else
                {
                    dynamicTextControlH.RawValue = value;
                }
            }
            get
            {
                if (SelectedType.Id.Equals("BinaryAnd") || SelectedType.Id.Equals("BinaryOr"))
                {
                    return txtLevelH.Text;
                }
                return dynamicTextControlH.RawValue;
            }
        }


        /// <summary>
        /// Mirrors HighLevel: the mask text box for binary types, the low editor otherwise, with
        /// null or empty input ignored.
        /// </summary>
        public string LowLevel
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                if (SelectedType.Id.Equals("BinaryAnd") || SelectedType.Id.Equals("BinaryOr"))
                {
                    txtLevelL.Text = value;
                }
                else
                {
                    dynamicTextControlL.RawValue = value;
                }
            }
            get
            {
                if (SelectedType.Id.Equals("BinaryAnd") || SelectedType.Id.Equals("BinaryOr"))
                {
                    return txtLevelL.Text;
                }
               return dynamicTextControlL.RawValue;             
            }
        }


        /// <summary>
        /// Rearranges the level cells for the chosen type. Layout is suspended on the parent, this
        /// control and the grid while controls move, then resumed in reverse order.
        /// </summary>
        public EnumDataObject SelectedType
        {
            set
            {
                if (this.Parent != null)
                {
                    this.Parent.SuspendLayout();
                }
                this.SuspendLayout();
                tableLayoutPanel1.SuspendLayout();
                selectedType = value;
                // The combo is updated only when it shows a different item; a user pick arrives
                // here from cmbTriggerType_SelectionChangeCommitted with the two already equal.
                if (selectedType != null && (EnumDataObject)cmbTriggerType.SelectedItem != selectedType)
                {
                    cmbTriggerType.SelectedItem = selectedType;
                }

                // With an empty combo no layout change happens and a null type stays null.
                if (cmbTriggerType.Items.Count > 0)
                {
                    if (selectedType == null)
                    {
                        // A null type falls back to the combo's first item, so the level
                        // properties always find an Id once items exist.
                        selectedType = (EnumDataObject) cmbTriggerType.Items[0];
                    }

                    // The text boxes leave the grid on every call; only the binary case puts them
                    // back.
                    if (tableLayoutPanel1.Controls.Contains(txtLevelH))
                    {
                        tableLayoutPanel1.Controls.Remove(txtLevelH);
                    }
                    if (tableLayoutPanel1.Controls.Contains(txtLevelL))
                    {
                        tableLayoutPanel1.Controls.Remove(txtLevelL);
                    }
                    // Captions return to the level texts; the binary case overrides them with mask
                    // and value texts.
                    lblLevelL.Text = Properties.Resources.LEVELL_LABLE;
                    lblLevelH.Text = Properties.Resources.LEVELH_LABEL;

                    // An Id not listed below keeps the visibility and cell contents from before.
                    switch (selectedType.Id)
                    {
                        case "GrowingEdge":
                        case "FallingEdge":
                        case "FallingGrowingEdge":
                            lblLevelL.Visible = false;
                            lblLevelH.Visible = true;
                            txtLevelL.Visible = false;
                            txtLevelH.Visible = false;
                            controlL.Visible = false;
                            controlH.Visible = true;
                            // Edge types use one level, so only the high editor gets a cell,
                            // column 3 row 2.
                            tableLayoutPanel1.Controls.Add(controlH, 3, 2); break;
                        case "WindowsIn":
                        case "WindowsOut":
                            lblLevelL.Visible = true;
                            lblLevelH.Visible = true;
                            txtLevelL.Visible = false;
                            txtLevelH.Visible = false;
                            controlL.Visible = true;
                            controlH.Visible = true;
                            // Window types use both editors: high in row 2, low in row 3 of column
                            // 3.
                            tableLayoutPanel1.Controls.Add(controlH, 3, 2); tableLayoutPanel1.Controls.Add(controlL, 3, 3);
                            break;
                        case "BinaryAnd":
                        case "BinaryOr":
                            lblLevelL.Visible = true;
                            lblLevelH.Visible = true;
                            lblLevelL.Text = Properties.Resources.MASK_LABEL;
                            lblLevelH.Text = Properties.Resources.VALUE_LABEL;
                            controlH.Visible = false;
                            controlL.Visible = false;
                            // The hidden editors leave the grid, so the text boxes take their cells.
                            Controls.Add(controlH); Controls.Add(controlL);
                            txtLevelH.Visible = true;
                            txtLevelL.Visible = true;
                            // Only the value box follows the data type; the mask box stays
                            // enabled.
                            txtLevelH.Enabled = binaryTextBoxEnable;
                            tableLayoutPanel1.Controls.Add(txtLevelH, 3, 2); tableLayoutPanel1.Controls.Add(txtLevelL, 3, 3);
                            break;
                    }
                }

                tableLayoutPanel1.ResumeLayout(true);
                this.ResumeLayout(true);
                if (this.Parent != null)
                {
                    this.Parent.ResumeLayout(true);
                }
            }
            get { return selectedType; }
        }

        /// <summary>
        /// A null value falls back to the first supported link. The label shows the chosen link and
        /// selectedLinkIndex points past it: with links [A, B] and B chosen, the index becomes 2,
        /// so the next click wraps to 0 and shows A. A link missing from the list gives IndexOf -1,
        /// so the next click shows the first link. Without links the label shows "?".
        /// </summary>
        public EnumDataObject ConditionWithNext
        {
            set
            {
                conditionWithNext = value;

                if (conditionWithNext == null && supportedTriggerLinks!=null && supportedTriggerLinks.Count>0)
                {
                    conditionWithNext = supportedTriggerLinks[0];
                }

                if (conditionWithNext != null && supportedTriggerLinks!=null && supportedTriggerLinks.Count>0)
                {
                    lblCondition.Text = conditionWithNext.Label;
                    selectedLinkIndex = supportedTriggerLinks.IndexOf(conditionWithNext) + 1;
                }
                else
                {
                    lblCondition.Text = "?";
                }

            }
            get { return conditionWithNext; }
        }

        /// <summary>
        /// While true, the combo handlers do nothing and TriggerDataChanged is not raised.
        /// </summary>
        public bool IsLoading
        {
            get { return isLoading; }
            set { isLoading = value; }
        }

        public string DeviceName
        {
            get { return deviceName; }
        }

        public string ParameterPath
        {
            get { return path; }
        }

        /// <summary>
        /// Reads the delay combo's current item directly, or 0 when none is selected.
        /// </summary>
        public double SelectedTriggerDelay
        {
            get
            {
                RateDuration selectedRateDuration = cmbDelay.SelectedItem as RateDuration;
                if(selectedRateDuration != null)
                    return selectedRateDuration.Value;
                return 0;
            }
        }

        public IDataType DataType
        {
            get { return dataType; }
            set
            {
                dataType = value;

                // 16-bit integer, enum, register and mixed types get 16-bit binary text boxes;
                // 32-bit ones get 32-bit boxes.
                if (dataType is Int16Type || dataType is UInt16Type || dataType is EnumType<ushort> || dataType is EnumType<short> ||
                    dataType is RegisterDataTypeTemplate<ushort> || dataType is RegisterDataTypeTemplate<short> || dataType is MixedType<ushort> || dataType is MixedType<short>)
                {
                    BinaryTextBoxEnable = true;
                    txtLevelH.TextBoxType = TextBoxType.Byte16;
                    txtLevelL.TextBoxType = TextBoxType.Byte16;
                }
                else if (dataType is Int32Type || dataType is UInt32Type || dataType is EnumType<int> ||
                         dataType is EnumType<uint> || dataType is RegisterDataTypeTemplate<int> || dataType is RegisterDataTypeTemplate<uint> || dataType is MixedType<int> || dataType is MixedType<uint>)
                {
                    BinaryTextBoxEnable = true;
                    txtLevelH.TextBoxType = TextBoxType.Byte32;
                    txtLevelL.TextBoxType = TextBoxType.Byte32;
                }
                else
                {
                    // For any other data type the value box is disabled and the text box width
                    // stays as it was, Byte32 from the designer.
                    BinaryTextBoxEnable = false;
                }
            }
        }

        public List<EnumDataObject> SupportedTriggerLinks
        {
            get { return supportedTriggerLinks; }
            set { supportedTriggerLinks = value; }
        }

        public DeviceScopeAttributeMapping ScopeAttributeMapping
        {
            get
            {
                return scopeAttributeMapping;
            }
            set
            {
                scopeAttributeMapping = value;
            }
        }

        bool BinaryTextBoxEnable
        {
            set
            {
                // The value is stored also while SelectedType is null; the SelectedType setter
                // applies it when a binary type is chosen. Only the value box (txtLevelH) is
                // enabled or disabled, and only while a binary type is selected.
                binaryTextBoxEnable = value;

                if (SelectedType != null && (SelectedType.Id.Equals("BinaryAnd") || SelectedType.Id.Equals("BinaryOr")))
                {
                    txtLevelH.Enabled = binaryTextBoxEnable;
                }
            }
        }

        /// <summary>
        /// Provides a setter to hide/show the trigger condition panel.
        /// </summary>
        public bool ShowConditionPanel
        {
            get
            {
                return showConditionPanel;
            }

            set
            {
                showConditionPanel = value;
                // Provide a setter for the trigger panel in case it's used without a connector.
                pnlCondition.Visible = (trigView != TriggerType.Waveform) && showConditionPanel;
                Invalidate();
            }
        }

        /// <summary>
        /// SetLanguage runs first to refresh the name and tooltip. Each direct child then gets its
        /// resources and, if it implements IUICulture, its own culture change before its
        /// descendants are walked. The "$this" key applies resources to the control itself last.
        /// </summary>
        public void ChangeUICulture(CultureInfo newCulture)
        {
            SetLanguage();
            var resources = new System.ComponentModel.ComponentResourceManager(GetType());

            foreach (Control control in Controls)
            {
                resources.ApplyResources(control, control.Name, newCulture);
                if (control is IUICulture)
                {
                    (control as IUICulture).ChangeUICulture(newCulture);
                }
                ChangeCulture(control, resources, newCulture);
            }
            resources.ApplyResources(this, "$this", newCulture);
        }

        /// <summary>
        /// Needs triggerParameter set. The name is caption 0, plus " : " and caption 1 when caption
        /// 1 is non-empty, e.g. "A" and "B" give "A : B".
        /// </summary>
        void SetLanguage()
        {
            TriggerName = triggerParameter.ParameterCaption(0) + (string.IsNullOrEmpty(triggerParameter.ParameterCaption(1)) ? "" : " : " + triggerParameter.ParameterCaption(1));
            Tooltip = triggerParameter.GetTooltip();
        }

        /// <summary>
        /// Walks every descendant. IUICulture controls update themselves; for the others, an
        /// ApplyResources failure is swallowed so the walk continues to the remaining controls.
        /// </summary>
        private void ChangeCulture(Control parentControl, System.ComponentModel.ComponentResourceManager resources, CultureInfo newCulture)
        {
            foreach (Control control in parentControl.Controls)
            {
                if (control is IUICulture)
                {
                    (control as IUICulture).ChangeUICulture(newCulture);
                }
                else
                {
                    try
                    {
                        resources.ApplyResources(control, control.Name, newCulture);
                    }
                    catch { }
                }
                ChangeCulture(control, resources, newCulture);
            }
        }

        /// <summary>
        /// Pairs with ResumeUI, which resumes layout and runs any pending layout pass.
        /// </summary>
        public void SuspendUI()
        {
            this.SuspendLayout();
        }

        public void ResumeUI()
        {
            this.ResumeLayout();
        }

        /// <summary>
        /// Shared Click handler for the inner controls; it raises TriggerSelected with this control
        /// as sender, so listeners never see the inner control.
        /// </summary>
        private void OnTriggerSelected(object sender, EventArgs e)
        {
            if (TriggerSelected != null)
                TriggerSelected(this, e);
        }

        /// <summary>
        /// SelectionChangeCommitted fires on a user choice, not when code sets SelectedItem, so the
        /// SelectedType setter does not call back into this handler. With no item selected the type
        /// stays as it was, but the change event is still raised.
        /// </summary>
        private void cmbTriggerType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (isLoading)
                return;

            if (cmbTriggerType.SelectedIndex != -1)
            {
                SelectedType = (EnumDataObject)cmbTriggerType.SelectedItem;
            }

            OnTriggerDataChanged();
        }

        /// <summary>
        /// The field is set directly instead of through SelectedFilter, since the combo already
        /// shows the choice; this raises TriggerControlFilterChanged rather than
        /// TriggerDataChanged.
        /// </summary>
        private void cmbFilter_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (isLoading)
                return;

            RateDuration selectedRateDuration = cmbFilter.SelectedItem as RateDuration;
            if (selectedRateDuration != null)
            {
                selectedFilter = selectedRateDuration.Value;
                if (TriggerControlFilterChanged != null)
                {
                    TriggerControlFilterChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Like the filter handler: stores the picked delay and raises only
        /// TriggerControlDelayChanged.
        /// </summary>
        private void cmbDelay_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (isLoading)
                return;
            RateDuration selectedRateDuration = cmbDelay.SelectedItem as RateDuration;
            if (selectedRateDuration != null)
            {
                selectedDelay = selectedRateDuration.Value;
                if (TriggerControlDelayChanged != null)
                {
                    TriggerControlDelayChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The parameter's Enabled is written even while IsLoading is set; only the change event is
        /// suppressed then.
        /// </summary>
        private void cbEnable_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            triggerParameter.Enabled = cbEnable.Checked;
            OnTriggerDataChanged();
        }
        
        /// <summary>
        /// The event argument comes from the TriggerParameter getter, which copies the current UI
        /// values into the parameter before it is sent, unless a load is in progress.
        /// </summary>
        private void OnTriggerDataChanged()
        {
            if (isLoading)
                return;

            if (TriggerDataChanged != null)
            {
                TriggerDataChanged(
                    this, new TriggerInfoUpdatedEventArgs(TriggerParameter));
            }
        }

        /// <summary>
        /// Each click applies the link at selectedLinkIndex and then moves the index on. With links
        /// [A, B, C] and index 1, a click applies B and leaves 2; a click at 3 wraps to 0 and
        /// applies A.
        /// </summary>
        private void lblCondition_Click(object sender, EventArgs e)
        {
            if (supportedTriggerLinks == null || supportedTriggerLinks.Count == 0)
                return;
            
            if (selectedLinkIndex >= supportedTriggerLinks.Count)
            {
                selectedLinkIndex = 0;
            }
            lblCondition.Text = supportedTriggerLinks[selectedLinkIndex].Label;
            conditionWithNext = supportedTriggerLinks[selectedLinkIndex];
            triggerParameter.ConditionLinkWithNext = conditionWithNext;
            selectedLinkIndex++;
            OnTriggerDataChanged();
        }

        /// <summary>
        /// Writes the binary value into the parameter, raises the change, then returns focus to the
        /// box.
        /// </summary>
        private void txtLevelH_TextValueChangedEvent(object sender, EventArgs e)
        {
            if (triggerParameter != null)
            {
                triggerParameter.HighLevel = txtLevelH.Text;
                OnTriggerDataChanged();
                txtLevelH.Focus();
            }              
        }

        private void txtLevelL_TextValueChangedEvent(object sender, EventArgs e)
        {
            if (triggerParameter != null)
            {
                triggerParameter.LowLevel = txtLevelL.Text;
                OnTriggerDataChanged();
                txtLevelL.Focus();
            }
        }

        /// <summary>
        /// A valid high level is written and announced only when it differs from the stored one; an
        /// invalid one puts the stored value back into the editor.
        /// </summary>
        void dynamicTextControlH_ValueChanged(object sender, EventArgs e)
        {
            if (triggerParameter != null)
            {
                if (ValidateLevelValues(Properties.Resources.Message_LevelHValuesValidation))
                {
                    if (triggerParameter.HighLevel != HighLevel)
                    {
                        triggerParameter.HighLevel = HighLevel;
                        OnTriggerDataChanged();
                    }
                }
                else
                {
                    HighLevel = triggerParameter.HighLevel;
                }
            }            
        }

        /// <summary>
        /// Same as the high handler for the low level, with its own warning text.
        /// </summary>
        void dynamicTextControlL_ValueChanged(object sender, EventArgs e)
        {
            if (triggerParameter != null)
            {
                if (ValidateLevelValues(Properties.Resources.Message_LevelLValuesValidation))
                {
                    if (triggerParameter.LowLevel != LowLevel)
                    {
                        triggerParameter.LowLevel = LowLevel;
                        OnTriggerDataChanged();
                    }
                }
                else
                {
                    LowLevel = triggerParameter.LowLevel;
                }
            }            
        }

        /// <summary>
        /// Only window types with plain 16- or 32-bit integer data are checked. The levels are
        /// invalid only when both parse as int and low exceeds high: low 10 and high 5 show the
        /// warning and return false. Equal levels pass, and a value that does not parse as int,
        /// such as 4000000000, skips the check.
        /// </summary>
        private bool ValidateLevelValues(string messageText)
        {
            bool isValid = true;
            int lowLevel, highLevel;
            if (selectedType != null && (selectedType.Id.Equals("WindowsIn") || selectedType.Id.Equals("WindowsOut")) && dataType != null)
            {
                if (dataType is Int16Type || dataType is UInt16Type || dataType is Int32Type || dataType is UInt32Type)
                {
                    if (int.TryParse(LowLevel, out lowLevel) && int.TryParse(HighLevel, out highLevel) && lowLevel > highLevel)
                    {
                        List<string> messages = new List<string> { messageText };
                        DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Warning, MsgStyle.Normal, MsgBt.OK, Properties.Resources.Message_Title_Warning), kernel, messages);
                        isValid = false;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// The link line starts at the panel's right edge at height 2 × groupBox1.Top +
        /// groupBox1.Height / 2 and runs to the panel's horizontal middle. With panel width 40,
        /// height 100, group box top 5 and height 80 that is (40,50) to (20,50). A source then goes
        /// down to (20,100); a destination goes up to (20,0); both together draw the full vertical.
        /// </summary>
        private void OnPaintPanelCondition(object sender, PaintEventArgs e)
        {
            if (DesignMode) { return; }
            Point left = new Point(pnlCondition.Width, groupBox1.Top + groupBox1.Top + groupBox1.Height / 2);
            Point center = new Point(pnlCondition.Width / 2, pnlCondition.Height);
            if (drawConditionLine)
            {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                using (Pen pen = new Pen(Color.DarkGray, 0.1f))
                {
                    if (source)
                    {
                        e.Graphics.DrawLine(pen, left.X, left.Y, center.X, left.Y);
                        e.Graphics.DrawLine(pen, center.X, left.Y, center.X, center.Y);
                    }
                    if (destination)
                    {
                        e.Graphics.DrawLine(pen, left.X, left.Y, center.X, left.Y);
                        e.Graphics.DrawLine(pen, center.X, left.Y, center.X, 0);
                    }
                }
            }
        }
    }
}
