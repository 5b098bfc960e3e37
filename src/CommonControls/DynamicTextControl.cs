/*
 * Edits one device parameter through a child editor, either a TextBox or a drop-down ComboBox. It
 * keeps three forms of the value in step: the edit form, the display form and the raw form that
 * the ScopeParameterManagerService converts between. Init picks the editor from the edit
 * attribute's data type, reads the starting values and, when synchronised, subscribes to both
 * attributes. Entering the editor shows the edit form and starts editing. Leaving, Return or a
 * list commit sends the text through EditValue, which checks the range, writes to the store and
 * shows the display form before ValueChanged fires. Store-side changes update the text unless the
 * user is editing.
 */
using System;
using ParametersManager.Valorizations.Parameters;
using ScopeGUI.Services;
using ParametersManager.Valorizations.Attributes;
using ScopeGUI.Architecture.ScopeModel;
using System.Windows.Forms;
using ExtGUILibrary.Controls.Syncfusion.ExtPSGridGrouping.Dictionaries;

namespace ScopePanel.CommonControls
{
    public class DynamicTextControl : Control
    {
		public const string PARAMETERS_MANAGER_SERVICES_ID = "ParametersManagerServices";

		#region Fields

		/// <summary>
		/// Editor created by Init, either a TextBox or this project's ComboBox; callers reach it
		/// through ChildControl.
		/// </summary>
		private Control childControl;
		private IParameter parameter;
		private DeviceScopeAttributeMapping scopeAttributeMapping;
		private EditionWidgetDictionary widgetType;
		/// <summary>
		/// Attribute whose value is shown while the editor is not focused, named by the mapping's
		/// DisplayParamAttribName.
		/// </summary>
		private IExtendedAttribute m_displayAttrib;
		/// <summary>
		/// Attribute the user edits, named by EditParamAttribName; its data type also picks the
		/// editor widget.
		/// </summary>
		private IExtendedAttribute m_editAttrib;
        /// <summary>
        /// Raw form of the value; every conversion between the display and edit forms passes
        /// through it.
        /// </summary>
        private string m_RawValue;
		private ScopeParameterManagerService parameterManagerService;

        private string m_editAttribValue;

        private string m_displayAttribValue;

        /// <summary>
        /// When false, Init does not subscribe to attribute changes, edits are never written to the
        /// store, and the editing attribute is never touched.
        /// </summary>
        private bool bParameterSynchonized;
                
        /// <summary>
        /// Guards the display value. Where both locks are held, the edit lock is taken first: the
        /// EditValue setter reads DisplayValue, and m_editAttrib_ValueChanged sets it, both under
        /// the edit lock.
        /// </summary>
        private readonly object m_displayAttribSyncObject = new object();

        private readonly object m_editAttribSyncObject = new object();

        /// <summary>
        /// True from focus entry until a commit. It gates DynamicControl_Validated and makes
        /// m_editAttrib_ValueChanged ignore store changes.
        /// </summary>
        private bool editing = false;


        #endregion

        #region Events

        /// <summary>
        /// Starts with an empty handler, so it is non-null until Dispose clears it.
        /// </summary>
        public event EventHandler ValueChanged = delegate { };

        #endregion

        #region Constructors
        /// <summary>
        /// Init runs straight away and dereferences parameter, the mapping, widgetType and the
        /// service, so none of them may be null.
        /// </summary>
        public DynamicTextControl(IParameter parameter, DeviceScopeAttributeMapping scopeAttributeMapping, EditionWidgetDictionary widgetType, ScopeParameterManagerService parameterManagerService, bool bParameterSynchonized)
        {
            this.parameter = parameter;
            this.scopeAttributeMapping = scopeAttributeMapping;
            this.widgetType = widgetType;
            this.parameterManagerService = parameterManagerService;
            this.bParameterSynchonized = bParameterSynchonized;
            Init();
        }
        #endregion

