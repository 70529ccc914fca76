/*
 * Builds the main window once the designer has created its controls. It rescales sizes to the
 * display's DPI, joins the navigator tree and the tabbed editor area through events, subscribes
 * the form to event-bus messages, and configures and lays out the ribbon buttons on each tab page
 * in rows. Layout is computed once and in order: each button after the first in a row takes its X
 * from the previous button's X plus that button's width plus 5, so a button's text, image and
 * AutoSize must be set before the next button reads its width. The form also adds a search icon to
 * the navigator header and sets up hidden scroll arrows with a 100 ms timer. It shows the chart
 * features only when a decrypted setting reads exactly "True", and finally hands itself to the UI
 * service.
 */
using System.Drawing.Imaging;
using System.Net.Http.Headers;
using System.Text.Json;
using GarbeRa.Services.Core;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Models;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.TalraRen.Treeview;
using GarbeRa.UI.Utils;
using static GarbeRa.UI.TalraRen.CustomControl.MIVENORTabControlV2;

namespace GarbeRa.UI.Forms;

public partial class MainForm : Form
{
    private List<string> _openTableFull = [];
    private bool _isCloseApp = true;
    private int _toolbarContentHeight = 40;
    public List<VersionListModel> VersionListModel { get; set; } = [];

    public List<UserInfoReadMessageListModel> UserInfoReadMessageListModel { get; set; } = [];

    /// <summary>
    /// Created together with the form; the constructor neither sizes it nor adds it to any
    /// container.
    /// </summary>
    private TextProgressBar textProgress = new TextProgressBar();
    /// <summary>
    /// Minimum width of the result-grid pane, in logical pixels. The constructor scales it for
    /// Panel2MinSize and also adds 300 to it for the initial splitter position, so changing it
    /// moves both.
    /// </summary>
    private int minPanel2Width = 300;
    private string _novaMode = "default";

