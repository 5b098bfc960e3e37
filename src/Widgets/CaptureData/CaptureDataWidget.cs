/*
 * Widget that lists capture data parameters, one CaptureRowControl per parameter, stacked in a
 * single column of the flow panel. Setting Presenter links a CaptureDataController to this view in
 * both directions. LoadData, marshalled onto the UI thread, clears the rows and takes the
 * parameter limit and support flag from the capture data. It then subscribes to value-change
 * events of the active scope's capture model, adds a row per parameter, fills in stored values and
 * selects the last row. Add, delete and edit ask the presenter first and change rows only when it
 * accepts. parameterCount and maxParameterAllowed drive which buttons are enabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GUILibraryInterfaces.Architecture;
using ArchitectureLayer.Architecture;
using ScopePanel.CommonControls;
using ScopePanel.Properties;
using ScopeGUI;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.IView;
using ScopeGUI.Controller;
using ScopeGUI.ScopeData;

namespace ScopePanel.Widgets.CaptureData
{
	[ToolboxItem(false)]
	public sealed partial class CaptureDataWidget : WidgetBase, ICaptureView, IUICulture
	{
		private bool isCaptureSupported;
		/// <summary>
		/// Row count kept by hand. It goes up once per AddParameter and down once per row removed
		/// in ClearHMI or DeleteItem, and is compared with maxParameterAllowed.
		/// </summary>
		private int parameterCount;
		private readonly ToolTip toolTip;
		private CaptureDataController presenter;
		private ScopeStates scopesStatusManagement;
		private IScopeConfiguration scopeConfiguration;

		public bool IsCaptureSupported
		{
			get { return isCaptureSupported; }
			set
			{
				// The flag takes the value; a widget that is not visible, or whose scope has no
				// capture support, is hidden.
				if (value && IsVisible)
				{
					isCaptureSupported = true;
				}
				else
				{
					isCaptureSupported = value;
					IsVisible = false;
				}
			}
		}

		public CaptureDataController Presenter
		{
			get { return presenter; }
			set
			{
				presenter = value;
				// Sets the back-reference so the presenter drives this widget as its view.
				value.View = this;
			}
		}
		/// <summary>
		/// Stays 1 until LoadData copies the scope's maximum from the capture data.
		/// </summary>
		private int maxParameterAllowed = 1;

		public CaptureDataWidget(IKernel kernel) : base(kernel)
		{
			InitializeComponent();
			flpWorkspace.FlowDirection = FlowDirection.TopDown;
			// No wrapping, so rows stay in one top-down column however many are added.
			flpWorkspace.WrapContents = false;
			toolTip = new ToolTip();
			SetLanguage();
			// With no rows yet, Edit and Delete start disabled and Add enabled, because 0 is below
			// the initial limit of 1.
			UpdateButtonStatus();
		}

		internal void SetLanguage()
		{
			TitleText = Resources.Title_Capture_Data;
			toolTip.SetToolTip(btnAdd, Resources.Tooltip_Command_CaptureData_Add);
			toolTip.SetToolTip(btnDelete, Resources.Tooltip_Command_CaptureData_Remove);
			toolTip.SetToolTip(btnEdit, Resources.Tooltip_Command_CaptureData_Edit);
			toolTip.SetToolTip(btnHelp, Resources.Tooltip_Command_CaptureData_Help);
            toolTip.SetToolTip(btnCloseWindow, Resources.Tooltip_Command_Widget_Close);
		}

		public ScopeStates ScopesStatusManagement
		{
			get { return scopesStatusManagement; }
			set
			{
				scopesStatusManagement = value;
			}
		}

		public void LoadData(ScopeGUI.ScopeData.CaptureData captureData, IScopeConfiguration iScopeConfiguration)
		{
			// When called from another thread, repeats the call synchronously on the UI thread and
			// returns so the body runs only there.
			if (InvokeRequired)
			{
				Invoke(new InvokeLoadData(LoadData), captureData, iScopeConfiguration);
				return;
			}
			scopeConfiguration = iScopeConfiguration;
			// Rows are removed before the new limit is taken, so parameterCount returns to 0 for
			// the new data.
			ClearHMI();
			maxParameterAllowed = captureData.ScopeMaxParameters;
			// Goes through the property setter, which also hides the widget when capture is
			// unsupported or the widget is not visible.
			IsCaptureSupported = captureData.CaptureDataSupported;
			// Removing before adding means repeated LoadData calls leave this handler attached to
			// the active capture model only once.
			scopeConfiguration.ActiveScope.Capture.CaptureDataValueChanged -= Capture_CaptureDataValueChanged;
			scopeConfiguration.ActiveScope.Capture.CaptureDataValueChanged += Capture_CaptureDataValueChanged;
			foreach (CaptureDataParameterInfo parameter in scopeConfiguration.ActiveScope.Capture.ParametersList)
			{
				AddParameter(parameter);
			}
			// Values are filled after every row exists, because they are written by row index.
			SetCaptureDataFromModel();
			ChangeControlSelection();
		}
		private delegate void InvokeLoadData(ScopeGUI.ScopeData.CaptureData captureData, IScopeConfiguration iScopeConfiguration);

		/// <summary>
		/// Writes ParametersValues[i] into row i, pairing values with rows by position, so the
		/// values must be in the same order as ParametersList. Controls[0] is the value label, the
		/// first child the row's designer adds. This sets the label text directly and does not go
		/// through CaptureValue.
		/// </summary>
		private void SetCaptureDataFromModel()
		{
			for (int i = 0; i < scopeConfiguration.ActiveScope.Capture.ParametersValues.Count; i++)
			{
				(flpWorkspace.Controls[i] as CaptureRowControl).Controls[0].Text = 
					scopeConfiguration.ActiveScope.Capture.ParametersValues[i];
			}
		}

		/// <summary>
		/// Updates every row whose parameter path and device name both match the event's pair. A
		/// null argument is ignored.
		/// </summary>
		private void Capture_CaptureDataValueChanged(object sender, CaptureDataValueChangeEventArgs e)
		{
			if (e == null)
				return;

			foreach (CaptureRowControl captureRowControl in flpWorkspace.Controls)
			{
				if (captureRowControl != null && captureRowControl.ParameterPath.Equals(e.ParameterPath)
						& captureRowControl.ParameterDeviceName.Equals(e.DeviceName))
				{
					captureRowControl.CaptureValue = e.CaptureValue;
				}
			}
		}

		/// <summary>
		/// Rows are resized to the panel's client width minus 6, the same width AddParameter gives
		/// new rows.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			Invalidate();
			base.OnSizeChanged(e);
			foreach (Control control in flpWorkspace.Controls)
			{
				control.Width = flpWorkspace.ClientSize.Width - 6;
			}
		}

		internal void ScopeTypeChanged(ScopeType scopeType)
		{
			ClearHMI();
			// Rows are cleared first, and the presenter then reloads data for the new scope type.
			presenter.ReloadData();
		}

		private void ClearHMI()
		{
			// Iterates backwards so that removing an item does not shift the indexes still to be
			// visited. Each removed row is disposed and uncounted.
			for (int i = flpWorkspace.Controls.Count - 1; i >= 0; i--)
			{
				var controlToRemove = flpWorkspace.Controls[i] as CaptureRowControl;
				if (controlToRemove != null)
				{
					flpWorkspace.Controls.Remove(controlToRemove);
					controlToRemove.Dispose();
					parameterCount--;
				}
			}
			UpdateButtonStatus();
		}

		public override void AddItem()
		{

			TreeNode tree = presenter.GetParameterList();
			var selectedParameters = presenter.GetSelectedParameters();
            
            using (SelectParameter selectParameter = new SelectParameter(tree, selectedParameters, WidgetType.CaptureDataWidgetType, Kernel))
			{
				// The dialog allows only the remaining capacity; for example, a limit of 8 with 3
				// rows allows 5 more.
				selectParameter.MaxParameterAllowed = maxParameterAllowed - parameterCount;
				DialogResult selResult = selectParameter.ShowDialog();
				
				if (selResult == DialogResult.OK)
				{
					foreach (CaptureDataParameterInfo selectedParameter in selectParameter.SelectedNodes)
					{
						// If the presenter refuses a parameter, the method returns at once.
						// Parameters accepted earlier keep their rows, later ones are skipped, and
						// the selection is not moved.
						if (!presenter.AddParameter(selectedParameter))
							return;
						AddParameter(selectedParameter);
					}

					// Selects the last row, which is the most recently added one.
					ChangeControlSelection();
				}
			}
		}

		public override void DeleteItem()
		{
			
			int index = 0;

			foreach (CaptureRowControl captureRowControl in flpWorkspace.Controls)
			{
				if (captureRowControl != null)
				{
					// Removes only the first selected row the presenter accepts removing. The
					// break ends the enumeration right after the collection has been changed.
					if (captureRowControl.IsSelected && presenter.GetSelectedParameters().Count > 0
						&& presenter.RemoveParameter(captureRowControl.CaptureParameterInfo))
					{
						parameterCount--;
						flpWorkspace.Controls.Remove(captureRowControl);
						captureRowControl.Dispose();
						ChangeControlSelection();
						break;
					}
					index++;
				}
			}

			UpdateButtonStatus();
		}

		/// <summary>
		/// Replaces the first selected row's parameter with one chosen in a single-choice dialog.
		/// It returns early when the dialog is cancelled, nothing was chosen, or no row is
		/// selected.
		/// </summary>
		public override void EditItem()
		{
			TreeNode tree = presenter.GetParameterList();
			var selectedParameters = presenter.GetSelectedParameters();
            using (SelectParameter selectParameter = new SelectParameter(tree, selectedParameters, WidgetType.CaptureDataWidgetType, Kernel))
            {
                selectParameter.MaxParameterAllowed = 1;
                DialogResult selResult = selectParameter.ShowDialog();
                if (selResult != DialogResult.OK) return;
                if (selectParameter.SelectedNodes.Count <= 0) return;
                CaptureRowControl selectedRowControl = null;
                int index = 0;
                foreach (CaptureRowControl captureRowControl in flpWorkspace.Controls)
                {
                    if (captureRowControl != null)
                    {
                        if (captureRowControl.IsSelected)
                        {
                            selectedRowControl = captureRowControl;
                            break;
                        }
                        index++;
                    }
                }

                if (selectedRowControl == null) return;
                var removeParameter = presenter.GetParameter(selectedRowControl.ParameterPath,
                        selectedRowControl.ParameterDeviceName);
                var addParameter = selectParameter.SelectedNodes[0] as CaptureDataParameterInfo;
                // Returns only when both parameters are null; any other combination is passed to
                // the presenter.
                if (removeParameter == null & addParameter == null) return;
                if (presenter.ModifyParameter(removeParameter, addParameter))
                {
                    // Setting CaptureParameterInfo reloads the row's path, device name, title and
                    // tooltip and clears its shown value.
                    selectedRowControl.CaptureParameterInfo = addParameter;
                }
                UpdateButtonStatus();
            }
		}

		/// <summary>
		/// The row loads its parameter details before it is added, so its path and device name are
		/// set when events look rows up.
		/// </summary>
		private void AddParameter(CaptureDataParameterInfo parameter)
		{
			var row = new CaptureRowControl(parameter);
			row.ParameterSelectionChanged += captureRow_ParameterSelectionChanged;
			row.LoadParameterInfo();
			row.Width = flpWorkspace.ClientSize.Width - 6;
			flpWorkspace.Controls.Add(row);
			parameterCount++;
			UpdateButtonStatus();
		}

		private void UpdateButtonStatus()
		{
			// Edit and Delete depend on any child in the panel. Add depends on the count being
			// under the limit; for example, with a limit of 1 and one row, Add is disabled.
			btnEdit.Enabled = flpWorkspace.Controls.Count > 0;
			btnDelete.Enabled = flpWorkspace.Controls.Count > 0;
			btnAdd.Enabled = parameterCount < maxParameterAllowed;
		}

		void captureRow_ParameterSelectionChanged(object sender, EventArgs e)
		{
			var captureControl = sender as CaptureRowControl;
			if (captureControl != null)
			{
				ChangeControlSelection(captureControl);
			}
		}

		/// <summary>
		/// Selection is by path and device name, so every row with the clicked row's pair is
		/// selected and all others are deselected.
		/// </summary>
		private void ChangeControlSelection(CaptureRowControl captureControl)
		{
			foreach (var control in flpWorkspace.Controls)
			{
				var capturerowcontrol = control as CaptureRowControl;
				if (capturerowcontrol != null)
				{
					capturerowcontrol.IsSelected = captureControl.ParameterPath.Equals(capturerowcontrol.ParameterPath)
						& captureControl.ParameterDeviceName.Equals(capturerowcontrol.ParameterDeviceName);
				}
			}
		}
		/// <summary>
		/// index counts every panel child, so only the last child can be selected. If that child is
		/// not a row, no row is selected.
		/// </summary>
		private void ChangeControlSelection()
		{
			int index = 0;
			foreach (var control in flpWorkspace.Controls)
			{
				index++;
				var capturerowcontrol = control as CaptureRowControl;
				if (capturerowcontrol != null)
				{
					capturerowcontrol.IsSelected = index == flpWorkspace.Controls.Count;
				}
			}
		}

		/// <summary>
		/// Text and tooltips are set first. Each direct child then gets its resources, and
		/// IUICulture children also update themselves. Deeper descendants are handled recursively,
		/// and the widget's own "$this" resources are applied last.
		/// </summary>
		public void ChangeUICulture(System.Globalization.CultureInfo newCulture)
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
		/// Depth-first walk over all descendants. IUICulture controls localize themselves; the
		/// others get their named resources, and any exception is swallowed so the walk continues.
		/// </summary>
		private void ChangeCulture(Control parentControl, System.ComponentModel.ComponentResourceManager resources, System.Globalization.CultureInfo newCulture)
		{
			foreach (Control control in parentControl.Controls)
			{
				if (control is IUICulture)
				{
					(control as IUICulture).ChangeUICulture(newCulture);
				}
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
        /// Pair with ResumeUI so batched row changes lay out once.
        /// </summary>
        public void SuspendUI()
        {
            SuspendLayout();
        }

        public void ResumeUI()
        {
            ResumeLayout();
        }
	}
}
