using System.ComponentModel;
using System.Security.Policy;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Office2010.Excel;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Wordprocessing;
using log4net;
using Microsoft.EntityFrameworkCore;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using TalraRen.CustomControl.MIVENORNovaForm;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Extensions;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.TalraRen.Treeview;
using GarbeRa.UI.Utils;
using Timer = System.Windows.Forms.Timer;
using GarbeRa.UI.Properties;
using System.ComponentModel.Design;
using Forms;

namespace GarbeRa.UI.Forms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Holds the previously selected ribbon TabPage. It is null until the first tab change.
        /// </summary>
        private TabPage _previousRibbonTab = null;
        /// <summary>
        /// Must stay equal to the third entry of ROOT_FOLDERS_NAMES. Changing only one of them
        /// breaks the lookup of the source folder.
        /// </summary>
        private const string SOURCE_FORDER_IN_PROJECT = "03_source";
        /// <summary>
        /// Number of tabs moved per click of the ribbon scroll buttons.
        /// </summary>
        public int scrollTabNum = 3;
        /// <summary>
        /// Distance in pixels moved per step while a ribbon scroll button is held and scrollTimer
        /// is ticking.
        /// </summary>
        public int pixelScroll = 40;
        public int IndexLanguageSelectOS { get; set; }
        // Lưu list Language đã Install
        public List<string> ListLanguageInstall { get; set; }

        public RankingModel RankingUser { get; set; }
        public string ProjectPath { get; set; }

        private MIVENORTabControlV2 _tabControlV2;
        private string _openingTablePath;
        private Timer scrollTimer;
        /// <summary>
        /// Drives scrollTimer. Only -1, 0 and 1 are used, and the value is multiplied by the step
        /// distance.
        /// </summary>
        private int scrollDirection = 0; // -1 for left, 1 for right, 0 for no scrolling
        private PopoutPanelForm popNovaForm;
        private SearchNavigationForm commandPalette;
        private GlobalKeyboardShortcutFilter globalShortcutFilter;
        private global::Forms.ChartForm.ChartForm _currentChartForm;
        /// <summary>
        /// Holds a chart request, as a table path and a flag, that arrives before a chart form can
        /// take it. It is null when nothing is waiting.
        /// </summary>
        private (string, bool)? _pendingChartFormInformation;
        private bool _isNovaOpen;

        /// <summary>
        /// Fixed folder set created for each project. The two-digit prefixes keep the folders in
        /// this order when sorted by name, and "03_source" must match SOURCE_FORDER_IN_PROJECT.
        /// </summary>
        private static readonly List<string> ROOT_FOLDERS_NAMES = new()
        {
             @"01_monitor",
             @"02_object",
             @"03_source",
             @"04_preprocessed",
             @"05_assembly",
             @"06_input",
             @"07_preprocessed",
             @"08_analysis",
             @"09_report"
        };

        /// <summary>
        /// Display names for the first four entries of ROOT_FOLDERS_NAMES, matched by index. The
        /// English list must keep the same count and order. Folders five to nine have no display
        /// name in either list.
        /// </summary>
        private static readonly List<string> PROJECT_FOLDERS_DISPLAY_NAMES_JP = new()
        {
            "01_モニター",
            "02_対象者",
            "03_調査",
            "04_前処理"
        };

        /// <summary>
        /// Same index mapping as the Japanese list. For example, index 2 shows "03_Source" for the
        /// folder "03_source".
        /// </summary>
        private static readonly List<string> PROJECT_FOLDERS_DISPLAY_NAMES_EN = new()
        {
            "01_Monitor",
            "02_Target",
            "03_Source",
            "04_Preprocessing"
        };

        /// <summary>
        /// Command types in this list run straight away from the command palette or the AI panel
        /// rather than through a separate flow. Order does not matter, but a duplicate entry adds
        /// nothing.
        /// </summary>
        private static readonly COMMAND_TYPE_CPP[] _QUICK_EXECUTE_COMMAND =
        [
            COMMAND_TYPE_CPP.APPEND,
            COMMAND_TYPE_CPP.COMPLEMENT,
            COMMAND_TYPE_CPP.EXPORT,
            COMMAND_TYPE_CPP.SUMMARIZE,
            COMMAND_TYPE_CPP.JOIN,
            COMMAND_TYPE_CPP.TEXTSPLIT,
            COMMAND_TYPE_CPP.EXTRACT,
            COMMAND_TYPE_CPP.SORT,
            COMMAND_TYPE_CPP.DUPLICATES,
            COMMAND_TYPE_CPP.FUZZYDUP,
            COMMAND_TYPE_CPP.GROUP_EXTRACT,
            COMMAND_TYPE_CPP.EXTRACT_EXCELINFO,
            COMMAND_TYPE_CPP.VALIDATION_IMPORT_DRIVE,
            COMMAND_TYPE_CPP.GROUPSUM,
            COMMAND_TYPE_CPP.DEFINE_FIELD,
            COMMAND_TYPE_CPP.VERIFY,
            COMMAND_TYPE_CPP.DOCUMENT,
            COMMAND_TYPE_CPP.FOLDER_EXPORT,
            COMMAND_TYPE_CPP.TEMPLATE_IMPORT,
            COMMAND_TYPE_CPP.STRATIFY,
            COMMAND_TYPE_CPP.VSTACK,
            COMMAND_TYPE_CPP.InstallRAnalytics,
            COMMAND_TYPE_CPP.IMPORT_CSV,
            COMMAND_TYPE_CPP.IMPORT_FOLDER_CSV,
            COMMAND_TYPE_CPP.CreateProject,
            COMMAND_TYPE_CPP.FORMAT_TABLE,
            COMMAND_TYPE_CPP.TEXTSPLIT,
        ];

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem プロジェクトToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuCreateProject;
        private System.Windows.Forms.ToolStripMenuItem menuOpenProject;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel panelNavigationHeader;
        private System.Windows.Forms.ImageList treeviewImgList;
        private System.Windows.Forms.FlowLayoutPanel flpNavButtons;
        private System.Windows.Forms.PictureBox btnCreateFolder;
        private System.Windows.Forms.PictureBox btnCreateScript;
        private System.Windows.Forms.PictureBox btnRename;
        private System.Windows.Forms.PictureBox btnDeleteObj;
        private MIVENORTreeView navigatorTreeView;
        private System.Windows.Forms.ToolStripMenuItem ヘルプToolStripMenuItem;
        private System.Windows.Forms.PictureBox btnRefreshTree;
        private System.Windows.Forms.Panel panelToolbar;
        private System.Windows.Forms.Panel pnContent;
        private System.Windows.Forms.Panel panelScrollRight;
        private System.Windows.Forms.Panel panelScrollLeft;
        private System.Windows.Forms.Panel panelToolbarContent;
        private System.Windows.Forms.Panel panelNova;
        private TalraRen.MIVENORNovaTemplate templateNova;
        private System.Windows.Forms.TabControl RibonMenu;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.Button btnNovaAiForm;
        private System.Windows.Forms.Button btnNovaAiFormUserScenario;
        private System.Windows.Forms.Button btnNovaAiFormHelp;
        private System.Windows.Forms.Button btnCreatProject;
        private System.Windows.Forms.Button btnOpenProject;
        private System.Windows.Forms.Button btnImportFile;
        private System.Windows.Forms.Button btnImportFolder;
        private System.Windows.Forms.Button btnCalculateForm;
        private System.Windows.Forms.Button btnAppendForm;
        private System.Windows.Forms.Button btnJoinForm;
        private System.Windows.Forms.Button btnExtractForm;
        private System.Windows.Forms.Button btnSortForm;
        private System.Windows.Forms.Button btnSummaryForm;
        private System.Windows.Forms.Button btnExportForm;
        private System.Windows.Forms.Button btnComplementForm;
        private System.Windows.Forms.Button btnKeywordExtract;
        private System.Windows.Forms.Button btnDuplicatesForm;
        private System.Windows.Forms.Button btnFuzzydupForm;
        private System.Windows.Forms.Button btnGroupExtractForm;
        private System.Windows.Forms.Button btnExtractExcelInfForm;
        private System.Windows.Forms.Button btnImportDriveForm;
        private System.Windows.Forms.Button btnDeviationForm;
        private System.Windows.Forms.Button btnScrollRight;
        private System.Windows.Forms.Button btnScrollLeft;
        private System.Windows.Forms.Button btnCrossTable;
        private System.Windows.Forms.Button btnHistogramForm;
        private System.Windows.Forms.Button btnTextSplit;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem versionInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionToolStripMenuItem;
        private System.Windows.Forms.PictureBox btnExpandLess;
        private System.Windows.Forms.PictureBox btnExpandMore;
        private System.Windows.Forms.ToolStripMenuItem homePageToolStripMenuItem;
        private System.Windows.Forms.Label lblNameProject;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuItemJp;
        private System.Windows.Forms.ToolStripMenuItem menuItemEn;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnMainTainTable;
        private System.Windows.Forms.Button btnAddBatch;
        private System.Windows.Forms.Button btnAGEForm;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPageNova;
        private System.Windows.Forms.Button btnSampleForm;
        private System.Windows.Forms.Button btnSampleEvaluationForm;
        private System.Windows.Forms.Button btnScriptingFormTab1;
        private System.Windows.Forms.Button btnScriptingFormTab3;
        private System.Windows.Forms.Button btnScriptingFormTab4;
        private System.Windows.Forms.Button btnScriptingFormTab5;
        private System.Windows.Forms.Button btnScriptingFormTab6;
        private System.Windows.Forms.Button btnScriptingFormTabNova;
        private System.Windows.Forms.ToolStripMenuItem featureDescription;
        private System.Windows.Forms.Button btnCompileForm;
        private System.Windows.Forms.Button btnGroupSum;
        private System.Windows.Forms.Button btnGaps;
        private System.Windows.Forms.Button btnBenford;
        private System.Windows.Forms.Button btnSequenceForm;
        private System.Windows.Forms.Button btnVerifyForm;
        private System.Windows.Forms.Button btnDocument;
        private System.Windows.Forms.Button btnFolderExport;
        private System.Windows.Forms.Button btnTemplateImport;
        private System.Windows.Forms.Button btnStratifyForm;
        private System.Windows.Forms.Button btnVStack;
        private System.Windows.Forms.ToolStripMenuItem toolSettingMenuApp;
        private System.Windows.Forms.ToolStripMenuItem environmentSettings;
        private System.Windows.Forms.ToolStripMenuItem chartDefaultSettings;
        private System.Windows.Forms.Button btnChartForm;
        private System.Windows.Forms.Button btnOpenChartForm;
        private System.Windows.Forms.Button btnBatchEditing;
        private System.Windows.Forms.PictureBox btnSearchNavigation;
        private System.Windows.Forms.Button btnAddReference;
        private System.Windows.Forms.Button btnReferenceManager;

        // Duplicate of the constructor MainForm() in MainForm.Constructor.cs (the fuller copy); kept out of the build.