    /// <summary>
    /// Runs on the UI thread before the form is shown, so every width, height and location read
    /// here comes from the designer layout and the current DPI, not from the final window size.
    /// </summary>
    public MainForm()
    {
        // Must stay first: the tree, split containers and ribbon buttons used below exist only
        // after this call.
        InitializeComponent();

        // Khởi tạo đa ngôn ngữ
        SetMultipleLanguages();

        // The toolbar height is given in logical pixels and converted to device pixels for the
        // form's DPI. Code that reads _toolbarContentHeight later gets the scaled value, so it
        // must not be scaled again.
        _toolbarContentHeight = FunctionUtils.GetPixel(_toolbarContentHeight, this);
        // The navigation header is 30 logical pixels, scaled the same way as the toolbar height so
        // that both follow the form's DPI.
        panelNavigationHeader.Height = FunctionUtils.GetPixel(30, this);
        // Restores the splitter position saved in the app settings; the value is used as stored,
        // without passing through GetPixel.
        splitContainer1.SplitterDistance = AppSettingUtils.LastSplitterContainerDistance;

        // The width and height of the ribbon tabs are scaled separately against RibonMenu itself,
        // so the tab strip follows the DPI of the control that draws it.
        RibonMenu.ItemSize = new Size(FunctionUtils.GetPixel(RibonMenu.ItemSize.Width, RibonMenu), FunctionUtils.GetPixel(RibonMenu.ItemSize.Height, RibonMenu));
        // Scroll step for the ribbon, 20 logical pixels scaled against RibonMenu. It is kept in a
        // field so the scroll handlers work with the device-pixel value.
        pixelScroll = FunctionUtils.GetPixel(20, RibonMenu);

        // A Windows Forms timer raises Tick on the UI thread, so ScrollTimer_Tick can touch
        // controls directly. The timer is created and wired here but not started.
        scrollTimer = new System.Windows.Forms.Timer();
        scrollTimer.Interval = 100; // milliseconds
        scrollTimer.Tick += ScrollTimer_Tick;

        // Fifteen designer buttons go through ScaleImageButton before any layout below reads their
        // sizes; the buttons configured later in this constructor are not passed to it.
        ScaleImageButton(btnCreatProject);
        ScaleImageButton(btnOpenProject);
        ScaleImageButton(btnImportFile);
        ScaleImageButton(btnImportFolder);
        ScaleImageButton(btnExtractForm);
        ScaleImageButton(btnJoinForm);
        ScaleImageButton(btnAppendForm);
        ScaleImageButton(btnCalculateForm);
        ScaleImageButton(btnSortForm);
        ScaleImageButton(btnSummaryForm);
        ScaleImageButton(btnCrossTable);
        ScaleImageButton(btnExportForm);
        ScaleImageButton(btnMainTainTable);
        ScaleImageButton(btnAddBatch);
        ScaleImageButton(btnBatchEditing);

        HideButtonHeaderSidebar();

        //Su kien context menu cua treeview
        navigatorTreeView.OnClickItemEditMenuTrip = this.OnClickItemEditMenuTrip;
        // These callbacks are assigned with = rather than subscribed with +=, so each slot holds
        // only this form's handler and any later assignment replaces it.
        navigatorTreeView.OnClickItemDeleteMenuTrip = this.OnClickItemDeleteMenuTrip;
        navigatorTreeView.OnClickItemDeleteMenuTripForReference = this.OnClickItemDeleteMenuTripForReference;
        navigatorTreeView.OnClickItemRefreshMenuTripForReference = this.OnClickItemRefreshMenuTripForReference;
        navigatorTreeView.OnClickItemPasteMenuTrip = this.OnClickItemPasteMenuTrip;
        navigatorTreeView.OnClickItemCreateScriptMenuTrip = this.OnClickItemCreateScriptMenuTrip;
        // The tree keeps its own key handler. Because KeyPreview is turned on further down, the
        // form's MainForm_KeyDown sees each key before this handler does.
        navigatorTreeView.KeyDown += NavigatorTreeView_KeyDown;
        //Tao tabpage
        _tabControlV2 = new MIVENORTabControlV2
        {
            Dock = DockStyle.Top,
            Height = FunctionUtils.GetPixel(31, this)
        };
        // The tab control exposes its page area as a separate panel, which is placed in the upper
        // pane of splitContainer2 next to the tab strip itself.
        var contentTabPage = _tabControlV2.ContentPanel;
        contentTabPage.Dock = DockStyle.Fill;
        // The Fill panel must be added before the Top-docked strip. WinForms docks children from
        // the last added back to the first, so the strip claims its top band first and the content
        // fills what is left; swapping the two lines would let the content cover the strip.
        splitContainer2.Panel1.Controls.Add(contentTabPage);
        splitContainer2.Panel1.Controls.Add(_tabControlV2);
        // Selecting a tab raises TabSelected. A request from the tab strip to open a node goes to
        // the same handler the tree uses for a double-click, so both paths open items the same
        // way.
        _tabControlV2.TabSelected += TabControlV2_TabSelected;
        // Đăng ký sự kiện DoubleClickNode
        _tabControlV2.OpenNode += NavigatorTreeView_DoubleClickNode;
        // From here on the tree reaches the tab control only through its events. The lambdas read
        // the _tabControlV2 field each time they run, while method-group subscriptions such as
        // ReloadDataTableView bind to the instance that exists now, so replacing _tabControlV2
        // later would redirect only the lambdas.
        navigatorTreeView.SaveScriptTabPage += (node, isRequireConfirm) => _tabControlV2.SaveScriptTabPage(node, isRequireConfirm);
        navigatorTreeView.RemoveTabPage += model => _tabControlV2.CloseTabPage(model);
        navigatorTreeView.ReloadDataTableView += _tabControlV2.ReloadDataTableView;
        // GetTabIds returns a value; if more handlers were ever added, invoking the event would
        // return only the last handler's result.
        navigatorTreeView.GetTabIds += () => _tabControlV2.GetAllTabIds();
        navigatorTreeView.UpdateTabId += (oldPath, newNode) => _tabControlV2.UpdateTabId(oldPath, newNode);
        navigatorTreeView.HandleLoadingScript += (tabName, filePath) => _tabControlV2.ShowLoadingScriptEditor(tabName, filePath);
        navigatorTreeView.ExpandNodeTabPage += _tabControlV2.ExpandNodeTabPage;

        // Registers the form for three message names on the shared event bus. The names are plain
        // strings, so the compiler cannot catch a spelling difference between sender and receiver.
        EventBusService.Instance.Register(this, "HandleAfterImport");
        EventBusService.Instance.Register(this, "HandleScriptSuccess");
        EventBusService.Instance.Register(this, "RefreshTreeNode");

        #region Resize size, location control

        // Each ribbon button below gets the same treatment: localized text, an icon placed before
        // the text, left alignment and a stretched background layout. Most also switch on AutoSize
        // and copy their height from a neighbouring button, so every row keeps one height while
        // the widths follow the text.
        btnAGEForm.Text = Languages.Common_Age;
        btnAGEForm.Image = Resources.icon_age;
        btnAGEForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnAGEForm.BackgroundImageLayout = ImageLayout.Stretch;
        btnAGEForm.TextAlign = ContentAlignment.MiddleLeft;

        btnSampleEvaluationForm.Image = Resources.Evaluation_of_samples;
        btnSampleEvaluationForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnSampleEvaluationForm.BackgroundImageLayout = ImageLayout.Stretch;
        btnSampleEvaluationForm.TextAlign = ContentAlignment.MiddleLeft;

        // btnCompileForm copies its height from btnSortForm, which went through ScaleImageButton
        // above. btnComplementForm and btnDuplicatesForm then copy from btnCompileForm, and
        // further buttons copy from those, so this height carries down a chain.
        btnCompileForm.Text = Languages.Compile_language;
        btnCompileForm.Image = Resources.icon_compile;
        btnCompileForm.AutoSize = true;
        btnCompileForm.Height = btnSortForm.Size.Height;
        btnCompileForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnCompileForm.BackgroundImageLayout = ImageLayout.Stretch;
        btnCompileForm.TextAlign = ContentAlignment.MiddleLeft;
        // Adding the button to a tab page makes that page its parent. A control has a single
        // parent, so this also takes it out of any container it was in before.
        tabPage5.Controls.Add(btnCompileForm);

        // Tab pages 1, 3, 4, 5, 6 and Nova each get their own scripting button at (6, 5), which
        // starts that page's row. This start point is a literal and is not passed through
        // GetPixel, unlike the sizes above.
        btnScriptingFormTab1.AutoSize = true;
        // Tab 1's scripting button takes its height from btnSampleForm, while the other five copy
        // btnSummaryForm.
        btnScriptingFormTab1.Height = btnSampleForm.Size.Height;
        btnScriptingFormTab1.Text = Languages.btnScripting;
        btnScriptingFormTab1.Image = Resources.icon_scripting;
        btnScriptingFormTab1.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnScriptingFormTab1.BackgroundImageLayout = ImageLayout.Stretch;
        btnScriptingFormTab1.TextAlign = ContentAlignment.MiddleLeft;
        btnScriptingFormTab1.Location = new Point(6, 5);
        tabPage1.Controls.Add(btnScriptingFormTab1);

        btnScriptingFormTab3.AutoSize = true;
        btnScriptingFormTab3.Height = btnSummaryForm.Size.Height;
        btnScriptingFormTab3.Text = Languages.btnScripting;
        btnScriptingFormTab3.Image = Resources.icon_scripting;
        btnScriptingFormTab3.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnScriptingFormTab3.BackgroundImageLayout = ImageLayout.Stretch;
        btnScriptingFormTab3.TextAlign = ContentAlignment.MiddleLeft;
        btnScriptingFormTab3.Location = new Point(6, 5);
        tabPage3.Controls.Add(btnScriptingFormTab3);

        btnScriptingFormTab4.AutoSize = true;
        btnScriptingFormTab4.Height = btnSummaryForm.Size.Height;
        btnScriptingFormTab4.Text = Languages.btnScripting;
        btnScriptingFormTab4.Image = Resources.icon_scripting;
        btnScriptingFormTab4.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnScriptingFormTab4.BackgroundImageLayout = ImageLayout.Stretch;
        btnScriptingFormTab4.TextAlign = ContentAlignment.MiddleLeft;
        btnScriptingFormTab4.Location = new Point(6, 5);
        tabPage4.Controls.Add(btnScriptingFormTab4);

        btnScriptingFormTab5.AutoSize = true;
        btnScriptingFormTab5.Height = btnSummaryForm.Size.Height;
        btnScriptingFormTab5.Text = Languages.btnScripting;
        btnScriptingFormTab5.Image = Resources.icon_scripting;
        btnScriptingFormTab5.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnScriptingFormTab5.BackgroundImageLayout = ImageLayout.Stretch;
        btnScriptingFormTab5.TextAlign = ContentAlignment.MiddleLeft;
        btnScriptingFormTab5.Location = new Point(6, 5);
        tabPage5.Controls.Add(btnScriptingFormTab5);

        btnScriptingFormTab6.AutoSize = true;
        btnScriptingFormTab6.Height = btnSummaryForm.Size.Height;
        btnScriptingFormTab6.Text = Languages.btnScripting;
        btnScriptingFormTab6.Image = Resources.icon_scripting;
        btnScriptingFormTab6.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnScriptingFormTab6.BackgroundImageLayout = ImageLayout.Stretch;
        btnScriptingFormTab6.TextAlign = ContentAlignment.MiddleLeft;
        btnScriptingFormTab6.Location = new Point(6, 5);
        tabPage6.Controls.Add(btnScriptingFormTab6);

        // The Nova tab's scripting button starts the row that the three hidden Nova buttons are
        // chained onto further down.
        btnScriptingFormTabNova.AutoSize = true;
        btnScriptingFormTabNova.Height = btnSummaryForm.Size.Height;
        btnScriptingFormTabNova.Text = Languages.btnScripting;
        btnScriptingFormTabNova.Image = Resources.icon_scripting;
        btnScriptingFormTabNova.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnScriptingFormTabNova.BackgroundImageLayout = ImageLayout.Stretch;
        btnScriptingFormTabNova.TextAlign = ContentAlignment.MiddleLeft;
        btnScriptingFormTabNova.Location = new Point(6, 5);
        tabPageNova.Controls.Add(btnScriptingFormTabNova);

        // btnGroupSum and the other tabPage6 analysis buttons get their parent here. They are
        // positioned only later, once every width they depend on is settled.
        btnGroupSum.AutoSize = true;
        btnGroupSum.Height = btnExportForm.Size.Height;
        btnGroupSum.Image = Resources.icon_synthetic;
        btnGroupSum.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnGroupSum.BackgroundImageLayout = ImageLayout.Stretch;
        btnGroupSum.TextAlign = ContentAlignment.MiddleLeft;
        btnGroupSum.Text = Languages.Synthetic_language;
        tabPage6.Controls.Add(btnGroupSum);

        btnGaps.AutoSize = true;
        btnGaps.Height = btnExportForm.Size.Height;
        btnGaps.Image = Resources.icon_gap;
        btnGaps.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnGaps.BackgroundImageLayout = ImageLayout.Stretch;
        btnGaps.TextAlign = ContentAlignment.MiddleLeft;
        btnGaps.Text = Languages.btnGaps;
        tabPage6.Controls.Add(btnGaps);

        btnBenford.AutoSize = true;
        btnBenford.Height = btnExportForm.Size.Height;
        btnBenford.Image = Resources.icon_benford;
        btnBenford.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnBenford.BackgroundImageLayout = ImageLayout.Stretch;
        btnBenford.TextAlign = ContentAlignment.MiddleLeft;
        btnBenford.Text = Languages.btnBenford;
        tabPage6.Controls.Add(btnBenford);

        // btnSampleForm keeps the text it already has; only its image and layout properties are
        // set. It is positioned right after Tab 1's scripting button below.
        btnSampleForm.Image = Resources.icon_sample;
        btnSampleForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnSampleForm.BackgroundImageLayout = ImageLayout.Stretch;
        btnSampleForm.TextAlign = ContentAlignment.MiddleLeft;

        btnComplementForm.Text = Languages.btnComplement;
        btnComplementForm.Image = Resources.icon_complement;
        btnComplementForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnComplementForm.BackgroundImageLayout = ImageLayout.Stretch;
        btnComplementForm.TextAlign = ContentAlignment.MiddleLeft;
        btnComplementForm.AutoSize = true;
        btnComplementForm.Height = btnCompileForm.Size.Height;
        tabPage5.Controls.Add(btnComplementForm);

        btnVerifyForm.AutoSize = true;
        btnVerifyForm.Height = btnExportForm.Size.Height;
        btnVerifyForm.Image = Resources.icon_verify;
        btnVerifyForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnVerifyForm.BackgroundImageLayout = ImageLayout.Stretch;
        btnVerifyForm.TextAlign = ContentAlignment.MiddleLeft;
        btnVerifyForm.Text = Languages.btnVerify;
        tabPage6.Controls.Add(btnVerifyForm);

        btnDuplicatesForm.Text = Languages.btnDuplicates;
        btnDuplicatesForm.Image = Resources.icon_duplicate;
        btnDuplicatesForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnDuplicatesForm.BackgroundImageLayout = ImageLayout.Stretch;
        btnDuplicatesForm.TextAlign = ContentAlignment.MiddleLeft;
        btnDuplicatesForm.AutoSize = true;
        btnDuplicatesForm.Height = btnCompileForm.Size.Height;
        tabPage6.Controls.Add(btnDuplicatesForm);

        btnFuzzydupForm.Text = Languages.btnFuzzydup;
        btnFuzzydupForm.Image = Resources.icon_fuzzydup;
        btnFuzzydupForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnFuzzydupForm.BackgroundImageLayout = ImageLayout.Stretch;
        btnFuzzydupForm.TextAlign = ContentAlignment.MiddleLeft;
        btnFuzzydupForm.AutoSize = true;
        btnFuzzydupForm.Height = btnComplementForm.Size.Height;
        tabPage6.Controls.Add(btnFuzzydupForm);


        btnGroupExtractForm.Text = Languages.btnGroupExtract;
        btnGroupExtractForm.Image = Resources.icon_group_extract;
        btnGroupExtractForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnGroupExtractForm.BackgroundImageLayout = ImageLayout.Stretch;
        btnGroupExtractForm.TextAlign = ContentAlignment.MiddleLeft;
        btnGroupExtractForm.AutoSize = true;
        btnGroupExtractForm.Height = btnComplementForm.Size.Height;
        tabPage5.Controls.Add(btnGroupExtractForm);

        // btnExtractExcelInfForm is added to tabPage4. Its final position comes later, from the
        // template import button on the same page.
        btnExtractExcelInfForm.Text = Languages.btnExtractExcelInf;
        btnExtractExcelInfForm.Image = Resources.icon_extract_excel_information;
        btnExtractExcelInfForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnExtractExcelInfForm.BackgroundImageLayout = ImageLayout.Stretch;
        btnExtractExcelInfForm.TextAlign = ContentAlignment.MiddleLeft;
        btnExtractExcelInfForm.AutoSize = true;
        btnExtractExcelInfForm.Height = btnGroupExtractForm.Size.Height;
        tabPage4.Controls.Add(btnExtractExcelInfForm);

        btnDeviationForm.Text = Languages.btnDeviation;
        btnDeviationForm.Image = Resources.icon_deviation;
        btnDeviationForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnDeviationForm.BackgroundImageLayout = ImageLayout.Stretch;
        btnDeviationForm.TextAlign = ContentAlignment.MiddleLeft;
        btnDeviationForm.AutoSize = true;
        btnDeviationForm.Height = btnVerifyForm.Size.Height;
        tabPage6.Controls.Add(btnDeviationForm);

        // From here each button is placed to the right of the one before it, with a 5-pixel gap
        // and the same Y. For example, if btnScriptingFormTab6 sits at X 6 with width 90,
        // btnSummaryForm lands at 6 + 5 + 90 = 101. Widths are read at this moment, so a later
        // change in text or width does not move the buttons that follow.
        btnSummaryForm.Location = new Point(btnScriptingFormTab6.Location.X + 5 + btnScriptingFormTab6.Width, btnScriptingFormTab6.Location.Y);
        btnCrossTable.Location = new Point(btnSummaryForm.Location.X + 5 + btnSummaryForm.Width, btnSummaryForm.Location.Y);
        // Tab 1 row: scripting, sample, then sample evaluation.
        btnSampleForm.Location = new Point(btnScriptingFormTab1.Location.X + 5 + btnScriptingFormTab1.Width, btnScriptingFormTab1.Location.Y);
        btnSampleEvaluationForm.Location = new Point(btnSampleForm.Location.X + 5 + btnSampleForm.Width, btnSampleForm.Location.Y);
        // The tab 5 row starts here: scripting, extract, join, append, calculate, sort, compile,
        // complement and group extract, with keyword extract, text split and VStack added further
        // down.
        btnExtractForm.Location = new Point(btnScriptingFormTab5.Location.X + 5 + btnScriptingFormTab5.Width, btnScriptingFormTab5.Location.Y);
        // The tab 4 row: scripting, import file and import folder, with template import and Excel
        // information extraction added further down.
        btnImportFile.Location = new Point(btnScriptingFormTab4.Location.X + 5 + btnScriptingFormTab4.Width, btnScriptingFormTab4.Location.Y);
        btnImportFolder.Location = new Point(btnImportFile.Location.X + 5 + btnImportFile.Width, btnImportFile.Location.Y);
        // The tab 3 row: scripting, create project, open project and maintain table, then the
        // batch, document and reference buttons, and last the chart button when it is enabled.
        btnCreatProject.Location = new Point(btnScriptingFormTab3.Location.X + 5 + btnScriptingFormTab3.Width, btnScriptingFormTab3.Location.Y);
        btnOpenProject.Location = new Point(btnCreatProject.Location.X + 5 + btnCreatProject.Width, btnCreatProject.Location.Y);
        btnMainTainTable.Location = new Point(btnOpenProject.Location.X + 5 + btnOpenProject.Width, btnOpenProject.Location.Y);
        btnJoinForm.Location = new Point(btnExtractForm.Location.X + 5 + btnExtractForm.Width, btnExtractForm.Location.Y);
        btnAppendForm.Location = new Point(btnJoinForm.Location.X + 5 + btnJoinForm.Width, btnJoinForm.Location.Y);
        btnCalculateForm.Location = new Point(btnAppendForm.Location.X + 5 + btnAppendForm.Width, btnAppendForm.Location.Y);
        btnSortForm.Location = new Point(btnCalculateForm.Location.X + 5 + btnCalculateForm.Width, btnCalculateForm.Location.Y);
        btnCompileForm.Location = new Point(btnSortForm.Location.X + 5 + btnSortForm.Width, btnSortForm.Location.Y);
        btnComplementForm.Location = new Point(btnCompileForm.Location.X + 5 + btnCompileForm.Width, btnCompileForm.Location.Y);
        // btnGroupSum and btnAGEForm continue the tabPage6 row after the cross table. The rest of
        // that row is placed at the end of the region because it starts from btnAGEForm.
        btnGroupSum.Location = new Point(btnCrossTable.Location.X + 5 + btnCrossTable.Width, btnCrossTable.Location.Y);
        btnAGEForm.Location = new Point(btnGroupSum.Location.X + btnGroupSum.Width + 5, btnGroupSum.Location.Y);
        btnGroupExtractForm.Location = new Point(btnComplementForm.Location.X + 5 + btnComplementForm.Width, btnComplementForm.Location.Y);
        // This placement is replaced further down, where the button is chained after
        // btnTemplateImport; that later assignment is the one that stands.
        btnExtractExcelInfForm.Location = new Point(btnGroupExtractForm.Location.X + 5 + btnGroupExtractForm.Width, btnGroupExtractForm.Location.Y);

        // btnSequenceForm is sized here but placed only when the tabPage6 chain reaches it, after
        // btnFuzzydupForm.
        btnSequenceForm.Image = Resources.icon_sequence;
        btnSequenceForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnSequenceForm.AutoSize = true;
        btnSequenceForm.Height = btnGroupSum.Size.Height;
        btnSequenceForm.BackgroundImageLayout = ImageLayout.Stretch;

        // btnAddBatch gets its text after its own position is set. btnBatchEditing below reads
        // btnAddBatch's width only after that text is in place.
        btnAddBatch.AutoSize = true;
        btnAddBatch.Height = btnMainTainTable.Size.Height;
        btnAddBatch.Location = new Point(btnMainTainTable.Location.X + btnMainTainTable.Width + 5, btnMainTainTable.Location.Y);
        btnAddBatch.Text = Languages.btnAddBatch;

        btnBatchEditing.AutoSize = true;
        btnBatchEditing.Height = btnAddBatch.Size.Height;
        btnBatchEditing.Location = new Point(btnAddBatch.Location.X + btnAddBatch.Width + 5, btnAddBatch.Location.Y);
        btnBatchEditing.Text = Languages.btnBatchEditing;

        // btnDocument, btnAddReference and btnReferenceManager extend the tab 3 row after
        // btnBatchEditing, and each is placed as soon as it is configured.
        btnDocument.AutoSize = true;
        btnDocument.Height = btnAddBatch.Size.Height;
        btnDocument.Image = Resources.icon_document;
        btnDocument.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnDocument.BackgroundImageLayout = ImageLayout.Stretch;
        btnDocument.TextAlign = ContentAlignment.MiddleLeft;
        btnDocument.Text = Languages.btnDocument;
        btnDocument.Location = new Point(btnBatchEditing.Location.X + btnBatchEditing.Width + 5, btnBatchEditing.Location.Y);
        tabPage3.Controls.Add(btnDocument);

        btnAddReference.AutoSize = true;
        btnAddReference.Height = btnBatchEditing.Size.Height;
        btnAddReference.Image = Resources.icon_table_reference;
        btnAddReference.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnAddReference.BackgroundImageLayout = ImageLayout.Stretch;
        btnAddReference.TextAlign = ContentAlignment.MiddleLeft;
        btnAddReference.Location = new Point(btnDocument.Location.X + btnDocument.Width + 5, btnDocument.Location.Y);
        btnAddReference.Text = Languages.btnAddReference;

        btnReferenceManager.AutoSize = true;
        btnReferenceManager.Height = btnBatchEditing.Size.Height;
        btnReferenceManager.Image = Resources.icon_table_reference;
        btnReferenceManager.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnReferenceManager.BackgroundImageLayout = ImageLayout.Stretch;
        btnReferenceManager.TextAlign = ContentAlignment.MiddleLeft;
        btnReferenceManager.Location = new Point(btnAddReference.Location.X + btnAddReference.Width + 5, btnAddReference.Location.Y);
        btnReferenceManager.Text = Languages.btnReferenceManager;

        btnFolderExport.AutoSize = true;
        btnFolderExport.Height = btnExportForm.Size.Height;
        btnFolderExport.Image = Resources.icon_export_folder;
        btnFolderExport.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnFolderExport.BackgroundImageLayout = ImageLayout.Stretch;
        btnFolderExport.TextAlign = ContentAlignment.MiddleLeft;
        btnFolderExport.Text = Languages.btnFolderExport;
        tabPage6.Controls.Add(btnFolderExport);

        btnHistogramForm.AutoSize = true;
        btnHistogramForm.Height = btnExportForm.Size.Height;
        btnHistogramForm.Image = Resources.icon_histogram;
        btnHistogramForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnHistogramForm.BackgroundImageLayout = ImageLayout.Stretch;
        btnHistogramForm.TextAlign = ContentAlignment.MiddleLeft;
        btnHistogramForm.Text = Languages.btnHistogramForm;
        tabPage6.Controls.Add(btnHistogramForm);

        btnTemplateImport.AutoSize = true;
        btnTemplateImport.Height = btnExportForm.Size.Height;
        btnTemplateImport.Image = Resources.icon_template_import;
        btnTemplateImport.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnTemplateImport.BackgroundImageLayout = ImageLayout.Stretch;
        btnTemplateImport.TextAlign = ContentAlignment.MiddleLeft;
        btnTemplateImport.Text = Languages.btnTemplateImport;
        tabPage4.Controls.Add(btnTemplateImport);

        btnKeywordExtract.AutoSize = true;
        btnKeywordExtract.Height = btnExportForm.Size.Height;
        btnKeywordExtract.Image = Resources.icon_keyword_extract;
        btnKeywordExtract.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnKeywordExtract.BackgroundImageLayout = ImageLayout.Stretch;
        btnKeywordExtract.TextAlign = ContentAlignment.MiddleLeft;
        btnKeywordExtract.Text = Languages.Keyword_extraction;
        tabPage5.Controls.Add(btnKeywordExtract);

        btnStratifyForm.AutoSize = true;
        btnStratifyForm.Height = btnExportForm.Size.Height;
        btnStratifyForm.Image = Resources.icon_stratify;
        btnStratifyForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnStratifyForm.BackgroundImageLayout = ImageLayout.Stretch;
        btnStratifyForm.TextAlign = ContentAlignment.MiddleLeft;
        btnStratifyForm.Text = Languages.btnStratifyForm;
        tabPage6.Controls.Add(btnStratifyForm);

        btnTextSplit.AutoSize = true;
        btnTextSplit.Height = btnExportForm.Size.Height;
        btnTextSplit.Image = Resources.icon_text_split;
        btnTextSplit.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnTextSplit.BackgroundImageLayout = ImageLayout.Stretch;
        btnTextSplit.TextAlign = ContentAlignment.MiddleLeft;
        btnTextSplit.Text = Languages.btnTextSplit;
        tabPage5.Controls.Add(btnTextSplit);

        btnVStack.AutoSize = true;
        btnVStack.Height = btnExportForm.Size.Height;
        btnVStack.Image = Resources.icon_vstack;
        btnVStack.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnVStack.BackgroundImageLayout = ImageLayout.Stretch;
        btnVStack.TextAlign = ContentAlignment.MiddleLeft;
        btnVStack.Text = Languages.btnVStack;
        tabPage5.Controls.Add(btnVStack);

        // The three Nova AI buttons are fully configured but start hidden. They still have widths,
        // so their chained positions further down are computed the same way as for visible
        // buttons.
        btnNovaAiForm.AutoSize = true;
        btnNovaAiForm.Height = btnExportForm.Size.Height;
        btnNovaAiForm.Image = Resources.icon_nova_ai;
        btnNovaAiForm.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnNovaAiForm.BackgroundImageLayout = ImageLayout.Stretch;
        btnNovaAiForm.TextAlign = ContentAlignment.MiddleLeft;
        btnNovaAiForm.Text = Languages.label_btnNovaAi;
        btnNovaAiForm.Visible = false;

        btnNovaAiFormUserScenario.AutoSize = true;
        btnNovaAiFormUserScenario.Height = btnExportForm.Size.Height;
        btnNovaAiFormUserScenario.Image = Resources.icon_nova_ai;
        btnNovaAiFormUserScenario.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnNovaAiFormUserScenario.BackgroundImageLayout = ImageLayout.Stretch;
        btnNovaAiFormUserScenario.TextAlign = ContentAlignment.MiddleLeft;
        btnNovaAiFormUserScenario.Text = Languages.label_btnNovaAiUserScenario;
        btnNovaAiFormUserScenario.Visible = false;

        btnNovaAiFormHelp.AutoSize = true;
        btnNovaAiFormHelp.Height = btnExportForm.Size.Height;
        btnNovaAiFormHelp.Image = Resources.icon_nova_ai;
        btnNovaAiFormHelp.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnNovaAiFormHelp.BackgroundImageLayout = ImageLayout.Stretch;
        btnNovaAiFormHelp.TextAlign = ContentAlignment.MiddleLeft;
        btnNovaAiFormHelp.Text = Languages.label_btnNovaAiHelp;
        btnNovaAiFormHelp.Visible = false;

        //Ẩn cả nút Thiết lập drive
        btnImportDriveForm.Visible = false;

        //Set thanh ngang panel Result grid
        splitContainer2.Panel2MinSize = FunctionUtils.GetPixel(minPanel2Width, splitContainer2);
        // Panel2 gets a DPI-scaled minimum of 300 logical pixels, and the splitter is placed so
        // that Panel2 starts at 600 logical pixels. If GetPixel returns 600 and the container is
        // 1600 wide, SplitterDistance becomes 1600 - 600 = 1000. The width read here is the one
        // before the form is shown, and a later window resize does not rerun this.
        int minDistance = FunctionUtils.GetPixel(minPanel2Width + 300, splitContainer2);
        splitContainer2.SplitterDistance = splitContainer2.Width - minDistance;

        // The Nova buttons join tabPageNova before their positions are set; being hidden does not
        // keep them out of the row layout.
        tabPageNova.Controls.Add(btnNovaAiForm);
        tabPageNova.Controls.Add(btnNovaAiFormUserScenario);
        tabPageNova.Controls.Add(btnNovaAiFormHelp);

        // The tabPage6 row continues from btnAGEForm: deviation, duplicates, fuzzy duplicates,
        // sequence, gaps, Benford, verify, histogram, stratify, export and folder export, each
        // depending on the width of the one before it.
        btnDeviationForm.Location = new Point(btnAGEForm.Location.X + 5 + btnAGEForm.Width, btnAGEForm.Location.Y);
        btnDuplicatesForm.Location = new Point(btnDeviationForm.Location.X + 5 + btnDeviationForm.Width, btnDeviationForm.Location.Y);
        btnFuzzydupForm.Location = new Point(btnDuplicatesForm.Location.X + btnDuplicatesForm.Width + 5, btnDuplicatesForm.Location.Y);
        btnSequenceForm.Location = new Point(btnFuzzydupForm.Location.X + btnFuzzydupForm.Width + 5, btnFuzzydupForm.Location.Y);
        btnGaps.Location = new Point(btnSequenceForm.Location.X + 5 + btnSequenceForm.Width, btnSequenceForm.Location.Y);
        btnBenford.Location = new Point(btnGaps.Location.X + btnGaps.Width + 5, btnGaps.Location.Y);
        btnVerifyForm.Location = new Point(btnBenford.Location.X + 5 + btnBenford.Width, btnBenford.Location.Y);
        btnHistogramForm.Location = new Point(btnVerifyForm.Location.X + btnVerifyForm.Width + 5, btnVerifyForm.Location.Y);
        btnStratifyForm.Location = new Point(btnHistogramForm.Location.X + btnHistogramForm.Width + 5, btnHistogramForm.Location.Y);
        btnExportForm.Location = new Point(btnStratifyForm.Location.X + 5 + btnStratifyForm.Width, btnStratifyForm.Location.Y);
        btnFolderExport.Location = new Point(btnExportForm.Location.X + btnExportForm.Width + 5, btnExportForm.Location.Y);
        // The tab 4 row continues after btnImportFolder, which was placed in the first layout
        // block.
        btnTemplateImport.Location = new Point(btnImportFolder.Location.X + btnImportFolder.Width + 5, btnImportFolder.Location.Y);
        btnExtractExcelInfForm.Location = new Point(btnTemplateImport.Location.X + 5 + btnTemplateImport.Width, btnTemplateImport.Location.Y);
        btnNovaAiForm.Location = new Point(btnScriptingFormTabNova.Location.X + btnScriptingFormTabNova.Width + 5, btnScriptingFormTabNova.Location.Y);
        btnNovaAiFormUserScenario.Location = new Point(btnNovaAiForm.Location.X + btnNovaAiForm.Width + 5, btnNovaAiForm.Location.Y);
        btnNovaAiFormHelp.Location = new Point(btnNovaAiFormUserScenario.Location.X + btnNovaAiFormUserScenario.Width + 5, btnNovaAiFormUserScenario.Location.Y);
        // Keyword extract, text split and VStack extend the tab 5 row after btnGroupExtractForm.
        btnKeywordExtract.Location = new Point(btnGroupExtractForm.Location.X + btnGroupExtractForm.Width + 5, btnGroupExtractForm.Location.Y);
        btnTextSplit.Location = new Point(btnKeywordExtract.Location.X + btnKeywordExtract.Width + 5, btnKeywordExtract.Location.Y);
        btnVStack.Location = new Point(btnTextSplit.Location.X + btnTextSplit.Width + 5, btnTextSplit.Location.Y);
        #endregion Resize size, location control

        #region Quick Search button
        // Finds where the refresh icon sits in the navigation button strip, so the new search icon
        // can go right after it. If the refresh icon were absent, IndexOf would return -1 and the
        // search icon would go first.
        var insertIdx = flpNavButtons.Controls.IndexOf(btnRefreshTree);
        // The search icon is a PictureBox that copies the refresh icon's width, height and margin,
        // so it matches the other icons in the strip.
        btnSearchNavigation = new PictureBox
        {
            Name = "btnSearchNavigation",
            Image = Resources.icon_search_navigation,
            SizeMode = PictureBoxSizeMode.StretchImage,
            Width = btnRefreshTree.Width,
            Height = btnRefreshTree.Height,
            Cursor = Cursors.Hand,
            Margin = btnRefreshTree.Margin
        };
        toolTip.SetToolTip(btnSearchNavigation, Languages.ToolTip_Search);
        btnSearchNavigation.Click += (s, e) => ShowCommandPalette();
        flpNavButtons.Controls.Add(btnSearchNavigation);
        // Add appends the icon at the end, then SetChildIndex moves it. A FlowLayoutPanel lays
        // children out in index order, so with the refresh icon at index 2 the search icon takes
        // index 3 and the later icons shift one place right.
        flpNavButtons.Controls.SetChildIndex(btnSearchNavigation, insertIdx + 1);

        #endregion Quick Search button

        // Both scroll arrows are flat, borderless and transparent, on 20-pixel panels brought to
        // the front of the ribbon. This 20 is not passed through GetPixel.
        btnScrollRight.Image = Resources.icon_right_scroll;
        btnScrollRight.FlatStyle = FlatStyle.Flat;
        btnScrollRight.BackColor = Color.Transparent;
        btnScrollRight.FlatAppearance.BorderSize = 0;
        panelScrollRight.Width = 20;
        panelScrollRight.BringToFront();

        btnScrollLeft.Image = Resources.icon_left_scroll;
        btnScrollLeft.FlatStyle = FlatStyle.Flat;
        btnScrollLeft.BackColor = Color.Transparent;
        btnScrollLeft.FlatAppearance.BorderSize = 0;
        panelScrollLeft.Width = 20;
        panelScrollLeft.BringToFront();
        // Both arrows start hidden. The size-change handlers on the six ribbon tab pages are wired
        // right after, and nothing in this constructor shows the arrows.
        panelScrollRight.Visible = false;
        panelScrollLeft.Visible = false;
        tabPage1.SizeChanged += TabPage_SizeChanged;
        tabPage3.SizeChanged += TabPage_SizeChanged;
        tabPage4.SizeChanged += TabPage_SizeChanged;
        tabPage5.SizeChanged += TabPage_SizeChanged;
        tabPage6.SizeChanged += TabPage_SizeChanged;
        tabPageNova.SizeChanged += TabPage_SizeChanged;

        // Pressing either arrow goes to that arrow's own MouseDown handler, while releasing either
        // one goes to the shared BtnScroll_MouseUp.
        btnScrollRight.MouseDown += BtnScrollRight_MouseDown;
        btnScrollRight.MouseUp += BtnScroll_MouseUp;

        btnScrollLeft.MouseDown += btnScrollLeft_MouseDown;
        btnScrollLeft.MouseUp += BtnScroll_MouseUp;
        _tabControlV2.TabControlActionRequested += HandleTabControlActionRequest;

        // Cho phép MainForm nhận phím tắt toàn cục (để m hoạt động từ bất kỳ panel con)
        this.KeyPreview = true;
        // With KeyPreview on, MainForm_KeyDown runs before the focused control's own KeyDown,
        // including the tree's handler. If the form marks a key as handled, that control does not
        // see it.
        this.KeyDown += MainForm_KeyDown;

        //Tắt tạm chức năng của Chart
        var isCheckRoleUseChart1 = MIVENOREncryption.DecryptDataWithToken(MIVENOREncryption.DecryptString(AppSettingUtils.IsUseChart), MIVENOREncryption.DecryptString(AppSettingUtils.AccessToken));
        // Two stored settings are each decrypted and then combined by DecryptDataWithToken. Only
        // the exact, case-sensitive string "True" turns the chart features on; any other result,
        // including "true" or null, takes the else branch.
        if (isCheckRoleUseChart1 == "True")
        {
            // The chart button joins the ribbon only on this branch. It is placed after
            // btnReferenceManager at the end of the tab 3 row, added to tabPage3, and takes its
            // height from btnNovaAiForm.
            btnChartForm.AutoSize = true;
            btnChartForm.Height = btnNovaAiForm.Size.Height;
            btnChartForm.Image = Resources.icon_document;
            btnChartForm.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnChartForm.BackgroundImageLayout = ImageLayout.Stretch;
            btnChartForm.TextAlign = ContentAlignment.MiddleLeft;
            btnChartForm.Text = Languages.BtnChartForm;
            btnChartForm.Location = new Point(btnReferenceManager.Location.X + 5 + btnReferenceManager.Width, btnReferenceManager.Location.Y);
            tabPage3.Controls.Add(btnChartForm);

            // chartDefaultSettings follows the same decision, so it is visible exactly when the
            // chart button is added.
            chartDefaultSettings.Visible = true;
        }
        else
        {
            chartDefaultSettings.Visible = false;
        }

        // Cleared at every start, whichever branch ran, so no chart file path left in the settings
        // from before carries into this session.
        AppSettingUtils.OpeningChartFilePath = null;

        // Đăng ký chính form này cho lớp UI trừu tượng
        GarbeRa.Services.Core.ServiceProvider.GetService<GarbeRa.Services.IUIService>().SetCurrentMainForm(this);
    }
}
