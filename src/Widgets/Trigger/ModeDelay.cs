/*
 * Binds three drop-down lists for trigger mode, delay and filter to option lists supplied by the
 * caller, lets code read and set the chosen entries, and reports user picks through three events.
 * Each Supported setter rebinds its combo box to a copy of the list, so it must run before the
 * matching Selected setter, which can only pick an entry that is already bound. Selection events
 * come only from choices the user commits, never from the setters. ShowDelay hides the delay and
 * filter rows and shrinks the control, and a culture change reapplies resources to every nested
 * child.
 */
namespace ScopePanel.Widgets.Trigger
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    using GUILibraryInterfaces.Architecture;

    using ScopeGUI.Architecture.ScopeModel;
    using ScopeGUI.Controller;

    [ToolboxItem(false)]
    public sealed class ModeDelay : UserControl, IUICulture
    {
        /// <summary>
        /// List of supported modes.
        /// </summary>
        private List<EnumDataObject> supportedModes;

        /// <summary>
        /// Selected triggermode of the channelgroup.
        /// </summary>
        private EnumDataObject selectedTriggerMode;

        /// <summary>
        /// Show or hide Delay comboboxes.
        /// </summary>
        private bool showDelay;

        /// <summary>
        /// The caller's delay list as last assigned; the combo box is bound to a copy, so later
        /// edits to this list don't reach the drop-down until the list is assigned again.
        /// </summary>
        private List<RateDuration> supportedTriggerDelay;

        /// <summary>
        /// The caller's filter list, kept apart from the copy bound to cmbFilter in the same way as
        /// the delay list.
        /// </summary>
        private List<RateDuration> supportedTriggerFilters;

        /// <summary>
        /// To determine the form is loading or not.
        /// </summary>
        private bool loading;

        /// <summary>
        /// Designer container, disposed with the control when Dispose runs with disposing set.
        /// </summary>
        private IContainer components;

        private Label lblMode;

        private Label lblDelay;

        private ScopePanel.CommonControls.ComboBox cmbMode;

        private ScopePanel.CommonControls.ComboBox cmbDelay;

        private Label lblFilter;

        private ScopePanel.CommonControls.ComboBox cmbFilter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModeDelay"/> class.
        /// </summary>
        public ModeDelay()
        {
            // Must come first, because the combo boxes the handlers attach to are created here.
            this.InitializeComponent();

            // SelectionChangeCommitted fires only when the user commits a choice, so assigning
            // SelectedItem in the setters below raises none of this control's events.
            this.cmbMode.SelectionChangeCommitted +=
                new EventHandler(this.cmbMode_SelectionChangeCommitted);

            this.cmbDelay.SelectionChangeCommitted +=
                new EventHandler(this.cmbDelay_SelectionChangeCommitted);

            this.cmbFilter.SelectionChangeCommitted +=
                new EventHandler(this.cmbFilter_SelectionChangeCommitted);
        }

        public bool ShowDelay
        {
            get
            {
                return this.showDelay;
            }

            set
            {
                this.showDelay = value;
                // The delay and filter rows share one flag; with it off only the mode row stays,
                // and the height drops from 55 to 27 pixels to match.
                this.cmbDelay.Visible = this.showDelay;
                this.cmbFilter.Visible = this.showDelay;
                // Under Mono a hidden anchored box keeps a wrong distance to the right edge when the
                // strip is resized while its widget is hidden, so it is fitted again, 5 pixels from
                // the edge, once it is shown.
                this.cmbFilter.Width = this.ClientSize.Width - this.cmbFilter.Left - 5;
                this.lblFilter.Visible = this.showDelay;
                this.lblDelay.Visible = this.showDelay;
                this.Height = this.showDelay ? 55 : 27;
                this.Refresh();
            }
        }

        /// <summary>
        /// Sets the list of supported triggermodes.
        /// </summary>
        public List<EnumDataObject> SupportedTriggerModes
        {
            get
            {
                return this.supportedModes;
            }

            set
            {
                this.supportedModes = value;

                // Clearing the source first makes the combo box drop its old items and rebind,
                // even when the same list is assigned again. The value must not be null, since the
                // List constructor rejects null.
                this.cmbMode.DataSource = null;

                this.cmbMode.DataSource =
                    new List<EnumDataObject>(this.supportedModes);

                // The members are set after the source; entries show their Label, and
                // SelectedValue reads their Id.
                this.cmbMode.DisplayMember = "Label";
                this.cmbMode.ValueMember = "Id";

                // The selected mode is the entry the rebound combo box shows.
                this.selectedTriggerMode = this.cmbMode.SelectedItem as EnumDataObject;

                this.Refresh();
            }
        }

        public List<RateDuration> SupportedTriggerDelay
        {
            get
            {
                return this.supportedTriggerDelay;
            }

            set
            {
                this.supportedTriggerDelay = value;

                this.cmbDelay.DataSource = null;

                // Same rebinding as the mode list; here SelectedValue yields each entry's Value,
                // which is also what the selection properties compare against.
                this.cmbDelay.DataSource =
                    new List<RateDuration>(this.supportedTriggerDelay);

                this.cmbDelay.DisplayMember = "Label";
                this.cmbDelay.ValueMember = "Value";

                this.Refresh();
            }
        }

        public List<RateDuration> SupportedTriggerFilter
        {
            get
            {
                return this.supportedTriggerFilters;
            }

            set
            {
                this.supportedTriggerFilters = value;

                this.cmbFilter.DataSource = null;

                this.cmbFilter.DataSource =
                    new List<RateDuration>(this.supportedTriggerFilters);

                this.cmbFilter.DisplayMember = "Label";
                this.cmbFilter.ValueMember = "Value";

                this.Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the selected triggermode.
        /// </summary>
        public ScopeGUI.Architecture.ScopeModel.EnumDataObject SelectedTriggerMode
        {
            get
            {
                return this.selectedTriggerMode;
            }

            set
            {
                // A value that isn't among the bound items is ignored and the old selection stays,
                // so the mode list must be assigned first. Items.Contains relies on EnumDataObject
                // equality.
                if (this.cmbMode.Items.Contains(value))
                {
                    this.selectedTriggerMode = value;
                    this.cmbMode.SelectedItem = this.selectedTriggerMode;
                }
            }
        }

        public double SelectedTriggerDelay
        {
            get
            {
                // Reads the combo box rather than a field, and returns 0.0 when nothing is
                // selected, such as before a list is bound or when the list is empty.
                var selectedItem = this.cmbDelay.SelectedItem as RateDuration;
                if (selectedItem == null)
                {
                    return 0.0;
                }

                return selectedItem.Value;
            }

            set
            {
                // Selects the first entry whose Value equals the given number exactly. With
                // entries 0.1 and 0.5, setting 0.5 selects the second, while 0.3 matches nothing
                // and leaves the selection as it was.
                foreach (var item in this.cmbDelay.Items)
                {
                    var rd = item as RateDuration;
                    if (rd != null && rd.Value == value)
                    {
                        this.cmbDelay.SelectedItem = item;
                        break;
                    }
                }

                this.Refresh();
            }
        }

        public double SelectedTriggerFilter
        {
            get
            {
                var selectedItem = this.cmbFilter.SelectedItem as RateDuration;
                if (selectedItem == null)
                {
                    return 0.0;
                }

                return selectedItem.Value;
            }

            set
            {
                // Same exact-match search as the delay setter, run over the filter entries.
                foreach (var item in this.cmbFilter.Items)
                {
                    var rd = item as RateDuration;
                    if (rd != null && rd.Value == value)
                    {
                        this.cmbFilter.SelectedItem = item;
                        break;
                    }
                }

                this.Refresh();
            }
        }

        /// <summary>
        /// Raised after a user pick with the combo box as sender, not this control; read the
        /// Selected properties to get the new value.
        /// </summary>
        public event EventHandler TriggerModeChanged;

        public event EventHandler TriggerDelayChanged;

        public event EventHandler TriggerFilterChanged;

        private void cmbDelay_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (this.TriggerDelayChanged != null)
            {
                this.TriggerDelayChanged(sender, e);
            }

            this.Refresh();
        }

        private void cmbMode_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Stores the pick before raising the event, so handlers that read SelectedTriggerMode
            // already see it. The field becomes null if the item isn't an EnumDataObject.
            this.selectedTriggerMode = this.cmbMode.SelectedItem as EnumDataObject;
            if (this.TriggerModeChanged != null)
            {
                this.TriggerModeChanged(sender, e);
            }

            this.Refresh();
        }

        private void cmbFilter_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (this.TriggerFilterChanged != null)
            {
                this.TriggerFilterChanged(sender, e);
            }

            this.Refresh();
        }

        #region IUICulture Members

        /// <summary>
        /// Each direct child gets its named resources first, then its own ChangeUICulture if it has
        /// one, then the recursive pass over its children. The control takes its designed width
        /// before them, so their designed bounds fit it (only the width: a new height would let
        /// the widget fit the width again first). The control's own '$this' resources are applied
        /// last, and then it takes back the size its widget gave it.
        /// </summary>
        public void ChangeUICulture(CultureInfo newCulture)
        {
            Size fitted = this.Size;
            var resources =
                        new System.ComponentModel.ComponentResourceManager(this.GetType());
            this.Width = ((Size)resources.GetObject("$this.Size", newCulture)).Width;
            foreach (Control control in this.Controls)
            {
                resources.ApplyResources(control, control.Name, newCulture);
                if (control is IUICulture)
                {
                    (control as IUICulture).ChangeUICulture(newCulture);
                }

                this.ChangeCulture(control, resources, newCulture);
            }

            resources.ApplyResources(this, "$this", newCulture);
            this.Size = fitted;
        }

        private void ChangeCulture(Control parentControl,
            ComponentResourceManager resources, CultureInfo newCulture)
        {
            // Children that handle culture themselves are left to do so, and the others get
            // resources by Name. A failure for one child is ignored so the rest are still updated,
            // and the recursion continues into every child either way.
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
                        resources.ApplyResources(
                                   control, control.Name, newCulture);
                    }
                    catch
                    {
                    }
                }

                this.ChangeCulture(control, resources, newCulture);
            }
        }

        #endregion

        #region IUILayout Members

        /// <summary>
        /// Pair this with ResumeUI around a batch of property changes so that layout runs once;
        /// ResumeLayout then performs any pending layout.
        /// </summary>
        public void SuspendUI()
        {
            this.SuspendLayout();
        }

        public void ResumeUI()
        {
            this.ResumeLayout();
        }

        #endregion
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Sizes, positions and label texts come from the resource file, keyed by control name.
        /// DropDownList limits users to the bound entries.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ModeDelay));
            this.lblMode = new System.Windows.Forms.Label();
            this.lblDelay = new System.Windows.Forms.Label();
            this.lblFilter = new System.Windows.Forms.Label();
            this.cmbFilter = new ScopePanel.CommonControls.ComboBox();
            this.cmbDelay = new ScopePanel.CommonControls.ComboBox();
            this.cmbMode = new ScopePanel.CommonControls.ComboBox();
            this.SuspendLayout();

            // lblMode
            resources.ApplyResources(this.lblMode, "lblMode");
            this.lblMode.Name = "lblMode";

            // lblDelay
            resources.ApplyResources(this.lblDelay, "lblDelay");
            this.lblDelay.Name = "lblDelay";

            // lblFilter
            resources.ApplyResources(this.lblFilter, "lblFilter");
            this.lblFilter.Name = "lblFilter";

            // cmbFilter
            this.cmbFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFilter.FormattingEnabled = true;
            resources.ApplyResources(this.cmbFilter, "cmbFilter");
            this.cmbFilter.Name = "cmbFilter";

            // cmbDelay
            this.cmbDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDelay.FormattingEnabled = true;
            resources.ApplyResources(this.cmbDelay, "cmbDelay");
            this.cmbDelay.Name = "cmbDelay";

            // cmbMode
            this.cmbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMode.FormattingEnabled = true;
            resources.ApplyResources(this.cmbMode, "cmbMode");
            this.cmbMode.Name = "cmbMode";

            // ModeDelay
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbFilter);
            this.Controls.Add(this.cmbDelay);
            this.Controls.Add(this.lblFilter);
            this.Controls.Add(this.cmbMode);
            this.Controls.Add(this.lblDelay);
            this.Controls.Add(this.lblMode);
            this.Name = "ModeDelay";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
