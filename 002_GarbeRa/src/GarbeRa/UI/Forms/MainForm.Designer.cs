using System.Drawing;
using System.Windows.Forms;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.Treeview;

namespace GarbeRa.UI.Forms;

partial class MainForm
{
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        splitContainer1 = new System.Windows.Forms.SplitContainer();
        splitContainer2 = new System.Windows.Forms.SplitContainer();
        navigatorTreeView = new MIVENORTreeView();
        panelNavigationHeader = new System.Windows.Forms.Panel();
        panelScrollRight = new System.Windows.Forms.Panel();
        panelScrollLeft = new System.Windows.Forms.Panel();
        panelNova = new System.Windows.Forms.Panel();
        templateNova = new MIVENORNovaTemplate(btnNovaClose_Click, btnPopout_Click, OnNovaModeChanged, OnNovaOpenTable);
        flpNavButtons = new System.Windows.Forms.FlowLayoutPanel();
        btnRefreshTree = new System.Windows.Forms.PictureBox();
        btnDeleteObj = new System.Windows.Forms.PictureBox();
        btnRename = new System.Windows.Forms.PictureBox();
        btnCreateScript = new System.Windows.Forms.PictureBox();
        btnCreateFolder = new System.Windows.Forms.PictureBox();
        lblNameProject = new System.Windows.Forms.Label();
        menuStrip1 = new System.Windows.Forms.MenuStrip();
        プロジェクトToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        menuCreateProject = new System.Windows.Forms.ToolStripMenuItem();
        menuOpenProject = new System.Windows.Forms.ToolStripMenuItem();
        saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        closeProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        ヘルプToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        versionInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        homePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        menuItemJp = new System.Windows.Forms.ToolStripMenuItem();
        menuItemEn = new System.Windows.Forms.ToolStripMenuItem();
        optionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        treeviewImgList = new System.Windows.Forms.ImageList(components);
        panelToolbar = new System.Windows.Forms.Panel();
        panelToolbarContent = new System.Windows.Forms.Panel();
        RibonMenu = new System.Windows.Forms.TabControl();
        tabPage3 = new System.Windows.Forms.TabPage();
        btnAddReference = new System.Windows.Forms.Button();
        btnReferenceManager = new System.Windows.Forms.Button();
        btnBatchEditing = new System.Windows.Forms.Button();
        btnAddBatch = new System.Windows.Forms.Button();
        btnMainTainTable = new System.Windows.Forms.Button();
        btnOpenProject = new System.Windows.Forms.Button();
        btnCreatProject = new System.Windows.Forms.Button();
        btnNovaAiForm = new System.Windows.Forms.Button();
        btnNovaAiFormUserScenario = new System.Windows.Forms.Button();
        btnNovaAiFormHelp = new System.Windows.Forms.Button();
        tabPage4 = new System.Windows.Forms.TabPage();
        btnImportFile = new System.Windows.Forms.Button();
        btnImportFolder = new System.Windows.Forms.Button();
        tabPage5 = new System.Windows.Forms.TabPage();
        btnSortForm = new System.Windows.Forms.Button();
        btnCalculateForm = new System.Windows.Forms.Button();
        btnAppendForm = new System.Windows.Forms.Button();
        btnJoinForm = new System.Windows.Forms.Button();
        btnExtractForm = new System.Windows.Forms.Button();
        tabPage6 = new System.Windows.Forms.TabPage();
        btnAGEForm = new System.Windows.Forms.Button();
        btnExportForm = new System.Windows.Forms.Button();
        btnCrossTable = new System.Windows.Forms.Button();
        btnSummaryForm = new System.Windows.Forms.Button();
        btnGroupSum = new System.Windows.Forms.Button();
        btnComplementForm = new System.Windows.Forms.Button();
        btnDuplicatesForm = new System.Windows.Forms.Button();
        btnScrollRight = new System.Windows.Forms.Button();
        btnScrollLeft = new System.Windows.Forms.Button();
        btnGaps = new System.Windows.Forms.Button();
        btnBenford = new System.Windows.Forms.Button();
        tabPage1 = new System.Windows.Forms.TabPage();
        tabPageNova = new System.Windows.Forms.TabPage();
        btnSampleEvaluationForm = new System.Windows.Forms.Button();
        btnSampleForm = new System.Windows.Forms.Button();
        btnScriptingFormTab1 = new System.Windows.Forms.Button();
        btnScriptingFormTab3 = new System.Windows.Forms.Button();
        btnScriptingFormTab4 = new System.Windows.Forms.Button();
        btnScriptingFormTab5 = new System.Windows.Forms.Button();
        btnScriptingFormTab6 = new System.Windows.Forms.Button();
        btnScriptingFormTabNova = new System.Windows.Forms.Button();
        btnDocument = new System.Windows.Forms.Button();
        btnFuzzydupForm = new System.Windows.Forms.Button();
        btnFolderExport = new System.Windows.Forms.Button();
        btnTemplateImport = new System.Windows.Forms.Button();
        btnKeywordExtract = new System.Windows.Forms.Button();
        btnGroupExtractForm = new System.Windows.Forms.Button();
        btnExtractExcelInfForm = new System.Windows.Forms.Button();
        btnImportDriveForm = new System.Windows.Forms.Button();
        btnDeviationForm = new System.Windows.Forms.Button();
        panel1 = new System.Windows.Forms.Panel();
        btnExpandLess = new System.Windows.Forms.PictureBox();
        btnExpandMore = new System.Windows.Forms.PictureBox();
        pnContent = new System.Windows.Forms.Panel();
        toolTip = new System.Windows.Forms.ToolTip(components);
        featureDescription = new System.Windows.Forms.ToolStripMenuItem();
        btnCompileForm = new System.Windows.Forms.Button();
        btnSequenceForm = new System.Windows.Forms.Button();
        btnVerifyForm = new System.Windows.Forms.Button();
        btnHistogramForm = new System.Windows.Forms.Button();
        btnStratifyForm = new System.Windows.Forms.Button();
        btnTextSplit = new System.Windows.Forms.Button();
        btnVStack = new System.Windows.Forms.Button();
        toolSettingMenuApp = new System.Windows.Forms.ToolStripMenuItem();
        environmentSettings = new System.Windows.Forms.ToolStripMenuItem();
        chartDefaultSettings = new System.Windows.Forms.ToolStripMenuItem();
        btnChartForm = new System.Windows.Forms.Button();
        btnOpenChartForm = new System.Windows.Forms.Button();
        btnBatchEditing = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(splitContainer1)).BeginInit();
        splitContainer1.Panel1.SuspendLayout();
        splitContainer1.Panel2.SuspendLayout();
        splitContainer1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(splitContainer2)).BeginInit();
        splitContainer2.Panel1.SuspendLayout();
        splitContainer2.Panel2.SuspendLayout();
        splitContainer2.SuspendLayout();
        panelNavigationHeader.SuspendLayout();
        flpNavButtons.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(btnRefreshTree)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(btnDeleteObj)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(btnRename)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(btnCreateScript)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(btnCreateFolder)).BeginInit();
        menuStrip1.SuspendLayout();
        panelToolbar.SuspendLayout();
        panelToolbarContent.SuspendLayout();
        panelNova.SuspendLayout();
        RibonMenu.SuspendLayout();
        tabPage3.SuspendLayout();
        tabPage4.SuspendLayout();
        tabPage5.SuspendLayout();
        tabPage6.SuspendLayout();
        tabPage1.SuspendLayout();
        tabPageNova.SuspendLayout();
        panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)btnExpandLess).BeginInit();
        ((System.ComponentModel.ISupportInitialize)btnExpandMore).BeginInit();
        pnContent.SuspendLayout();
        SuspendLayout();
        resources.ApplyResources(splitContainer2, "splitContainer2");
        splitContainer2.Panel2Collapsed = true;
        splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
        splitContainer2.Name = "splitContainer2";
        splitContainer2.Panel2.Controls.Add(panelNova);
        splitContainer2.SplitterDistance = splitContainer2.Width - ((int)(splitContainer2.Width * 0.3));
        splitContainer2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(splitContainer2_SplitterMoved);
        // 
        // splitContainer1
        // 
        resources.ApplyResources(splitContainer1, "splitContainer1");
        splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1; // keep sidebar width fixed
        splitContainer1.Name = "splitContainer1";
        // 
        // splitContainer1.Panel1
        // 
        splitContainer1.Panel1.Controls.Add(navigatorTreeView);
        splitContainer1.Panel1.Controls.Add(panelNavigationHeader);
        // 
        // splitContainer1.Panel2
        // 
        splitContainer1.Panel2.Controls.Add(splitContainer2);
        splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(SplitContainer1_SplitterMoved);
        // 
        // navigatorTreeView
        // 
        navigatorTreeView.AllowMoveNodes = true;
        navigatorTreeView.CopiedNodes = (System.Collections.Generic.List<MIVENORTreeNode>)resources.GetObject("navigatorTreeView.CopiedNodes");
        resources.ApplyResources(navigatorTreeView, "navigatorTreeView");
        navigatorTreeView.IdsNodeExpanded = (System.Collections.Generic.List<int>)resources.GetObject("navigatorTreeView.IdsNodeExpanded");
        navigatorTreeView.ItemHeight = 25;
        navigatorTreeView.MaxDragChange = 20;
        navigatorTreeView.MultiSelect = true;
        navigatorTreeView.Name = "navigatorTreeView";
        navigatorTreeView.OnClickItemCreateScriptMenuTrip = null;
        navigatorTreeView.OnClickItemDeleteMenuTrip = null;
        navigatorTreeView.OnClickItemEditMenuTrip = null;
        navigatorTreeView.OnClickItemPasteMenuTrip = null;
        navigatorTreeView.ShowIcons = true;
        navigatorTreeView.DoubleClickNode += new MIVENORTreeView.MIVENORTreeviewEventHandle(NavigatorTreeView_DoubleClickNode);
        navigatorTreeView.ClickNode += new MIVENORTreeView.MIVENORTreeviewEventHandle(NavigatorTreeView_ClickNode);
        navigatorTreeView.OnSelectedNodeChanged += new MIVENORTreeView.MIVENORTreeviewSelectedNodesEventHandle(NavigatorTreeView_OnSelectedNodeChanged);
        navigatorTreeView.OnClickItemOpenMenuTrip += new MIVENORTreeView.MIVENOROnClickItemOpenMenuTrip(NavigatorTreeView_OnClickItemOpenMenuTrip);
        navigatorTreeView.UpdateUrlTableView += new MIVENORTreeView.MIVENORTreeviewUpdateURLHandle(NavigatorTreeView_UpdateUrlTableView);
        // 
        // panelNavigationHeader
        // 
        panelNavigationHeader.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
        panelNavigationHeader.Controls.Add(flpNavButtons);
        panelNavigationHeader.Controls.Add(lblNameProject);
        resources.ApplyResources(panelNavigationHeader, "panelNavigationHeader");
        panelNavigationHeader.Name = "panelNavigationHeader";
        // 
        // flpNavButtons
        // 
        resources.ApplyResources(flpNavButtons, "flpNavButtons");
        flpNavButtons.Controls.Add(btnRefreshTree);
        flpNavButtons.Controls.Add(btnDeleteObj);
        flpNavButtons.Controls.Add(btnRename);
        flpNavButtons.Controls.Add(btnCreateScript);
        flpNavButtons.Controls.Add(btnCreateFolder);
        flpNavButtons.Name = "flpNavButtons";
        // 
        // btnRefreshTree
        // 
        btnRefreshTree.Cursor = System.Windows.Forms.Cursors.Hand;
        resources.ApplyResources(btnRefreshTree, "btnRefreshTree");
        btnRefreshTree.Name = "btnRefreshTree";
        btnRefreshTree.TabStop = false;
        btnRefreshTree.Click += new System.EventHandler(this.BtnRefreshTree_Click);
        // 
        // btnDeleteObj
        // 
        btnDeleteObj.Cursor = System.Windows.Forms.Cursors.Hand;
        resources.ApplyResources(btnDeleteObj, "btnDeleteObj");
        btnDeleteObj.Name = "btnDeleteObj";
        btnDeleteObj.TabStop = false;
        btnDeleteObj.Click += new System.EventHandler(this.BtnDeleteObj_Click);
        // 
        // btnRename
        // 
        btnRename.Cursor = System.Windows.Forms.Cursors.Hand;
        resources.ApplyResources(btnRename, "btnRename");
        btnRename.Name = "btnRename";
        btnRename.TabStop = false;
        btnRename.Click += new System.EventHandler(this.BtnRename_Click);
        // 
        // btnCreateScript
        // 
        btnCreateScript.Cursor = System.Windows.Forms.Cursors.Hand;
        resources.ApplyResources(btnCreateScript, "btnCreateScript");
        btnCreateScript.Name = "btnCreateScript";
        btnCreateScript.TabStop = false;
        btnCreateScript.Click += new System.EventHandler(this.BtnCreateScript_Click);
        // 
        // btnCreateFolder
        // 
        btnCreateFolder.Cursor = System.Windows.Forms.Cursors.Hand;
        resources.ApplyResources(btnCreateFolder, "btnCreateFolder");
        btnCreateFolder.Name = "btnCreateFolder";
        btnCreateFolder.TabStop = false;
        btnCreateFolder.Click += new System.EventHandler(this.BtnCreateFolder_Click);
        // 
        // lblNameProject
        // 
        lblNameProject.Cursor = System.Windows.Forms.Cursors.Hand;
        resources.ApplyResources(lblNameProject, "lblNameProject");
        lblNameProject.ForeColor = System.Drawing.Color.White;
        lblNameProject.Name = "lblNameProject";
        lblNameProject.Click += new System.EventHandler(LblNameProject_Click);
        lblNameProject.MouseHover += new System.EventHandler(LblNameProject_MouseHover);
        // 
        // templateNova
        // 
        templateNova.Dock = System.Windows.Forms.DockStyle.Fill;
        resources.ApplyResources(templateNova, "templateNova");
        lblNameProject.ForeColor = System.Drawing.Color.White;
        templateNova.Name = "templateNova";
        // 
        // menuStrip1
        // 
        resources.ApplyResources(menuStrip1, "menuStrip1");
        menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
        menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            プロジェクトToolStripMenuItem,
            toolSettingMenuApp,
            ヘルプToolStripMenuItem,
            homePageToolStripMenuItem});
        menuStrip1.Name = "menuStrip1";
        // 
        // プロジェクトToolStripMenuItem
        // 
        プロジェクトToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            menuCreateProject,
            menuOpenProject,
            saveAsToolStripMenuItem,
            closeProjectToolStripMenuItem});
        プロジェクトToolStripMenuItem.Name = "プロジェクトToolStripMenuItem";
        resources.ApplyResources(プロジェクトToolStripMenuItem, "プロジェクトToolStripMenuItem");
        // 
        // menuCreateProject
        // 
        menuCreateProject.Name = "menuCreateProject";
        resources.ApplyResources(menuCreateProject, "menuCreateProject");
        menuCreateProject.Click += new System.EventHandler(this.MenuCreateProject_Click);
        // 
        // menuOpenProject
        // 
        menuOpenProject.Name = "menuOpenProject";
        resources.ApplyResources(menuOpenProject, "menuOpenProject");
        menuOpenProject.Click += new System.EventHandler(this.MenuOpenProject_Click);
        // 
        // saveAsToolStripMenuItem
        // 
        saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
        resources.ApplyResources(saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
        saveAsToolStripMenuItem.Click += new System.EventHandler(this.SaveAsToolStripMenuItem_Click);
        // 
        // closeProjectToolStripMenuItem
        // 
        closeProjectToolStripMenuItem.Name = "closeProjectToolStripMenuItem";
        resources.ApplyResources(closeProjectToolStripMenuItem, "closeProjectToolStripMenuItem");
        closeProjectToolStripMenuItem.Click += new System.EventHandler(this.CloseProjectToolStripMenuItem_Click);

        // 
        // ヘルプToolStripMenuItem
        // 
        ヘルプToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {versionInfoToolStripMenuItem});
        ヘルプToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { featureDescription });
        ヘルプToolStripMenuItem.Name = "ヘルプToolStripMenuItem";
        resources.ApplyResources(ヘルプToolStripMenuItem, "ヘルプToolStripMenuItem");
        // 
        // versionInfoToolStripMenuItem
        // 
        versionInfoToolStripMenuItem.Name = "versionInfoToolStripMenuItem";
        resources.ApplyResources(versionInfoToolStripMenuItem, "versionInfoToolStripMenuItem");
        versionInfoToolStripMenuItem.Click += new System.EventHandler(this.VersionInfoToolStripMenuItem_Click);
        // 
        // homePageToolStripMenuItem
        // 
        resources.ApplyResources(homePageToolStripMenuItem, "homePageToolStripMenuItem");
        homePageToolStripMenuItem.Name = "homePageToolStripMenuItem";
        homePageToolStripMenuItem.Click += new System.EventHandler(this.HomePageToolStripMenuItem_Click);

        languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            menuItemJp,
            menuItemEn});
        languageToolStripMenuItem.Name = "languageToolStripMenuItem";
        resources.ApplyResources(languageToolStripMenuItem, "languageToolStripMenuItem");

        menuItemJp.Name = "menuItemJp";
        resources.ApplyResources(menuItemJp, "menuItemJp");
        menuItemJp.Click += new System.EventHandler(this.MenuItemJp_Click);

        menuItemEn.Name = "menuItemEn";
        resources.ApplyResources(menuItemEn, "menuItemEn");
        menuItemEn.Click += new System.EventHandler(this.MenuItemEn_Click);
        // 
        // optionToolStripMenuItem
        // 
        optionToolStripMenuItem.Name = "optionToolStripMenuItem";
        resources.ApplyResources(optionToolStripMenuItem, "optionToolStripMenuItem");
        // 
        // treeviewImgList
        // 
        treeviewImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
        treeviewImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeviewImgList.ImageStream")));
        treeviewImgList.TransparentColor = System.Drawing.Color.Transparent;
        treeviewImgList.Images.SetKeyName(0, "icons8-adobe-fireworks-cs3-48.png");
        treeviewImgList.Images.SetKeyName(1, "icons8-source-code-48.png");
        treeviewImgList.Images.SetKeyName(2, "icons8-table-view-48.png");
        treeviewImgList.Images.SetKeyName(3, "icons8-documentation-48.png");
        treeviewImgList.Images.SetKeyName(4, "icons8_graph_48");
        treeviewImgList.Images.SetKeyName(5, "icons8_chart_48");
        treeviewImgList.Images.SetKeyName(6, "icons8_chart_48");
        // 
        // panelToolbar
        // 
        panelToolbar.BackColor = System.Drawing.Color.White;
        panelToolbar.Controls.Add(panelToolbarContent);
        panelToolbar.Controls.Add(panel1);
        resources.ApplyResources(panelToolbar, "panelToolbar");
        panelToolbar.Name = "panelToolbar";
        // 
        // panelNova
        // 
        panelNova.BackColor = Color.White;
        panelNova.Dock = DockStyle.Fill;
        panelNova.Controls.Add(templateNova);
        resources.ApplyResources(panelNova, "panelNova");
        panelNova.Name = "panelNova";
        // 
        // panelToolbarContent
        // 
        panelToolbarContent.Controls.Add(RibonMenu);
        resources.ApplyResources(panelToolbarContent, "panelToolbarContent");
        panelToolbarContent.Name = "panelToolbarContent";
        // 
        // RibonMenu
        // 
        RibonMenu.Controls.Add(tabPage3);
        RibonMenu.Controls.Add(tabPage4);
        RibonMenu.Controls.Add(tabPage5);
        RibonMenu.Controls.Add(tabPage6);
        RibonMenu.Controls.Add(tabPage1);
        RibonMenu.Controls.Add(tabPageNova);
        resources.ApplyResources(RibonMenu, "RibonMenu");
        RibonMenu.Name = "RibonMenu";
        RibonMenu.SelectedIndex = 0;
        RibonMenu.Click += new System.EventHandler(RibbonMenu_Click);
        RibonMenu.SelectedIndexChanged += new System.EventHandler(RibonMenu_SelectedIndexChanged);
        // 
        // tabPageNova
        // 
        resources.ApplyResources(tabPageNova, "tabPageNova");
        tabPageNova.Name = "tabPageNova";
        tabPageNova.UseVisualStyleBackColor = true;
        // 
        // tabPage3
        // 
        tabPage3.Controls.Add(btnAddReference);
        tabPage3.Controls.Add(btnReferenceManager);
        tabPage3.Controls.Add(btnBatchEditing);
        tabPage3.Controls.Add(btnAddBatch);
        tabPage3.Controls.Add(btnMainTainTable);
        tabPage3.Controls.Add(btnOpenProject);
        tabPage3.Controls.Add(btnCreatProject);
        resources.ApplyResources(tabPage3, "tabPage3");
        tabPage3.Name = "tabPage3";
        tabPage3.UseVisualStyleBackColor = true;
        // 
        // btnAddReference
        // 
        resources.ApplyResources(btnAddReference, "btnAddReference");
        btnAddReference.Name = "btnAddReference";
        btnAddReference.UseVisualStyleBackColor = true;
        btnAddReference.Click += new System.EventHandler(this.BtnAddReference_Click);

        // 
        // btnReferenceManager
        // 
        resources.ApplyResources(btnReferenceManager, "btnReferenceManager");
        btnReferenceManager.Name = "btnReferenceManager";
        btnReferenceManager.UseVisualStyleBackColor = true;
        btnReferenceManager.Click += new System.EventHandler(this.BtnReferenceManager_Click);

        // 
        // btnBatchEditing
        // 
        resources.ApplyResources(btnBatchEditing, "btnBatchEditing");
        btnBatchEditing.Name = "btnBatchEditing";
        btnBatchEditing.UseVisualStyleBackColor = true;
        btnBatchEditing.Click += new System.EventHandler(this.BtnBatchEditing_Click);
        // 
        // btnAddBatch
        // 
        resources.ApplyResources(btnAddBatch, "btnAddBatch");
        btnAddBatch.Name = "btnAddBatch";
        btnAddBatch.UseVisualStyleBackColor = true;
        btnAddBatch.Click += new System.EventHandler(this.BtnAddBatch_Click);
        // 
        // btnMainTainTable
        // 
        resources.ApplyResources(btnMainTainTable, "btnMainTainTable");
        btnMainTainTable.Name = "btnMainTainTable";
        btnMainTainTable.UseVisualStyleBackColor = true;
        btnMainTainTable.Click += new System.EventHandler(this.BtnMainTainTable_Click);
        // 
        // btnOpenProject
        // 
        resources.ApplyResources(btnOpenProject, "btnOpenProject");
        btnOpenProject.Name = "btnOpenProject";
        btnOpenProject.UseVisualStyleBackColor = true;
        btnOpenProject.Click += new System.EventHandler(this.BtnOpenProject_Click);
        // 
        // btnCreatProject
        // 
        resources.ApplyResources(btnCreatProject, "btnCreatProject");
        btnCreatProject.Name = "btnCreatProject";
        btnCreatProject.UseVisualStyleBackColor = true;
        btnCreatProject.Click += new System.EventHandler(this.BtnCreatProject_Click);
        // 
        // btnNovaAiForm
        // 
        resources.ApplyResources(btnNovaAiForm, "btnNovaAiForm");
        btnNovaAiForm.Name = "btnNovaAiForm";
        btnNovaAiForm.UseVisualStyleBackColor = true;
        btnNovaAiForm.Click += new System.EventHandler(this.btnNovaAiForm_Click);
        // 
        // btnNovaAiFormUserScenario
        // 
        resources.ApplyResources(btnNovaAiFormUserScenario, "btnNovaAiFormUserScenario");
        btnNovaAiFormUserScenario.Name = "btnNovaAiFormUserScenario";
        btnNovaAiFormUserScenario.UseVisualStyleBackColor = true;
        btnNovaAiFormUserScenario.Click += new System.EventHandler(this.btnNovaAiFormUserScenario_Click);

        // 
        // btnNovaAiFormHelp
        // 
        resources.ApplyResources(btnNovaAiFormHelp, "btnNovaAiFormHelp");
        btnNovaAiFormHelp.Name = "btnNovaAiFormHelp";
        btnNovaAiFormHelp.UseVisualStyleBackColor = true;
        btnNovaAiFormHelp.Click += new System.EventHandler(this.btnNovaAiFormHelp_Click);
        // 
        // tabPage4
        // 
        tabPage4.Controls.Add(btnImportFile);
        tabPage4.Controls.Add(btnImportFolder);
        resources.ApplyResources(tabPage4, "tabPage4");
        tabPage4.Name = "tabPage4";
        tabPage4.UseVisualStyleBackColor = true;
        // 
        // btnImportFile
        // 
        resources.ApplyResources(btnImportFile, "btnImportFile");
        btnImportFile.Name = "btnImportFile";
        btnImportFile.UseVisualStyleBackColor = true;
        btnImportFile.Click += new System.EventHandler(this.BtnImportFile_ClickAsync);
        // 
        // btnImportFolder
        // 
        resources.ApplyResources(btnImportFolder, "btnImportFolder");
        btnImportFolder.Name = "btnImportFolder";
        btnImportFolder.UseVisualStyleBackColor = true;
        btnImportFolder.Click += new System.EventHandler(this.BtnImportFolder_ClickAsync);
        // 
        // tabPage5
        // 
        tabPage5.Controls.Add(btnSortForm);
        tabPage5.Controls.Add(btnCalculateForm);
        tabPage5.Controls.Add(btnAppendForm);
        tabPage5.Controls.Add(btnJoinForm);
        tabPage5.Controls.Add(btnExtractForm);
        tabPage5.Controls.Add(btnCompileForm);
        tabPage5.Controls.Add(btnComplementForm);
        tabPage5.Controls.Add(btnDuplicatesForm);
        tabPage5.Controls.Add(btnFuzzydupForm);
        tabPage5.Controls.Add(btnGroupExtractForm);
        tabPage5.Controls.Add(btnExtractExcelInfForm);
        tabPage5.Controls.Add(btnImportDriveForm);
        resources.ApplyResources(tabPage5, "tabPage5");
        tabPage5.Name = "tabPage5";
        tabPage5.UseVisualStyleBackColor = true;
        // 
        // btnSortForm
        // 
        resources.ApplyResources(btnSortForm, "btnSortForm");
        btnSortForm.Name = "btnSortForm";
        btnSortForm.UseVisualStyleBackColor = true;
        btnSortForm.Click += new System.EventHandler(this.BtnSortForm_Click);
        // 
        // btnCalculateForm
        // 
        resources.ApplyResources(btnCalculateForm, "btnCalculateForm");
        btnCalculateForm.Name = "btnCalculateForm";
        btnCalculateForm.UseVisualStyleBackColor = true;
        btnCalculateForm.Click += new System.EventHandler(this.BtnCalculateForm_Click);
        // 
        // btnAppendForm
        // 
        resources.ApplyResources(btnAppendForm, "btnAppendForm");
        btnAppendForm.Name = "btnAppendForm";
        btnAppendForm.UseVisualStyleBackColor = true;
        btnAppendForm.Click += new System.EventHandler(this.BtnAppendForm_Click);
        // 
        // btnJoinForm
        // 
        resources.ApplyResources(btnJoinForm, "btnJoinForm");
        btnJoinForm.Name = "btnJoinForm";
        btnJoinForm.UseVisualStyleBackColor = true;
        btnJoinForm.Click += new System.EventHandler(this.BtnJoinForm_Click);
        // 
        // btnExtractForm
        // 
        resources.ApplyResources(btnExtractForm, "btnExtractForm");
        btnExtractForm.Name = "btnExtractForm";
        btnExtractForm.UseVisualStyleBackColor = true;
        btnExtractForm.Click += new System.EventHandler(this.BtnExtractForm_Click);
        // 
        // btnCompileForm
        // 
        resources.ApplyResources(btnCompileForm, "btnCompileForm");
        btnCompileForm.Name = "btnCompileForm";
        btnCompileForm.UseVisualStyleBackColor = true;
        btnCompileForm.Click += new System.EventHandler(this.BtnCompileForm_Click);
        // 
        // btnComplementForm
        // 
        resources.ApplyResources(btnComplementForm, "btnComplementForm");
        btnComplementForm.Name = "btnComplementForm";
        btnComplementForm.UseVisualStyleBackColor = true;
        btnComplementForm.Click += new System.EventHandler(this.BtnCompletement_Click);



        // 
        // btnVerifyForm
        // 
        resources.ApplyResources(btnVerifyForm, "btnVerifyForm");
        btnVerifyForm.Name = "btnVerifyForm";
        btnVerifyForm.UseVisualStyleBackColor = true;
        btnVerifyForm.Click += new System.EventHandler(this.BtnVerify_Click);
        // 
        // btnHistogramForm
        // 
        resources.ApplyResources(btnHistogramForm, "btnHistogramForm");
        btnHistogramForm.Name = "btnHistogramForm";
        btnHistogramForm.UseVisualStyleBackColor = true;
        btnHistogramForm.Click += new System.EventHandler(this.BtnHistogramForm_Click);



        // 
        // btnDuplicatesForm
        // 
        resources.ApplyResources(btnDuplicatesForm, "btnDuplicatesForm");
        btnDuplicatesForm.Name = "btnDuplicatesForm";
        btnDuplicatesForm.UseVisualStyleBackColor = true;
        btnDuplicatesForm.Click += new System.EventHandler(this.BtnDuplicatesForm_Click);
        // 
        // btnFuzzydupForm
        // 
        resources.ApplyResources(btnFuzzydupForm, "btnFuzzydupForm");
        btnFuzzydupForm.Name = "btnFuzzydupForm";
        btnFuzzydupForm.UseVisualStyleBackColor = true;
        btnFuzzydupForm.Click += new System.EventHandler(this.BtnFuzzydup_Click);
        // 
        // btnGroupExtractForm
        // 
        resources.ApplyResources(btnGroupExtractForm, "btnGroupExtractForm");
        btnGroupExtractForm.Name = "btnGroupExtractForm";
        btnGroupExtractForm.UseVisualStyleBackColor = true;
        btnGroupExtractForm.Click += new System.EventHandler(this.BtnGroupExtract_Click);
        // 
        // btnExtractExcelInfForm
        // 
        resources.ApplyResources(btnExtractExcelInfForm, "btnExtractExcelInfForm");
        btnExtractExcelInfForm.Name = "btnExtractExcelInfForm";
        btnExtractExcelInfForm.UseVisualStyleBackColor = true;
        btnExtractExcelInfForm.Click += new System.EventHandler(this.BtnExtractExcelInformation_Click);
        // 
        // btnImportDriveForm
        // 
        resources.ApplyResources(btnImportDriveForm, "btnImportDriveForm");
        btnImportDriveForm.Name = "btnImportDriveForm";
        btnImportDriveForm.UseVisualStyleBackColor = true;
        btnImportDriveForm.Click += new System.EventHandler(this.BtnImportDrive_ClickAsync);

        // 
        // btnDeviationForm
        // 
        resources.ApplyResources(btnDeviationForm, "btnDeviationForm");
        btnDeviationForm.Name = "btnDeviationForm";
        btnDeviationForm.UseVisualStyleBackColor = true;
        btnDeviationForm.Click += new System.EventHandler(this.BtnDeviation_Click);
        // 
        // tabPage6
        // 
        tabPage6.Controls.Add(btnSequenceForm);
        tabPage6.Controls.Add(btnAGEForm);
        tabPage6.Controls.Add(btnExportForm);
        tabPage6.Controls.Add(btnCrossTable);
        tabPage6.Controls.Add(btnSummaryForm);
        tabPage6.Controls.Add(btnDeviationForm);
        resources.ApplyResources(tabPage6, "tabPage6");
        tabPage6.Name = "tabPage6";
        tabPage6.UseVisualStyleBackColor = true;
        // 
        // btnSequenceForm
        // 
        resources.ApplyResources(btnSequenceForm, "btnSequenceForm");
        btnSequenceForm.Name = "btnSequenceForm";
        btnSequenceForm.UseVisualStyleBackColor = true;
        btnSequenceForm.Click += new System.EventHandler(this.BtnSequenceForm_Click);
        // 
        // btnAGEForm
        // 
        resources.ApplyResources(btnAGEForm, "btnAGEForm");
        btnAGEForm.Name = "btnAGEForm";
        btnAGEForm.UseVisualStyleBackColor = true;
        btnAGEForm.Click += new System.EventHandler(this.BtnAGEForm_Click);
        // 
        // btnExportForm
        // 
        resources.ApplyResources(btnExportForm, "btnExportForm");
        btnExportForm.Name = "btnExportForm";
        btnExportForm.UseVisualStyleBackColor = true;
        btnExportForm.Click += new System.EventHandler(this.BtnExportForm_Click);
        // 
        // btnCrossTable
        // 
        resources.ApplyResources(btnCrossTable, "btnCrossTable");
        btnCrossTable.Name = "btnCrossTable";
        btnCrossTable.UseVisualStyleBackColor = true;
        btnCrossTable.Click += new System.EventHandler(this.BtnCrossTable_Click);
        // 
        // btnSummaryForm
        // 
        resources.ApplyResources(btnSummaryForm, "btnSummaryForm");
        btnSummaryForm.Name = "btnSummaryForm";
        btnSummaryForm.UseVisualStyleBackColor = true;
        btnSummaryForm.Click += new System.EventHandler(this.BtnSummaryForm_Click);
        // 
        // btnGroupSum
        // 
        resources.ApplyResources(btnGroupSum, "btnGroupSum");
        btnGroupSum.Name = "btnGroupSum";
        btnGroupSum.UseVisualStyleBackColor = true;
        btnGroupSum.Click += new System.EventHandler(this.BtnSyntheticForm_Click);
        // 
        // btnGaps
        // 
        resources.ApplyResources(btnGaps, "btnGaps");
        btnGaps.Name = "btnGaps";
        btnGaps.UseVisualStyleBackColor = true;
        btnGaps.Click += new System.EventHandler(this.BtnGapsForm_Click);
        // 
        // btnBenford
        // 
        resources.ApplyResources(btnBenford, "btnBenford");
        btnBenford.Name = "btnBenford";
        btnBenford.UseVisualStyleBackColor = true;
        btnBenford.Click += new System.EventHandler(this.BtnBenfordForm_Click);
        // 
        // tabPage1
        // 
        tabPage1.Controls.Add(btnSampleEvaluationForm);
        tabPage1.Controls.Add(btnSampleForm);
        resources.ApplyResources(tabPage1, "tabPage1");
        tabPage1.Name = "tabPage1";
        tabPage1.UseVisualStyleBackColor = true;
        // 
        // btnSampleEvaluationForm
        // 
        resources.ApplyResources(btnSampleEvaluationForm, "btnSampleEvaluationForm");
        btnSampleEvaluationForm.Name = "btnSampleEvaluationForm";
        btnSampleEvaluationForm.UseVisualStyleBackColor = true;
        btnSampleEvaluationForm.Click += new System.EventHandler(this.BtnSampleEvaluationForm_Click);
        // 
        // btnSampleForm
        // 
        resources.ApplyResources(btnSampleForm, "btnSampleForm");
        btnSampleForm.Name = "btnSampleForm";
        btnSampleForm.UseVisualStyleBackColor = true;
        btnSampleForm.Click += new System.EventHandler(this.BtnSampleForm_Click);
        // 
        // btnDocument
        // 
        resources.ApplyResources(btnDocument, "btnDocument");
        btnDocument.Name = "btnDocument";
        btnDocument.UseVisualStyleBackColor = true;
        btnDocument.Click += new System.EventHandler(this.BtnDocument_Click);
        // 
        // btnChartForm
        // 
        resources.ApplyResources(btnChartForm, "btnChartForm");
        btnChartForm.Name = "btnChartForm";
        btnChartForm.UseVisualStyleBackColor = true;
        btnChartForm.Click += new System.EventHandler(this.BtnChart_Click);
        // 
        // btnOpenChartForm
        // 
        resources.ApplyResources(btnOpenChartForm, "btnOpenChartForm");
        btnOpenChartForm.Name = "btnOpenChartForm";
        btnOpenChartForm.UseVisualStyleBackColor = true;
        btnOpenChartForm.Click += new System.EventHandler(this.BtnOpenChart_Click);
        // 
        // btnFolderExport
        // 
        resources.ApplyResources(btnFolderExport, "btnFolderExport");
        btnFolderExport.Name = "btnFolderExport";
        btnFolderExport.UseVisualStyleBackColor = true;
        btnFolderExport.Click += new System.EventHandler(this.BtnFolderExport_Click);
        // 
        // btnTemplateImport
        // 
        resources.ApplyResources(btnTemplateImport, "btnTemplateImport");
        btnTemplateImport.Name = "btnTemplateImport";
        btnTemplateImport.UseVisualStyleBackColor = true;
        btnTemplateImport.Click += new System.EventHandler(this.BtnTemplateImport_Click);
        // 
        // btnKeywordExtract
        // 
        resources.ApplyResources(btnKeywordExtract, "btnKeywordExtract");
        btnKeywordExtract.Name = "btnKeywordExtract";
        btnKeywordExtract.UseVisualStyleBackColor = true;
        btnKeywordExtract.Click += new System.EventHandler(this.BtnKeywordExtract_Click);
        // 
        // panel1
        // 
        panel1.BackColor = System.Drawing.Color.White;
        panel1.Controls.Add(btnExpandLess);
        panel1.Controls.Add(btnExpandMore);
        resources.ApplyResources(panel1, "panel1");
        panel1.Name = "panel1";
        // 
        // btnExpandLess
        // 
        btnExpandLess.Cursor = System.Windows.Forms.Cursors.Hand;
        resources.ApplyResources(btnExpandLess, "btnExpandLess");
        btnExpandLess.Name = "btnExpandLess";
        btnExpandLess.TabStop = false;
        btnExpandLess.Click += new System.EventHandler(this.BtnExpandLess_Click);
        // 
        // btnScrollRight
        // 
        resources.ApplyResources(btnScrollRight, "btnScrollRight");
        btnScrollRight.Name = "btnScrollRight";
        panelScrollRight.Controls.Add(btnScrollRight);
        panelScrollRight.Name = "panelScrollRight";
        panelScrollRight.Dock = DockStyle.Right;
        btnScrollRight.Dock = DockStyle.Fill;
        btnScrollRight.Click += new System.EventHandler(this.BtnScrollRight_Click);
        // 
        // btnScriptingFormTab1
        // 
        resources.ApplyResources(btnScriptingFormTab1, "btnScriptingFormTab1");
        btnScriptingFormTab1.Name = "btnScriptingFormTab1";
        btnScriptingFormTab1.UseVisualStyleBackColor = true;
        btnScriptingFormTab1.Click += new System.EventHandler(this.BtnScriptingForm_Click);
        // 
        // btnScriptingFormTab3
        // 
        resources.ApplyResources(btnScriptingFormTab3, "btnScriptingFormTab3");
        btnScriptingFormTab3.Name = "btnScriptingFormTab3";
        btnScriptingFormTab3.UseVisualStyleBackColor = true;
        btnScriptingFormTab3.Click += new System.EventHandler(this.BtnScriptingForm_Click);
        // 
        // btnScriptingFormTab4
        // 
        resources.ApplyResources(btnScriptingFormTab4, "btnScriptingFormTab4");
        btnScriptingFormTab4.Name = "btnScriptingFormTab4";
        btnScriptingFormTab4.UseVisualStyleBackColor = true;
        btnScriptingFormTab4.Click += new System.EventHandler(this.BtnScriptingForm_Click);
        // 
        // btnScriptingFormTab5
        // 
        resources.ApplyResources(btnScriptingFormTab5, "btnScriptingFormTab5");
        btnScriptingFormTab5.Name = "btnScriptingFormTab5";
        btnScriptingFormTab5.UseVisualStyleBackColor = true;
        btnScriptingFormTab5.Click += new System.EventHandler(this.BtnScriptingForm_Click);
        // 
        // btnScriptingFormTab6
        // 
        resources.ApplyResources(btnScriptingFormTab6, "btnScriptingFormTab6");
        btnScriptingFormTab6.Name = "btnScriptingFormTab6";
        btnScriptingFormTab6.UseVisualStyleBackColor = true;
        btnScriptingFormTab6.Click += new System.EventHandler(this.BtnScriptingForm_Click);
        // 
        // btnScriptingFormTabNova
        // 
        resources.ApplyResources(btnScriptingFormTabNova, "btnScriptingFormTabNova");
        btnScriptingFormTabNova.Name = "btnScriptingFormTabNova";
        btnScriptingFormTabNova.UseVisualStyleBackColor = true;
        btnScriptingFormTabNova.Click += new System.EventHandler(this.BtnScriptingForm_Click);
        // 
        // btnScrollLeft
        // 
        resources.ApplyResources(btnScrollLeft, "btnScrollLeft");
        btnScrollLeft.Name = "btnScrollLeft";
        resources.ApplyResources(panelScrollLeft, "panelScrollLeft");
        panelScrollLeft.Controls.Add(btnScrollLeft);
        panelScrollLeft.Name = "panelScrollLeft";
        panelScrollLeft.Dock = DockStyle.Left;

        btnScrollLeft.Dock = DockStyle.Fill;
        btnScrollLeft.Click += new System.EventHandler(this.BtnScrollLeft_Click);
        // 
        // btnExpandMore
        // 
        btnExpandMore.Cursor = System.Windows.Forms.Cursors.Hand;
        resources.ApplyResources(btnExpandMore, "btnExpandMore");
        btnExpandMore.Name = "btnExpandMore";
        btnExpandMore.TabStop = false;
        btnExpandMore.Click += new System.EventHandler(this.BtnExpandMore_Click);
        // 
        // btnStratifyForm
        // 
        resources.ApplyResources(btnStratifyForm, "btnStratifyForm");
        btnStratifyForm.Name = "btnStratifyForm";
        btnStratifyForm.UseVisualStyleBackColor = true;
        btnStratifyForm.Click += new System.EventHandler(this.BtnStratifyForm_Click);
        // 
        // btnTextSplit
        // 
        resources.ApplyResources(btnTextSplit, "btnTextSplit");
        btnTextSplit.Name = "btnTextSplit";
        btnTextSplit.UseVisualStyleBackColor = true;
        btnTextSplit.Click += new System.EventHandler(this.BtnTextSplit_Click);
        // 
        // btnVStack
        // 
        resources.ApplyResources(btnVStack, "btnVStack");
        btnVStack.Name = "btnVStack";
        btnVStack.UseVisualStyleBackColor = true;
        btnVStack.Click += new System.EventHandler(this.BtnVStack_Click);
        // 
        // pnContent
        // 
        pnContent.Controls.Add(splitContainer1);
        resources.ApplyResources(pnContent, "pnContent");
        pnContent.Name = "pnContent";
        // 
        // featureDescription
        // 
        featureDescription.Name = "featureDescription";
        resources.ApplyResources(featureDescription, "featureDescription");
        featureDescription.Click += new System.EventHandler(FeatureDescription_Click);
        // 
        // toolSettingMenuApp
        //
        // 
        toolSettingMenuApp.Name = "toolSettingMenuApp";
        toolSettingMenuApp.Text = GarbeRa.UI.Properties.Languages.ToolSettingMenuItemText;
        toolSettingMenuApp.DropDownItems.Add(environmentSettings);
        toolSettingMenuApp.DropDownItems.Add(languageToolStripMenuItem);
        toolSettingMenuApp.DropDownItems.Add(chartDefaultSettings);

        environmentSettings.Name = "environmentSettings";
        environmentSettings.Text = GarbeRa.UI.Properties.Languages.EnvironmentSettings;
        environmentSettings.Click += new System.EventHandler(this.MenuSettingProject_Click);

        resources.ApplyResources(toolSettingMenuApp, "toolSettingMenuApp");

        chartDefaultSettings.Name = "chartDefaultSettings";
        chartDefaultSettings.Text = GarbeRa.UI.Properties.Languages.ChartDefaultSettingsFormTitle;
        chartDefaultSettings.Click += new System.EventHandler(this.ChartDefaultSetting_Click);

        resources.ApplyResources(toolSettingMenuApp, "toolSettingMenuApp");
        // 
        // MainForm
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        Controls.Add(pnContent);
        Controls.Add(panelToolbar);
        Controls.Add(menuStrip1);
        MainMenuStrip = menuStrip1;
        Name = "MainForm";
        WindowState = System.Windows.Forms.FormWindowState.Maximized;
        FormClosing += new System.Windows.Forms.FormClosingEventHandler(MainForm_FormClosing);
        FormClosed += new System.Windows.Forms.FormClosedEventHandler(MainForm_FormClosed);
        Load += new System.EventHandler(MainForm_Load);
        Shown += new System.EventHandler(MainForm_Shown);
        splitContainer1.Panel1.ResumeLayout(false);
        splitContainer1.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(splitContainer1)).EndInit();
        splitContainer1.ResumeLayout(false);
        splitContainer2.Panel1.ResumeLayout(false);
        splitContainer2.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(splitContainer2)).EndInit();
        splitContainer2.ResumeLayout(false);
        panelNavigationHeader.ResumeLayout(false);
        flpNavButtons.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(btnRefreshTree)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(btnDeleteObj)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(btnRename)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(btnCreateScript)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(btnCreateFolder)).EndInit();
        menuStrip1.ResumeLayout(false);
        menuStrip1.PerformLayout();
        panelToolbar.ResumeLayout(false);
        panelToolbarContent.ResumeLayout(false);
        RibonMenu.ResumeLayout(false);
        tabPage3.ResumeLayout(false);
        tabPage4.ResumeLayout(false);
        tabPage5.ResumeLayout(false);
        tabPage6.ResumeLayout(false);
        tabPage1.ResumeLayout(false);
        tabPageNova.ResumeLayout(false);
        panel1.ResumeLayout(false);
        panelNova.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)btnExpandLess).EndInit();
        ((System.ComponentModel.ISupportInitialize)btnExpandMore).EndInit();
        pnContent.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