        #region Desposing
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching from the attributes stops the store from calling back into this
                // control once it is disposed.
                if (m_editAttrib != null)
                {
                    m_editAttrib.ValueChanged -= new IAttributeValueChangedHandler(m_editAttrib_ValueChanged);
                }
                if (m_displayAttrib != null)
                {
                    m_displayAttrib.ValueChanged -= new IAttributeValueChangedHandler(m_displayAttrib_ValueChanged);
                }
            }
            // References are cleared whether or not disposing is true.
            childControl = null;
            parameter = null;
            scopeAttributeMapping = null;
            widgetType = null;
            m_displayAttrib = null;
            m_editAttrib = null;
            parameterManagerService = null;
            ValueChanged = null;
            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        public Control ChildControl
        {
            get
            {
                return childControl;
            }
        }
            
        /// <summary>
        /// Sets the display value.
        /// </summary>
        public string DisplayValue
        {
            get
            {
                lock (this.m_displayAttribSyncObject)
                {
                    return m_displayAttribValue;
                }
            }
            set
            {
                lock (this.m_displayAttribSyncObject)
                {
                    m_displayAttribValue = value;
                    // Raw is derived from the display form and then edit from raw, both under the
                    // display lock; the child's text is not updated here.
                    m_RawValue = parameterManagerService.GetRawValueFromDisplayModeValue(m_displayAttrib, m_displayAttribValue);
                    m_editAttribValue = parameterManagerService.GetEditModeValueFromRawValue(m_editAttrib, m_editAttribValue, m_RawValue);
                }
            }
        }

        /// <summary>
        /// Sets the raw value.
        /// </summary>
        public string RawValue
        {
            get
            {
                return m_RawValue;
            }
            set
            {
                // Recomputes the display and edit forms from the new raw value and shows the
                // display form; no lock is taken.
                m_RawValue = value;
                m_displayAttribValue = parameterManagerService.GetDisplayModeValueFromRawValue(m_editAttrib, m_displayAttribValue, m_RawValue);
                m_editAttribValue = parameterManagerService.GetEditModeValueFromRawValue(m_editAttrib, m_editAttribValue, m_RawValue);
                childControl.Text = m_displayAttribValue;
                childControl.Refresh();
            }
        }

