using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using CSRegFreeComServer;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;
using Newtonsoft.Json;
using TalraRen.CustomControl.MIVENORImportForm;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>
    /// The import jobs as the import forms run them, begun behind the licence
    /// check: a file made here is previewed through the job's service, its fields are set as the
    /// preview leaves them and pass the form's name checks, the import runs through IImportService
    /// (or the template service), and the test reads the table the project database then holds
    /// and its rows as the table view opens them. Access files are left out: an .mdb can't be made
    /// here without Access.
    /// </summary>
    public class ImportJobsTests
    {
        /// <summary>The preview dialogs' mark for "detect it" (separator, quote).</summary>
        private const string Auto = "☘\uFE0E";

        /// <summary>
        /// xUnit makes a new class instance for each test, so every test sets and uses its own
        /// project.
        /// </summary>
        private TestProject project;

        private static T Service<T>() where T : IBaseService => ServiceProvider.GetService<T>();

        /// <summary>
        /// Source files go in the project's 03_source folder, where the import forms pick them
        /// from.
        /// </summary>
        private string Source(string name) => Path.Combine(project.Folder, "03_source", name);

        /// <summary>The text preview's first request, as MIVENORPreviewTextFile makes it.</summary>
        private static ImportTextFileReqModel TextPreview(string file) =>
            new ImportTextFileReqModel { FilePath = file, Head = 100, Top = 1, Delimitedchar = Auto, Encode = string.Empty, Quotechar = Auto, IsFisrtLineToHeader = true };

        /// <summary>ImportForm.GetTypeInCommand: the preview's type of a column to the import's field type.</summary>
        private static string TypeInCommand(string type) => type == "datetime" ? "D" : type == "int64" ? "N" : type == "float64" ? "F" : "C";

        /// <summary>The field settings page as the preview leaves it: every column, under its own name, with its detected type and format.</summary>
        private ImportScriptModel Settings(string importPath, List<string> header, List<string> types, List<string> formats, string tableFile) => new ImportScriptModel
        {
            ImportFilePath = importPath,
            ListFieldInfor = header.Select((h, i) => new FieldInfor { FieldName = h, FieldNameNew = h, FieldType = TypeInCommand(types[i]), DisplayFormat = formats?.ElementAtOrDefault(i) ?? "" }).ToList(),
            IgnoreIndexField = Enumerable.Range(0, header.Count).ToList(),
            AllHeaderColumn = header,
            StartLineNumber = 1,
            KeepTitle = false,
            SaveFilePath = project.TablePath(tableFile),
        };

        /// <summary>
        /// The forms' last step: the field names and the table file name pass the form's checks,
        /// then the import runs; gives back the table the project database then holds.
        /// </summary>
        private async Task<Table> Import(ImportScriptModel settings, TypeOfFileImport type, bool folder = false)
        {
            var tables = Service<ITableService>();
            // Field names and the table name are checked with different flags; a refused name
            // throws ServiceException, so nothing is imported.
            tables.CheckInvalidFieldName(settings.ListFieldInfor.Select(f => f.FieldNameNew).ToList(), true);
            // The extension is cut off first: "sales.2024.hdf5" is checked as "sales.2024", whose
            // dot is refused.
            tables.CheckInvalidFieldName(new List<string> { Path.GetFileNameWithoutExtension(settings.SaveFilePath) }, false);
            var imports = Service<IImportService>();
            if (folder) await imports.ImportFolder(settings, type, null);
            else await imports.ImportFile(settings, type, null);
            // The table is looked up by the same path it was saved to.
            return await tables.GetTableByPath(settings.SaveFilePath);
        }

        /// <summary>The table's fields in the project database, as "name:category".</summary>
        private static string[] Fields(Table table) => table.Schemas.OrderBy(s => s.Index).Select(s => s.DisplayName + ":" + s.Category).ToArray();

        /// <summary>The rows the table view gets when it opens the table (its first page).</summary>
        private async Task<string[][]> Rows(string tableFile)
        {
            var page = await Service<ITableService>().GetTableData(new TableReqModel { Start = 0, End = 100, IsSaveLog = true, Sorts = new Dictionary<string, bool>(), PathTable = project.TablePath(tableFile) });
            // Each body row is cut to the displayed columns, so any cells past them are not
            // compared.
            return page.Body.Select(r => r.Take(page.DisplayColumns.Count).ToArray()).ToArray();
        }

        [Fact]
        public async Task TextFile_PreviewDetectsItsSettings_ImportRegistersTheTable_AndOpeningGivesItsRows()
        {
            project = await TestProject.Create();
            var csv = Source("sales.csv");
            // The quoted second Name holds the delimiter, so the preview must detect the quote as
            // well as the separator.
            File.WriteAllText(csv, "Id,Name,Amount,Date\n1,Apple,12.5,2024/01/02\n2,\"Cherry, red\",3.25,2024/03/04\n");

            var preview = await Service<IImportTextFileService>().GetDataInTextFile(TextPreview(csv));
            Assert.Equal(("UTF-8", ",", "\""), (preview.Encode, preview.Delimitedchar, preview.Quotechar));
            var settings = Settings(csv, preview.Body[0], preview.ListTypeColumn, preview.ListFormatColumn, "sales.hdf5");
            settings.Encode = preview.Encode;
            settings.Delimited = preview.Delimitedchar;
            settings.Quotechar = preview.Quotechar;
            var table = await Import(settings, Service<IImportService>().GetTypeOfFileImport(csv));

            Assert.Equal(new[] { "Id:N", "Name:C", "Amount:F", "Date:D" }, Fields(table));
            // FileFullPath holds only the table's file name, not a full path.
            Assert.Equal("sales.hdf5", table.FileFullPath);
            // Values come back as the source text: 12.5 and the dates are not reformatted.
            Assert.Equal(new[] { new[] { "1", "Apple", "12.5", "2024/01/02" }, new[] { "2", "Cherry, red", "3.25", "2024/03/04" } }, await Rows("sales.hdf5"));
        }

        /// <summary>
        /// The preview hands on the engine's error for a file that isn't there; the import's own
        /// check (the source must open) refuses it with 020020-027 before anything is written.
        /// </summary>
        [Fact]
        public async Task MissingFile_PreviewGivesTheEngineError_ImportIsRefusedBeforeItRuns_AndNoTableIsRegistered()
        {
            project = await TestProject.Create();
            var missing = Source("nowhere.csv");

            var previewError = await Assert.ThrowsAsync<ServiceException>(() => Service<IImportTextFileService>().GetDataInTextFile(TextPreview(missing)));
            Assert.Equal("Common.FileNotFound", previewError.ErrorCode);
            // The preview's error carries the missing path among its parameters.
            Assert.Contains(missing, previewError.ErrorParam);

            // With formats null, every field gets an empty DisplayFormat.
            var settings = Settings(missing, new List<string> { "Id" }, new List<string> { "int64" }, null, "nowhere.hdf5");
            var importError = await Assert.ThrowsAsync<ServiceException>(() => Import(settings, TypeOfFileImport.CSV));
            Assert.Equal("020020-027", importError.ErrorCode);
            Assert.Equal(new[] { missing }, importError.ErrorParam);
            // The refused import leaves the project with no table at all.
            Assert.Empty(await Service<ITableService>().GetListTableProject());
        }

        [Fact]
        public async Task ExcelFile_SheetListPreviewAndImport_RegisterTheSheetAsATable()
        {
            project = await TestProject.Create();
            var file = Source("items.xlsx");
            new MIVENORExcel().WriteSimple(file, "Data", JsonConvert.SerializeObject(new[] { new[] { "Code", "Item", "Price" }, new[] { "A1", "Pen", "1.5" }, new[] { "A2", "Book", "12" } }));
            var excel = Service<IImportExcelService>();

            var request = new ImportExcelReqModel { SheetName = string.Empty, Start = 1, End = 100, IsFisrtLineToHeader = true, FilePath = file };
            var sheets = await excel.GetListSheetName(request);
            // The same request that listed the sheets is sent again, now marked as the first
            // preview.
            request.IsFirstPreview = true;
            var preview = await excel.GetDataBySheetName(request);
            var settings = Settings(file, preview.Data[0], preview.ListTypeColumn, preview.ListFormatColumn, "items.hdf5");
            // The sheet name comes from the index the preview picked, not from a fixed name.
            settings.SheetName = sheets.SheetNames[preview.IndexSheetSelect];
            var table = await Import(settings, Service<IImportService>().GetTypeOfFileImport(file));

            Assert.Equal(new[] { "Data" }, sheets.SheetNames);
            // Only the field names are compared here; their types are not checked.
            Assert.Equal(new[] { "Code", "Item", "Price" }, Fields(table).Select(f => f.Split(':')[0]));
            Assert.Equal(new[] { new[] { "A1", "Pen", "1.5" }, new[] { "A2", "Book", "12" } }, await Rows("items.hdf5"));
        }

        [Fact]
        public async Task FolderOfTextFiles_ImportStacksEveryFile_WithItsSourceColumn()
        {
            project = await TestProject.Create();
            var folder = Source("parts");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.csv"), "Id,Name\n1,Ann\n2,Bob\n");
            File.WriteAllText(Path.Combine(folder, "b.csv"), "Id,Name\n3,Cid\n");

            var request = TextPreview(Path.Combine(folder, "a.csv"));
            request.IsKeepSourceColumn = true;
            request.FolderPath = folder;
            // Keeping the source column needs the folder and the project path in the preview
            // request as well.
            request.ProjectPath = project.Folder;
            var preview = await Service<IImportTextFileService>().GetDataInTextFile(request);
            // For a folder import the import path is the folder, not the file that was previewed.
            var settings = Settings(folder, preview.Body[0], preview.ListTypeColumn, preview.ListFormatColumn, "parts.hdf5");
            settings.BaseFile = "";
            settings.SubFolder = "";
            settings.KeepSourceColumn = true;
            settings.Encode = preview.Encode;
            settings.Delimited = preview.Delimitedchar;
            settings.Quotechar = preview.Quotechar;
            var table = await Import(settings, TypeOfFileImport.CSV, folder: true);

            // The first field is the source column; only the fields after it are compared.
            Assert.Equal(new[] { "Id:N", "Name:C" }, Fields(table).Skip(1));
            // The source column holds each row's file name, and a.csv's rows come before b.csv's.
            Assert.Equal(new[] { new[] { "a.csv", "1", "Ann" }, new[] { "a.csv", "2", "Bob" }, new[] { "b.csv", "3", "Cid" } }, await Rows("parts.hdf5"));
        }

        [Fact]
        public async Task XmlFile_TreeAndDataPreview_ImportTheCheckedLeavesAsFields()
        {
            project = await TestProject.Create();
            var file = Source("orders.xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<orders><order id=\"1\"><customer>Ann</customer><total>10.5</total></order><order id=\"2\"><customer>Bob</customer><total>7</total></order></orders>");
            var xml = Service<IImportXmlService>();

            var tree = await xml.GetListNodeFile(new ImportXmlReqModel { FilePath = file });
            // The repeated order elements make a single record node under the root.
            var record = Assert.Single(tree.Body.Children);
            // The tree view sends each checked leaf of a record as "<record key>_<leaf name>".
            var leaves = record.Children.Select(c => new XMLTreeNode { isChecked = true, Level = c.Level, Key = record.Key + "_" + c.Name, Name = c.Name }).ToList();
            var preview = await xml.GetDataPreviewXML(new PreviewReqXMLTreeNode { FilePath = file, Encode = tree.Encode, ListTreeNode = leaves });
            var settings = Settings(file, preview.Body[0], preview.ListTypeColumn, preview.ListFormatColumn, "orders.hdf5");
            settings.Encode = tree.Encode;
            settings.list_rule_column = preview.ListRuleColumn;
            settings.StartLineNumber = 0;
            settings.KeepTitle = false;
            var table = await Import(settings, Service<IImportService>().GetTypeOfFileImport(file));

            // The record's id attribute becomes a field alongside its child elements.
            Assert.Equal(new[] { "id:N", "customer:C", "total:F" }, Fields(table));
            Assert.Equal(new[] { new[] { "1", "Ann", "10.5" }, new[] { "2", "Bob", "7" } }, await Rows("orders.hdf5"));
        }

        [Fact]
        public async Task EmailMessage_PreviewAndImport_RegisterOneRowPerMessage()
        {
            project = await TestProject.Create();
            var file = Source("invoice.msg");
            ExcelAndEmailLibraryTests.WriteMsg(file, "Invoice 42", "Please pay", "alice@example.com");

            var preview = await Service<IImportEmailService>().GetDataPreview(new ImportEmailReqModel { FilePath = file, Start = 1, IsFisrtLineToHeader = true, AllChar = false, IsFirstPreview = true });
            var table = await Import(Settings(file, preview.Body[0], preview.ListTypeColumn, preview.ListFormatColumn, "mails.hdf5"), Service<IImportService>().GetTypeOfFileImport(file));

            var fields = Fields(table).Select(f => f.Split(':')[0]).ToList();
            // The full "name:category" list is searched here, while the row lookups below use
            // names only.
            Assert.Contains("Subject:C", Fields(table));
            var row = Assert.Single(await Rows("mails.hdf5"));
            Assert.Equal("Invoice 42", row[fields.IndexOf("Subject")]);
            Assert.Equal("alice@example.com", row[fields.IndexOf("From")]);
        }

        [Fact]
        public async Task TemplateImport_ReadsTheTemplatesColumns_AndRegistersTheNamedTable()
        {
            project = await TestProject.Create();
            var file = Source("budget.xlsx");
            new MIVENORExcel().WriteSimple(file, "Sheet1", JsonConvert.SerializeObject(new[] { new[] { "Dept", "Budget" }, new[] { "Sales", "100" }, new[] { "IT", "200" } }));
            var templates = Service<ITemplateImportService>();

            var template = await templates.GetDataTemplateFile(new TemplateFileModel { FilePath = file });
            var result = await templates.ExecuteTemplateImport(new TemplateImportModel
            {
                TemplatePath = file,
                SheetName = template.Sheets[0],
                StartLine = 1,
                KeepTitle = false,
                IsAllText = false,
                IsYes = true,
                IsNo = false,
                TableInput = "Plan",
                OutputImportPath = project.TablePath("plan_out.hdf5"),
                TemplateImportFields = template.Columns.Select((c, i) => new TableColumnInfo { FieldName = c, Index = i }).ToList(),
                TemplateFormat = new TemplateFileModel { FilePath = file, Columns = template.Columns.Select(c => new ColumnTemplate { ColumnName = c, BeEmpty = true }).ToList() },
            }, null);

            Assert.Equal(new[] { "Dept", "Budget" }, template.Columns);
            Assert.NotNull(result.DataToTable);
            // The table is found under the name given in TableInput, not under the output path.
            var table = await Service<ITableService>().GetTableByPath("Plan");
            Assert.Equal(new[] { "Dept", "Budget" }, Fields(table).Select(f => f.Split(':')[0]));
            Assert.Equal(new[] { new[] { "Sales", "100" }, new[] { "IT", "200" } }, await Rows(table.FileFullPath));
        }

        /// <summary>
        /// A file with no rows under its header is refused by the preview's own check, and a table
        /// file name the form's check refuses stops the import before it runs.
        /// </summary>
        [Fact]
        public async Task RejectedInputs_HeaderOnlyFileAndBadTableName_GiveTheirCodes_AndImportNothing()
        {
            project = await TestProject.Create();
            var headerOnly = Source("empty.csv");
            File.WriteAllText(headerOnly, "Id,Name\n");
            var csv = Source("ok.csv");
            File.WriteAllText(csv, "Id,Name\n1,Ann\n");

            // A header with no rows under it is refused by the preview itself, before any import
            // is set up.
            var empty = await Assert.ThrowsAsync<ServiceException>(() => Service<IImportTextFileService>().GetDataInTextFile(TextPreview(headerOnly)));
            Assert.Equal("020020-043", empty.ErrorCode);

            var preview = await Service<IImportTextFileService>().GetDataInTextFile(TextPreview(csv));
            var settings = Settings(csv, preview.Body[0], preview.ListTypeColumn, preview.ListFormatColumn, "sales.2024.hdf5");
            var badName = await Assert.ThrowsAsync<ServiceException>(() => Import(settings, TypeOfFileImport.CSV));
            Assert.Equal("Message_Error_Special_Char", badName.ErrorCode);
            Assert.Equal(new[] { "." }, badName.ErrorParam);

            Assert.Empty(await Service<ITableService>().GetListTableProject());
            // Neither rejected input leaves a file in the table folder.
            Assert.Empty(Directory.GetFiles(Path.Combine(project.Folder, "04_table")));
        }

        /// <summary>
        /// Excel import from the Import tab's form, as a user picks: Amount Float with 2 decimals
        /// and OrderDate DateTime YYYY/MM/DD from the field grid's menus, then the table name
        /// typed in the save dialog without its extension.
        /// </summary>
        [Fact]
        public async Task ExcelFile_TypeFormatAndDecimalsPickedInTheFieldGrid_AreWhatTheImportSends()
        {
            project = await TestProject.Create();
            var file = Source("sales.xlsx");
            new MIVENORExcel().WriteSimple(file, "Data", JsonConvert.SerializeObject(new[] { new[] { "Code", "Customer", "Amount", "OrderDate" }, new[] { "A1", "Ann", "12.5", "2024/01/02" } }));
            string message = null;

            // Every form step runs on the forms thread, where WinForms controls must be created
            // and used.
            FormChecksTests.OnFormsThread(() =>
            {
                var form = new ImportForm();
                // Any message box shown during the steps is caught; message stays null only if
                // none appeared.
                using (FormChecksTests.CatchMessageBox(m => message = m))
                {
                    // The open dialog appears as the form is shown, so its answering timer is
                    // started before Show.
                    using (AnswerFileDialog(file))
                    {
                        form.Show();
                        FormChecksTests.Until(() => All(form).OfType<DataGridView>().Any(g => g.Rows.Count > 1));
                    }
                    All(form.Controls.OfType<MIVENORPreviewExcel>().Single()).OfType<Button>().Single(b => b.Name == "btnNext").PerformClick();
                    var field = form.Controls.OfType<MIVENORPropertiesField>().Single();
                    var grid = All(field).OfType<MIVENORMaintainTable>().Single();
                    // Grid column numbers are one past the field index: Amount, the third field,
                    // is column 3.
                    Pick(grid, 3, MIVENORMaintainTable.ROW_TYPE, Languages.Common_TypeFormatFieldFloat);
                    // The digit option at index 2 is what the command shows as DEC 2.
                    Pick(grid, 3, MIVENORMaintainTable.ROW_DIGIT, AppConstant.OpptionDecimalDigit[2].Display);
                    Pick(grid, 4, MIVENORMaintainTable.ROW_TYPE, Languages.Common_TypeFormatFieldDateTime);
                    // The format picked as "YYYY/MM/DD" reaches the command in lower case as PIC
                    // "yyyy/mm/dd".
                    Pick(grid, 4, MIVENORMaintainTable.ROW_FORMAT, "YYYY/MM/DD");
                    // The name is typed without an extension; the table is registered as
                    // "Sales.hdf5".
                    using (AnswerFileDialog("Sales"))
                    {
                        All(field).OfType<Button>().Single(b => b.Name == "btnNext").PerformClick();
                        // The form closing means the import ran; a message means a check refused
                        // it.
                        FormChecksTests.Until(() => form.IsDisposed || message != null);
                    }
                }
            });

            Assert.Null(message);
            // Only the end of the command is compared, where the fields and their settings are.
            Assert.EndsWith("FIELD [Code] C FIELD [Customer] C FIELD [Amount] F DEC 2 FIELD [OrderDate] D PIC \"yyyy/mm/dd\"", await ImportCommand());
            Assert.Equal(new[] { "Code:C", "Customer:C", "Amount:F", "OrderDate:D" }, Fields(await Service<ITableService>().GetTableByPath("Sales.hdf5")));
        }

        /// <summary>
        /// XML import from the Import tab's form: the record Order ticked in the tree, then only
        /// its field id left out in the field step's field selection.
        /// </summary>
        [Fact]
        public async Task XmlFile_OneFieldLeftOutInTheFieldStep_TheOthersAreImportedWithTheirRules()
        {
            project = await TestProject.Create();
            var file = Source("orders.xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<Orders><Order id=\"1\"><Code>A1</Code><Customer>Ann</Customer><Amount>12.5</Amount><OrderDate>2024/01/02</OrderDate></Order></Orders>");
            string message = null;

            FormChecksTests.OnFormsThread(() =>
            {
                var form = new ImportForm();
                // The first preview, before any node is ticked, tells of a name it changed.
                using (FormChecksTests.CatchMessageBox(m => { }))
                using (AnswerFileDialog(file))
                {
                    form.Show();
                    FormChecksTests.Until(() => All(form).OfType<DataGridView>().Any(g => g.Rows.Count > 0));
                }
                using (FormChecksTests.CatchMessageBox(m => message = m))
                {
                    var preview = form.Controls.OfType<MIVENORPreviewXMLFile>().Single();
                    All(preview).OfType<TreeView>().Single().Nodes[0].Nodes[0].Checked = true;
                    // Ticking the record gives five rules, one for the id attribute and one for
                    // each child element.
                    FormChecksTests.Until(() => preview.list_rule_columns.Count == 5);
                    All(preview).OfType<Button>().Single(b => b.Text == Languages.Common_BtnNext).PerformClick();
                    var field = form.Controls.OfType<MIVENORPropertiesField>().Single();
                    var grid = All(field).OfType<MIVENORMaintainTable>().Single();
                    // The timer runs before button2 is clicked, so it can answer the field
                    // selection form once it is shown.
                    using (WhenShown(f => f is GarbeRa.UI.Forms.TDGImportForm.MIVENORSpecifyTargetFieldForm, f =>
                    {
                        // Item 0 is id, the first field, so only id is left out.
                        All(f).OfType<CheckedListBox>().Single().SetItemChecked(0, false);
                        All(f).OfType<Button>().Single(b => b.Name == "btnConfirm").PerformClick();
                    }))
                    {
                        All(field).OfType<Button>().Single(b => b.Name == "button2").PerformClick();
                        // Grid column 1 is id: it hides while Code's column stays visible.
                        FormChecksTests.Until(() => !grid.Columns[1].Visible && grid.Columns[2].Visible);
                    }
                    using (AnswerFileDialog("Orders"))
                    {
                        All(field).OfType<Button>().Single(b => b.Name == "btnNext").PerformClick();
                        FormChecksTests.Until(() => form.IsDisposed || message != null);
                    }
                }
            });

            Assert.Null(message);
            // id has no FIELD entry, and OrderDate gets its date format without one being picked.
            Assert.EndsWith("FIELD [Code] C RULE \"Orders/Order/Code\" FIELD [Customer] C RULE \"Orders/Order/Customer\" FIELD [Amount] F RULE \"Orders/Order/Amount\" FIELD [OrderDate] D PIC \"yyyy/mm/dd\" RULE \"Orders/Order/OrderDate\"", await ImportCommand());
            Assert.Equal(new[] { new[] { "A1", "Ann", "12.5", "2024/01/02" } }, await Rows("Orders.hdf5"));
        }

        /// <summary>
        /// CSV import from the Import tab's form: Code unticked in the field step's field
        /// selection, then ticked back; every column shows again and every field is imported.
        /// </summary>
        [Fact]
        public async Task TextFile_FieldUntickedThenTickedBackInTheFieldStep_EveryFieldIsImported()
        {
            project = await TestProject.Create();
            var file = Source("sales.csv");
            File.WriteAllText(file, "Code,Customer,Amount\nA1,Ann,12.5\n");
            string message = null;

            FormChecksTests.OnFormsThread(() =>
            {
                var form = new ImportForm();
                using (FormChecksTests.CatchMessageBox(m => message = m))
                {
                    using (AnswerFileDialog(file))
                    {
                        form.Show();
                        FormChecksTests.Until(() => All(form).OfType<DataGridView>().Any(g => g.Rows.Count > 1));
                    }
                    All(form.Controls.OfType<MIVENORPreviewTextFile>().Single()).OfType<Button>().Single(b => b.Name == "btnNext").PerformClick();
                    var field = form.Controls.OfType<MIVENORPropertiesField>().Single();
                    // The first pass unticks Code and the second ticks it back, each through its
                    // own selection form.
                    foreach (var tick in new[] { false, true })
                    {
                        using (WhenShown(f => f is GarbeRa.UI.Forms.TDGImportForm.MIVENORSpecifyTargetFieldForm, f =>
                        {
                            All(f).OfType<CheckedListBox>().Single().SetItemChecked(0, tick);
                            All(f).OfType<Button>().Single(b => b.Name == "btnConfirm").PerformClick();
                        }))
                            All(field).OfType<Button>().Single(b => b.Name == "button2").PerformClick();
                    }
                    using (AnswerFileDialog("Sales"))
                    {
                        All(field).OfType<Button>().Single(b => b.Name == "btnNext").PerformClick();
                        FormChecksTests.Until(() => form.IsDisposed || message != null);
                    }
                }
            });

            Assert.Null(message);
            // All three fields are in the command again after the untick and tick back.
            Assert.EndsWith("FIELD [Code] C FIELD [Customer] C FIELD [Amount] F", await ImportCommand());
        }

        /// <summary>The command text of the import in the project's command log.</summary>
        private static async Task<string> ImportCommand() =>
            (await Service<ILogService>().GetList(new ParamLogSearch())).Single(l => l.Command == "IMPORT").Body;

        /// <summary>Every control inside the given one.</summary>
        private static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>
        /// Clicks a property cell of the field grid as the mouse does (its menu opens on the
        /// click), then the menu item with the given text.
        /// </summary>
        private static void Pick(MIVENORMaintainTable grid, int column, int row, string item)
        {
            // The click goes to the cell's centre: its X plus half its width, its Y plus half its
            // height.
            var cell = grid.GetCellDisplayRectangle(column, row, false);
            var mouse = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            foreach (var name in new[] { "OnMouseDown", "OnMouseUp" })
            {
                // The grid's mouse handlers are protected, so they are called by reflection the
                // way a real click would reach them.
                typeof(DataGridView).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { mouse });
            }
            // The property menu is a private field of the grid and is read by reflection.
            var menu = (ContextMenuStrip)typeof(MIVENORMaintainTable).GetField("_propertyMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid);
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
        }

        /// <summary>A timer that answers the next shown form that matches, once.</summary>
        private static System.Windows.Forms.Timer WhenShown(Func<Form, bool> which, Action<Form> answer)
        {
            // The timer ticks on the forms thread, so the answer runs where the form's controls
            // can be used.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only a visible form that matches is answered; the first one found is taken.
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && which(f));
                if (form == null) return;
                // The timer stops before answering, so a tick during the answer can't answer the
                // same form twice.
                timer.Stop();
                answer(form);
            };
            timer.Start();
            // It is returned for a using block; disposing it stops it even when no form ever
            // matched.
            return timer;
        }

        /// <summary>
        /// Answers the next open or save dialog as a user does: types the name into its file name
        /// box and clicks Open or Save (Mono's dialog form belongs to its FileDialog).
        /// </summary>
        private static System.Windows.Forms.Timer AnswerFileDialog(string name) => WhenShown(f => f.GetType().Name == "DialogForm", form =>
        {
            const BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
            // These private member names belong to Mono's FileDialog and DialogForm; reflection
            // finds them only under these names.
            var dialog = form.GetType().GetField("owner", hidden).GetValue(form);
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", hidden).GetValue(dialog)).Text = name;
            typeof(FileDialog).GetMethod("OnClickOpenSaveButton", hidden).Invoke(dialog, new object[] { null, EventArgs.Empty });
        });
    }
}
