/*
 * Dialog that edits an FftSettings object. SetUserData hands it the settings, BuildLayout copies
 * them into a text box and two combo boxes, and the command bar's button event writes the edited
 * values back and closes the dialog. The controls are read and written only through three private
 * properties that convert between control state and numbers or the enum. The starting-point box
 * filters keystrokes to digits and backspace, and ChangeUICulture reapplies localized resources
 * across the control tree.
 */
using System;
using System.Windows.Forms;

using GUILibraryInterfaces.DialogBox;
using GUILibraryInterfaces.Architecture;

using ScopeGUI;
using GUILibraryInterfaces.Common.PropertyModel;

using ScopePanel.Properties;

namespace ScopePanel.CommonControls
{
    [System.ComponentModel.ToolboxItem(false)]
    public sealed partial class PSFftConfiguration : PSDialogBoxGeneric
    {
        #region Internal fields

        /// <summary>
        /// This is the same instance SetUserData received, so ValidateDialog's writes are visible
        /// to whoever passed it in. It is null until SetUserData runs with a non-null array, and
        /// again after Unload.
        /// </summary>
        private FftSettings fftSettings;

        /// <summary>
        /// KeyDown sets this flag and the KeyPress that follows for the same keystroke reads it to
        /// decide whether the character is swallowed.
        /// </summary>
        private bool nonNumberEntered;

        #endregion

        #region Constructors

        public PSFftConfiguration()
        {
            // InitializeComponent must run first because it creates commandBar, which the
            // subscription below needs.
            InitializeComponent();
            SetLanguage();

            commandBar.ButtonClickedEvent += OnButtonClicked;
        }

        #endregion

        #region Methods

        private void SetLanguage()
        {
            Title = Resources.Title_Fft_Configuration_Dialog;
        }

        #endregion

        #region IUnload

        /// <summary>
        /// Detaches the button handler so the command bar no longer references this dialog, then
        /// drops the settings before the base unload.
        /// </summary>
        public override void Unload()
        {
            commandBar.ButtonClickedEvent -= OnButtonClicked;

            fftSettings = null;

            base.Unload();
        }

        #endregion

        #region Overriden Methods

        public override void BuildLayout(string context)
        {
            base.BuildLayout(context);

            // If SetUserData has supplied no settings, the controls keep their designer state.
            if (FftSettings == null)
            {
                return;
            }

            StartingPoint = FftSettings.StartingPoint;
            NumberOfPoints = FftSettings.NumberOfPoints;
            FftDisplayMode = FftSettings.FftDisplayMode;
        }

        public override void SetUserData(params object[] userData)
        {
            base.SetUserData(userData);

            // A null array leaves any earlier settings in place.
            if (userData == null)
            {
                return;
            }

            // An empty array, or a first element that is not an FftSettings, gives new defaults:
            // starting point 0, 128 points, Power display.
            fftSettings = (userData.Length > 0 ? userData[0] : null) as FftSettings ??
                          new FftSettings(0, 128, FftDisplayMode.Power);
        }

        #endregion

        #region IPanel Implementation

        [System.ComponentModel.Description("Predefined DialogResult Box")]
        public DialogBoxStyle DialogBoxStyle
        {
            get { return commandBar.DialogBoxStyle; }
            set { commandBar.DialogBoxStyle = value; }
        }

        private void OnButtonClicked(object sender, int result)
        {
            // A result of 1 stores the edited settings and 0 stores a cancel marker; any other
            // value closes the dialog without writing Result[0].
            switch(result)
            {
                case 1:
                    ValidateDialog();
                    break;
                case 0:
                    CancelDialog();
                    break;
            }

            CloseDialogBox();
        }

        /// <summary>
        /// Called after the OK button has been pressed.
        /// </summary>
        private void ValidateDialog()
        {
            if (fftSettings != null)
            {
                fftSettings.StartingPoint = StartingPoint;
                fftSettings.NumberOfPoints = NumberOfPoints;
                fftSettings.FftDisplayMode = FftDisplayMode;
            }

            // The string marker comes first and the settings second, so readers can check the
            // marker before using the settings.
            Result[0] = new object[] { "OK", fftSettings };
        }

        /// <summary>
        /// Called after the Cancel button has been pressed.
        /// </summary>
        private void CancelDialog()
        {
            Result[0] = new object[] { "Cancel" };
        }