#if false
        public MainForm()
        {
            // Order matters. InitAppMainView creates _tabControlV2, which InitPopOutNovaAI reads
            // for the current table's path and update date. The palette must exist before the
            // shortcut hook can open it.
            InitializeComponent();
            InitAppMainView();
            InitPopOutNovaAI();
            InitCommandPalette();
            commandPalette.ActionExecuted += ListViewSearch_OnActionExecuted;
            commandPalette.Enter += MainForm_Enter;
            InitGlobalShortcutHook(); // Giả lập ctrl + P
        }
#endif
        // Duplicate of ShowCommandPalette() in MainForm.QuickExecuteAndPalette.cs; kept out of the build.
#if false
        private void OpenCommandPalette()
        {
            // Each call adds the same handlers again. Calling this more than once on one palette
            // instance runs ListViewSearch_OnActionExecuted and MainForm_Enter once per
            // subscription.
            commandPalette.ActionExecuted += ListViewSearch_OnActionExecuted;

            commandPalette.Enter += MainForm_Enter;
            commandPalette.RunSearch();
        }
#endif

        #region Open Command Palette
        // Duplicate of InitializeGlobalShortcuts() in MainForm.QuickExecuteAndPalette.cs; kept out of the build.
#if false
        private void InitGlobalShortcutHook()
        {
            globalShortcutFilter = new GlobalKeyboardShortcutFilter();
            // The filter stays registered with the application. Keys are seen before they reach
            // any control.
            Application.AddMessageFilter(globalShortcutFilter);

            globalShortcutFilter.ManualTriggerKeyDown += GlobalShortcutFilter_PKeyDown; ;
        }
