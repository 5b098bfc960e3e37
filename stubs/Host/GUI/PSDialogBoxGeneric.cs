// Stand-in for the host framework (GUI library): the base of dialog panels shown by the host.
using System.Globalization;
using System.Windows.Forms;
using GUILibraryInterfaces.Architecture;
using GUILibraryInterfaces.Common.PropertyModel;

namespace GUILibraryInterfaces.DialogBox
{
    /// <summary>
    /// A dialog panel: DialogHost.ShowPanel gives it the user data, builds it, shows it and returns Result.
    /// </summary>
    public class PSDialogBoxGeneric : UserControl, IUICulture
    {
        private readonly object[] result = new object[1];
        private readonly ModelProperty backColor = new ModelProperty();
        private readonly ModelProperty visible = new ModelProperty();
        private readonly ModelProperty widgetIdentifier = new ModelProperty();
        private string title = string.Empty;

        /// <summary>
        /// Raised by CloseDialogBox; DialogHost closes the window that shows the panel.
        /// </summary>
        internal event System.EventHandler CloseRequested;

        /// <summary>
        /// The answer of the dialog, one slot the panel fills before it closes.
        /// </summary>
        public object[] Result
        {
            get { return result; }
        }

        /// <summary>
        /// The caption of the window that shows the panel.
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value ?? string.Empty; }
        }

        public ModelProperty PSBackColor
        {
            get { return backColor; }
        }

        public ModelProperty PSVisible
        {
            get { return visible; }
        }

        public ModelProperty PSWidgetIdentifer
        {
            get { return widgetIdentifier; }
        }

        /// <summary>
        /// Receives the arguments of the dialog request before BuildLayout; the base keeps nothing.
        /// </summary>
        public virtual void SetUserData(params object[] userData)
        {
        }

        public virtual void BuildLayout(string context)
        {
        }

        public virtual void Unload()
        {
        }

        /// <summary>
        /// Closes the window that shows the panel, ending the dialog.
        /// </summary>
        public void CloseDialogBox()
        {
            System.EventHandler handler = CloseRequested;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }

        public virtual void ChangeUICulture(CultureInfo newCulture)
        {
        }

        public virtual void SuspendUI()
        {
            SuspendLayout();
        }

        public virtual void ResumeUI()
        {
            ResumeLayout();
        }
    }
}
