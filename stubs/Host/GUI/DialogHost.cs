// Stand-in for the host framework (GUI library): shows the host's message boxes, file dialogs and dialog panels.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DD.FM;
using ExtGUILibrary.Core;

namespace GUILibraryInterfaces.DialogBox
{
    /// <summary>
    /// Shows the host dialogs as Windows Forms dialogs; a test sets the answer delegates to answer them in place of a person.
    /// </summary>
    public static class DialogHost
    {
        /// <summary>
        /// Answers message boxes; null: a real MessageBox is shown.
        /// </summary>
        public static Func<MsgConf, IList<string>, MsgBt> MessageAnswer;

        /// <summary>
        /// Answers file dialogs with the chosen path, or null for Cancel; null: a real Open/SaveFileDialog is shown.
        /// </summary>
        public static Func<FileDialogSettings, string> FileAnswer;

        /// <summary>
        /// Fills in a built dialog panel and calls its CloseDialogBox; null: the panel is shown modally in a form.
        /// </summary>
        public static Action<PSDialogBoxGeneric> PanelAnswer;

        /// <summary>
        /// Shows the lines in a message box; the answer is Yes, No or OK, and Btn3 for the one button of the Btn3 button set.
        /// </summary>
        public static MsgBt ShowMessage(MsgConf conf, IList<string> lines)
        {
            if (MessageAnswer != null)
            {
                MsgBt pressed = MessageAnswer(conf, lines);
                return conf.Buttons == MsgBt.Btn3 ? MsgBt.Btn3 : pressed;
            }

            bool yesNo = conf.Buttons == MsgBt.YesNo || conf.Style == MsgStyle.YesNo && conf.Buttons != MsgBt.Btn3;
            string text = lines == null ? string.Empty : string.Join(Environment.NewLine, lines);
            DialogResult answer = MessageBox.Show(text, conf.Title, yesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, ToIcon(conf.Icon));
            if (answer == DialogResult.Yes)
            {
                return MsgBt.Yes;
            }
            if (answer == DialogResult.No)
            {
                return MsgBt.No;
            }
            return conf.Buttons == MsgBt.Btn3 ? MsgBt.Btn3 : MsgBt.OK;
        }

        /// <summary>
        /// Shows a file dialog; returns { 1, settings } when a file was chosen (SelectedFile, FilterIndex set), else { 0, settings }.
        /// </summary>
        public static object[] ShowFileDialog(FileDialogSettings settings)
        {
            string file;
            int filterIndex;
            if (FileAnswer != null)
            {
                file = FileAnswer(settings);
                filterIndex = settings.FilterIndexOf(file);
            }
            else
            {
                using (FileDialog dialog = settings.IsSave ? (FileDialog)new SaveFileDialog() : new OpenFileDialog { Multiselect = settings.MultiSelect })
                {
                    dialog.InitialDirectory = settings.InitialDirectory ?? string.Empty;
                    dialog.FileName = settings.FileName ?? string.Empty;
                    dialog.Filter = settings.ValidFilter();
                    file = dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
                    filterIndex = Math.Max(0, dialog.FilterIndex - 1);
                }
            }

            if (string.IsNullOrEmpty(file))
            {
                return new object[] { 0, settings };
            }
            settings.SelectedFile = file;
            settings.FilterIndex = filterIndex;
            return new object[] { 1, settings };
        }

        /// <summary>
        /// Gives the panel the user data, builds it, shows it until it calls CloseDialogBox, unloads it and returns its Result.
        /// </summary>
        public static object[] ShowPanel(PSDialogBoxGeneric panel, params object[] userData)
        {
            panel.SetUserData(userData);
            panel.BuildLayout(string.Empty);
            if (PanelAnswer != null)
            {
                PanelAnswer(panel);
                panel.Unload();
                panel.Dispose();
                return panel.Result;
            }

            using (DialogPanelForm form = new DialogPanelForm(panel))
            {
                EventHandler close = (sender, e) => form.Close();
                panel.CloseRequested += close;
                form.ShowDialog();
                panel.CloseRequested -= close;
                panel.Unload();
            }
            return panel.Result;
        }

        private static MessageBoxIcon ToIcon(MsgIco icon)
        {
            switch (icon)
            {
                case MsgIco.Error:
                    return MessageBoxIcon.Error;
                case MsgIco.Warning:
                    return MessageBoxIcon.Warning;
                case MsgIco.Question:
                    return MessageBoxIcon.Question;
                default:
                    return MessageBoxIcon.Information;
            }
        }
    }
}
