using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>
    /// The table jobs through ITableService and the script service as the table
    /// view, the maintain-table form and the new-field form call them, begun behind the licence
    /// check; each checks the table's fields in the project database afterwards.
    /// </summary>
    public class TableJobsTests
    {
        private TestProject project;

        private static ITableService Tables => ServiceProvider.GetService<ITableService>();

        /// <summary>A new project holding the table Sales (Name, Amount, Code), three rows.</summary>
        private async Task<Table> NewProjectWithSales()
        {
            project = await TestProject.Create();
            return await project.ImportCsv("Sales.hdf5", "Name,Amount,Code\r\nalice,100.5,A1\r\nbob,20,B2\r\ncarol,3000,C3\r\n",
                new FieldInfor { FieldName = "Name", FieldNameNew = "Name", FieldType = "C" },
                new FieldInfor { FieldName = "Amount", FieldNameNew = "Amount", FieldType = "F", DecimalPointDigit = 1 },
                new FieldInfor { FieldName = "Code", FieldNameNew = "Code", FieldType = "C" });
        }

        /// <summary>The fields of Sales in the project database, in order.</summary>
        private static async Task<List<Schema>> SalesSchemas() => (await Tables.GetTableByPath("Sales")).Schemas.OrderBy(s => s.Index).ToList();

        private static async Task<string[]> SalesFields() => (await SalesSchemas()).Select(s => s.DisplayName + ":" + s.Category).ToArray();

        [Fact]
        public async Task OpenTable_GivesTheSortedPage_AndATableNotInTheProjectGives020020_024()
        {
            var sales = await NewProjectWithSales();

            var page = await Tables.GetTableData(new TableReqModel { Start = 0, End = 2, IsSaveLog = true, Sorts = new Dictionary<string, bool> { { "Amount", false } }, PathTable = project.TablePath("Sales.hdf5") });
            Assert.Equal(3, page.Count);
            Assert.Equal(new[] { "Name", "Amount", "Code" }, page.DisplayColumns);
            Assert.Equal(new[] { "carol", "alice" }, page.Body.Select(r => r[0]));
            Assert.Equal(sales.Id, page.TableObj.Id);

            var missing = await Assert.ThrowsAsync<ServiceException>(() => Tables.GetTableData(new TableReqModel { Start = 0, End = 2, IsSaveLog = true, Sorts = new Dictionary<string, bool>(), PathTable = project.TablePath("Nope.hdf5") }));
            Assert.Equal("020020-024", missing.ErrorCode);
            Assert.Equal(new[] { "Nope" }, missing.ErrorParam);
        }

        /// <summary>The new-field form validates the formula on a stand-in field first; the maintain form's save then defines the field.</summary>
        [Fact]
        public async Task CreateNewField_AfterItsFormulaValidates_AddsTheComputedFieldToTheSchema()
        {
            await NewProjectWithSales();
            var table = await Tables.GetTableByPath("Sales");
            table.FileFullPath = project.TablePath(table.FileFullPath);
            var probe = new Schema { ScriptName = "define_field_validate", SqlName = "define_field_validate", Type = "float64", Category = "F", DisplayName = "define_field_validate", DisplayFormat = "", IfStmt = "", IsComputed = true, DefaultValue = "Amount * 2", Index = table.Schemas.Count };
            table.Schemas.Add(probe);

            Assert.True(await ServiceProvider.GetService<IScriptService>().ValidateFormula(new ReqValidateFormula { Table = table, Schema = probe, IsCondition = false }));
            Assert.Equal(new[] { "Name:C", "Amount:F", "Code:C" }, await SalesFields());

            await Tables.CreateNewField(new CreateNewFieldModel { PathTable = table.FileFullPath, FieldName = "Double", DataType = "F", DecimalDigits = 2, Format = "", InitValue = "Amount * 2", Conditions = new List<Computed>(), IndexColumnInsert = 3, IsEditColumn = false, SqlName = "define_field_3" }, null, true);
            Assert.Equal(new[] { "Name:C", "Amount:F", "Code:C", "Double:F" }, await SalesFields());
            var added = (await SalesSchemas())[3];
            Assert.True(added.IsComputed);
            Assert.Equal("Amount * 2", added.DefaultValue);
        }

        /// <summary>
        /// The new-field form named as another field: Code (not computed) is refused, and reusing the computed
        /// Double is declined at its prompt; either way the clashing field is left alone, no delete sent to the engine.
        /// </summary>
        [Fact]
        public async Task CreateNewFieldForm_NameRefusedOrReuseDeclined_SendsNoDeleteToTheEngine()
        {
            await NewProjectWithSales();
            await Tables.CreateNewField(new CreateNewFieldModel { PathTable = project.TablePath("Sales.hdf5"), FieldName = "Double", DataType = "F", DecimalDigits = 2, Format = "", InitValue = "[Amount] * 2", Conditions = new List<Computed>(), IndexColumnInsert = 3, IsEditColumn = false, SqlName = "define_field_3" }, null, true);
            var table = await Tables.GetTableByPath("Sales");
            var schemas = await SalesSchemas();
            var messages = new List<string>();
            var requests = new List<string>();

            FormChecksTests.OnFormsThread(() =>
            {
                var form = new GarbeRa.UI.Forms.CreateNewFieldForm { TableParam = table, TempSchemas = schemas, IndexDefineField = schemas.Count };
                form.Show();
                FormChecksTests.Until(() => form.Controls.Find("lblTableName", true)[0].Text == "Sales");
                ((GarbeRa.UI.TalraRen.MIVENORCombobox)form.Controls.Find("mivenorCbxDataType", true)[0]).SelectedIndex = 0;
                ((GarbeRa.UI.TalraRen.MIVENORTextBoxGroup)form.Controls.Find("txtInitValue", true)[0]).Value = "\"x\"";
                // APIUtils hands each request to the engine as a data_req_* file in its exchange folder.
                using (var watcher = new FileSystemWatcher(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MIVENOR_PROCCESS_FILE"), "data_req_*"))
                {
                    watcher.Created += (s, e) => { lock (requests) requests.Add(e.Name); };
                    watcher.EnableRaisingEvents = true;
                    foreach (var name in new[] { "Code", "Double" })
                    {
                        ((GarbeRa.UI.TalraRen.MIVENORTextBoxGroup)form.Controls.Find("mivenorTxtFieldName", true)[0]).Value = name;
                        using (FormChecksTests.CatchMessageBox(messages.Add))
                        {
                            ((System.Windows.Forms.Button)form.Controls.Find("btnConfirm", true)[0]).PerformClick();
                            FormChecksTests.Until(() => messages.Count == (name == "Code" ? 1 : 2));
                        }
                    }
                }
                Assert.True(form.Visible);
                form.Dispose();
            });

            Assert.Equal(new[] { string.Format(GarbeRa.UI.Properties.Languages._020020_025, "Code"), GarbeRa.UI.Properties.Languages.ResourceManager.GetString("FieldForm.SameFieldTable") }, messages);
            lock (requests) Assert.Empty(requests);
        }

        /// <summary>
        /// The table view's search box (BtnSearch_Click) validates its text as a filter before DoFilter:
        /// plain text passes, to be searched as FIND( text, 0, 0 ); a filter naming a field Sales lacks is refused.
        /// </summary>
        [Fact]
        public async Task SearchBox_PlainTextPassesAsSearchText_AndAFilterNamingAnUnknownFieldIsRefused()
        {
            await NewProjectWithSales();
            var table = await Tables.GetTableByPath("Sales");
            table.FileFullPath = project.TablePath(table.FileFullPath);
            var filter = new Schema { ScriptName = "define_field_validate", SqlName = "define_field_validate", DisplayName = "define_field_validate", IfStmt = "", IsComputed = true, Index = table.Schemas.Count, DefaultValue = "bob", ValidateForFilter = true };
            table.Schemas.Add(filter);
            var scripts = ServiceProvider.GetService<IScriptService>();

            Assert.True(await scripts.ValidateFormula(new ReqValidateFormula { Table = table, Schema = filter, IsCondition = true }));
            filter.DefaultValue = "[Price] > 1";
            var refused = await Assert.ThrowsAsync<ServiceException>(() => scripts.ValidateFormula(new ReqValidateFormula { Table = table, Schema = filter, IsCondition = true }));
            Assert.Equal(new[] { "Price" }, refused.ErrorParam);
        }

        /// <summary>
        /// The search box rerunning the view's own history text, and a search combined with a cell's
        /// Filter &gt; and &gt; Equal: FIND's first argument is search text, not field names.
        /// </summary>
        [Fact]
        public async Task SearchHistoryText_AndASearchCombinedWithAFilter_Validate()
        {
            await NewProjectWithSales();
            var table = await Tables.GetTableByPath("Sales");
            table.FileFullPath = project.TablePath(table.FileFullPath);
            var filter = new Schema { ScriptName = "define_field_validate", SqlName = "define_field_validate", DisplayName = "define_field_validate", IfStmt = "", IsComputed = true, Index = table.Schemas.Count, ValidateForFilter = true };
            table.Schemas.Add(filter);

            foreach (string text in new[] { "FIND( bob, 0, 0 )", "((FIND( carol dave, 0, 0 )) AND [Name] = \"bob\")" })
            {
                filter.DefaultValue = text;
                Assert.True(await ServiceProvider.GetService<IScriptService>().ValidateFormula(new ReqValidateFormula { Table = table, Schema = filter, IsCondition = true }));
            }
        }

        /// <summary>
        /// The formula editor's MATCH dialog, OK on its own text: MATCH([Name],0,ALLFIELDS) validates and the
        /// dialog closes without the discard prompt (under Mono setting DialogResult raises FormClosing at once).
        /// </summary>
        [Fact]
        public async Task MatchDialog_OkOnItsDefaultText_GivesTheText_AndClosesWithoutTheDiscardPrompt()
        {
            await NewProjectWithSales();
            var table = await Tables.GetTableByPath("Sales");
            string text = null;
            var messages = new List<string>();

            FormChecksTests.OnFormsThread(() =>
            {
                using (var dialog = new global::Forms.MIVENORFunctionsForm.MatchFunctionForm { FunctionName = "MATCH", TableParam = table, ListData = table.Schemas.Select(s => new TableColumnInfoDisplayFormat { FieldName = s.DisplayName }).ToList() })
                using (FormChecksTests.CatchMessageBox(messages.Add))
                using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    int ticks = 0;
                    dialog.GetFunctionStrEvent += s => text = s;
                    // The output field picked and OK, then, should the dialog still be up ten seconds later, its close box.
                    timer.Tick += (s, e) => { if (++ticks == 1) Confirm(dialog); else if (ticks == 50) using (FormChecksTests.CatchMessageBox(m => { })) dialog.Close(); };
                    timer.Start();
                    dialog.ShowDialog();
                }
            });

            Assert.Empty(messages);
            Assert.Equal("MATCH([Name],0,ALLFIELDS)", text);
        }

        private static void Confirm(System.Windows.Forms.Form dialog)
        {
            ((System.Windows.Forms.ComboBox)dialog.Controls.Find("cbx1", true).Single()).SelectedIndex = 0;
            ((System.Windows.Forms.Button)dialog.Controls.Find("btnConfirm", true).Single()).PerformClick();
        }

        /// <summary>
        /// Two computed fields saved from the maintain form: each is stored as define_field_&lt;n&gt;, the name
        /// whose number the form reads to name the next one, so the second is added after the first.
        /// </summary>
        [Fact]
        public async Task ComputedFields_SavedOneAfterTheOther_AreStoredAsDefineFieldN()
        {
            await NewProjectWithSales();
            foreach (var (name, formula) in new[] { ("Tax", "[Amount] * 0.1"), ("IsAB", "MATCH([Name], \"alice\", \"bob\")") })
            {
                var schemas = await SalesSchemas();
                await Tables.CreateNewField(new CreateNewFieldModel { PathTable = project.TablePath("Sales.hdf5"), FieldName = name, DataType = "C", Format = "", InitValue = formula, Conditions = new List<Computed>(), IndexColumnInsert = schemas.Count, IsEditColumn = false }, null, true);
            }

            Assert.Equal(new[] { "Name:C", "Amount:F", "Code:C", "Tax:C", "IsAB:C" }, await SalesFields());
            Assert.Equal(new[] { "define_field_3", "define_field_4" }, (await SalesSchemas()).Where(s => s.IsComputed).Select(s => s.SqlName));
        }

        /// <summary>The maintain form's save with only a field's type changed: the whole schema list is updated.</summary>
        [Fact]
        public async Task DefineFieldType_SavedFromMaintainTable_ChangesTheFieldsType()
        {
            await NewProjectWithSales();
            var schemas = await SalesSchemas();
            var amount = schemas.Single(s => s.DisplayName == "Amount");
            amount.Category = "N";
            amount.Type = "int64";

            Tables.CheckInvalidFieldName(schemas.Select(s => s.DisplayName).ToList(), true);
            await Tables.UpdateSchemas(schemas, null, true);

            Assert.Equal(new[] { "Name:C", "Amount:N", "Code:C" }, await SalesFields());
            Assert.Equal("int64", (await SalesSchemas())[1].Type);
        }

        [Fact]
        public async Task RenameField_ChangesTheShownName_AndKeepsTheStoredOne()
        {
            await NewProjectWithSales();
            var schemas = await SalesSchemas();
            schemas[0].DisplayName = "Customer";

            await Tables.RenameField(schemas, null, false);

            var renamed = (await SalesSchemas())[0];
            Assert.Equal(new[] { "Customer:C", "Amount:F", "Code:C" }, await SalesFields());
            Assert.Equal("Name", renamed.SqlName);
        }

        /// <summary>The maintain form's save of a renamed field asks the local backend first: a field no computed field names is renamed; one that Double's formula names is refused and kept.</summary>
        [Fact]
        public async Task RenameField_SavedFromMaintainTable_IsRefusedWhenAComputedFieldNamesIt()
        {
            var sales = await NewProjectWithSales();
            await Tables.CreateNewField(new CreateNewFieldModel { PathTable = project.TablePath("Sales.hdf5"), FieldName = "Double", DataType = "F", DecimalDigits = 2, Format = "", InitValue = "[Amount] * 2", Conditions = new List<Computed>(), IndexColumnInsert = 3, IsEditColumn = false, SqlName = "define_field_3" }, null, true);
            var schemas = await SalesSchemas();
            schemas[2].DisplayName = "Ref";

            await Tables.UpdateSchemas(schemas, null, true);
            Assert.Equal(new[] { "Name:C", "Amount:F", "Ref:C", "Double:F" }, await SalesFields());

            schemas = await SalesSchemas();
            schemas[1].DisplayName = "Total";
            var refused = await Assert.ThrowsAsync<ServiceException>(() => Tables.UpdateSchemas(schemas, null, true));
            Assert.Equal("020020-070", refused.ErrorCode);
            Assert.Equal(new[] { "Name:C", "Amount:F", "Ref:C", "Double:F" }, await SalesFields());
        }

        /// <summary>A name another field has is refused by the maintain form's check and by the rename itself; the schema stays as it was.</summary>
        [Fact]
        public async Task RenameField_ToATakenName_GivesItsMessage_AndChangesNothing()
        {
            await NewProjectWithSales();
            var schemas = await SalesSchemas();
            schemas[0].DisplayName = "Amount";

            var checkedName = Assert.Throws<ServiceException>(() => Tables.CheckInvalidFieldName(schemas.Select(s => s.DisplayName).ToList(), true));
            Assert.Equal("020020-025", checkedName.ErrorCode);
            Assert.Equal(new[] { "Amount" }, checkedName.ErrorParam);
            Assert.Contains("Amount", checkedName.GetMessage());

            var renamed = await Assert.ThrowsAsync<ServiceException>(() => Tables.RenameField(schemas, null, false));
            Assert.Equal("020020-025", renamed.ErrorCode);
            Assert.Equal(new[] { "Name:C", "Amount:F", "Code:C" }, await SalesFields());
        }

        /// <summary>The maintain form's delete: the field is checked out of the view, then the save deletes it with a log; a field after it that the table view hid stays hidden.</summary>
        [Fact]
        public async Task DeleteField_FromMaintainTable_RemovesItFromTheSchema_AndTheFieldsAfterItKeepTheirHiddenFlag()
        {
            await NewProjectWithSales();
            var table = await Tables.GetTableByPath("Sales");
            var amount = table.Schemas.Single(s => s.DisplayName == "Amount");
            await Tables.ToggleInvisibleColumnTable(table.FileFullPath, true, new List<int> { 2 });

            await Tables.DeleteVituralSchemas(new DeleteFieldModel { TargetDeleteField = amount }, table.Id);
            Assert.Equal(new[] { "Name:C", "Amount:F", "Code:C" }, await SalesFields());
            await Tables.DeleteMultipleVituralSchemas(new List<DeleteFieldModel> { new DeleteFieldModel { TargetDeleteField = amount, IsConfirm = true, TargetTable = table } }, table.Id, true, true);

            Assert.Equal(new[] { "Name:C", "Code:C" }, await SalesFields());
            Assert.Equal(new[] { false, true }, (await SalesSchemas()).Select(s => s.Invisible));
        }

        /// <summary>
        /// The table view's cell colours, saved per table as its colour menu saves them: colouring the same
        /// cell of another table, or deleting a same-named field from another table opened from a reference
        /// project (the engine's result as the script service hands it on), leaves the first table's colour.
        /// </summary>
        [Fact]
        public async Task CellColour_StaysWithItsTable_WhenAnotherTableColoursTheSameCellOrLosesAFieldOfTheSameName()
        {
            await NewProjectWithSales();
            var other = await project.ImportCsv("Other.hdf5", "Name,Code\r\nx,1\r\n",
                new FieldInfor { FieldName = "Name", FieldNameNew = "Name", FieldType = "C" },
                new FieldInfor { FieldName = "Code", FieldNameNew = "Code", FieldType = "C" });
            ColorTable Red(string table) => new ColorTable { NameTable = table, ColumnName = "Name", ColumnIndex = 1, RealIndex = 1, ColorHex = "#FF0000" };

            await Tables.SaveCellColors(new List<ColorTable> { Red("Sales") });
            await Tables.SaveCellColors(new List<ColorTable> { Red("Other") });
            Assert.Single(await Tables.GetCellColors("Sales"));

            var kept = other.Schemas.Single(s => s.DisplayName == "Code");
            kept.Id = 0;
            AppSettingUtils.IsReferencePrimaryTable = true;
            try
            {
                await Tables.HandleDeleteField(new DefineExecResModel { TargetSchema = other.Schemas.Single(s => s.DisplayName == "Name"), ParsedModel = new ParsedModel { TableObject = new TableObjectExec { Name = "Other", Schemas = new List<Schema> { kept } } } });
            }
            finally
            {
                AppSettingUtils.IsReferencePrimaryTable = false;
            }

            Assert.Empty(await Tables.GetCellColors("Other"));
            Assert.Single(await Tables.GetCellColors("Sales"));
        }

        /// <summary>The maintain form's delete of several fields with confirmation off: each DELETE FIELD line ends in its OK, and every field goes.</summary>
        [Fact]
        public async Task DeleteFields_SeveralWithoutConfirmation_RemovesThemAll()
        {
            await NewProjectWithSales();
            var table = await Tables.GetTableByPath("Sales");
            var models = table.Schemas.Where(s => s.DisplayName != "Name").Select(s => new DeleteFieldModel { TargetDeleteField = s, IsConfirm = false, TargetTable = table }).ToList();

            await Tables.DeleteMultipleVituralSchemas(models, table.Id, true, true);

            Assert.Equal(new[] { "Name:C" }, await SalesFields());
        }

        /// <summary>The new-field form's check of a formula naming a field Sales lacks, then of one that does not parse: each is refused with its message and no field is added.</summary>
        [Fact]
        public async Task CreateNewField_WithAFormulaThatDoesNotValidate_GivesItsMessage_AndChangesNothing()
        {
            await NewProjectWithSales();
            var table = await Tables.GetTableByPath("Sales");
            table.FileFullPath = project.TablePath(table.FileFullPath);
            var probe = new Schema { ScriptName = "define_field_validate", SqlName = "define_field_validate", Type = "float64", Category = "F", DisplayName = "define_field_validate", DisplayFormat = "", IfStmt = "", IsComputed = true, DefaultValue = "[Amount] * [Price]", Index = table.Schemas.Count };
            table.Schemas.Add(probe);
            var scripts = ServiceProvider.GetService<IScriptService>();

            var unknown = await Assert.ThrowsAsync<ServiceException>(() => scripts.ValidateFormula(new ReqValidateFormula { Table = table, Schema = probe, IsCondition = false }));
            Assert.Equal("020020-024", unknown.ErrorCode);
            Assert.Equal(new[] { "Price" }, unknown.ErrorParam);
            Assert.Contains("Price", unknown.GetMessage());

            probe.DefaultValue = "LENGTH([Name]";
            var unparsed = await Assert.ThrowsAsync<ServiceException>(() => scripts.ValidateFormula(new ReqValidateFormula { Table = table, Schema = probe, IsCondition = false }));
            Assert.Equal("Common.SyntaxError", unparsed.ErrorCode);

            Assert.Equal(new[] { "Name:C", "Amount:F", "Code:C" }, await SalesFields());
            Assert.DoesNotContain(await SalesSchemas(), s => s.IsComputed);
        }
    }
}
