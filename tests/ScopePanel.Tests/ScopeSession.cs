using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using DD.FM;
using GUILibraryInterfaces.DialogBox;
using ScopeHost;

namespace ScopePanel.Tests
{
    /// <summary>
    /// Starts the example host as a user does and answers its dialogs in place of a person.
    /// </summary>
    internal sealed class ScopeSession : IDisposable
    {
        public ScopeSession()
        {
            Answer = MsgBt.Yes;
            DialogHost.MessageAnswer = (conf, lines) =>
            {
                Messages.Add(string.Join(" ", lines));
                return Answer;
            };
            DialogHost.FileAnswer = settings => File;
            DialogHost.PanelAnswer = panel => PanelAnswer(panel);
            Window = new HostWindow();
            Window.Show();
            Pump();
        }

        public HostWindow Window { get; private set; }

        /// <summary>
        /// The texts of the message boxes shown so far.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        /// <summary>
        /// The button the person presses in a message box.
        /// </summary>
        public MsgBt Answer { get; set; }

        /// <summary>
        /// The file the person chooses in a file dialog; null cancels.
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// What the person does in a dialog panel.
        /// </summary>
        public Action<PSDialogBoxGeneric> PanelAnswer { get; set; } = panel => panel.CloseDialogBox();

        /// <summary>
        /// Processes the window's messages for the given time.
        /// </summary>
        public void Pump(int milliseconds = 100)
        {
            Stopwatch watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
            }
            while (watch.ElapsedMilliseconds < milliseconds);
        }

        /// <summary>
        /// Processes messages until the condition holds; false when it does not within the time.
        /// </summary>
        public bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    return false;
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Reads a non-public field, as a person sees the control it holds.
        /// </summary>
        public static T Get<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Clicks a control as a person does, also one that has no PerformClick (a toggle button or check box).
        /// </summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// A control of the panel by its field name.
        /// </summary>
        public T Panel<T>(string name)
        {
            return Get<T>(Window.Panel, name);
        }

        /// <summary>
        /// A toolbar button of the panel by its field name.
        /// </summary>
        public ToolStripItem Tool(string name)
        {
            return Get<ToolStripItem>(Panel<Tools>("toolBar"), name);
        }

        public bool FunctionChecked(string function)
        {
            return (bool)Window.FunctionManager.GetFunctionState("SystemFunctions", function, "Status.checked");
        }

        public void Dispose()
        {
            DialogHost.MessageAnswer = null;
            DialogHost.FileAnswer = null;
            DialogHost.PanelAnswer = null;
            Window.Close();
            Window.Dispose();
        }
    }
}