        /// <summary>
        /// Sets the edit value.
        /// </summary>
        public string EditValue
        {
            get
            {
                return m_editAttribValue;
            }
            set
            {
                // An empty string leaves every value and the child's text unchanged.
                if (value == string.Empty)//avoid the weird Valueout of menu issues in Combobox
                    return;
                lock (this.m_editAttribSyncObject)
                {
                    String lastValidValue = m_editAttribValue;
                    // The incoming value is edit text. It goes to raw through the edit attribute,
                    // then back to the edit form with no previous edit value.
                    string rawValue = parameterManagerService.GetRawValueFromEditModeValue(m_editAttrib, value);
                    string newValue = parameterManagerService.GetEditModeValueFromRawValue(m_editAttrib, "", rawValue);
                    m_editAttribValue = newValue;
                    try
                    {
                        // Range fallback, for example last valid "A" and new "B". If "B" is out of
                        // range, the value goes back to "A". If "A" is no longer in range either,
                        // it takes the edit attribute's current edit value and writes it back.
                        if (!parameterManagerService.IsValueInRangeOfEditionAttribute(m_editAttrib, m_editAttribValue))
                        {
                            m_editAttribValue = lastValidValue;
                            //check if EditValue is really in the range. It may bring problem where m_editAtribValue may
                            //return a non existing value from acquisition sdk (when Radar data mode for short
                            //moves from 2048->1536. "999" value may not be readable)
                            if (!parameterManagerService.IsValueInRangeOfEditionAttribute(m_editAttrib, m_editAttribValue))
                            {
                                //need reset to default
                                m_editAttribValue = parameterManagerService.GetEditModeValueOfEditionAttribute(m_editAttrib);
                                // Setting Editing to true first makes the editing test below
                                // always pass, so the write depends only on bParameterSynchonized.
                                // Any ValueChanged the store raises during the write is ignored by
                                // m_editAttrib_ValueChanged while editing is true.
                                Editing = true;
                                //update parameter
                                if (bParameterSynchonized && editing)
                                {
                                    parameterManagerService.WriteEditModeValueOfEditionAttribute(m_editAttrib, m_editAttribValue);
                                }
                                // Ends the edit state, notifying the editing attribute when
                                // synchronised.
                                Editing = false;
                                m_RawValue = parameterManagerService.GetRawValueFromEditModeValue(m_editAttrib, m_editAttribValue);
                                if (m_RawValue != null)
                                {
                                    m_displayAttribValue = parameterManagerService.GetDisplayModeValueFromRawValue(m_editAttrib, m_displayAttribValue, m_RawValue);
                                }
                            }
                        }
                        else
                        {
                            //Update Parameter Manager
                            Editing = true;
                            if (bParameterSynchonized && editing)
                            {
                                parameterManagerService.WriteEditModeValueOfEditionAttribute(m_editAttrib, newValue);
                            }
                            Editing = false;
                            // Raw and display forms follow the final edit value; a null raw value
                            // leaves the display form unchanged.
                            m_RawValue = parameterManagerService.GetRawValueFromEditModeValue(m_editAttrib, m_editAttribValue);
                            if (m_RawValue != null)
                            {
                                m_displayAttribValue = parameterManagerService.GetDisplayModeValueFromRawValue(m_editAttrib, m_displayAttribValue, m_RawValue);
                            }
                        }
                        // The child always ends with the display form here; IncrementDecrement
                        // overwrites it with the edit form afterwards.
                        childControl.Text = this.DisplayValue;
                    }
                    catch (Exception e)
                    {
                        // Only the edit value is rolled back. Raw and display keep whatever was
                        // set before the throw, and editing stays as it was.
                        m_editAttribValue = lastValidValue;
                        childControl.Text = this.DisplayValue;
                    }
                }
            }
        }
        #endregion

        #region private

        /// <summary>
        /// Detaches the editor's Validated, Enter, KeyDown and MouseWheel handlers, and the
        /// attribute handlers only when both attributes exist; the single &amp; evaluates both null
        /// checks.
        /// </summary>
        private void Release()
        {
            childControl.Validated -= new System.EventHandler(DynamicControl_Validated);
            childControl.Enter -= new System.EventHandler(DynamicControl_Enter);
            childControl.KeyDown -= new System.Windows.Forms.KeyEventHandler(DynamicControl_KeyDown);
            childControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(DynamicControl_MouseWheel);
            if ((m_editAttrib != null) & (m_displayAttrib != null))
            {
                m_editAttrib.ValueChanged -= new IAttributeValueChangedHandler(m_editAttrib_ValueChanged);
                m_displayAttrib.ValueChanged -= new IAttributeValueChangedHandler(m_displayAttrib_ValueChanged);
            }
        }

