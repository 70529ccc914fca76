using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Forms;
using GarbeRa.UI.TalraRen;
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
