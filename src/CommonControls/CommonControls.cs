/*
 * Provides the scope panel's shared dialogs and controls: a parameter picker, the caller-side
 * wrapper that opens it, a comment editor, a toggle button and a transparent label.
 * SelectParameter.ShowDialog asks the dialog service for "SelectScopeParameter" and passes the
 * parameter tree, the parameters already in use, the widget type and a selection limit.
 * PSSelectParameterDialog.SetUserData reads those four values by position, copies the tree into
 * its own view, greys out parameters already in use and supports repeated Find Next searches. On
 * OK or Cancel both dialogs put an object array starting with "OK" or "Cancel" into Result[0], and
 * SelectParameter turns the "OK" form into SelectedNodes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using DD.FM;
using GUILibraryInterfaces.DialogBox;
using ScopeGUI;
using ScopePanel.Properties;
using Syncfusion.Windows.Forms.Tools;

namespace ScopePanel.CommonControls
{
    [ToolboxItem(false)]
    public sealed class PSSelectParameterDialog : PSDialogBoxGeneric
    {
        /// <summary>
        /// Source tree handed in through SetUserData; LoadTree copies it into tVParameter, so later
        /// lookups use the copy and not this object.
        /// </summary>
        private TreeNode parameterList; 
        /// <summary>
        /// Marks parameters that are already in use; TVParameter_BeforeSelect checks for this exact
        /// color to refuse selecting them again.
        /// </summary>
        private Color _selectedNodeColor = Color.Gray;
        /// <summary>
        /// Ordered matches from the last full search; FindByText walks this list by matchIndex and
        /// rebuilds it only after the search text changes.
        /// </summary>
        private List<TreeNodeAdv> foundNodes = new List<TreeNodeAdv>();
        private List<ParameterInfo> existingParameters;
        private WidgetType widgetType;
        private List<ParameterInfo> selectedParameters = new List<ParameterInfo>();
        private ToolTip toolTip = new ToolTip();
        /// <summary>
        /// Upper bound on how many nodes can be selected and returned; -1 means no limit in both
        /// ValidateDialog and TVParameter_BeforeSelect.
        /// </summary>
        private int maxParameterAllowed;
        /// <summary>
        /// Index into foundNodes of the match the next Find Next press will show; wraps back to 0
        /// after the last match.
        /// </summary>
        private int matchIndex;
        /// <summary>
        /// Set by every edit of the search box and cleared once FindByText has rebuilt the match
        /// list for the new text.
        /// </summary>
        private bool searchTextChanged;

        private IContainer components;
        private PSTreeViewAdv tVParameter;
        private Button btnFindNext;
        private TextBox tbSearch;
        private Button btnCancel;
        private Button btnAddOrSelect;
        private Label label1;

        public PSSelectParameterDialog()
        {
            InitializeComponent();
            
            // Enter in the search box and a double-click on the tree are wired here in code, next
            // to the handlers the designer wires in InitializeComponent.
            tbSearch.KeyDown += tbSearch_KeyDown;
            tVParameter.DoubleClick += tVParameter_DoubleClick;
            SetLanguage();
        }

        /// <summary>
        /// Drops references to the caller's tree and parameter lists before the base class unloads
        /// the dialog.
        /// </summary>
        public override void Unload()
        {
            selectedParameters = null;
            foundNodes = null;
            parameterList = null;
            existingParameters = null;
            base.Unload();
        }
        
        /// <summary>
        /// A double-click acts like pressing the Add/Select button whenever a node is selected; any
        /// exception on that path is swallowed.
        /// </summary>
        void tVParameter_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (tVParameter.SelectedNode != null)
                {
                    OnButtonClick(btnAddOrSelect, EventArgs.Empty);
                }
            }
            catch { }
        }

        /// <summary>
        /// Enter in the search box runs the same search as the Find Next button.
        /// </summary>
        void tbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                BtnFindNext_Click(null, null);   
            }
        }

        /// <summary>
        /// Expects userData as [source TreeNode, List of existing ParameterInfo, WidgetType, int
        /// limit]; a null array leaves the dialog as it was.
        /// </summary>
        public override void SetUserData(params object[] userData)
        {
            base.SetUserData(userData);
            if (userData == null)
            {
                return;
            }

            // Resets the search position so a reused dialog starts again from the first match.
            matchIndex = 0;
            parameterList = userData[0] as TreeNode;
            existingParameters = userData[1] as List<ParameterInfo>;
            widgetType = (WidgetType)userData[2];
            // Set before the tree is loaded because the setter also switches the tree to
            // multi-select and relabels the confirm button.
            MaxParameterAllowed = (int)userData[3];
            LoadTree(parameterList);
            if (existingParameters != null)
            {
                // Greying happens after LoadTree, since it walks the freshly built TreeNodeAdv
                // nodes and not the source tree.
                SetExistingParametersInTree();
            }
            // If the box held text, this raises TextChanged, which disables Find Next and flags
            // the next search to rebuild its matches.
            tbSearch.Text = string.Empty;
        }
    
        /// <summary>
        /// Shared by both buttons and the double-click path: it fills Result[0], empties the match
        /// list and closes the dialog in every case.
        /// </summary>
        private void OnButtonClick(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn == btnAddOrSelect)
            {
                ValidateDialog();
            }
            else if (btn == btnCancel)
            {
                CancelDialog();
            }
            foundNodes.Clear();
            CloseDialogBox();
        }

        /// <summary>
        /// Collects the Tag of each selected node as a ParameterInfo, with the cast picked by
        /// widgetType, then stores {"OK", list} in Result[0], which SelectParameter.ShowDialog
        /// reads back.
        /// </summary>
        private void ValidateDialog()
        {
            selectedParameters.Clear();
            foreach (TreeNodeAdv node in tVParameter.SelectedNodes)
            {
                switch (widgetType)                
                {
                    case WidgetType.ChannelWidgetType:
                        selectedParameters.Add(node.Tag as ChannelParameterInfo);
                        break;
                    case WidgetType.CaptureDataWidgetType:
                        selectedParameters.Add(node.Tag as CaptureDataParameterInfo);
                        break;
                    case WidgetType.SettingsWidgetType:
                        selectedParameters.Add(node.Tag as SettingParameterInfo);
                        break;
                    case WidgetType.TriggerWidgetType:
                        selectedParameters.Add(node.Tag as TriggerParameterInfo);
                        break;
                }

                // Stops once the limit is reached, so with a limit of 3 and five nodes selected
                // only the first three in SelectedNodes order are returned.
                if (MaxParameterAllowed != -1 && selectedParameters.Count >= MaxParameterAllowed)
                {
                    break;
                }
            }
            Result[0] = new object[] { "OK", selectedParameters };
        }

        private void CancelDialog()
        {
            Result[0] = new object[] { "Cancel" };
        }

        /// <summary>
        /// Every write sets multi-select on nodes of the same level; a limit of exactly 1 labels
        /// the button as Select, any other value as Add.
        /// </summary>
        private int MaxParameterAllowed
        {
            get
            {
                return maxParameterAllowed;
            }
            set
            {
                maxParameterAllowed = value;
                tVParameter.SelectionMode = TreeSelectionMode.MultiSelectSameLevel;
                btnAddOrSelect.Text = value == 1 ? Resources.Command_Parameter_Select : Resources.Command_Parameter_Add;
            }
        }

        /// <summary>
        /// Checks every existing parameter against the whole tree from each root, so the cost grows
        /// with existing count times tree size.
        /// </summary>
        private void SetExistingParametersInTree()
        {            
            foreach (ParameterInfo paramInfo in existingParameters)
            {
                foreach (TreeNodeAdv rootNode in tVParameter.Nodes)
                {
                    SetExistingParametersInTree(rootNode, paramInfo.Id, paramInfo.DeviceName);
                }
            }
        }

        /// <summary>
        /// Nodes with a Tag are treated as parameter leaves and compared by Id and DeviceName;
        /// nodes without one are group nodes and are searched recursively. The first match among
        /// the siblings is greyed and ends the scan of that level.
        /// </summary>
        private void SetExistingParametersInTree(TreeNodeAdv parent, string id, string model)
        {
            foreach (TreeNodeAdv node in parent.Nodes)
            {
                if (node.Tag != null)
                {
                    ParameterInfo p = node.Tag as ParameterInfo;
                    if (p != null && p.Id.Equals(id) && p.DeviceName.Equals(model))
                    {
                        node.TextColor = _selectedNodeColor;
                        break;
                    }
                }
                else
                {
                    SetExistingParametersInTree(node, id, model);
                }
            }
        }

        private void BtnFindNext_Click(object sender, EventArgs e)
        {
            FindByText();
        }

        /// <summary>
        /// A text change since the last search throws away the old match list and rebuilds it from
        /// the whole tree. Otherwise the stored list is reused and matchIndex points at the
        /// next match to show.
        /// </summary>
        private void FindByText()
        {
            // Reached from both the Find Next button and Enter in the search box.
            TreeNodeAdvCollection rootNodes = tVParameter.Nodes;
            // New text with an old match list: throw the list away and start from match 0 so it is
            // rebuilt below.
            if (searchTextChanged && foundNodes.Count > 0)
            {
                if (matchIndex - 1 < 0)
                {
                    matchIndex = 0;
                    foundNodes.Clear();
                }
                else
                {
                    matchIndex = 0;
                    foundNodes.Clear();
                }
            }
            // The first search after a text change always selects match 0, then matchIndex
            // advances below so the next press shows match 1. If nothing matches, the search box
            // text turns red.
            if (matchIndex == 0 && searchTextChanged)
            {
                if (foundNodes.Count == 0)
                {
                    foreach (TreeNodeAdv rootNode in rootNodes)
                    {
                        FindNodes(rootNode);
                    }

                    if (foundNodes.Count > 0)
                    {
                        tbSearch.ForeColor = Color.Black;
                        // Showing a match means selecting it, making it the active node, expanding
                        // its branch if hidden and scrolling it into view.
                        foundNodes[matchIndex].TreeView.SelectedNode = foundNodes[matchIndex];
                        foundNodes[matchIndex].TreeView.ActiveNode = foundNodes[matchIndex];
                        _ExpandCurrentNode(foundNodes[matchIndex]);
                        foundNodes[matchIndex].TreeView.EnsureVisible(foundNodes[matchIndex].TreeView.ActiveNode);
                    }
                    else
                    {
                        tbSearch.ForeColor = Color.Red;
                    }
                }
                searchTextChanged = false;
                matchIndex = 0;
            }
            else if (foundNodes.Count > 0)
            {
                // Same text as the previous search: show the stored match at matchIndex without
                // searching the tree again, e.g. matches A, B, C show A, then B, C, A on later
                // presses.
                foundNodes[matchIndex].TreeView.SelectedNode = foundNodes[matchIndex];
                foundNodes[matchIndex].TreeView.ActiveNode = foundNodes[matchIndex];
                _ExpandCurrentNode(foundNodes[matchIndex]);
                foundNodes[matchIndex].TreeView.EnsureVisible(foundNodes[matchIndex].TreeView.ActiveNode);
            }
            // Advance to the next match, or go back to 0 after the last one. With no matches this
            // also leaves matchIndex at 0.
            if (foundNodes.Count - 1 > matchIndex)
            {
                matchIndex++;
            }
            else
            {
                matchIndex = 0;
            }
        }
        /// <summary>
        /// Does nothing if the node can already be seen; otherwise it climbs Parent links to the
        /// topmost ancestor and expands that whole subtree.
        /// </summary>
        internal static void _ExpandCurrentNode(TreeNodeAdv node)
        {
            if (node.IsVisible)
                return;

            while (node.Parent != null)
            {
                node = node.Parent;
            }
            node.ExpandAll();
        }
        /// <summary>
        /// A match is a case-insensitive substring of the parameter Id. Nodes that match are still
        /// searched for children, so foundNodes keeps the tree's top-down order.
        /// </summary>
        private void FindNodes(TreeNodeAdv treeNode)
        {
            // Untagged nodes are never matched themselves but are still descended into by the
            // recursive call below.
            foreach (TreeNodeAdv node in treeNode.Nodes)
            {
                if (node.Tag != null)
                {
                    ParameterInfo info = node.Tag as ParameterInfo;
                    // With search text "rate", an Id such as "SampleRate" matches because both
                    // sides are lowercased before the substring test.
                    if (info.Id.Equals(tbSearch.Text, StringComparison.CurrentCultureIgnoreCase) ||
                    info.Id.ToLower().Contains(tbSearch.Text.ToLower()))
                    {
                        foundNodes.Add(node);
                    }
                }
                FindNodes(node);
            }
        }

        /// <summary>
        /// Any edit clears the red "no match" color, enables Find Next only for non-empty text, and
        /// flags the next search to rebuild its list.
        /// </summary>
        private void TbSearchText_TextChanged(object sender, EventArgs e)
        {
            tbSearch.ForeColor = Color.Black;
            btnFindNext.Enabled = !string.IsNullOrEmpty(tbSearch.Text);
            searchTextChanged = true;
        }

        /// <summary>
        /// Runs before a selection change and cancels it if it would exceed the limit or include a
        /// group node or a greyed parameter already in use.
        /// </summary>
        private void TVParameter_BeforeSelect(object sender, TreeViewAdvCancelableSelectionEventArgs args)
        {
            // With a limit of 2, a third node added to the selection makes this count 3 and the
            // change is refused.
            if (maxParameterAllowed != -1 && args.SelectedNodes.Count > maxParameterAllowed)
            {
                args.Cancel = true;
            }
            
            foreach (TreeNodeAdv node in args.SelectedNodes)
            {
                if (node.HasChildren || node.TextColor == _selectedNodeColor)
                {
                    args.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Clears first so a second SetUserData call does not stack another copy of the tree, then
        /// shows it fully expanded.
        /// </summary>
        private void LoadTree(TreeNode parameterTree)
        {
            tVParameter.Nodes.Clear();
            // A new top node takes the source root's text; the source root's children become its
            // children.
            TreeNodeAdv rootNode = new TreeNodeAdv();
            LoadNodes(parameterTree, rootNode);
            tVParameter.Nodes.Add(rootNode);
            tVParameter.ExpandAll();
        }

        /// <summary>
        /// Recursively mirrors each TreeNode as a TreeNodeAdv with the same text and the same Tag
        /// object, which later code reads as ParameterInfo.
        /// </summary>
        private static void LoadNodes(TreeNode parameterTree, TreeNodeAdv parent)
        {
            parent.Text = parameterTree.Text;            
            foreach (TreeNode node in parameterTree.Nodes)
            {
                TreeNodeAdv treeNode = new TreeNodeAdv(node.Text);
                treeNode.Tag = node.Tag;
                parent.Nodes.Add(treeNode);
                LoadNodes(node, treeNode);
            }
        }
        
        /// <summary>
        /// Shared by the constructor and ChangeUICulture so the title and tool tip follow the
        /// current resource culture.
        /// </summary>
        private void SetLanguage()
        {
            Title = Resources.Title_Select_Scope_Parameter_Dialog;
            toolTip.SetToolTip(btnFindNext, Resources.Tooltip_Command_Find_Next);
        }
        
        /// <summary>
        /// Reapplies localized resources to every child control at any depth, lets controls
        /// implementing IUICulture update themselves, then applies the form's own "$this"
        /// resources.
        /// </summary>
        public override void ChangeUICulture(System.Globalization.CultureInfo newCulture)
        {
            SetLanguage();
            ComponentResourceManager resources = new ComponentResourceManager(GetType());

            foreach (Control control in Controls)
            {
                resources.ApplyResources(control, control.Name, newCulture);
                if (control is GUILibraryInterfaces.Architecture.IUICulture)
                    (control as GUILibraryInterfaces.Architecture.IUICulture).ChangeUICulture(newCulture);
                ChangeCulture(control, resources, newCulture);
            }

            resources.ApplyResources(this, "$this", newCulture);
        }

        /// <summary>
        /// Recursive helper that applies resources to each nested control by its Name.
        /// </summary>
        private void ChangeCulture(Control parentControl, ComponentResourceManager resources, System.Globalization.CultureInfo newCulture)
        {
            foreach (Control control in parentControl.Controls)
            {
                resources.ApplyResources(control, control.Name, newCulture);
                ChangeCulture(control, resources, newCulture);
            }
        }

        public override void SuspendUI()
        {
            SuspendLayout();
        }

        public override void ResumeUI()
        {
            ResumeLayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Draws an etched horizontal line across the full width, 10 pixels above the buttons,
            // as a separator.
            ControlPaint.DrawBorder3D(e.Graphics, 0, btnAddOrSelect.Top - 10, Width, 1, Border3DStyle.Etched, Border3DSide.Top);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The tool tip is not held in components, so it is disposed on its own.
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            TreeNodeAdvStyleInfo treeNodeAdvStyleInfo1 = new TreeNodeAdvStyleInfo();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PSSelectParameterDialog));
            this.tVParameter = new PSTreeViewAdv();
            this.btnFindNext = new Button();
            this.tbSearch = new TextBox();
            this.btnCancel = new Button();
            this.btnAddOrSelect = new Button();
            this.label1 = new Label();
            ((ISupportInitialize)(this.tVParameter)).BeginInit();
            this.SuspendLayout();
            // 
            // tVParameter
            // 
            treeNodeAdvStyleInfo1.EnsureDefaultOptionedChild = true;
            this.tVParameter.BaseStylePairs.AddRange(new StyleNamePair[] {
            new StyleNamePair("Standard", treeNodeAdvStyleInfo1)});
            // 
            // 
            // 
            this.tVParameter.HelpTextControl.BorderStyle = BorderStyle.FixedSingle;
            this.tVParameter.HelpTextControl.Location = ((Point)(resources.GetObject("tVParameter.HelpTextControl.Location")));
            this.tVParameter.HelpTextControl.Name = "helpText";
            this.tVParameter.HelpTextControl.Size = ((Size)(resources.GetObject("tVParameter.HelpTextControl.Size")));
            this.tVParameter.HelpTextControl.TabIndex = ((int)(resources.GetObject("tVParameter.HelpTextControl.TabIndex")));
            this.tVParameter.HelpTextControl.Text = resources.GetString("tVParameter.HelpTextControl.Text");
            resources.ApplyResources(this.tVParameter, "tVParameter");
            this.tVParameter.Name = "tVParameter";
            // 
            // 
            // 
            this.tVParameter.ToolTipControl.BackColor = SystemColors.Info;
            this.tVParameter.ToolTipControl.BorderStyle = BorderStyle.FixedSingle;
            this.tVParameter.ToolTipControl.Location = ((Point)(resources.GetObject("tVParameter.ToolTipControl.Location")));
            this.tVParameter.ToolTipControl.Name = "toolTip";
            this.tVParameter.ToolTipControl.Size = ((Size)(resources.GetObject("tVParameter.ToolTipControl.Size")));
            this.tVParameter.ToolTipControl.TabIndex = ((int)(resources.GetObject("tVParameter.ToolTipControl.TabIndex")));
            this.tVParameter.ToolTipControl.Text = resources.GetString("tVParameter.ToolTipControl.Text");
            this.tVParameter.BeforeSelect += new TreeNodeAdvBeforeSelectEventHandler(this.TVParameter_BeforeSelect);
            // 
            // btnFindNext
            // 
            resources.ApplyResources(this.btnFindNext, "btnFindNext");
            this.btnFindNext.Image = Resources.find_next;
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.UseVisualStyleBackColor = true;
            this.btnFindNext.Click += new EventHandler(this.BtnFindNext_Click);
            // 
            // tbSearch
            // 
            resources.ApplyResources(this.tbSearch, "tbSearch");
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.TextChanged += new EventHandler(this.TbSearchText_TextChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.OnButtonClick);
            // 
            // btnAddOrSelect
            // 
            this.btnAddOrSelect.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnAddOrSelect, "btnAddOrSelect");
            this.btnAddOrSelect.Name = "btnAddOrSelect";
            this.btnAddOrSelect.UseVisualStyleBackColor = true;
            this.btnAddOrSelect.Click += new EventHandler(this.OnButtonClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // PSSelectParameterDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAddOrSelect);
            this.Controls.Add(this.tVParameter);
            this.Controls.Add(this.btnFindNext);
            this.Controls.Add(this.tbSearch);
            this.Name = "PSSelectParameterDialog";
            this.PSBackColor.AttributeName = "";
            this.PSBackColor.AttributeType = "";
            this.PSBackColor.Operation = default(GUILibraryInterfaces.Common.PropertyModel.OperationValue);
            this.PSVisible.AttributeName = "";
            this.PSVisible.AttributeType = "";
            this.PSVisible.Operation = default(GUILibraryInterfaces.Common.PropertyModel.OperationValue);
            this.PSWidgetIdentifer.AttributeName = "";
            this.PSWidgetIdentifer.AttributeType = "";
            this.PSWidgetIdentifer.Operation = default(GUILibraryInterfaces.Common.PropertyModel.OperationValue);
            ((ISupportInitialize)(this.tVParameter)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Caller-side wrapper: construct it with the tree, the parameters in use and the widget type,
    /// set MaxParameterAllowed, call ShowDialog, then read SelectedNodes after an OK result.
    /// </summary>
    public class SelectParameter : IDisposable
    {
        private TreeNode parameterList;
        private List<ParameterInfo> existingParameters;
        private readonly WidgetType widgetType;
        /// <summary>
        /// Passed to the dialog only when ShowDialog is called, so it must be set beforehand; -1
        /// lifts the limit.
        /// </summary>
        private int maxParameterAllowed;
        private List<ParameterInfo> selectedParameters;
        private readonly IKernel kernel;

        public SelectParameter(TreeNode parameterList, List<ParameterInfo> existingParameters,
                               WidgetType widgetType, IKernel kernel)
        {
            this.kernel = kernel;
            this.parameterList = parameterList;
            this.existingParameters = existingParameters;
            this.widgetType = widgetType;
        }

        /// <summary>
        /// Maps the dialog's Result[0] array to a DialogResult: "OK" stores the returned list in
        /// SelectedNodes, anything else gives Cancel.
        /// </summary>
        public DialogResult ShowDialog()
        {
            object[] returnValue = ScopeGUI.Services.DialogService.ShowDialog("SelectScopeParameter", kernel, parameterList, existingParameters, widgetType, maxParameterAllowed);
            // A null return means the service produced no dialog, so an error box naming
            // "SelectScopeParameter" is shown and Cancel is returned.
            if (returnValue == null)
            {
                List<string> resultArgs = new List<string>();
                resultArgs.Add(string.Format(Resources.Exception_DialogPanelNotDefined, "SelectScopeParameter"));
                ScopeGUI.Services.DialogService.DisplayMessageDialogBox(new MsgConf(MsgIco.Error, MsgStyle.Sizable, MsgBt.OK, Resources.Message_Title_Error), kernel, resultArgs);
                return DialogResult.Cancel;
            }

            // Only the first result slot is used; it should hold the object array that the
            // dialog's ValidateDialog or CancelDialog wrote.
            object[] result = returnValue[0] as object[];
            if (result == null)
            {
                return DialogResult.Cancel;
            }

            if (result.Length > 0 && (result[0] as string).Equals("OK"))
            {
                selectedParameters = result[1] as List<ParameterInfo>;
                return DialogResult.OK;
            }
            return DialogResult.Cancel;
        }

        public int MaxParameterAllowed
        {
            get
            {
                return maxParameterAllowed;
            }
            set
            {
                maxParameterAllowed = value;  
            }
        }

        /// <summary>
        /// Holds the list returned by the last OK; it stays unchanged after Cancel.
        /// </summary>
        public List<ParameterInfo> SelectedNodes
        {
            get
            {
                return selectedParameters;
            }
            set
            {
                selectedParameters = value;
            }
        }

        /// <summary>
        /// Only releases references to the lists; no unmanaged resources are held.
        /// </summary>
        public void Dispose()
        {
            parameterList = null;
            existingParameters = null;
            selectedParameters = null;
        }
    }

    /// <summary>
    /// A CheckBox drawn as a push button, so each click flips Checked and the button shows as
    /// pressed while checked.
    /// </summary>
    public class ToggleButton : CheckBox
    {
        private IContainer components;

        public ToggleButton()
        {
            InitializeComponent();
            this.Appearance = System.Windows.Forms.Appearance.Button;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }

    /// <summary>
    /// Dialog for editing a comment; SetUserData seeds the text and an OK press returns {"OK",
    /// text} in Result[0].
    /// </summary>
    [ToolboxItem(false)]
    public class PSTraceComments : PSDialogBoxGeneric
    {
        private IContainer components;
        private RichTextBox txtComment;
        private CommandBar commandBar;

        public PSTraceComments()
        {
            InitializeComponent();
            SetLanguage();
            // The command bar reports presses as integers, handled by OnButtonClicked; Unload
            // removes this handler again.
            commandBar.ButtonClickedEvent += OnButtonClicked;
        }

        private void SetLanguage()
        {
            Title = Resources.Title_Trace_Comment_Dialog;
        }

        public override void Unload()
        {
            commandBar.ButtonClickedEvent -= OnButtonClicked;
            base.Unload();
        }        
        /// <summary>
        /// userData[0], if it is a non-empty string, becomes the initial text; a missing, empty or
        /// non-string value gives an empty box.
        /// </summary>
        public override void SetUserData(params object[] userData)
        {
            base.SetUserData(userData);
            if (userData == null)
            {
                return;
            }

            string comment = (userData.Length > 0 ? userData[0] : null) as string;
            Comment = !string.IsNullOrEmpty(comment) ? comment : string.Empty;
        }

        [Description("Predefined DialogResult Box")]
        public DialogBoxStyle DialogBoxStyle
        {
            get { return commandBar.DialogBoxStyle; }
            set { commandBar.DialogBoxStyle = value; }
        }

        /// <summary>
        /// Result[0] first gets the raw button code; 0 replaces it with {"Cancel"} and 1 with
        /// {"OK", comment}, while any other code is left as the bare integer. The dialog closes in
        /// every case.
        /// </summary>
        private void OnButtonClicked(object sender, int result)
        {
            Result[0] = result;
            switch (result)
            {
                case 0:
                    CancelDialog();
                    break;
                case 1:
                    ValidateDialog();
                    break;
            }
            CloseDialogBox();
        }

        protected void ValidateDialog()
        {
            Result[0] = new object[] { "OK", Comment };
        }

        protected void CancelDialog()
        {
            Result[0] = new object[] { "Cancel" };
        }

        /// <summary>
        /// Setting the text also moves the caret to its end, so typing continues after the seeded
        /// comment.
        /// </summary>
        private string Comment
        {
            get { return txtComment.Text;}
            set
            {
                txtComment.Text = value;
                txtComment.SelectionStart = txtComment.Text.Length;
            }
        }

        /// <summary>
        /// Same culture walk as the parameter dialog: every nested control, IUICulture controls
        /// themselves, then the form's "$this" resources.
        /// </summary>
        public override void ChangeUICulture(System.Globalization.CultureInfo newCulture)
        {
            SetLanguage();
            ComponentResourceManager resources = new ComponentResourceManager(GetType());

            foreach (Control control in Controls)
            {
                resources.ApplyResources(control, control.Name, newCulture);
                if (control is GUILibraryInterfaces.Architecture.IUICulture)
                    (control as GUILibraryInterfaces.Architecture.IUICulture).ChangeUICulture(newCulture);
                ChangeCulture(control, resources, newCulture);
            }

            resources.ApplyResources(this, "$this", newCulture);
        }

        private void ChangeCulture(Control parentControl, ComponentResourceManager resources, System.Globalization.CultureInfo newCulture)
        {
            foreach (Control control in parentControl.Controls)
            {
                resources.ApplyResources(control, control.Name, newCulture);
                ChangeCulture(control, resources, newCulture);
            }
        }

        public override void SuspendUI()
        {
            SuspendLayout();
        }

        public override void ResumeUI()
        {
            ResumeLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PSTraceComments));
            this.txtComment = new RichTextBox();
            this.commandBar = new CommandBar();
            this.SuspendLayout();
            // 
            // txtComment
            // 
            resources.ApplyResources(this.txtComment, "txtComment");
            this.txtComment.Name = "txtComment";
            // 
            // commandBar
            // 
            this.commandBar.DialogBoxStyle = DialogBoxStyle.OKCancel;
            resources.ApplyResources(this.commandBar, "commandBar");
            this.commandBar.Name = "commandBar";
            // 
            // PSTraceComments
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.commandBar);
            this.Name = "PSTraceComments";
            this.PSBackColor.AttributeName = "";
            this.PSBackColor.AttributeType = "";
            this.PSBackColor.Operation = default(GUILibraryInterfaces.Common.PropertyModel.OperationValue);
            this.PSVisible.AttributeName = "";
            this.PSVisible.AttributeType = "";
            this.PSVisible.Operation = default(GUILibraryInterfaces.Common.PropertyModel.OperationValue);
            this.PSWidgetIdentifer.AttributeName = "";
            this.PSWidgetIdentifer.AttributeType = "";
            this.PSWidgetIdentifer.Operation = default(GUILibraryInterfaces.Common.PropertyModel.OperationValue);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Control that paints only its text, so whatever lies behind it stays visible around the
    /// characters.
    /// </summary>
    public class TransparentLabel : Control
    {
        private IContainer components;
        ContentAlignment textAlign = ContentAlignment.TopLeft;

        public TransparentLabel()
        {
            this.TabStop = false;
            InitializeComponent();
        } 

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams param = base.CreateParams;
                param.ExStyle |= 0x20;
                return param;
            }
        }

        /// <summary>
        /// Left empty so the control never fills its background; only the text from DrawText is
        /// painted.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DrawText();
        }

        /// <summary>
        /// After the base window procedure handles a paint message, the text is drawn again so it
        /// stays on top of what was just painted.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == 0x000F)/*WM_PAINT*/
            {
                DrawText();
            }
        }

        /// <summary>
        /// Draws with a Graphics from CreateGraphics rather than the paint arguments, so OnPaint
        /// and WndProc can share it. Position comes from the measured text size and TextAlign.
        /// </summary>
        private void DrawText()
        {
            using (Graphics g = this.CreateGraphics())
            {
                using (SolidBrush b = new SolidBrush(this.ForeColor))
                {
                    SizeF sizeF = g.MeasureString(Text, Font);

                    // AutoSize only changes the width, rounded from the measured width; the height
                    // is left as set.
                    if (AutoSize)
                    {
                        Width = (int)Math.Round(Convert.ToDecimal(sizeF.Width));
                    }

                    float nY = 0;

                    // Top rows keep nY at 0; with Height 20 and text height 14, middle rows give 3
                    // and bottom rows give 6.
                    switch (textAlign)
                    {
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.MiddleRight:
                            nY = (Height - sizeF.Height) / 2;
                            break;
                        case ContentAlignment.BottomLeft:
                        case ContentAlignment.BottomCenter:
                        case ContentAlignment.BottomRight:
                            nY = Height - sizeF.Height;
                            break;
                    }

                    // With Width 100 and text width 60, center gives 20 and right gives 40; left
                    // uses -1, and RightToLeft swaps the left and right results.
                    float nX = -1;

                    switch (textAlign)
                    {
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.BottomLeft:
                            {
                                nX = RightToLeft == RightToLeft.Yes ? Width - sizeF.Width : -1;
                                break;
                            }
                        case ContentAlignment.TopCenter:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.BottomCenter:
                            nX = ((Width - sizeF.Width) / 2);
                            break;
                        case ContentAlignment.TopRight:
                        case ContentAlignment.MiddleRight:
                        case ContentAlignment.BottomRight:
                            {
                                nX = RightToLeft == RightToLeft.Yes ? -1 : Width - sizeF.Width;
                                break;
                            }
                    }

                    g.DrawString(Text, Font, b, nX, nY);
                }
            }
        }

        /// <summary>
        /// Text, RightToLeft, Font, AutoSize and TextAlign all recreate the window handle when set,
        /// so the control repaints with the new value.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                this.RecreateHandle();
            }
        }
        public override RightToLeft RightToLeft
        {
            get
            {
                return base.RightToLeft;
            }
            set
            {
                base.RightToLeft = value;
                this.RecreateHandle();
            }
        }
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                this.RecreateHandle();
            }
        }
        [Browsable(true), Category("Appearance"), DefaultValue(false)]
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                base.AutoSize = value;
                this.RecreateHandle();
            }
        }
        /// <summary>
        /// Own alignment field, since Control has no TextAlign; DrawText reads it for both the
        /// vertical and the horizontal position.
        /// </summary>
        public ContentAlignment  TextAlign
        {
            get
            {
                return textAlign;
            }
            set
            {
                textAlign = value;
                RecreateHandle();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
