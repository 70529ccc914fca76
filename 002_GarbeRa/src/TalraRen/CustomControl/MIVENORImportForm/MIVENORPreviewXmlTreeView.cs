/*
 * Shows an XML structure as a checkbox tree and turns the user's choices into preview data.
 * LoadTreeView builds the tree: each element with children becomes a branch, and its childless
 * children are merged into one comma-joined leaf placed first under it. Owner drawing gives
 * checkboxes only to branches below the root and records their rectangles, which MouseMove uses to
 * pick the cursor. Checking a branch cascades to its subtree, then LoadDataTreeView flattens every
 * leaf into XMLTreeNode entries, asks IImportXmlService for a preview and publishes the response
 * through DataChanged. CheckedTreeNode restores checks from FieldShow with AfterCheck muted, then
 * loads once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;
using System.Drawing;
using GarbeRa.Services.Core;
using GarbeRa.Services;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Models;
using System.Windows.Forms.VisualStyles;
using System.Data.SqlTypes;
using GarbeRa.UI.Forms;


namespace TalraRen.CustomControl.MIVENORImportForm
{
    public partial class MIVENORPreviewXmlTreeView : UserControl
    {
        #region Properties
        /// <summary>
        /// Resolved once in the constructor from ServiceProvider; LoadDataTreeView uses it for
        /// every preview request.
        /// </summary>
        private readonly IImportXmlService _previewXmlServices;
        public List<XmlNodeResModel> _TreeView = new List<XmlNodeResModel>();
        public NodeResModel dataPreview = new NodeResModel();
        public ImportXmlReqFormatColumnModel importXmlReqFormatColumnModel { get; set; }
        public Dictionary<string, string> listRuleColumn { get; set; }
        /// <summary>
        /// Filled by DrawNode with the checkbox rectangle last drawn for each branch node, and read
        /// by MouseMove to decide whether the pointer is over a checkbox.
        /// </summary>
        private Dictionary<TreeNode, Rectangle> checkboxRectangles = new Dictionary<TreeNode, Rectangle>();// Define total x axis for checkbox
        public List<string> FieldShow = new List<string>();
        private Dictionary<string, string> MappingColumnName = new Dictionary<string, string>();
        private TreeNode _rootNode = new TreeNode();
        /// <summary>
        /// While true, AfterCheck returns at once, so CheckedTreeNode can set many checks without
        /// any cascading or preview loads.
        /// </summary>
        private bool IsBatchUpdating = false;
        /// <summary>
        /// True while an outer branch check is pushing its state down the subtree; nested
        /// AfterCheck calls see it and skip starting their own load.
        /// </summary>
        private bool IsCascading = false;
        /// <summary>
        /// Leaf text longer than 200 characters is shown cut to 200 plus "...", while the full text
        /// is kept in the node's Tag.
        /// </summary>
        private const int MAXLENGTH = 200;
        /// <summary>
        /// Estimated pixel width of one character at 96 DPI, used by SetLocationToolTipXml to work
        /// out how many characters fit on a tooltip line.
        /// </summary>
        private float AVERAGE_CHAR_WIDTH_PIXELS = 5.5f;
        /// <summary>
        /// Rebuilt from the leaf nodes on each LoadDataTreeView and handed to the service as
        /// ListTreeNode.
        /// </summary>
        private List<XMLTreeNode> _listXMLTreeNode { get; set; }
        private PreviewReqXMLTreeNode _previewReqXMLTreeNode { get; set; }
        public string FileEncode { get; set; }
        public string FilePath { get; set; }
        #endregion

        #region Event
        /// <summary>
        /// Raised by SetDataTreeViewXml with each preview response returned by the service.
        /// </summary>
        public event Action<ImportXmlReqFormatColumnModel> DataChanged;
        #endregion
        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because MIVENORSetupTreeViewXML attaches handlers to
        /// treeViewNodeXml, which it creates.
        /// </summary>
        public MIVENORPreviewXmlTreeView()
        {
            InitializeComponent();
            _previewXmlServices = ServiceProvider.GetService<IImportXmlService>();
            _listXMLTreeNode = new List<XMLTreeNode>();
            _previewReqXMLTreeNode = new PreviewReqXMLTreeNode();
            importXmlReqFormatColumnModel = new ImportXmlReqFormatColumnModel();
            listRuleColumn = new Dictionary<string, string>();
            MIVENORSetupTreeViewXML();
        }
        #endregion

        #region Private method

        /// <summary>
        /// OwnerDrawAll makes MIVENORTreeView_DrawNode paint every node completely, and the
        /// 24-pixel item height is scaled for this control through FunctionUtils.GetPixel.
        /// </summary>
        private void MIVENORSetupTreeViewXML()
        {
            this.treeViewNodeXml.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            this.treeViewNodeXml.DrawNode += new DrawTreeNodeEventHandler(MIVENORTreeView_DrawNode);
            this.treeViewNodeXml.BeforeSelect += new TreeViewCancelEventHandler(this.MIVENORTreeView_BeforeSelect);
            this.treeViewNodeXml.AfterCheck += new TreeViewEventHandler(MIVENORTreeViewNodeXml_AfterCheck);
            this.treeViewNodeXml.BeforeCheck += new TreeViewCancelEventHandler(MIVENORTreeView_BeforeCheck);
            this.treeViewNodeXml.BeforeCollapse += new TreeViewCancelEventHandler(MIVENORTreeViewNodeXml_BeforeCollapse);
            this.treeViewNodeXml.ItemHeight = FunctionUtils.GetPixel(24, this);
        }

        /// <summary>
        /// The root node takes its text, name and level from Body, and its children come from
        /// Body.Children. With an empty child list the method returns before the root is added, so
        /// the tree stays empty.
        /// </summary>
        public void LoadTreeView(XmlTreeView TreeView)
        {
            _rootNode.Text = TreeView.Body.Name;
            _rootNode.Name = TreeView.Body.Key;
            _rootNode.Tag = TreeView.Body.Level;
            _TreeView = TreeView.Body.Children;
            treeViewNodeXml.CheckBoxes = true;
            treeViewNodeXml.ShowRootLines = false;
            treeViewNodeXml.ShowPlusMinus = false;
            this.treeViewNodeXml.ShowNodeToolTips = true;
            treeViewNodeXml.MouseMove += MIVENORTreeViewNodeXml_MouseMove;
            if (_TreeView.Count == 0)
            {
                return;
            }
            treeViewNodeXml.Nodes.Add(_rootNode);
            AddChildNodes(_rootNode, _TreeView);
            treeViewNodeXml.ExpandAll();
            // BeginInvoke posts the scroll so it runs after the current message finishes, once
            // ExpandAll has run, leaving the first root node at the top.
            this.BeginInvoke(new Action(() =>
            {
                if (treeViewNodeXml.Nodes.Count > 0)
                {
                    treeViewNodeXml.TopNode = treeViewNodeXml.Nodes[0]; // Scroll the TreeView to show the parent node
                }
            }));
        }

        /// <summary>
        /// Recurses depth-first: children that have children become branch nodes. Each group of
        /// childless siblings becomes one leaf, inserted at index 0. For children [A(with
        /// children), b, c], branch A is added and then leaf "b, c" is put before it.
        /// </summary>
        private void AddChildNodes(TreeNode parentNode, List<XmlNodeResModel> listColumn)
        {
            List<string> leafNodeTexts = new List<string>();
            foreach (var data in listColumn)
            {
                // Check node has childrend
                if (data.Children != null && data.Children.Count > 0)
                {
                    TreeNode childNode = new TreeNode(data.Name) { Tag = data.Level, Name = data.Key };
                    // Add chirld node to parrent node
                    parentNode.Nodes.Add(childNode);
                    // call method continuous for checked children node of chirld node
                    AddChildNodes(childNode, data.Children);
                }
                else
                {
                    // The node children doesn't has chirld node so add all node to list for show
                    leafNodeTexts.Add(data.Name);

                }
            }
            // Check list node hasn't chirld node
            if (leafNodeTexts.Count > 0)
            {
                // Format leaf node as "A, B, C"
                string combinedTexts = string.Join(", ", leafNodeTexts);
                // Only the display text is cut. A 250-character list shows its first 200
                // characters plus "...".
                TreeNode leafNode = new TreeNode(combinedTexts.Length > MAXLENGTH ? combinedTexts.Substring(0, MAXLENGTH) + "..." : combinedTexts);

                // Calculate available space within treeViewNodeXml
                using (Graphics g = treeViewNodeXml.CreateGraphics())
                {
                    // The full untruncated text is measured, so a long list gets a tooltip even
                    // though its label is cut.
                    SizeF textSize = g.MeasureString(combinedTexts, treeViewNodeXml.Font);
                    // Space left for the text is the client width minus one indent per level of
                    // the parent. At level 2 with Indent 19 in a 400-pixel view that leaves 362
                    // pixels.
                    int availableWidth = treeViewNodeXml.ClientSize.Width - (parentNode.Level * treeViewNodeXml.Indent);

                    // Add tooltip if the combined text exceeds available space
                    if (textSize.Width > availableWidth || combinedTexts.Length > MAXLENGTH)
                    {
                        // The tooltip lists every leaf name, wrapped into lines by
                        // SetLocationToolTipXml and joined with newlines.
                        List<string> finalLines = SetLocationToolTipXml(leafNodeTexts, g);
                        leafNode.ToolTipText = string.Join("\n", finalLines);
                    }
                }
                // A merged leaf takes its parent's key as its name. A single leaf gets parent key
                // plus "_" plus its text, so under "Order" a lone "Id" becomes "Order_Id".
                // CheckTreeNode and CheckedTreeNode build matching keys.
                if (leafNodeTexts.Count > 1)
                {
                    leafNode.Name = parentNode.Name;
                }
                else
                {
                    leafNode.Name = parentNode.Name.Trim() + "_" + combinedTexts.Trim();
                }
                // Tag keeps the untruncated comma list that CheckTreeNode splits back into single
                // fields.
                leafNode.Tag = combinedTexts;
                // Insert leaf node at the start of the parent's children to maintain grouping
                parentNode.Nodes.Insert(0, leafNode);
            }
        }

        /// <summary>
        /// Branches below the root get a drawn checkbox and Arial text. The root and all leaves are
        /// drawn as plain text, the root bold and two points larger, so leaves show no checkbox
        /// even though CheckBoxes is on. The indent is 20 scaled pixels per level.
        /// </summary>
        private void MIVENORTreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // Disable default draw
            e.DrawDefault = false;
            TreeNode node = e.Node;
            int indentPixels = FunctionUtils.GetPixel(e.Node.Level * 20, this); // Indent based on node level
            int checkBoxSize = FunctionUtils.GetPixel(14, this); // Size of checkbox
            Font boldFont = new Font(treeViewNodeXml.Font.FontFamily, treeViewNodeXml.Font.Size + 1, treeViewNodeXml.Font.Style); // set font
            // Draw background for node
            if (node.IsSelected)
            {
                e.Graphics.FillRectangle(Brushes.LightBlue, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            }

            // Draw custom checkbox for Level 1+ node
            if (node.Nodes.Count > 0 && node.Level > 0)
            {
                // The checkbox is centred vertically in the row. With a 24-pixel row and a
                // 14-pixel box the top is offset by (24 - 14) / 2 = 5.
                Rectangle checkBoxRect = new Rectangle(e.Bounds.Left + indentPixels, e.Bounds.Top + (e.Bounds.Height - checkBoxSize) / 2, checkBoxSize, checkBoxSize);
                // Draw checkbox for node
                var state = node.Checked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
                // Draw checkbox for node
                CheckBoxRenderer.DrawCheckBox(e.Graphics, checkBoxRect.Location, state);
                Font font = new Font("Arial", 10);
                Brush brush = Brushes.Black;
                // Stored so MouseMove can hit-test the checkbox where it was last painted.
                checkboxRectangles[node] = checkBoxRect;

                // draw title text for node
                Rectangle textRect = new Rectangle(e.Bounds.Left + checkBoxRect.Width + indentPixels, e.Bounds.Top, e.Bounds.Width - checkBoxRect.Width - (indentPixels * 2), e.Bounds.Height);
                // The text starts just right of the checkbox and is centred vertically in the row.
                e.Graphics.DrawString(node.Text, font, brush, textRect, new StringFormat { LineAlignment = StringAlignment.Center });
            }
            else
            {
                if (node.Level == 0)
                {
                    boldFont = new Font(treeViewNodeXml.Font.FontFamily, treeViewNodeXml.Font.Size + 2, FontStyle.Bold);
                }
                // Root and leaf text is drawn at the same indent as a checkbox would be, with no
                // box before it.
                TextRenderer.DrawText(e.Graphics, node.Text, boldFont, new Point(e.Bounds.Left + indentPixels, e.Bounds.Top), treeViewNodeXml.ForeColor);
            }
        }

        /// <summary>
        /// Every selection is cancelled, so clicking a node never selects it.
        /// </summary>
        private void MIVENORTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // disable lick select in treeview
            e.Cancel = true;
        }

        /// <summary>
        /// Before Check event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MIVENORTreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
        }

        /// <summary>
        /// AfterCheck event handle check node child
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MIVENORTreeViewNodeXml_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // A root check is ignored, and a leaf check does nothing here. Setting
            // childNode.Checked raises AfterCheck again for each child, so the state runs down the
            // whole subtree depth-first and reaches the leaves whose states are sent to the
            // service.
            try
            {

                if (IsBatchUpdating)
                {
                    return;
                }
                TreeNode node = e.Node;
                bool isChecked = node.Checked;
                if (node.Level == 0)
                {
                    return;
                }
                if (node.Nodes.Count > 0)
                {

                    // Nested branches cascade their own children, but only the outermost check
                    // starts a preview load.
                    bool isOuter = !IsCascading;
                    IsCascading = true;
                    try
                    {
                        foreach (TreeNode childNode in node.Nodes)
                        {
                            childNode.Checked = isChecked;
                        }
                    }
                    finally
                    {
                        if (isOuter)
                        {
                            IsCascading = false;
                        }
                    }
                    if (!isOuter)
                    {
                        return;
                    }
                    // The loading overlay shown here is hidden by LoadDataTreeView on success and
                    // in each of its catch blocks.
                    UIExtension.ShowLoading(ParentForm, true);
                    await LoadDataTreeView();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Only childless nodes add entries, using the full Tag text when present. A comma list
        /// gives one entry per part keyed name plus "_" plus the trimmed part, so leaf "Order" with
        /// Tag "Id, Date" gives "Order_Id" and "Order_Date". Every leaf is sent, checked or not,
        /// with its state in isChecked.
        /// </summary>
        private void CheckTreeNode(List<TreeNode> nodes)
        {
            foreach (var item in nodes)
            {
                if (item.Nodes.Count == 0)
                {
                    string contentTag = item.Tag?.ToString() ?? item.Text ?? string.Empty;
                    if (contentTag.Contains(","))
                    {
                        // Split items by comma and trim whitespace
                        var itemLists = contentTag.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        foreach (var splitItem in itemLists)
                        {
                            // Add a node for each item
                            var nodeItem = new XMLTreeNode
                            {
                                isChecked = item.Checked,
                                Level = item.Level,
                                Key = item.Name + "_" + splitItem.Trim(),
                                Name = splitItem.Trim()
                            };
                            _listXMLTreeNode.Add(nodeItem);

                        }
                    }
                    else
                    {
                        var nodeItem = new XMLTreeNode
                        {
                            isChecked = item.Checked,
                            Level = item.Level,
                            Key = item.Name,
                            Name = contentTag.Trim()
                        };
                        _listXMLTreeNode.Add(nodeItem);
                    }
                }
            }
        }

        /// <summary>
        /// Flattens the tree, collects leaf entries, sends them with the file path and encoding,
        /// processes the first row of the response and passes the result to SetDataTreeViewXml.
        /// </summary>
        public async Task LoadDataTreeView()
        {
            try
            {
                var nodes = GetAllTreeNodes(treeViewNodeXml);
                // The same list object is reused for every request, so it must be emptied before
                // CheckTreeNode adds to it.
                _listXMLTreeNode.Clear(); // Initialize and clear the list before adding items
                CheckTreeNode(nodes);
                _previewReqXMLTreeNode.FilePath = FilePath;
                _previewReqXMLTreeNode.Encode = FileEncode;
                _previewReqXMLTreeNode.ListTreeNode = _listXMLTreeNode;
                var ensureColumn = await _previewXmlServices.GetDataPreviewXML(_previewReqXMLTreeNode);
                // The flag is reset before processing Body[0]. Each element of the list returned
                // for Body[0] is then copied back into Body[0], and the flag is read afterwards to
                // decide whether to show the information message.
                CheckSpecialReplaced.IsReplacing = false;
                FunctionUtils.ReplaceSpecialCharactersToUnderscores(ensureColumn.Body[0]);
                for (int i = 0; i < FunctionUtils.ReplaceSpecialCharactersToUnderscores(ensureColumn.Body[0]).Count; i++)
                {
                    ensureColumn.Body[0][i] = FunctionUtils.ReplaceSpecialCharactersToUnderscores(ensureColumn.Body[0])[i];
                }

                if (CheckSpecialReplaced.IsReplacing)
                {
                    MessageUtil.ShowInforMessage(Languages._999_999_983);
                }
                // Set data for treeview
                SetDataTreeViewXml(ensureColumn);
                // The overlay shown before the load is hidden only after subscribers have handled
                // DataChanged.
                UIExtension.HideLoading(ParentForm);
            }
            catch (InvalidOperationException ex)
            {
                // Handle InvalidOperationException here
                Invoke(new Action(() =>
                {
                    // An InvalidOperationException gets its own fixed error message, marshalled to
                    // the UI thread with Invoke.
                    MessageUtil.ShowErrorMessage(Languages._020020_236);
                }));
                UIExtension.HideLoading(ParentForm);
            }
            catch (ServiceException servicesException)
            {
                UIExtension.HideLoading(ParentForm);
                // Invoke needs a window handle, so the message is shown only when one exists.
                if (IsHandleCreated)
                {
                    // Invoke the UI thread to show the error message safely after the handle is created
                    Invoke(new Action(() =>
                    {
                        MessageUtil.ShowErrorMessage(servicesException.GetMessage());
                    }));
                }
                // These three error codes also close the parent ImportForm, when the control is
                // hosted in one.
                if (servicesException.ErrorCode == "020020-043" || servicesException.ErrorCode == "020011-001" || servicesException.ErrorCode == "050005-002")
                {
                    var parentForm = this.ParentForm as ImportForm;
                    if (parentForm != null)
                    {
                        parentForm.CloseFormByChirldForm(true);
                    }
                }

            }
            catch (Exception ex)
            {
                // The overlay is always hidden. The generic message is skipped when the inner
                // exception comes from System.Net.Sockets or the message is one of the two literal
                // texts.
                UIExtension.HideLoading(ParentForm);
                // Add error message recall API
                if (ex.InnerException?.Source != "System.Net.Sockets" && ex.Message != "stop api cpp" && ex.Message != "stop command cpp")
                {

                    if (IsHandleCreated)
                    {
                        // Invoke the UI thread to show the error message safely after the handle is created
                        Invoke(new Action(() =>
                        {
                            MessageUtil.ShowErrorMessage(Languages._001005_999);
                        }));
                    }
                }
            }


        }



        /// <summary>
        /// The model is stored before the event is raised, so handlers reading
        /// importXmlReqFormatColumnModel see the new data.
        /// </summary>
        private void SetDataTreeViewXml(ImportXmlReqFormatColumnModel data)
        {
            try
            {
                this.importXmlReqFormatColumnModel = data;

                DataChanged?.Invoke(this.importXmlReqFormatColumnModel);
            }
            catch
            {

            }

        }

        /// <summary>
        /// Cancelling every collapse keeps the tree fully expanded, which matches ShowPlusMinus
        /// being off.
        /// </summary>
        private void MIVENORTreeViewNodeXml_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            e.Cancel = true;
        }

        #endregion

        #region Public method
        /// <summary>
        /// Pre-order flattening: each top-level node is followed by all its descendants
        /// depth-first. A root with children A and B, where A has a1, gives root, A, a1, B.
        /// </summary>
        private List<TreeNode> GetAllTreeNodes(TreeView treeView)
        {
            List<TreeNode> allNodes = new List<TreeNode>();

            foreach (TreeNode node in treeView.Nodes)
            {
                allNodes.Add(node);
                allNodes.AddRange(GetChildNodes(node)); // join list new into instance list

            }
            return allNodes;
        }
        private List<TreeNode> GetChildNodes(TreeNode node)
        {
            List<TreeNode> childNodes = new List<TreeNode>();

            foreach (TreeNode childNode in node.Nodes)
            {
                childNodes.Add(childNode);
                childNodes.AddRange(GetChildNodes(childNode)); // Recursive call for nested child nodes
            }

            return childNodes;
        }

        /// <summary>
        /// Method check TreeViewNode
        /// </summary>
        public async void CheckedTreeNode()
        {
            // Without stored field keys nothing is restored and no preview is loaded.
            if (FieldShow == null || FieldShow.Count == 0)
            {
                return;
            }
            // Mutes AfterCheck so the checks below neither cascade nor each start a load.
            IsBatchUpdating = true;
            if (FieldShow.Count > 0)
            {
                var nodes = GetAllTreeNodes(this.treeViewNodeXml);
                for (int i = 0; i < nodes.Count; i++)
                {
                    // Each child is matched against FieldShow: a comma label by node name plus "_"
                    // plus each part, a single label by its node name. A match checks both the
                    // child and its parent, so the parent's checkbox shows the selection.
                    foreach (var item in nodes[i].Nodes)
                    {
                        var textItem = ((TreeNode)item).Text.Split(',');
                        if (textItem.Count() > 1)
                        {
                            foreach (var itemSub in textItem)
                            {
                                var itemCheck = ((TreeNode)item).Name + "_" + itemSub.Trim();
                                if (FieldShow.Contains(itemCheck))
                                {
                                    ((TreeNode)item).Checked = true;
                                    ((TreeNode)item).Parent.Checked = true;
                                }
                            }
                        }
                        else
                        {
                            if (FieldShow.Contains(((TreeNode)item).Name))
                            {
                                ((TreeNode)item).Checked = true;
                                ((TreeNode)item).Parent.Checked = true;
                            }
                        }

                    }
                }
                IsBatchUpdating = false;
                // After all checks are restored, one preview is loaded for the whole tree.
                await LoadDataTreeView();
            }
        }
        #endregion

        #region Event handle
        /// <summary>
        /// set location show tooltip
        /// </summary>
        /// <param name="leafNodeTexts"></param>
        /// <param name="g"></param>
        /// <returns></returns>
        private List<string> SetLocationToolTipXml(List<string> leafNodeTexts, Graphics g)
        {
            // Calculate adjusted character width based on DPI scaling and zoom
            float dpiScaleFactor = g.DpiX / 96f; // 96 is standard DPI
            // Characters per line are the smaller of the tree width and 85% of the screen's
            // working width, divided by the scaled character width. A 600-pixel tree at 96 DPI on
            // a 1920-pixel screen gives 600 / 5.5 = 109.
            int maxCharsPerLine = (int)(Math.Min(this.treeViewNodeXml.Width, (int)(Screen.FromControl(this.treeViewNodeXml).WorkingArea.Width * 0.85)) / (AVERAGE_CHAR_WIDTH_PIXELS * dpiScaleFactor));

            // Ensure minimum chars per line to avoid excessive wrapping
            maxCharsPerLine = Math.Max(50, maxCharsPerLine); // Set a minimum reasonable length

            // Break down the leafNodeTexts into lines, not breaking words across lines
            var finalLines = new List<string>();
            // Greedy packing: names go on the current line until the next would pass the limit.
            // Each name counts its length plus 2 for ", ". With a limit of 50, names of 30 and 25
            // characters reach 32 + 25 = 57, so the second starts a new line.
            var currentLineText = new List<string>();
            int currentLineLength = 0;

            foreach (var text in leafNodeTexts)
            {
                // Check if adding this text would exceed the max characters per line
                if (currentLineLength + text.Length > maxCharsPerLine && currentLineText.Count > 0)
                {
                    // Add the current line to finalLines and start a new one
                    finalLines.Add(string.Join(", ", currentLineText));
                    currentLineText.Clear();
                    currentLineLength = 0;
                }

                // Add text to the current line
                currentLineText.Add(text);
                currentLineLength += text.Length + 2; // +2 for ", " separator
            }

            // Add remaining lines if any
            if (currentLineText.Count > 0)
            {
                finalLines.Add(string.Join(", ", currentLineText));
            }

            // A single name longer than the limit still gets a line of its own, since a line is
            // closed only when it already holds a name.
            return finalLines;
        }

        /// <summary>
        /// Shows a hand cursor over a branch checkbox recorded by DrawNode or over a label found by
        /// the hit test, and the default cursor elsewhere.
        /// </summary>
        private void MIVENORTreeViewNodeXml_MouseMove(object sender, MouseEventArgs e)
        {
            TreeNode node = treeViewNodeXml.GetNodeAt(e.Location);
            TreeViewHitTestInfo hitTest = treeViewNodeXml.HitTest(e.Location);
            bool isOverCheckbox = false;
            // Check if the mouse is over a checkbox for the node
            if (node != null && checkboxRectangles.ContainsKey(node))
            {
                Rectangle checkboxRect = checkboxRectangles[node];
                if (checkboxRect.Contains(e.Location))
                {
                    isOverCheckbox = true;
                }
            }
            // Set cursor to hand pointer if over a checkbox or a label
            if (isOverCheckbox || hitTest.Location == TreeViewHitTestLocations.Label)
            {
                treeViewNodeXml.Cursor = Cursors.Hand;
            }
            else
            {
                treeViewNodeXml.Cursor = Cursors.Default;
            }
        }
        #endregion
    }
}