        private void Init()
        {
            // Both attributes are looked up by the names in the mapping and cast to
            // IExtendedAttribute, so a missing name or another attribute type fails here.
            m_editAttrib = (IExtendedAttribute)parameter.GetAttribute(scopeAttributeMapping.EditParamAttribName);
            m_displayAttrib = (IExtendedAttribute)parameter.GetAttribute(scopeAttributeMapping.DisplayParamAttribName);
            // The widget dictionary is keyed by the edit attribute's data type id. "ComboBox"
            // gives a drop-down list; "TextBox" and every other id give a text box with keyboard
            // and wheel stepping.
            switch (widgetType[m_editAttrib.DataType.Id].WidgetCtrlId)
            {
                case "TextBox":
                    childControl = new TextBox();
                    childControl.KeyDown += new System.Windows.Forms.KeyEventHandler(DynamicControl_KeyDown);
                    childControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(DynamicControl_MouseWheel);
                    childControl.Validated += new System.EventHandler(DynamicControl_Validated);
                    {
                        // Starting width only; Dock Fill below sizes the editor to its container
                        // once placed.
                        childControl.Width = 80;//user requirement
                        ((TextBox)childControl).AutoSize = true;
                    }
                    break;
                case "ComboBox":
                    childControl = new ScopePanel.CommonControls.ComboBox();
                    {
                        // Items are the edition attribute's possible values as an object array,
                        // and for a string array the ComboBox widens its drop-down to the longest
                        // label. The list has no key or wheel stepping and commits on
                        // SelectionChangeCommitted instead of Validated.
                        childControl.Width = 80;//user requirement
                        ((ScopePanel.CommonControls.ComboBox)childControl).DataSource = (object[])parameterManagerService.GetPossibleValuesOfEditionAttribute(m_editAttrib);
                        ((ScopePanel.CommonControls.ComboBox)childControl).DropDownStyle = ComboBoxStyle.DropDownList;
                        ((ScopePanel.CommonControls.ComboBox)childControl).AutoSize = true;
                        ((ScopePanel.CommonControls.ComboBox)childControl).SelectionChangeCommitted += new System.EventHandler(DynamicControl_Validated);
                    }
                    break;
                default:
                    childControl = new TextBox();
                    childControl.KeyDown += new System.Windows.Forms.KeyEventHandler(DynamicControl_KeyDown);
                    childControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(DynamicControl_MouseWheel);
                    childControl.Validated += new System.EventHandler(DynamicControl_Validated);
                    {
                        childControl.Width = 80;//user requirement
                        ((TextBox)childControl).AutoSize = true;
                    }
                    break;

            }
            childControl.CreateControl();
            childControl.Dock = DockStyle.Fill;
            childControl.Enter += new System.EventHandler(DynamicControl_Enter);
            // Leave also commits, so a text box runs DynamicControl_Validated on Leave and again
            // on Validated; the second call finds editing false and does nothing.
            childControl.Leave += new System.EventHandler(DynamicControl_Validated);
            // Starting edit and display forms come from the store, and raw is then derived from
            // the edit form.
            m_editAttribValue = parameterManagerService.GetEditModeValueOfEditionAttribute(m_editAttrib);
            m_displayAttribValue = parameterManagerService.GetDisplayModeValueOfDisplayAttribute(m_displayAttrib);
            if (bParameterSynchonized)
            {
                m_editAttrib.ValueChanged += new IAttributeValueChangedHandler(m_editAttrib_ValueChanged);
                m_displayAttrib.ValueChanged += new IAttributeValueChangedHandler(m_displayAttrib_ValueChanged);
            }
            m_RawValue = parameterManagerService.GetRawValueFromEditModeValue(m_editAttrib, m_editAttribValue);
            // While unfocused, the editor shows the display form.
            childControl.Text = DisplayValue;
        }

        /// <summary>
        /// While focused, the editor shows the edit form. Entering also starts editing, which is
        /// what lets a later commit go through.
        /// </summary>
        private void DynamicControl_Enter(object sender, System.EventArgs e)
        {
            this.Editing = true;
            childControl.Text = EditValue;
        }

        /// <summary>
        /// Write-only. Only a real change is recorded, and when synchronised it is pushed to the
        /// parameter's "editing" attribute with this control as the source.
        /// </summary>
        public bool Editing
        {
            set
            {
                if (this.editing != value)
                {
                    this.editing = value;
                    if (bParameterSynchonized)
                    {
                        ((IExtendedAttribute)this.parameter.GetAttribute("editing")).ChangeFrom(this, this.editing);
                    }
                }
            }
        }

