using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DD.FM;
using GUILibraryInterfaces.DialogBox;
using ScopeHost;
using ScopePanel.CommonControls;
using Syncfusion.Windows.Forms.Tools;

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

        /// <summary>
        /// The person picks the named parameters in the SelectScopeParameter dialog (Ctrl+click for
        /// the others) and presses Add or Select; look sees the dialog first.
        /// </summary>
        public void Choose(Action<PSDialogBoxGeneric> look, params string[] names)
        {
            PanelAnswer = panel =>
            {
                look?.Invoke(panel);
                PSTreeViewAdv tree = Get<PSTreeViewAdv>(panel, "tVParameter");
                tree.SelectedNode = FindNode(tree.Nodes, names[0]);
                foreach (string name in names.Skip(1))
                {
                    typeof(TreeViewAdv).GetMethod("SelectByUser", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(tree, new object[] { FindNode(tree.Nodes, name), Keys.Control });
                }
                Get<Button>(panel, "btnAddOrSelect").PerformClick();
            };
        }

        /// <summary>
        /// Adds a row to the widget of the panel's field through its Add button, choosing the parameter.
        /// </summary>
        public void AddRow(string widget, string parameter)
        {
            Choose(null, parameter);
            Get<Button>(Panel<WidgetBase>(widget), "btnAdd").PerformClick();
            Pump();
        }

        /// <summary>
        /// The parameter node of that name in the tree.
        /// </summary>
        public static TreeNodeAdv FindNode(TreeNodeAdvCollection nodes, string name)
        {
            foreach (TreeNodeAdv node in nodes)
            {
                TreeNodeAdv found = node.Tag != null && node.Text == name ? node : FindNode(node.Nodes, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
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