#endif
        // Duplicate of the palette shortcut callback ShowCommandPalette() in MainForm.QuickExecuteAndPalette.cs; kept out of the build.
#if false
        private void GlobalShortcutFilter_PKeyDown(object? sender, EventArgs e)
        {
            // The shortcut filter is registered application-wide, so it also fires while other
            // windows have focus. This check limits the palette to when this main window is the
            // active form.
            if (!(MainForm.ActiveForm is MainForm))
            {
                return;
            }
            else
            {
                // The palette form can be closed and disposed between uses. In that case it is
                // rebuilt, and its handlers are attached again because the new instance has none.
                if (commandPalette == null || commandPalette.IsDisposed)
                {
                    InitCommandPalette();
                    commandPalette.ActionExecuted += ListViewSearch_OnActionExecuted;

                    commandPalette.Enter += MainForm_Enter;
                }
                commandPalette.RunSearch();
            }
        }
#endif
        #endregion

        // Duplicate of the palette shortcut ProcessCmdKey() in MainForm.QuickExecuteAndPalette.cs; kept out of the build.
#if false
        /// <summary>
        /// Ctrl+P is also caught here because the message filter may not fire while focus sits in a
        /// grid, panel or similar child control. Both paths end in GlobalShortcutFilter_PKeyDown,
        /// which opens or reuses the palette.
        /// </summary>
        protected override void WndProc(ref Message m) // Override để xử lý Ctrl + P khi focus vào DataGridView, Panel,...
        {
            const int WM_KEYDOWN = 0x100;
            const int VK_P = 0x50;

            if (m.Msg == WM_KEYDOWN)
            {
                // Only a Ctrl+P key-down opens the palette. Control held with any other key, or P
                // without Control, falls through unchanged.
                if (m.WParam.ToInt32() == VK_P && (ModifierKeys & Keys.Control) != 0)
                {
                    // Gọi trực tiếp hàm rebuild nếu đã được init trước đó
                    GlobalShortcutFilter_PKeyDown(null, EventArgs.Empty);
                }
            }

            // The base call always runs, even after the palette opens, so normal key handling and
            // every other message still reach the form.
            base.WndProc(ref m);
        }
