/*
 * Drives each analysis job the way its form's OK handler does and checks what the job produced.
 * Each case first builds a fresh project, usually one holding the Sales table, and builds the
 * job's model. It calls the job's service with Progress as the callback, so every command the
 * service runs is gathered in sent. It then checks the exact command text through Sent and the
 * output table through AssertTableInProject, or the returned screen data. Form cases run on the
 * forms thread from FormChecksTests and poll with Until until the form's asynchronous load has
 * finished. The project field must be set by NewProjectWithSales or TestProject.Create before
 * Full, ImportSales2 or any project path is used.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using System.Threading.Tasks;
using CSRegFreeComServer;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.TalraRen;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>
    /// The analysis jobs as the main window runs them, begun behind the licence
    /// check: each builds the model its form's OK handler builds, runs it through the job's
    /// service, and checks the command text the service sent (as the progress callback sees it)
    /// and the table its handler registered in the project database, or the screen result.
    /// </summary>
    public class AnalysisJobsTests
    {
        /// <summary>
        /// Header plus four CRLF-terminated rows. Code A1 appears on two rows (alice and dave), so
        /// key-based jobs such as Duplicates and Summary see a repeated key. The amounts are 100.5,
        /// 20, 3000 and 45.
        /// </summary>
        private const string SalesCsv = "Name,Amount,Date,Code\r\nalice,100.5,2024-01-02,A1\r\nbob,20,2024-02-03,B2\r\ncarol,3000,2024-03-04,C3\r\ndave,45,2024-04-05,A1\r\n";

        /// <summary>
        /// Holds the command scripts in the order they first arrive. xUnit builds a new class
        /// instance for each case, so every case starts with an empty list.
        /// </summary>
        private readonly List<string> sent = new List<string>();
        /// <summary>
        /// Null until NewProjectWithSales or TestProject.Create runs. Full, ImportSales2 and the
        /// project path helpers all dereference it.
        /// </summary>
        private TestProject project;

        /// <summary>
        /// Resolves the service from the shared ServiceProvider, the same way the forms obtain it.
        /// </summary>
        private static T Service<T>() where T : IBaseService => ServiceProvider.GetService<T>();

        /// <summary>The progress callback the forms hand to the services; it collects each command run.</summary>
        private Task Progress(CallbackExecuteRes res)
        {
            // The callback can be entered by more than one caller at once, so the check-then-add
            // on the shared list is done under a lock.
            lock (sent)
            {
                // Skips empty scripts and scripts already recorded. A command reported more than
                // once is therefore kept only once, which lets Sent use Assert.Single; for
                // example, two OPEN reports for the same path leave one entry.
                if (!string.IsNullOrEmpty(res.CmdScript) && !sent.Contains(res.CmdScript)) sent.Add(res.CmdScript);
            }
            // Returns an already completed task, so a service that awaits the callback continues
            // at once.
            return Task.CompletedTask;
        }

        /// <summary>The one command sent that begins with the keyword.</summary>
        private string Sent(string keyword) => Assert.Single(sent, c => c.StartsWith(keyword + " "));

        /// <summary>
        /// Appends the .hdf5 extension before the lookup. AssertTableInProject("Ext1") therefore
        /// asks the table service for "Ext1.hdf5", the relative name the job was given as its
        /// output.
        /// </summary>
        private async Task AssertTableInProject(string name) =>
            Assert.NotNull(await Service<ITableService>().GetTableByPath(name + ".hdf5"));

        /// <summary>A new project holding the table Sales (Name, Amount, Date, Code), open as the main window opens it.</summary>
        private async Task<Table> NewProjectWithSales(string tableFile = "Sales.hdf5")
        {
            // Stores the new project in the field so that the later helpers and the project paths
            // refer to it.
            project = await TestProject.Create();
            // Imports the CSV with explicit field types: two character fields, a float Amount with
            // one decimal digit, and a date read as YYYY-MM-DD. Schema positions are Name 0,
            // Amount 1, Date 2 and Code 3; the position-based jobs further down rely on this
            // order.
            return await project.ImportCsv(tableFile, SalesCsv,
                new FieldInfor { FieldName = "Name", FieldType = "C" },
                new FieldInfor { FieldName = "Amount", FieldType = "F", DecimalPointDigit = 1 },
                new FieldInfor { FieldName = "Date", FieldType = "D", DisplayFormat = "YYYY-MM-DD" },
                new FieldInfor { FieldName = "Code", FieldType = "C" });
        }

        /// <summary>
        /// Imports the same rows under a second file name, giving Join, FuzzyJoin, Compile and
        /// Append a second table. It needs project to be set first.
        /// </summary>
        private async Task<Table> ImportSales2() => await project.ImportCsv("Sales2.hdf5", SalesCsv,
            new FieldInfor { FieldName = "Name", FieldType = "C" },
            new FieldInfor { FieldName = "Amount", FieldType = "F", DecimalPointDigit = 1 },
            new FieldInfor { FieldName = "Date", FieldType = "D", DisplayFormat = "YYYY-MM-DD" },
            new FieldInfor { FieldName = "Code", FieldType = "C" });

        /// <summary>
        /// Index is the position in the argument list, not the schema position. Fields("Name",
        /// "Amount") gives Name with index 0 and Amount with index 1.
        /// </summary>
        private static List<TableColumnInfo> Fields(params string[] names) =>
            names.Select((n, i) => new TableColumnInfo { FieldName = n, Index = i }).ToList();

        /// <summary>
        /// A trailing minus marks a descending key and is stripped from the name.
        /// SortFields("Amount-") gives FieldName "Amount" with isDescending true, which the
        /// commands show as "Amount D". "[Name]-" gives "[Name]", descending.
        /// </summary>
        private static List<TableColumnInfoHasSort> SortFields(params string[] names) =>
            names.Select((n, i) => new TableColumnInfoHasSort { FieldName = n.TrimEnd('-'), Index = i, isDescending = n.EndsWith("-") }).ToList();

        /// <summary>
        /// Maps the table's stored path to its location inside the project. The OPEN commands quote
        /// this full path.
        /// </summary>
        private string Full(Table table) => project.TablePath(table.FileFullPath);

        [Fact]
        public async Task Extract_SendsFieldsAndCondition_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // Only the two named fields are extracted, with the condition passed as raw text.
            await Service<IExtractService>().ExecuteExtract(new ExtractModel { ExtractFields = Fields("Name", "Amount"), TablePath = Full(sales), OutputTablePath = "Ext1.hdf5", IfStatement = "Amount > 10" }, Progress);
            // The source table is opened by its full quoted path before the job command runs.
            Assert.Equal($"OPEN \"{Full(sales)}\"", Sent("OPEN"));
            // Field names are joined with spaces, the IF clause comes before TO, and OPEN asks for
            // the output to be opened.
            Assert.Equal("EXTRACT FIELDS Name Amount IF Amount > 10 TO \"Ext1.hdf5\" OPEN", Sent("EXTRACT"));
            await AssertTableInProject("Ext1");
        }

        [Fact]
        public async Task Sort_SendsDescendingKeyAndOtherFields_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // The IfStatement is empty, and the expected text carries no IF clause, so an empty
            // condition adds nothing.
            await Service<ISortService>().ExecuteSort(new SortModel { TablePath = Full(sales), SortFields = SortFields("Amount-"), OtherFields = Fields("Name", "Code"), OutputTablePath = "Sorted.hdf5", IfStatement = "" }, Progress);
            // The descending key shows as "Amount D". The other fields follow after FIELDS.
            Assert.Equal("SORT ON Amount D FIELDS Name Code TO \"Sorted.hdf5\" OPEN", Sent("SORT"));
            await AssertTableInProject("Sorted");
        }

        [Fact]
        public async Task Join_OpensSecondaryTable_SendsKeys_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            var sales2 = await ImportSales2();
            // KeepSpace is true and the condition is "Amount > 1". Only the parts of the text
            // pinned below are checked.
            var result = await Service<IJoinService>().ExecuteJoin(new JoinModel { PKey = Fields("Code"), Fields = Fields("Name", "Amount"), SKey = Fields("Code"), With = Fields("Date"), JoinType = 0, TablePath = Full(sales), SecondTablePath = Full(sales2), OutputTablePath = "Joined.hdf5", KeepSpace = true, IfStatement = "Amount > 1" }, Progress);
            // The second table is opened with the SECONDARY keyword before the JOIN.
            Assert.Contains($"OPEN \"{Full(sales2)}\" SECONDARY", sent);
            var join = Sent("JOIN");
            // StartsWith and Contains are used because the text between WITH Date and TO is not
            // pinned here.
            Assert.StartsWith("JOIN PKEY Code FIELDS Name Amount SKEY Code WITH Date", join);
            Assert.Contains("TO \"Joined.hdf5\" OPEN KEEPSPACE", join);
            // The returned table's name is the output file name without its extension:
            // "Joined.hdf5" gives "Joined".
            Assert.Equal("Joined", result.TableObj.Name);
            await AssertTableInProject("Joined");
        }

        [Fact]
        public async Task FuzzyJoin_SendsMethodAndThreshold_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            var sales2 = await ImportSales2();
            // Threshold becomes PERCENT and Ngram becomes NGRAM. Distance is set but does not
            // appear in the expected text. KeepSpace is false and the condition is empty, so
            // neither KEEPSPACE nor IF is expected.
            var result = await Service<IJoinService>().ExecuteFuzzyJoin(new FuzzyJoinModel { PKey = Fields("Name"), Fields = Fields("Name", "Amount"), SKey = Fields("Name"), With = Fields("Code"), PatternFuzzyJoin = "DICE", Threshold = "80", Ngram = "2", Distance = "80", TablePath = Full(sales), SecondTablePath = Full(sales2), OutputTablePath = "FJoined.hdf5", IsFirstMatch = true, KeepSpace = false, IfStatement = "" }, Progress);
            // IsFirstMatch adds FIRSTMATCH between the quoted output and OPEN.
            Assert.Equal("FUZZYJOIN ON DICE PERCENT 80 NGRAM 2 PKEY Name FIELDS Name Amount SKEY Name WITH Code TO \"FJoined.hdf5\" FIRSTMATCH OPEN", Sent("FUZZYJOIN"));
            Assert.Equal("FJoined", result.TableObj.Name);
            await AssertTableInProject("FJoined");
        }

        [Fact]
        public async Task Summary_SendsKeySubtotalAndStatistics_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // GroupFields map to ON, SummaryFields to SUBTOTAL and OtherFields to OTHER.
            // IsCalculateMinMaxAve adds STATISTICS.
            await Service<ISummaryService>().ExecuteSummary(new SummaryModel { GroupFields = Fields("Code"), SummaryFields = Fields("Amount"), OtherFields = Fields("Name"), IsSubtotal = true, IsOther = true, IsCalculateMinMaxAve = true, TablePath = Full(sales), OutputTablePath = "Summ.hdf5", OutputType = OutputType.TABLE, IfStatement = "Amount > 0" }, Progress);
            // In this job STATISTICS comes last, after OPEN. Stratify, further down, places it
            // before IF.
            Assert.Equal("SUMMARIZE ON Code SUBTOTAL Amount OTHER Name IF Amount > 0 TO \"Summ.hdf5\" OPEN STATISTICS", Sent("SUMMARIZE"));
            await AssertTableInProject("Summ");
        }

        [Fact]
        public async Task Append_SendsBothTables_AndRegistersOutputTable()
        {
            await NewProjectWithSales();
            await ImportSales2();
            // The keys are relative table file names, not full paths. The model carries no source
            // TablePath, and no OPEN of a table is checked.
            await Service<IAppendService>().ExecuteAppend(new AppendModel { SelectedsFields = new Dictionary<string, List<TableColumnInfo>> { { "Sales.hdf5", Fields("Name", "Amount") }, { "Sales2.hdf5", Fields("Name", "Amount") } }, OutputTablePath = "Appended.hdf5", IsAddTableNameField = true }, Progress);
            // Both tables are quoted in the order they were added to the dictionary.
            // IsAddTableNameField becomes SOURCETABLE.
            Assert.Equal("APPEND \"Sales.hdf5\" \"Sales2.hdf5\" TO \"Appended.hdf5\" OPEN SOURCETABLE", Sent("APPEND"));
            await AssertTableInProject("Appended");
        }

        [Fact]
        public async Task VStack_SendsFixedAndStackedFields_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // IsExcludeBlanks becomes EXCLUDE BLANKS, which the expected text places before the IF
            // clause.
            await Service<IVStackService>().ExecuteVStack(new VStackModel { TablePath = Full(sales), FixedFields = Fields("Name"), StackFields = Fields("Amount", "Code"), IsExcludeBlanks = true, IfStatement = "Amount > 0", OutputTablePath = "Stacked.hdf5" }, Progress);
            Assert.Equal("VSTACK ON Name STACKFIELDS Amount Code EXCLUDE BLANKS IF Amount > 0 TO \"Stacked.hdf5\" OPEN", Sent("VSTACK"));
            await AssertTableInProject("Stacked");
        }

        [Fact]
        public async Task Sample_ByRecordInterval_SendsIntervalAndStart_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // Kind and SelectionMethod are given as enum names. IntervalOrSampleSize "2" becomes
            // INTERVAL "2" and FirstOrSeed "1" becomes FIXED "1"; TableName serves as the output
            // file.
            await Service<ISampleService>().ExecuteSample(new SampleModel { TablePath = Full(sales), Kind = SampleType.RECORD.ToString(), SelectionMethod = SelectionMethodSample.INTERVAL.ToString(), IntervalOrSampleSize = "2", FirstOrSeed = "1", TableName = "Sample1.hdf5" }, Progress);
            Assert.Equal("SAMPLE ON RECORD INTERVAL \"2\" FIXED \"1\" TO \"Sample1.hdf5\" OPEN", Sent("SAMPLE"));
            await AssertTableInProject("Sample1");
        }

        [Fact]
        public async Task SampleSize_SendsConfidenceAndRates_AndGivesBackTheResult()
        {
            var sales = await NewProjectWithSales();
            // A population of 4, 95 confidence, and tolerable and expected rates of 5 and 1. Every
            // value is sent quoted.
            var result = await Service<ISampleSizeService>().ExecuteSampleSize(new SampleSizeModel { TablePath = Full(sales), Kind = SampleType.RECORD.ToString(), TrustLevelInput = "95", PopulationInput = "4", TolerableErrorRate = "5", ExpectedErrorRate = "1" }, Progress);
            // The output goes TO SCREEN, so no table is registered. The case checks the returned
            // result instead.
            Assert.Equal("SIZE RECORD CONFIDENCE \"95\" POPULATION \"4\" PERMISSIBLE \"5\" PREDICTION \"1\" TO SCREEN", Sent("SIZE"));
            Assert.NotNull(result);
        }

        [Fact]
        public async Task SampleEvaluation_SendsConfidenceSizeAndErrors_AndGivesBackScreenData()
        {
            var sales = await NewProjectWithSales();
            // A record sample of size 50 with one error found, evaluated at 95 confidence.
            var result = await Service<ISampleEvaluationService>().ExecuteSampleEvaluation(new SampleEvaluationModel { TablePath = Full(sales), SampleType = SampleType.RECORD.ToString(), DegreeOfReliability = "95", SampleSize = "50", NumberOfError = "1" }, Progress);
            Assert.Equal("EVALUATE RECORD CONFIDENCE \"95\" SIZE \"50\" ERRORLIMIT \"1\" TO SCREEN", Sent("EVALUATE"));
            // The result goes to the screen, so the data for the result table is what must come
            // back.
            Assert.NotNull(result.DataToTable);
        }

        [Fact]
        public async Task CrossTable_SendsRowsColumnsAndCount_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // Vertical fields go after ON. The single horizontal field is bracketed after COLUMNS.
            // IsIncludeCount adds COUNT.
            await Service<ICrossTotalService>().ExecuteCrossTotal(new CrossTotalModel { TablePath = Full(sales), VerticaFields = Fields("Name"), HorizontalField = "Code", OtherFields = Fields("Amount"), IsIncludeCount = true, OutputType = OutputType.TABLE, OutputTablePath = "Cross.hdf5", IfStatement = "Amount > 0" }, Progress);
            // COUNT appears between the quoted output and OPEN.
            Assert.Equal("CROSSTAB ON Name COLUMNS [Code] SUBTOTAL Amount IF Amount > 0 TO \"Cross.hdf5\" COUNT OPEN", Sent("CROSSTAB"));
            await AssertTableInProject("Cross");
        }

        /// <summary>The cross table form opened with a column picked and no saved options loads to its end, with no column field chosen.</summary>
        [Fact]
        public async Task CrossTableForm_OpenedWithAPickedColumnAndNoOptions_Loads()
        {
            // The project must exist before the form opens, because the form reads the table's
            // fields while it loads.
            var sales = await NewProjectWithSales();

            FormChecksTests.OnFormsThread(() =>
            {
                // The picked column 1 is Amount by schema position. DisableButtonEvent is given an
                // empty action.
                var form = new GarbeRa.UI.Forms.CrossTotalForm { TableObj = sales, SelectedColumns = new List<int> { 1 }, DisableButtonEvent = () => { } };
                form.Show();
                // The First record radio button being checked is taken as the sign that the load
                // has run through.
                FormChecksTests.Until(() => ((RadioButton)form.Controls.Find("radioFirstRecordButton", true)[0]).Checked);
                // A SelectedIndex of -1 means the column field box was left with no choice.
                Assert.Equal(-1, ((MIVENORCombobox)form.Controls.Find("mivenorCbxField", true)[0]).SelectedIndex);
                // Disposed on the forms thread that created it.
                form.Dispose();
            });
        }

        /// <summary>Age and Statistics: one form and one service; the intervals go out sorted and without repeats.</summary>
        [Fact]
        public async Task AgeWithStatistics_SendsSortedIntervals_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // The interval text holds a duplicate 30, unordered values and spaces. TimeCompare is
            // bracketed in the command, and StatisticType INCLUDE adds STATISTICS.
            await Service<IStatisticDataService>().ExecuteAge(new AgeModel { TablePath = Full(sales), TimeCompare = "Date", Timeline = "2024/12/31", Interval = "90, 30,30,60", SubtotalFields = Fields("Amount"), IfStatement = "Amount > 0", OutputTablePath = "Aged.hdf5", OutputType = OutputType.TABLE, StatisticType = StatisticType.INCLUDE }, Progress);
            // "90, 30,30,60" goes out as "30,60,90": sorted ascending, the second 30 dropped, and
            // the spaces removed.
            Assert.Equal("AGE ON [Date] CUTOFF \"2024/12/31\" INTERVAL \"30,60,90\" SUBTOTAL Amount IF Amount > 0 TO \"Aged.hdf5\" OPEN STATISTICS", Sent("AGE"));
            await AssertTableInProject("Aged");
        }

        [Fact]
        public async Task Complement_SendsKeyAndOtherFields_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // The source table is passed as TableObj. TablePath is set to the output's path within
            // the project.
            await Service<IComplementService>().ExecuteComplement(new ComplementModel { ComplementFields = Fields("Code"), OtherFields = Fields("Name"), OutputTablePath = "Compl.hdf5", TableObj = sales, TablePath = project.TablePath("Compl.hdf5"), IfStatement = "" }, Progress);
            // The key field follows ON and the other fields follow OTHER. The empty condition
            // gives no IF.
            Assert.Equal("COMPLEMENT ON Code OTHER Name TO \"Compl.hdf5\" OPEN", Sent("COMPLEMENT"));
            await AssertTableInProject("Compl");
        }

        [Fact]
        public async Task GroupSum_SendsFieldsBySchemaPosition_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // GroupFields and OtherFields are schema positions, not names: 3 is Code and 0 is
            // Name. SyntheticFields are passed by name.
            await Service<IGroupSumService>().ExecuteGroupSum(new GroupSumModel { GroupFields = new List<int> { 3 }, SyntheticFields = Fields("Amount"), OtherFields = new List<int> { 0 }, IfStatement = "", TablePath = Full(sales), TableObj = sales, OutputTablePath = "GSum.hdf5", HasBreakPoint = false }, Progress);
            // Fields chosen by position come out bracketed ([Code], [Name]). The SUBTOTAL field,
            // chosen by name, does not.
            Assert.Equal("GROUPSUM ON [Code] SUBTOTAL Amount OTHER [Name] TO \"GSum.hdf5\" OPEN", Sent("GROUPSUM"));
            await AssertTableInProject("GSum");
        }

        [Fact]
        public async Task Compile_OpensLinkedTable_SendsFields_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            var sales2 = await ImportSales2();
            // The linked table is the second table. Its key fields go in LinkedFields, and the
            // aggregated fields come from the first table.
            var result = await Service<ICompileService>().ExecuteCompile(new CompileModel { AggregationFields = Fields("Name", "Amount"), LinkedFields = Fields("Code"), AggregationTablePath = Full(sales), LinkedTablePath = Full(sales2), OutputTablePath = "Compiled.hdf5", IfStatement = "" }, Progress);
            // As in Join, the linked table is opened as SECONDARY before the job command.
            Assert.Contains($"OPEN \"{Full(sales2)}\" SECONDARY", sent);
            // The expected text holds ON twice: once before the aggregated fields and once before
            // FIELDS for the linked key.
            Assert.Equal("COMPILE ON Name Amount ON FIELDS Code TO \"Compiled.hdf5\" OPEN", Sent("COMPILE"));
            Assert.Equal("Compiled", result.TableObj.Name);
            await AssertTableInProject("Compiled");
        }

        [Fact]
        public async Task Gaps_SendsFieldAndMissingLimit_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // This model takes the table's stored path directly rather than Full(sales). IsMissing
            // with Limit 5 becomes MISSING 5.
            await Service<IGapsService>().Execute(new GapsModel { FieldName = "Amount", IsMissing = true, Limit = 5, Path = sales.FileFullPath, PathExport = "Gaps.hdf5", Ifstmt = "Amount > 0", OutType = OutputType.TABLE }, Progress);
            // The field is bracketed after FIELD, and the expected text ends at the quoted output
            // with no OPEN.
            Assert.Equal("GAPS ON FIELD [Amount] MISSING 5 IF Amount > 0 TO \"Gaps.hdf5\"", Sent("GAPS"));
            await AssertTableInProject("Gaps");
        }

        [Fact]
        public async Task Sequence_SendsFieldsWithOrderAndErrorLimit_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // SortFields("Amount", "Name-") gives Amount ascending and Name descending. This is
            // sent as "Amount Name D", with D only after the descending field.
            await Service<ISequenceService>().ExecuteSequence(new SequenceModel { ColumnCheckFields = SortFields("Amount", "Name-"), TablePath = Full(sales), ErrorLimit = 10, OutputType = OutputType.TABLE, OutputTablePath = "Seq.hdf5", IfStatement = "" }, Progress);
            Assert.Equal("SEQUENCE ON FIELDS Amount Name D ERRORLIMIT 10 TO \"Seq.hdf5\" OPEN", Sent("SEQUENCE"));
            await AssertTableInProject("Seq");
        }

        [Fact]
        public async Task Benford_SendsFieldLeadingDigitsAndBounds_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // Leading 2 becomes LEADING 2 and Bounds true adds BOUNDS. The empty condition gives
            // no IF.
            await Service<IBenfordService>().Execute(new BenfordModel { FieldName = "Amount", Leading = 2, Bounds = true, Path = sales.FileFullPath, PathExport = "Benf.hdf5", Ifstmt = "", OutType = OutputType.TABLE }, Progress);
            Assert.Equal("BENFORD ON FIELD [Amount] LEADING 2 BOUNDS TO \"Benf.hdf5\"", Sent("BENFORD"));
            await AssertTableInProject("Benf");
        }

        [Fact]
        public async Task Verify_SendsFieldsAndErrorLimit_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // The field order in ColumnCheckFields is the order sent after FIELDS.
            await Service<IVerifyService>().ExecuteVerify(new VerifyModel { TablePath = Full(sales), ErrorLimit = 10, OutputType = OutputType.TABLE, OutputTablePath = "Verified.hdf5", ColumnCheckFields = Fields("Amount", "Date"), IfStatement = "" }, Progress);
            Assert.Equal("VERIFY ON FIELDS Amount Date ERRORLIMIT 10 TO \"Verified.hdf5\" OPEN", Sent("VERIFY"));
            await AssertTableInProject("Verified");
        }

        /// <summary>Command log: Verify and Sequence run to a table reopen from their log entries with their fields ticked and their error limit.</summary>
        [Fact]
        public async Task VerifyAndSequence_ReopenedFromTheLog_ComeBackWithTheirFieldsAndErrorLimit()
        {
            // Both jobs run before any log entry is read, because the log holds one entry per
            // command run.
            var sales = await NewProjectWithSales();
            // The field names are passed already bracketed, so the names stored in the log options
            // carry the brackets checked below.
            await Service<IVerifyService>().ExecuteVerify(new VerifyModel { TablePath = Full(sales), ErrorLimit = 7, OutputType = OutputType.TABLE, OutputTablePath = "Verified.hdf5", ColumnCheckFields = Fields("[Amount]", "[Date]"), IfStatement = "" }, Progress);
            await Service<ISequenceService>().ExecuteSequence(new SequenceModel { ColumnCheckFields = SortFields("[Code]", "[Name]-"), TablePath = Full(sales), ErrorLimit = 8, OutputType = OutputType.TABLE, OutputTablePath = "Seq.hdf5", IfStatement = "" }, Progress);
            // A default search reads back the entries that both runs wrote.
            var logs = await Service<ILogService>().GetList(new ParamLogSearch());
            // The log detail deserializes the entry's options into the form's model, as on a double-click of its command.
            T Options<T>(string command) => JsonSerializer.Deserialize<T>(logs.Single(l => l.Command == command && l.Status).CommandOptions);

            FormChecksTests.OnFormsThread(() =>
            {
                // Each form gets the options its own log entry stored. Sequence's options
                // deserialize into the sort options model.
                var verify = new global::Forms.VerifyForm { TableObj = sales, CommandOptions = Options<CommandOptionsVerifyModel>("VERIFY") };
                var sequence = new global::Forms.SequenceForm { TableObj = sales, CommandOptions = Options<CommandOptionsSortModel>("SEQUENCE") };
                // The cast to Form gives both tuples a common element type, (Form, string,
                // string). Without it VerifyForm and SequenceForm have no type the array could
                // use.
                foreach (var (form, fields, limit) in new[] { (verify, "[Amount] [Date]", "7"), ((Form)sequence, "[Code] [Name]", "8") })
                {
                    form.Show();
                    // Waits until the load has added the field list to tableInfoPnl, because the
                    // list is not there right after Show.
                    FormChecksTests.Until(() => form.Controls.Find("tableInfoPnl", true)[0].Controls.Count > 0);
                    var list = form.Controls.Find("tableInfoPnl", true)[0].Controls[0];
                    // Verify's list is a MIVENORTableInfoButton. Sequence's list is a
                    // MIVENORTableInfoSort, whose selected items are cast to TableColumnInfo so
                    // that both yield field names.
                    var ticked = list is MIVENORTableInfoButton b ? b.GetSelectedColumn() : ((global::TalraRen.MIVENORTableInfoSort)list).GetSelectedColumn().Cast<TableColumnInfo>().ToList();
                    // The ticked fields must come back in their run order, brackets included.
                    Assert.Equal(fields, string.Join(" ", ticked.Select(f => f.FieldName)));
                    // The error limit box shows the stored limit as text: 7 for Verify and 8 for
                    // Sequence.
                    Assert.Equal(limit, form.Controls.Find("errorLimitTxt", true)[0].Text);
                    form.Dispose();
                }
            });
        }

        /// <summary>
        /// Join, Append, Sample and Benford reopened from the log come back
        /// with the join type, append options, sample boxes and output type they ran with.
        /// </summary>
        [Fact]
        public async Task JoinAppendSampleAndBenford_ReopenedFromTheLog_ComeBackAsTheyRan()
        {
            var sales = await NewProjectWithSales();
            var sales2 = await ImportSales2();
            // The fields are bracketed as the forms would send them, and the join runs with join
            // type 0.
            await Service<IJoinService>().ExecuteJoin(new JoinModel { PKey = Fields("[Code]"), Fields = Fields("[Name]"), SKey = Fields("[Code]"), With = Fields("[Date]"), JoinType = 0, TablePath = Full(sales), SecondTablePath = Full(sales2), OutputTablePath = "Joined.hdf5", IfStatement = "Amount > 1" }, Progress);
            // Both append options are set here, and the conversion to character option is left
            // unset. The form checks below look for exactly this pattern.
            await Service<IAppendService>().ExecuteAppend(new AppendModel { SelectedsFields = new Dictionary<string, List<TableColumnInfo>> { { "Sales.hdf5", Fields("Name") }, { "Sales2.hdf5", Fields("Name") } }, OutputTablePath = "Appended.hdf5", IsOnlyCommonFieldsEachTable = true, IsAddTableNameField = true }, Progress);
            // The same record interval sample as the Sample case: interval 2, starting at 1.
            await Service<ISampleService>().ExecuteSample(new SampleModel { TablePath = Full(sales), Kind = SampleType.RECORD.ToString(), SelectionMethod = SelectionMethodSample.INTERVAL.ToString(), IntervalOrSampleSize = "2", FirstOrSeed = "1", TableName = "Sample1.hdf5" }, Progress);
            // Bounds is left unset. Only the output type is checked for Benford.
            await Service<IBenfordService>().Execute(new BenfordModel { FieldName = "Amount", Leading = 2, Path = sales.FileFullPath, PathExport = "Benf.hdf5", Ifstmt = "", OutType = OutputType.TABLE }, Progress);
            var logs = await Service<ILogService>().GetList(new ParamLogSearch());
            // Single picks the one successful entry for each command. A command logged
            // successfully twice would make it throw.
            T Options<T>(string command) => JsonSerializer.Deserialize<T>(logs.Single(l => l.Command == command && l.Status).CommandOptions);

            FormChecksTests.OnFormsThread(() =>
            {
                // Searches the form's whole control tree and takes the first match. A missing name
                // throws instead of returning null.
                Control Find(Form form, string name) => form.Controls.Find(name, true)[0];
                var join = new GarbeRa.UI.Forms.JoinForm { TableObj = sales, SecondTablePath = Full(sales2), CommandOptions = Options<CommandOptionsJoinModel>("JOIN") };
                var append = new GarbeRa.UI.Forms.AppendForm { CommandOptions = Options<CommandOptionsAppendModel>("APPEND") };
                var sample = new GarbeRa.UI.Forms.SampleForm { TableObj = sales, CommandOptions = Options<CommandOptionsSampleModel>("SAMPLE") };
                var benford = new GarbeRa.UI.Forms.BenfordForm { TableObj = sales, CommandOptions = Options<CommandOptionsBenfordModel>("BENFORD") };
                // All four forms are shown before any check, so their loads can proceed together.
                foreach (Form form in new Form[] { join, append, sample, benford }) form.Show();
                // Waits until the join type box reaches index 0, the join type the job ran with.
                FormChecksTests.Until(() => ((MIVENORCombobox)Find(join, "mivenorCbxJoinType")).SelectedIndex == 0);
                Assert.True(((CheckBox)Find(append, "cbOnlyCommonFieldsEachTable")).Checked && ((CheckBox)Find(append, "cbAddTableNameField")).Checked);
                // The conversion to character box was not set in the model, so it must come back
                // unchecked.
                Assert.False(((CheckBox)Find(append, "cbDataypesDifferentConvertToCharacter")).Checked);
                // Waits for the size box to show the interval value "2" that the sample ran with.
                FormChecksTests.Until(() => Find(sample, "txtSampleSize").Text == "2");
                // The expected values are index 0 for both the sample type box and the selection
                // method box, and the seed box holding "1".
                Assert.Equal(new[] { "0", "0", "1" }, new[] { "cbxSampleType", "cbxSelectMethod" }.Select(n => ((ComboBox)Find(sample, n)).SelectedIndex.ToString()).Append(Find(sample, "txtSeed").Text));
                // The output type control must report TABLE, the output type Benford ran with.
                Assert.Equal(OutputType.TABLE, ((GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType)Find(benford, "mivenorOutputType")).Type);
                foreach (Form form in new Form[] { join, append, sample, benford }) form.Dispose();
            });
        }

        /// <summary>Export: the detail of its log entry shows the rows exported.</summary>
        [Fact]
        public async Task Export_DetailOfItsLogEntry_ShowsTheRowsExported()
        {
            var sales = await NewProjectWithSales();
            // An export to CSV with no condition. IsEmptyRecord is set, and sales_out.csv is the
            // file name.
            await Service<IExportService>().ExecuteExport(new ExportModel { ExportFields = Fields("Name", "Amount"), IfStatement = "", TablePath = Full(sales), WorkSheetName = "", OutputFileType = OutputFileType.CSV, OptionExportQuotationMark = OptionExportQuotationMark.DOUBLE_QUOTES, TypeBreakLine = OptionTypeBreakLine.LF, OutputFilePath = "sales_out.csv", IsFormatting = false, IsEmptyRecord = true }, Progress);
            // Only one EXPORT entry is expected in this project's log.
            var export = (await Service<ILogService>().GetList(new ParamLogSearch())).Single(l => l.Command == "EXPORT");

            FormChecksTests.OnFormsThread(() =>
            {
                var form = new Form();
                // The detail view is fed the single log entry, as when that entry is opened from
                // the log.
                var detail = new MIVENORLogDetail { Dock = DockStyle.Fill, ListLogDetail = new List<Log> { export } };
                form.Controls.Add(detail);
                form.Show();
                var grid = (DataGridView)detail.Controls.Find("dataGridView", true)[0];
                // Column 1 of the grid must hold exactly the four exported names. The cell
                // carrying the header text "Name" is filtered out first.
                Assert.Equal("alice bob carol dave", string.Join(" ", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value).Where(v => v?.ToString() != "Name")));
                form.Dispose();
            });
        }

        /// <summary>Document: a script written out as a workbook, then its preview and an insert into it.</summary>
        [Fact]
        public async Task Document_WritesWorkbookOfScript_PreviewsAndInsertsCommands()
        {
            await NewProjectWithSales();
            // Scripts live in the project's 01_script subfolder. The job is given only the
            // script's file name.
            var script = Path.Combine(project.Folder, "01_script", "s1.scp");
            // Two commands separated by CRLF, so the document has two entries.
            File.WriteAllText(script, "OPEN \"Sales\"\r\nEXTRACT ALLFIELDS TO \"E9\" OPEN\r\n");
            var documents = Service<IDocumentService>();

            // The output name is relative. The workbook is written under the project's 05_export
            // folder, which the next checks read.
            await documents.Execute(new DocumentModel { ScriptName = "s1.scp", OutputPath = "s1doc.xlsx" }, Progress);
            Assert.Equal("DOCUMENT \"s1.scp\" TO \"s1doc.xlsx\"", Sent("DOCUMENT"));
            Assert.True(File.Exists(Path.Combine(project.Folder, "05_export", "s1doc.xlsx")));

            // The preview's titles are the command keywords of the script in order.
            var preview = await documents.GetDataPreviewDocument(script, 1);
            Assert.Equal(new[] { "OPEN", "EXTRACT" }, preview.Title);
            // Inserting at position 1 puts the new command after the first command of the script.
            await documents.InsertDocument(script, new List<string> { "SORT ON Amount TO \"S9\" OPEN" }, 1);
            // Blank lines are dropped, so only the order of the three commands is compared.
            Assert.Equal(new[] { "OPEN \"Sales\"", "SORT ON Amount TO \"S9\" OPEN", "EXTRACT ALLFIELDS TO \"E9\" OPEN" },
                File.ReadAllLines(script).Where(l => l.Length > 0));
        }

        [Fact]
        public async Task Duplicates_SendsKeyAndOtherFieldsBySchemaPosition_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // DuplicatesFields and OtherFields are schema positions: 3 is Code, and 0 and 1 are
            // Name and Amount. AddGroup adds ADDGROUP before TO.
            await Service<IDuplicatesService>().ExecuteDuplicates(new DuplicatesModel { DuplicatesFields = new List<int> { 3 }, OtherFields = new List<int> { 0, 1 }, IfStatement = "", OutputTablePath = "Dups.hdf5", OutType = OutputType.TABLE, TableObj = sales, TablePath = project.TablePath("Dups.hdf5"), AddGroup = true }, Progress);
            Assert.Equal("DUPLICATES ON FIELDS [Code] OTHER [Name] [Amount] ADDGROUP TO \"Dups.hdf5\" OPEN", Sent("DUPLICATES"));
            await AssertTableInProject("Dups");
        }

        /// <summary>
        /// Sample by monetary unit: the population its Calculate button fills in is the total
        /// of the target field over every row of the table, also past the first 10000.
        /// </summary>
        [Fact]
        public async Task SampleByMonetaryUnit_Calculate_TotalsTheTargetFieldOverAllRows()
        {
            // This case builds its own project, because it needs a table of more than 10000 rows.
            project = await TestProject.Create();
            // 10050 rows, each with Amount 2, so the expected total is 10050 times 2, which is
            // 20100. A sum stopping at row 10000 would give 20000.
            var big = await project.ImportCsv("Big.hdf5", "Name,Amount\r\n" + string.Concat(Enumerable.Range(0, 10050).Select(i => "r" + i + ",2\r\n")),
                new FieldInfor { FieldName = "Name", FieldType = "C" },
                new FieldInfor { FieldName = "Amount", FieldType = "N" });
            // Captured outside the forms thread and checked after OnFormsThread returns.
            string population = null;

            FormChecksTests.OnFormsThread(() =>
            {
                var form = new GarbeRa.UI.Forms.SampleForm { TableObj = big };
                Control Find(string name) => form.Controls.Find(name, true)[0];
                form.Show();
                // Waits until the load has filled the sample type box with more than one entry.
                // Setting index 1 earlier would fail.
                FormChecksTests.Until(() => ((ComboBox)Find("cbxSampleType")).Items.Count > 1);
                ((ComboBox)Find("cbxSampleType")).SelectedIndex = 1;
                ((ComboBox)Find("cbxTargetField")).SelectedIndex = 0;
                ((Button)Find("calculateBtn")).PerformClick();
                // The population box is empty until Calculate has finished its total.
                FormChecksTests.Until(() => Find("txtPopulation").Text != "");
                population = Find("txtPopulation").Text;
                form.Dispose();
            });

            // 20100 holds only if target field index 0 is Amount and every row is summed.
            Assert.Equal("20100", population);
        }

        [Fact]
        public async Task FuzzyDuplicates_SendsDistanceAndLimits_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // Levdistance 2, a difference percent of 50 and a result size of 10. Each is sent with
            // its own keyword because its Is flag is set.
            await Service<IFuzzydupService>().ExecuteFuzzydup(new FuzzydupModel { TablePath = Full(sales), FieldName = "Name", OtherFields = Fields("Amount"), Levdistance = 2, IsDiffpct = true, Diffpct = 50, IsResultSize = true, ResultSize = 10, IfStatement = "", PathExport = "FDup.hdf5" }, Progress);
            // The key field is bracketed after FIELDS. The other fields follow OTHER FIELDS
            // without brackets.
            Assert.Equal("FUZZYDUP ON FIELDS [Name] OTHER FIELDS Amount LEVDISTANCE 2 DIFFPCT 50 RESULTSIZE 10 TO \"FDup.hdf5\" OPEN", Sent("FUZZYDUP"));
            await AssertTableInProject("FDup");
        }

        [Fact]
        public async Task FolderExport_SendsFolderAndFormat_AndWritesOneWorkbookPerTable()
        {
            // The table is imported into the sub subfolder, so the folder export finds exactly one
            // table.
            await NewProjectWithSales("sub/Part.hdf5");
            // IsCompile false gives SEPARATE, IsFormatting gives FORMATON, and IsEmptyRecord gives
            // SKIP IF EMPTY.
            await Service<IFolderExportService>().ExecuteFolderExport(new FolderExportModel { FolderPath = "sub", OutputFilePath = "fexp", OutputFileType = OutputFileType.EXCEL, IsFormatting = true, IsCompile = false, IsCompileAll = false, IsEmptyRecord = true }, Progress);
            Assert.Equal("FOLDEREXPORT EXCEL TO \"fexp\" SEPARATE FORMATON FOLDERPATH \"sub\" SKIP IF EMPTY", Sent("FOLDEREXPORT"));
            // One table in the folder yields one workbook in 05_export/fexp.
            Assert.Single(Directory.GetFiles(Path.Combine(project.Folder, "05_export", "fexp"), "*.xlsx"));
        }

        [Fact]
        public async Task GroupExtract_SendsGroupKey_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // The output is given without an extension. The lookup below appends .hdf5 to it.
            await Service<IGroupExtractService>().ExecuteGroupExtract(new GroupExtractModel { TablePath = Full(sales), GroupKeyFields = Fields("Code"), ExtractFields = Fields("Name", "Amount"), FolderName = "", IfStatement = "", OutputTablePath = "GExt", TableObj = sales, IsAllFields = false, IsRecords = false, IsOriginTableName = false }, Progress);
            // The group key follows ON, and the extract fields follow OTHER FIELDS. The empty
            // condition and the cleared options add no further clauses.
            Assert.Equal("GROUPEXTRACT ON Code OTHER FIELDS Name Amount TO \"GExt\"", Sent("GROUPEXTRACT"));
            await AssertTableInProject("GExt");
        }

        /// <summary>A group extract that failed is logged with no record count; the detail of its log entry still loads.</summary>
        [Fact]
        public void GroupExtract_DetailOfItsFailedLogEntry_Opens()
        {
            // No project is created here, so the services are registered directly before the
            // control needs them.
            TestServices.EnsureRegistered();
            // This log entry exists only in memory and is never stored. Status false and no record
            // count mark it as a failed run.
            var failed = new Log { Command = "GROUPEXTRACT", Body = "GROUPEXTRACT ON Code OTHER FIELDS Name TO \"GExt\"", Status = false, StatusDetail = "020020-024", StatusParam = "[\"Code\"]", CreatedAt = System.DateTime.UtcNow };

            FormChecksTests.OnFormsThread(() =>
            {
                var form = new Form();
                var detail = new MIVENORLogDetail { Dock = DockStyle.Fill, ListLogDetail = new List<Log> { failed } };
                form.Controls.Add(detail);
                form.Show();
                // Load ran to its end: the command label has its Copy menu.
                Assert.NotNull(detail.Controls.Find("lblCmd", true)[0].ContextMenuStrip);
                // Disposed on the forms thread that created it.
                form.Dispose();
            });
        }

        /// <summary>Extract Excel information has no database step: its list of workbooks comes back for the screen.</summary>
        [Fact]
        public async Task ExtractExcelInformation_SendsFolder_AndGivesBackScreenData()
        {
            // The project is needed for the log and the service setup. The workbooks live in a
            // separate folder outside it.
            project = await TestProject.Create();
            var folder = TestFolders.New();
            // A workbook with sheet Data, whose rows are given as a JSON array of string arrays: a
            // header row and one data row.
            new MIVENORExcel().WriteSimple(Path.Combine(folder, "book.xlsx"), "Data", "[[\"Name\",\"Amount\"],[\"alice\",\"10\"]]");
            var result = await Service<IExtractExcelInformationService>().ExecuteExtractExcelInformation(new ExtractExcelInformationModel { FolderPath = folder, OutputFilePath = "XInfo.hdf5" }, Progress);
            // This command also begins with EXTRACT, so Sent("EXTRACT") matches it. The folder is
            // sent with its full path.
            Assert.Equal($"EXTRACT EXCELINFO IN FOLDER \"{folder}\" TO \"XInfo.hdf5\"", Sent("EXTRACT"));
            Assert.NotNull(result.DataToTable);
            // The form's preview shows each workbook's path relative to the folder in its relative column.
            var preview = await Service<IScriptService>().GetDataExtractExcelInfo(folder);
            // The relative column holds the name inside the folder, and the absolute column holds
            // the folder joined with that name.
            Assert.Equal(new[] { "book.xlsx", Path.Combine(folder, "book.xlsx") }, new[] { preview[0].PathFileRelative, preview[0].PathFileAbsolute });
        }

        [Fact]
        public async Task Deviation_SendsGroupFieldAndOptions_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // IsInclude, IsInIqr and IsLogarithm each add a keyword, and IsOther puts Name after
            // OTHER.
            await Service<IDeviationService>().ExecuteDeviation(new DeviationModel { GroupFields = Fields("Code"), DeviationFields = Fields("Amount"), OtherFields = Fields("Name"), IsLogarithm = true, IsInclude = true, IsInIqr = true, IfStatement = "Amount > 0", TablePath = Full(sales), OutputType = OutputType.TABLE, OutputTablePath = "Dev.hdf5", IsOther = true }, Progress);
            // The options INCLUDE, IQR OUTLIERS and LOGARITHM come after the IF clause and before
            // TO.
            Assert.Equal("DEVIATION ON Code SUBTOTAL Amount OTHER Name IF Amount > 0 INCLUDE IQR OUTLIERS LOGARITHM TO \"Dev.hdf5\" OPEN", Sent("DEVIATION"));
            await AssertTableInProject("Dev");
        }

        [Fact]
        public async Task KeywordExtract_SendsKeywordAndSearchFields_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // The output is a full project path, and it appears quoted exactly as given after TO.
            var output = project.TablePath("Kw.hdf5");
            // Search fields 0 and 3 are Name and Code, and the other field 1 is Amount. The
            // keyword text already carries its quotes, and CaseSensitive 1 is sent as a bare 1.
            await Service<IKeywordExtractService>().ExecuteKeywordExtract(new KeywordExtractModel { KeywordExtractFields = new List<int> { 0, 3 }, OtherFields = new List<int> { 1 }, FieldOrTextKeyword = "\"a\"", CaseSensitive = 1, IfStatement = "", TableObj = sales, TablePath = sales.FileFullPath, OutputTablePath = output }, Progress);
            // The keyword is followed by the case flag, then the bracketed search fields and the
            // bracketed other fields.
            Assert.Equal($"KEYWORDEXTRACT \"a\" 1 SEARCH FIELDS [Name] [Code] OTHER FIELDS [Amount] TO \"{output}\" OPEN", Sent("KEYWORDEXTRACT"));
            await AssertTableInProject("Kw");
        }

        [Fact]
        public async Task Histogram_SendsRangeAndIntervals_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // IsCustom is false, so the range is given by minimum, maximum and interval count,
            // each sent quoted.
            await Service<IHistogramService>().ExecuteHistogram(new HistogramModel { TablePath = Full(sales), HistogramFields = "Amount", IsNumberField = true, IsCustom = false, Minimum = "0", Maximum = "3000", Interval = "3", IfStatement = "", OutputType = OutputType.TABLE, OutputTablePath = "Hist.hdf5" }, Progress);
            Assert.Equal("HISTOGRAM ON [Amount] MINIMUM \"0\" MAXIMUM \"3000\" INTERVALS \"3\" TO \"Hist.hdf5\" OPEN", Sent("HISTOGRAM"));
            await AssertTableInProject("Hist");
        }

        [Fact]
        public async Task Stratify_SendsRangeSubtotalAndStatistics_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // The same range form as Histogram, plus a subtotal field and IsStatistic.
            await Service<IStratifyService>().ExecuteStratify(new StratifyModel { TablePath = Full(sales), StratifyFields = "Amount", Minimum = "0", Maximum = "3000", IsCustom = false, Interval = "3", SubtotalFields = Fields("Amount"), IsStatistic = true, IfStatement = "Amount > 0", OutputType = OutputType.TABLE, OutputTablePath = "Strat.hdf5" }, Progress);
            // Here STATISTICS comes before IF. In Summary it comes after OPEN.
            Assert.Equal("STRATIFY ON [Amount] MINIMUM \"0\" MAXIMUM \"3000\" INTERVALS \"3\" SUBTOTAL Amount STATISTICS IF Amount > 0 TO \"Strat.hdf5\" OPEN", Sent("STRATIFY"));
            await AssertTableInProject("Strat");
        }

        [Fact]
        public async Task TextSplit_SendsFieldAndDelimiter_AndRegistersOutputTable()
        {
            var sales = await NewProjectWithSales();
            // The delimiter is sent quoted right after the bracketed split field.
            await Service<ITextSplitService>().ExecuteTextSplit(new TextSplitModel { TablePath = Full(sales), SplitField = "Name", Delimiter = "l", OtherFields = Fields("Amount"), IfStatement = "", OutputTablePath = "Split.hdf5" }, Progress);
            Assert.Equal("TEXTSPLIT ON [Name] \"l\" OTHER Amount TO \"Split.hdf5\" OPEN", Sent("TEXTSPLIT"));
            await AssertTableInProject("Split");
        }

        [Fact]
        public async Task Export_ToCsv_SendsSeparatorQualifierAndBreakLine_AndWritesTheFile()
        {
            var sales = await NewProjectWithSales();
            // DOUBLE_QUOTES and LF pick the qualifier and the line break that the command and the
            // file show.
            await Service<IExportService>().ExecuteExport(new ExportModel { ExportFields = Fields("Name", "Amount"), IfStatement = "Amount > 0", TablePath = Full(sales), WorkSheetName = "", OutputFileType = OutputFileType.CSV, OptionExportQuotationMark = OptionExportQuotationMark.DOUBLE_QUOTES, TypeBreakLine = OptionTypeBreakLine.LF, OutputFilePath = "sales_out.csv", IsFormatting = false, IsEmptyRecord = true }, Progress);
            // In EXPORT the IF clause comes after TO, unlike the analysis jobs. The qualifier is a
            // double quote inside quotes.
            Assert.Equal("EXPORT FIELDS Name Amount UNICODE DELIMITED TO \"sales_out.csv\" IF Amount > 0 SEPARATOR \",\" QUALIFIER \"\"\" BREAKLINE \"LF\" SKIP IF EMPTY", Sent("EXPORT"));
            // Every value is wrapped in double quotes, and lines end with LF alone.
            Assert.StartsWith("\"Name\",\"Amount\"\n\"alice\"", File.ReadAllText(Path.Combine(project.Folder, "05_export", "sales_out.csv")));
        }

        [Fact]
        public async Task Export_ToExcel_SendsWorksheet_AndWritesTheWorkbook()
        {
            var sales = await NewProjectWithSales();
            // A single field named ALLFIELDS stands for all fields. IsEmptyRecord false means no
            // skip clause.
            await Service<IExportService>().ExecuteExport(new ExportModel { ExportFields = Fields("ALLFIELDS"), IfStatement = "", TablePath = Full(sales), WorkSheetName = "Sheet A", OutputFileType = OutputFileType.EXCEL, OutputFilePath = "sales_out.xlsx", IsFormatting = true, IsEmptyRecord = false }, Progress);
            // The worksheet name is quoted as given, spaces included, and IsFormatting becomes
            // FORMATON.
            Assert.Equal("EXPORT ALLFIELDS EXCEL TO \"sales_out.xlsx\" WORKSHEET \"Sheet A\" FORMATON", Sent("EXPORT"));
            Assert.True(File.Exists(Path.Combine(project.Folder, "05_export", "sales_out.xlsx")));
        }

        /// <summary>The sample-size form's fields are checked before any command is built: each bad field gives its code.</summary>
        [Theory]
        [InlineData("", "4", "5", "020020-431")]
        [InlineData("95", "x", "5", "Sampling.PopulationInvalid")]
        [InlineData("95", "99999999999999999999", "5", "020020-456")]
        [InlineData("95", "4", "", "Sampling.TolerableErrorRateRequired")]
        public async Task SampleSize_WithABadField_IsRefusedWithItsCode_AndRunsNothing(string confidence, string population, string tolerableRate, string errorCode)
        {
            // No table is imported. The path names a table that is not there, and the model is
            // refused before any use of it.
            project = await TestProject.Create();
            // The cases are an empty confidence, a population that is not a number, a 20-digit
            // population, and an empty tolerable rate.
            var refused = await Assert.ThrowsAsync<ServiceException>(() => Service<ISampleSizeService>().ExecuteSampleSize(new SampleSizeModel { TablePath = project.TablePath("Sales.hdf5"), Kind = SampleType.RECORD.ToString(), TrustLevelInput = confidence, PopulationInput = population, TolerableErrorRate = tolerableRate, ExpectedErrorRate = "1" }, Progress));
            // Each refusal carries the code of its field, as listed in the InlineData above.
            Assert.Equal(errorCode, refused.ErrorCode);
            // Nothing reached the callback, so no command was built or run.
            Assert.Empty(sent);
        }
    }
}
