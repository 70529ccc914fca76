using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>
    /// The controls a job needs are where a mouse user can click them: the form opened on the table
    /// as the main window's ribbon opens it, put in the mode the user picks, and a click at the
    /// centre of each control lands on that control (not on a panel over it, nor outside the part
    /// of its parent that shows).
    /// </summary>
    public class LayoutJobsTests
    {
        private const string SalesCsv = "Name,Amount\nalice,100.5\nbob,20\n";

        /// <summary>A new project holding the given tables (Name, Amount); the first one is given back.</summary>
        private static async Task<Table> NewProjectWith(params string[] tableFiles)
        {
            var project = await TestProject.Create();
            Table first = null;
            foreach (var tableFile in tableFiles)
            {
                var table = await project.ImportCsv(tableFile, SalesCsv,
                    new FieldInfor { FieldName = "Name", FieldType = "C" },
                    new FieldInfor { FieldName = "Amount", FieldType = "F", DecimalPointDigit = 1 });
                first ??= table;
            }
            return first;
        }

        [Fact]
        public async Task AnalysisForms_OptionsAndButtonsTheJobNeeds_AreUnderTheMouse()
        {
            var table = await NewProjectWith("Sales.hdf5");

            FormChecksTests.OnFormsThread(() =>
            {
                var forms = new (Form Form, string Loaded, string[] Names)[]
                {
                    // Cross table: the record output choice of the export-string mode.
                    (new CrossTotalForm { TableObj = table, DisableButtonEvent = () => { } }, "mivenorTableInfo",
                        new[] { "radioExportStringButton", "radioAllRecordButton", "radioFirstRecordButton", "btnConfirm" }),
                    (new KeywordExtractForm { TableObj = table, DisableButtonEvent = () => { } }, "mivenorTableInfo",
                        new[] { "txtKeyword", "btnConfirm", "btnCancel" }),
                    (new global::Forms.GroupExtractForm { TableObj = table, DisableButtonEvent = () => { } }, "mivenorTableInfo",
                        new[] { "cbxGroupKey", "txtTableOutput", "btnConfirm" }),
                    (new ExportForm { TableObj = table, DisableButtonEvent = () => { } }, "mivenorTableInfo",
                        new[] { "cmbOutputTypeExportFile", "cmbOutputCharacterQuotes", "cmbTypeBreakLine", "cbZerosRecord", "btnConfirm" }),
                    (new FolderExportForm(), "mivenorFolderName",
                        new[] { "mivenorFolderName", "cmbOutputTypeExportFile", "cmbTypeBreakLine", "btnConfirm" }),
                };
                foreach (var (form, loaded, names) in forms)
                {
                    Open(form, loaded);
                    AssertUnderMouse(form, names);
                    form.Dispose();
                }
            });
        }

        [Fact]
        public async Task JoinForm_FuzzyJoinByDistance_DistanceBoxIsUnderTheMouse()
        {
            // The join form needs a second table to join with.
            var table = await NewProjectWith("Sales.hdf5", "Sales2.hdf5");

            FormChecksTests.OnFormsThread(() =>
            {
                var form = Open(new JoinForm { TableObj = table, DisableButtonEvent = () => { } }, "mivenorTableJoinInfo");
                // The fuzzy join type, then the Levenshtein pattern, as the user picks them.
                ((MIVENORCombobox)form.Controls.Find("mivenorCbxJoinType", true)[0]).SelectedIndex = 6;
                ((ComboBox)form.Controls.Find("cbxFuzzyJoinPattern", true)[0]).SelectedIndex = 1;
                Application.DoEvents();
                AssertUnderMouse(form, "txtPercentOrDistance", "chBxInitialSubkey");
                form.Dispose();
            });
        }

        [Fact]
        public void GeneratedLayouts_OpenOverTheMainWindow_NotEachLowerThanTheLast()
        {
            FormChecksTests.OnFormsThread(() =>
            {
                var forms = new Form[]
                {
                    new CrossTotalForm(), new JoinForm(), new global::Forms.GroupExtractForm(), new SummaryForm(), new FuzzydupForm(),
                    new FolderExportForm(), new ExportForm(), new DuplicatesForm(), new GroupSumForm(), new CompileForm(),
                };
                foreach (var form in forms)
                {
                    Assert.True(form.StartPosition == FormStartPosition.CenterParent, $"{form.GetType().Name}: {form.StartPosition}");
                    form.Dispose();
                }
            });
        }

        [Fact]
        public async Task VerifyAndSequence_ReopenedFromTheLogWithTableOutput_OutputNameBoxIsEditable()
        {
            var table = await NewProjectWith("Sales.hdf5");
            // The options the log detail hands on for a run that went to a table.
            var output = new TableObjectExec { FileFullPath = "Out.hdf5" };

            FormChecksTests.OnFormsThread(() =>
            {
                var forms = new Form[]
                {
                    new global::Forms.VerifyForm { TableObj = table, CommandOptions = new CommandOptionsVerifyModel { ToScreen = false, TableObject = output, ErrorLimit = 10 } },
                    new global::Forms.SequenceForm { TableObj = table, CommandOptions = new CommandOptionsSortModel { ToScreen = false, TableObject = output, ErrorLimit = 10 } },
                };
                foreach (var form in forms)
                {
                    form.Show();
                    FormChecksTests.Until(() => form.Controls.Find("tableInfoPnl", true)[0].Controls.Count > 0);
                    Assert.True(form.Controls.Find("mivenorFileSelect", true)[0].Enabled, form.GetType().Name);
                    form.Dispose();
                }
            });
        }

        [Fact]
        public async Task SequenceAndVerify_ConditionAndErrorLimitLabels_StandBesideTheirBoxes()
        {
            var table = await NewProjectWith("Sales.hdf5");

            FormChecksTests.OnFormsThread(() =>
            {
                foreach (var form in new Form[] { new global::Forms.SequenceForm { TableObj = table }, new global::Forms.VerifyForm { TableObj = table } })
                {
                    Open(form, "tableInfoPnl");
                    foreach (var (label, box) in new[] { ("ConditionLbl", "mivenorTxtCondition"), ("ErrorLimitsLbl", "errorLimitTxt") })
                    {
                        var l = OnScreen(form.Controls.Find(label, true)[0]);
                        var b = OnScreen(form.Controls.Find(box, true)[0]);
                        Assert.True(l.Right <= b.Left && b.Left - l.Right < 40 && l.Top < b.Bottom && b.Top < l.Bottom,
                            $"{form.GetType().Name}: {label} at {l}, {box} at {b}");
                    }
                    form.Dispose();
                }
            });
        }

        [Fact]
        public async Task SampleForm_ShowsNoFieldListItsCodeNeverFills()
        {
            var table = await NewProjectWith("Sales.hdf5");

            FormChecksTests.OnFormsThread(() =>
            {
                var form = Open(new SampleForm { TableObj = table, DisableButtonEvent = () => { } }, "mivenorTableInfoButton1");
                Assert.False(form.Controls.Find("mivenorTableInfoButton1", true)[0].Visible);
                form.Dispose();
            });
        }

        /// <summary>The main window as it opens: the log view's scroll bar shows, and the Analysis row, wider than
        /// the window, scrolls to its last buttons (Export 48, Folder export 39).</summary>
        [Fact]
        public async Task LogView_MainWindowOpensAtTheScreensCorner_SoTheLogsScrollBarAndLastRibbonButtonsShow()
        {
            await TestProject.Create();

            FormChecksTests.OnFormsThread(() =>
            {
                // The log view's vertical scroll bar stands at the main window's right edge: the window
                // opens where a maximized one stands, not shifted right, so on a screen of its width that edge shows.
                var main = new MainForm { ProjectPath = AppSettingUtils.LastProjectPath };
                main.Show();
                Application.DoEvents();
                Assert.Equal(Screen.FromControl(main).WorkingArea.Location, main.Location);
                var page = (TabPage)main.Controls.Find("tabPage6", true)[0];
                ((TabControl)page.Parent).SelectedTab = page;
                Application.DoEvents();
                var folderExport = main.Controls.Find("btnFolderExport", true)[0];
                page.ScrollControlIntoView(folderExport);
                Assert.InRange(folderExport.Right, 0, page.ClientSize.Width);
                main.Dispose();
            });
        }

        [Fact]
        public async Task LogView_MouseComingOverIt_GetsTheWheel()
        {
            await TestProject.Create();

            FormChecksTests.OnFormsThread(() =>
            {
                var scripting = new ScriptingForm();
                scripting.Show();
                var logView = (MIVENORLogView)scripting.Controls.Find("panelLogTree", true).Single().Controls[0];
                scripting.Controls.Find("btnCancel", true)[0].Focus();
                Application.DoEvents();
                // Mono gives the wheel to the focused control: the mouse coming over the view hands it the focus.
                typeof(Control).GetMethod("OnMouseEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(logView, new object[] { EventArgs.Empty });
                Assert.True(logView.Focused);
                scripting.Dispose();
            });
        }

        private static Rectangle OnScreen(Control c) => c.Parent.RectangleToScreen(c.Bounds);

        /// <summary>Shows the form and waits until its Load has made the control named <paramref name="loaded"/>.</summary>
        private static T Open<T>(T form, string loaded) where T : Form
        {
            form.Show();
            FormChecksTests.Until(() => form.Controls.Find(loaded, true).Length > 0);
            Application.DoEvents();
            return form;
        }

        /// <summary>Asserts that a click at the centre of each named control lands on it.</summary>
        private static void AssertUnderMouse(Form form, params string[] names)
        {
            foreach (var name in names)
            {
                var target = form.Controls.Find(name, true).First();
                var hit = UnderMouse(form, target);
                Assert.True(hit == target || target.Contains(hit), $"{form.GetType().Name}: a click on {name} lands on {hit.Name} ({hit.GetType().Name})");
            }
        }

        /// <summary>
        /// The control a click at the centre of <paramref name="target"/> reaches: the topmost
        /// visible control there, going down from the form while the point is inside the part of
        /// each control that shows.
        /// </summary>
        private static Control UnderMouse(Form form, Control target)
        {
            var point = new Point(target.Width / 2, target.Height / 2);
            for (var c = target; c != form; c = c.Parent)
            {
                point.Offset(c.Left, c.Top);
            }
            Control hit = form;
            while (hit.ClientRectangle.Contains(point))
            {
                var child = hit.Controls.Cast<Control>().FirstOrDefault(k => k.Visible && k.Bounds.Contains(point));
                if (child == null) break;
                point.Offset(-child.Left, -child.Top);
                hit = child;
            }
            return hit;
        }
    }
}