#endif

        // Duplicate of InitializeSearchNavigation() in MainForm.QuickExecuteAndPalette.cs; kept out of the build.
#if false
        private void InitCommandPalette()
        {
            commandPalette = new SearchNavigationForm(); // Khởi tạo command
            // Owner ties the palette to this window, so it minimises and closes with it, and
            // TopMost is off so it does not cover other applications.
            commandPalette.TopMost = false; // bỏ topmost
            commandPalette.Owner = this;
        }
#endif
        // Duplicate of the Nova popout set-up in btnPopout_Click() of MainForm.TreeMenuAndWindow.cs; kept out of the build.
#if false
        private void InitPopOutNovaAI()
        {
            //Creare form popout nu show chi form parent
            popNovaForm = new PopoutPanelForm();
            // The popout is hosted inside panelNova as a child control, and a Windows Forms form
            // must stop being top-level before it can be placed in another control.
            popNovaForm.SetTopLevel(false); // NẾU KHÔNG SẼ LỖI ngẫu nhiên
            popNovaForm.AddToPanel(this.panelNova);
            popNovaForm.ShowLeft = MainForm_OnShowLeftNovaClik;
            // The popout sizes itself from the panel size taken at this moment. Later resizes of
            // panelNova are not passed on here.
            popNovaForm.ParentSize = panelNova.Size;
            popNovaForm.NavigationNova += MainForm_NavigationNova;

            templateNova.FirsTimeShowBrowser += MainForm_FirsTimeShowBrowser;

            // Khởi tạo ticket firebase cho chatWithFile
            NovaHelper.ExecuteInitNovaWithFile(this._tabControlV2.CurrentTableInf.Path, _tabControlV2.CurrentTableInf.UpdateDate);
        }
#endif
        // Duplicate of the _tabControlV2 set-up in MainForm() of MainForm.Constructor.cs; kept out of the build.
#if false
        private void InitAppMainView()
        {
            InitializeCommandButtons();
            //Thêm MyTabControl và thiết lập
            this._tabControlV2 = new MIVENORTabControlV2();
            this._tabControlV2.Dock = DockStyle.Fill;
            // Lets files or tables be dragged onto the tab area to open them.
            this. _tabControlV2.AllowDrop = true;
            this._tabControlV2.TabSelected += OnTabSelected;
            // Closing a tab must also drop its table from the opening-table bookkeeping, or a
            // later open of the same path could be treated as already open.
            this._tabControlV2.TabToBeClosed += RemoveOpeningTable;
        }
#endif
    }
}