        #endregion

        #region Public Property

        public FftSettings FftSettings
        {
            get { return fftSettings; }
        }

        #endregion

        #region Private Property

        private FftDisplayMode FftDisplayMode
        {
            // The combo items must be in the same order as the enum values, because the index is
            // cast directly in both directions.
            get { return (FftDisplayMode)cmbDisplayMode.SelectedIndex; }
            set { cmbDisplayMode.SelectedIndex = (int)value; }
        }

        private int NumberOfPoints
        {
            get
            {
                int number;
                // The selected item's text is parsed, and 128 is used when it is not an integer.
                if (!Int32.TryParse(cmbNberOfPoints.SelectedItem.ToString(), out number))
                {
                    number = 128;
                }

                return number;
            }
            set
            {
                // The four supported sizes map to item indices 0 to 3; any other value, such as
                // 300, selects index 0.
                switch(value)
                {
                    case 128:
                        cmbNberOfPoints.SelectedIndex = 0;
                        break;
                    case 256:
                        cmbNberOfPoints.SelectedIndex = 1;
                        break;
                    case 512:
                        cmbNberOfPoints.SelectedIndex = 2;
                        break;
                    case 1024:
                        cmbNberOfPoints.SelectedIndex = 3;
                        break;
                    default:
                        cmbNberOfPoints.SelectedIndex = 0;
                        break;
                }
            }
        }

        private int StartingPoint
        {
            get
            {
                int startingPoint;
                // A failed parse leaves startingPoint at 0, so empty text or a value too large for
                // Int32, such as 99999999999, reads as 0.
                Int32.TryParse(txtStartingPoint.Text, out startingPoint);
                return startingPoint;
            }
            set
            {
                txtStartingPoint.Text = value.ToString();
            }
        }

        #endregion

        #region Private UI actions

        private void txtStartingPoint_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPress fires after KeyDown for keys that produce a character, and marking it
            // handled keeps that character out of the text box.
            if (nonNumberEntered)
            {
                e.Handled = true;
            }
        }

        private void txtStartingPoint_KeyDown(object sender, KeyEventArgs e)
        {
            // The flag is reset on every key so that a rejected key does not block the next one.
            nonNumberEntered = false;

            // Determine whether the keystroke is an unshifted number from the top of the keyboard;
            // with Shift those keys give symbols.
            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9 || e.Shift) &&
                // Determine whether the keystroke is a number from the keypad.
                (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9) &&
                // Determine whether the keystroke is a backspace.
                e.KeyCode != Keys.Back)
            {
                nonNumberEntered = true;
            }
        }

        #endregion

        #region IUICulture Overrides

        public override void ChangeUICulture(System.Globalization.CultureInfo newCulture)
        {
            // SetLanguage restores the title first. Each top-level control then gets its localized
            // resources by name, any control that implements IUICulture also updates itself, and
            // its children are updated recursively; the dialog's own resources are applied last.
            SetLanguage();

            var resources = new System.ComponentModel.ComponentResourceManager(GetType());

            foreach (Control control in Controls)
            {
                resources.ApplyResources(control, control.Name, newCulture);

                var cultureControl = control as IUICulture;
                if (cultureControl != null)
                {
                    cultureControl.ChangeUICulture(newCulture);
                }

                ChangeCulture(control, resources, newCulture);

            }

            resources.ApplyResources(this, "$this", newCulture);
        }

        /// <summary>
        /// This depth-first walk applies resources keyed by each nested control's Name to every
        /// descendant of parentControl.
        /// </summary>
        private void ChangeCulture(Control parentControl, System.ComponentModel.ComponentResourceManager resources, System.Globalization.CultureInfo newCulture)
        {
            foreach (Control control in parentControl.Controls)
            {
                resources.ApplyResources(control, control.Name, newCulture);

                ChangeCulture(control, resources, newCulture);
            }
        }

        #endregion

        #region Suspend & Resume UI

        public override void SuspendUI()
        {
            // This pairs with ResumeUI, whose ResumeLayout() call also performs any pending
            // layout.
            SuspendLayout();
        }

        public override void ResumeUI()
        {
            ResumeLayout();
        }

        #endregion
    }
}