        /// <summary>
        /// Up and Down step the value. They set the editing field directly, so the editing
        /// attribute is not notified, but a later commit still runs.
        /// </summary>
        private void DynamicControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                IncrementDecrement(false);
                this.editing = true;
            }
            else if (e.KeyCode == Keys.Up)
            {
                IncrementDecrement(true);
                this.editing = true;
            }
            else if (e.KeyCode == Keys.Return)
            {
                // Return commits at once, then moves focus to the parent; the Leave that follows
                // finds editing false and does nothing.
                DynamicControl_Validated(sender, e);
                if (sender != null)
                {
                    ((Control)sender).Parent.Focus();
                }
            }
        }

        private void DynamicControl_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Any upward Delta increments, including those below 120 from fine-grained wheels;
            // a downward Delta decrements.
            if (e.Delta > 0)
            {
                IncrementDecrement(true);
                this.editing = true;
            }
            else
            {
                IncrementDecrement(false);
                this.editing = true;
            }
        }

        //methods
        private void IncrementDecrement(bool increment)
        {
            // The service returns the stepped edit value, which goes back through the EditValue
            // setter for the range check and the store write. That setter ends editing, so both
            // callers set editing to true again afterwards.
            String value = EditValue;
            m_editAttribValue = parameterManagerService.GetEditModeIncDecrementedValue(m_editAttrib, value, increment);
            this.EditValue = m_editAttribValue;
            // Shows the edit form in place of the display form the setter left, since the editor
            // is still focused.
            childControl.Text = EditValue;
        }

        /// <summary>
        /// ExecuteOnCurrentDevice a command on ComboBox leaving.
        /// </summary>
        /// <param name="sender">The combobox.</param>
        /// <param name="e">Event Arguments.</param>
        protected virtual void DynamicControl_Validated(object sender, EventArgs e)
        {
            // Acts only after Enter or a key or wheel step; otherwise leaving or validating
            // changes nothing.
            if (editing)
            {
                // The child's text is the edit form while focused; it is converted through the edit
                // attribute to raw, then to the edit form, before committing.
                string rawValue = parameterManagerService.GetRawValueFromEditModeValue(m_editAttrib, childControl.Text);
                string newValue = parameterManagerService.GetEditModeValueFromRawValue(m_editAttrib, m_editAttribValue, rawValue);
                this.EditValue = newValue;

                childControl.Text = DisplayValue;
                // Listeners hear of the change only after the value has been committed and shown.
                // The empty-value, range-fallback and failed-write paths leave editing set: they
                // committed nothing, so nothing is announced.
                if (!editing)
                {
                    this.InvokeValueChanged( EventArgs.Empty );
                }
                // EditValue has normally cleared editing already; this covers the paths above,
                // which leave it set.
                Editing = false;
            }
        }

        private void InvokeValueChanged(EventArgs e)
        {
            // Needed because Dispose sets ValueChanged to null.
            if (this.ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }

        //Attributes events
        private void m_displayAttrib_ValueChanged(object sender, IAttribute attribute)
        {
            // A store-side display change recomputes raw and edit through the DisplayValue setter,
            // even during editing; the child's text is left as it is.
            if (bParameterSynchonized)
            {
                this.DisplayValue = parameterManagerService.GetDisplayModeValueOfDisplayAttribute(m_displayAttrib);
            }
        }

        private void m_editAttrib_ValueChanged(object sender, IAttribute attribute)
        {
            // Store changes are ignored while the user edits, so typed text is not overwritten,
            // and an unchanged edit value causes no update.
            if (bParameterSynchonized && !editing)
            {
                lock (this.m_editAttribSyncObject)
                {
                    string newValue = parameterManagerService.GetEditModeValueOfEditionAttribute(this.m_editAttrib);
                    if (m_editAttribValue != newValue)
                    {
                        m_editAttribValue = newValue;
                        DisplayValue = parameterManagerService.GetDisplayModeValueOfDisplayAttribute(m_displayAttrib);
                        ChildControl.Text = DisplayValue;
                    }
                }
            }
        }
        #endregion
    }
}
