/*
 * Drives the program's WinForms forms on one long-lived STA thread: it presses their buttons,
 * reads the message boxes they raise, and then checks the project's table folder and command log
 * for what ran. Each test builds a project through TestProject and hands its body to
 * OnFormsThread. Inside the body, Control finds named children once Load has made them.
 * CatchMessageBox is armed before any click that may open a modal box, because that click does not
 * return until the box closes. Until pumps messages in place of awaiting, so waits inside a body
 * go through it. Checks on the service log run after the body returns, back on the test's own
 * thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>
    /// The forms' own checks, as the user meets them: an analysis form opened on the open table
    /// (as the main window's ribbon opens it) refuses an empty required field and a wrong value with
    /// its message, and runs no command; and the start's licence check refuses when no licence
    /// server answers.
    /// </summary>
    public class FormChecksTests
    {
        /// <summary>
        /// Two data rows under the header; 100.5 has one decimal, which matches the
        /// DecimalPointDigit of 1 given to Amount below.
        /// </summary>
        private const string SalesCsv = "Name,Amount\nalice,100.5\nbob,20\n";

        /// <summary>A new project holding the table Sales (Name, Amount), open as the main window opens it.</summary>
        private static async Task<(TestProject, Table)> NewProjectWithSales()
        {
            var project = await TestProject.Create();
            // The returned table is what each form receives as TableObj; here Amount is imported
            // as type F.
            return (project, await project.ImportCsv("Sales.hdf5", SalesCsv,
                new FieldInfor { FieldName = "Name", FieldType = "C" },
                new FieldInfor { FieldName = "Amount", FieldType = "F", DecimalPointDigit = 1 }));
        }

        /// <summary>
        /// Asserts that the form ran nothing: the project holds no other table, and its command log
        /// neither the OPEN of the table that a run sends first nor the form's command.
        /// </summary>
        private static async Task AssertNothingRan(TestProject project, string command)
        {
            // Only Sales.hdf5 may be in 04_table. Any output a run made would add a second file,
            // so the two sequences would differ in length.
            Assert.Equal(new[] { "Sales.hdf5" }, Directory.GetFiles(Path.Combine(project.Folder, "04_table")).Select(Path.GetFileName));
            // Either row alone counts as a run, so a run that opened the table and then failed on
            // its command is still caught.
            Assert.DoesNotContain(await ServiceProvider.GetService<ILogService>().GetList(new ParamLogSearch()), row => row.Command == "OPEN" || row.Command == command);
        }

        /// <summary>
        /// Two confirms on the same form, in order: the first with nothing ticked and no output,
        /// the second with a field ticked but a bad name. Each refusal's message is kept in click
        /// order.
        /// </summary>
        [Fact]
        public async Task ExtractForm_EmptyOutputAndDoubleDotName_ShowItsMessagesAndRunNothing()
        {
            var (project, table) = await NewProjectWithSales();
            // Filled on the forms thread and read after OnFormsThread returns, which waits for the
            // body to finish first.
            var messages = new List<string>();

            OnFormsThread(() =>
            {
                // TableObj is set before Show, so the form has the table when it loads.
                var form = new ExtractForm { TableObj = table };
                // A no-op subscriber, so the event has a handler to call without a main window
                // present.
                form.DisableButtonEvent += () => { };
                form.Show();
                // Control waits for Load to create each named child, so these casts run only once
                // the controls exist.
                var fields = (MIVENORTableInfo)Control(form, "mivenorTableInfo");
                var output = (MIVENORFileSelect)Control(form, "mivenorFileSelect");

                // The output table left empty.
                messages.Add(ConfirmAndReadMessage(form));
                // A field ticked, and an output name with "..".
                fields.SelectedIndex.Add(0);
                // With a field now ticked, the name is the one fault left, so the second expected
                // message is _020020_020 formatted with ".".
                output.FilePath = "Q1..Q2.hdf5";
                messages.Add(ConfirmAndReadMessage(form));

                // Still visible after both clicks: the refusals left the form open.
                Assert.True(form.Visible);
                form.Dispose();
            });

            Assert.Equal(new[] { Languages._999_999_989, string.Format(Languages._020020_020, ".") }, messages);
            await AssertNothingRan(project, "EXTRACT");
        }

        /// <summary>
        /// The output type is set to TABLE so that the output name is used. A name equal to the
        /// input table ("Sales" for Sales.hdf5) is then expected to be refused.
        /// </summary>
        [Fact]
        public async Task BenfordForm_NoKeyAndOutputNamedAsItsTable_ShowItsMessagesAndRunNothing()
        {
            var (project, table) = await NewProjectWithSales();
            var messages = new List<string>();

            OnFormsThread(() =>
            {
                var form = new BenfordForm { TableObj = table };
                form.DisableButtonEvent += () => { };
                form.Show();
                var key = (MIVENORTableInfoOneKey)Control(form, "mivenorTableInfo");
                var output = (MIVENORFileSelect)Control(form, "mivenorFileSelect");

                // Output to a table, no key field chosen.
                ((MIVENOROutputType)Control(form, "mivenorOutputType")).Type = OutputType.TABLE;
                // A usable name is given, so the first message is the one for the missing key.
                output.FilePath = "Digits";
                messages.Add(ConfirmAndReadMessage(form));
                // Amount chosen, the output named as the table it reads.
                key.SelectedIndex = 0;
                // Without its extension, "Sales" still matches the input Sales.hdf5; the Append
                // test checks the case with the extension.
                output.FilePath = "Sales";
                messages.Add(ConfirmAndReadMessage(form));

                Assert.True(form.Visible);
                form.Dispose();
            });

            Assert.Equal(new[] { Languages._999_888_985, Languages._02005_013 }, messages);
            await AssertNothingRan(project, "BENFORD");
        }

        /// <summary>
        /// A search that filters the chosen field out of the grid, followed by a mouse move with
        /// the left button held, must not fail, and only the matching row stays listed.
        /// </summary>
        [Fact]
        public async Task TextSplitForm_SearchHidingTheChosenField_ThenADragOverTheFields_KeepsTheFormWorking()
        {
            var project = await TestProject.Create();
            var table = await project.ImportCsv("People.hdf5", "Name,City\nalice,Oslo\nbob,Rome\n",
                new FieldInfor { FieldName = "Name", FieldType = "C" },
                new FieldInfor { FieldName = "City", FieldType = "C" });

            OnFormsThread(() =>
            {
                var form = new Forms.TextSplitForm { TableObj = table, DisableButtonEvent = () => { } };
                form.Show();
                // Waits until a MIVENORTableInfoOneKey named mivenorTableInfo exists. The generic
                // Control helper would return whatever matched the name first.
                Until(() => form.Controls.Find("mivenorTableInfo", true).OfType<MIVENORTableInfoOneKey>().Any());
                var fields = form.Controls.Find("mivenorTableInfo", true).OfType<MIVENORTableInfoOneKey>().Single();

                // City chosen, then a search for Name, which leaves City out of the list.
                fields.SelectedIndex = 1;
                // Typing "Name" filters the list, so City (row 1, still the selection) drops out
                // of the visible rows.
                form.Controls.Find("inputSearchField", true)[0].Text = "Name";
                // The mouse dragged over the field list with the left button held.
                typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(fields, new object[] { new MouseEventArgs(MouseButtons.Left, 0, 5, 5, 0) });

                // Only Name is left after the filter. Reaching this line also shows the drag threw
                // nothing, since OnFormsThread would rethrow it.
                Assert.Equal(1, fields.Rows.Count);
                form.Dispose();
            });
        }

        /// <summary>
        /// AppendForm gets its input tables from CommandOptions rather than from a TableObj.
        /// </summary>
        [Fact]
        public async Task AppendForm_OutputNamedAsAnInputTableWithItsExtension_ShowsItsMessage()
        {
            var (project, _) = await NewProjectWithSales();
            await project.ImportCsv("Sales2.hdf5", SalesCsv,
                new FieldInfor { FieldName = "Name", FieldType = "C" },
                new FieldInfor { FieldName = "Amount", FieldType = "F", DecimalPointDigit = 1 });
            string message = null;

            OnFormsThread(() =>
            {
                // Sales and Sales2 ticked, the output named "Sales.hdf5".
                var form = new AppendForm { CommandOptions = new CommandOptionsAppendModel { TableNameList = new List<string> { "Sales", "Sales2" } } };
                form.Show();
                // Waits until the right panel holds two controls, matching the two listed tables,
                // before the output name is typed.
                Until(() => Control(form, "tableLayoutPanelRight").Controls.Count == 2);
                ((MIVENORFileSelect)Control(form, "mivenorFileSelect")).FilePath = "Sales.hdf5";
                message = ConfirmAndReadMessage(form);

                Assert.True(form.Visible);
                form.Dispose();
            });

            Assert.Equal(Languages._02005_013, message);
            // AssertNothingRan is not used here because Sales2.hdf5 also lives in 04_table; only
            // the absence of an APPEND row is checked.
            Assert.DoesNotContain(await ServiceProvider.GetService<ILogService>().GetList(new ParamLogSearch()), row => row.Command == "APPEND");
        }

        /// <summary>
        /// The bad interval is set through CommandOptions rather than typed into the form.
        /// </summary>
        [Fact]
        public async Task HistogramForm_EqualIntervalNotANumber_ShowsItsMessageAndRunsNothing()
        {
            var (project, table) = await NewProjectWithSales();
            string message = null;

            OnFormsThread(() =>
            {
                // Amount to the screen, at equal intervals of "abc".
                var form = new Forms.HistogramForm { TableObj = table, CommandOptions = new CommandOptionsHistogramModel { HistogramField = "Amount", Interval = "abc", ToScreen = true, FilterCondition = "" } };
                form.Show();
                // The return value is dropped: the call only waits until Load has built the
                // equal-interval box, so the options are in place before confirming.
                Control(form, "mivenorTextEqualInterval");
                message = ConfirmAndReadMessage(form);

                Assert.True(form.Visible);
                form.Dispose();
            });

            // The expected message is _999_999_10054 formatted with the offending text "abc".
            Assert.Equal(string.Format(Languages._999_999_10054, "abc"), message);
            await AssertNothingRan(project, "HISTOGRAM");
        }

        /// <summary>
        /// Both forms go through one loop with the same inputs. Success means no message box
        /// appears and the log holds a row ending in TO SCREEN for each.
        /// </summary>
        [Fact]
        public async Task VerifyAndSequenceForms_OpenedOnScreenOutput_RunToScreenWithoutAnOutputName()
        {
            var (project, table) = await NewProjectWithSales();
            var messages = new List<string>();

            OnFormsThread(() =>
            {
                foreach (var form in new Form[] { new Forms.VerifyForm { TableObj = table, DisableButtonEvent = () => { } }, new Forms.SequenceForm { TableObj = table, DisableButtonEvent = () => { } } })
                {
                    form.Show();
                    // As opened: SCREEN ticked, no output name; a field ticked and an error limit typed.
                    ((MIVENORTableInfo)Control(form, "mivenorTableInfo")).SelectedIndex.Add(0);
                    Control(form, "errorLimitTxt").Text = "10";
                    // Armed before the click because PerformClick does not return while a modal
                    // box is shown. If no box appears, the using disposes the timer.
                    using (CatchMessageBox(messages.Add))
                    {
                        ((Button)Control(form, "btnConfirm")).PerformClick();
                        // The wait ends when the form disposes itself after a run or when a
                        // message is captured; otherwise the 30-second limit in Until fails the
                        // test.
                        Until(() => form.IsDisposed || messages.Count > 0);
                    }
                    // Dispose may be called again on a form that already disposed itself after its
                    // run.
                    form.Dispose();
                }
            });

            Assert.Empty(messages);
            var log = await ServiceProvider.GetService<ILogService>().GetList(new ParamLogSearch());
            // EndsWith("TO SCREEN") shows the command body was built for screen output with no
            // output name after it.
            Assert.Contains(log, row => row.Command == "VERIFY" && row.Body.EndsWith("TO SCREEN"));
            Assert.Contains(log, row => row.Command == "SEQUENCE" && row.Body.EndsWith("TO SCREEN"));
        }

        /// <summary>
        /// In record mode with TABLE output, an empty name and a ".." name must be refused with the
        /// same two messages as the Extract form.
        /// </summary>
        [Fact]
        public async Task SummaryForm_RecordModeWithEmptyOutputAndDoubleDotName_ShowItsMessagesAndRunNothing()
        {
            var (project, table) = await NewProjectWithSales();
            var messages = new List<string>();

            OnFormsThread(() =>
            {
                var form = new SummaryForm { TableObj = table };
                form.DisableButtonEvent += () => { };
                form.Show();
                var output = (MIVENORFileSelect)Control(form, "mivenorFileSelect");
                ((RadioButton)Control(form, "rdSummaryRecord")).Checked = true;
                ((MIVENOROutputType)Control(form, "mivenorOutputDirection")).Type = OutputType.TABLE;

                // Summary of records, the output table left empty.
                messages.Add(ConfirmAndReadMessage(form));
                // An output name with "..".
                output.FilePath = "Q1..Q2.hdf5";
                messages.Add(ConfirmAndReadMessage(form));

                Assert.True(form.Visible);
                form.Dispose();
            });

            Assert.Equal(new[] { Languages._999_999_989, string.Format(Languages._020020_020, ".") }, messages);
            await AssertNothingRan(project, "SUMMARIZE");
        }

        /// <summary>
        /// A percentage typed into txtDiffp must be left out of the command once cbPercentOfDiff is
        /// unticked again.
        /// </summary>
        [Fact]
        public async Task FuzzydupForm_DifferenceBoxTypedThenUnticked_RunsWithoutIt()
        {
            var (project, table) = await NewProjectWithSales();
            var messages = new List<string>();

            OnFormsThread(() =>
            {
                var form = new FuzzydupForm { TableObj = table };
                form.DisableButtonEvent += () => { };
                form.Show();
                // The search is narrowed to panelFuzzydup, so the key list found is the one inside
                // that panel.
                var key = (MIVENORTableInfoOneKey)Control(Control(form, "panelFuzzydup"), "mivenorTableInfo");
                key.SelectedIndex = 0;
                // A distance and an output name are filled in, so the difference box is the only
                // input left in question.
                Control(form, "txtLevdistance").Text = "1";
                ((MIVENORFileSelect)Control(form, "mivenorFileSelect")).FilePath = "FDup";
                // A difference percentage typed, then its box unticked again.
                var difference = (CheckBox)Control(form, "cbPercentOfDiff");
                difference.Checked = true;
                Control(form, "txtDiffp").Text = "5%";
                difference.Checked = false;
                using (CatchMessageBox(messages.Add))
                {
                    ((Button)Control(form, "btnConfirm")).PerformClick();
                    Until(() => form.IsDisposed || messages.Count > 0);
                }
                form.Dispose();
            });

            Assert.Empty(messages);
            // The command must have run (a FUZZYDUP row exists) and its body must carry no
            // DIFFPCT.
            Assert.Contains(await ServiceProvider.GetService<ILogService>().GetList(new ParamLogSearch()), row => row.Command == "FUZZYDUP" && !row.Body.Contains("DIFFPCT"));
        }

        /// <summary>
        /// Reopened with IsAllStackField set and no fixed fields, the form must tick both fields
        /// (Name 0, Amount 1) as stack fields and none as fixed.
        /// </summary>
        [Fact]
        public async Task VStackForm_ReopenedWithAllStackFieldsAndNoFixedField_TicksNoFixedField()
        {
            var (_, table) = await NewProjectWithSales();

            OnFormsThread(() =>
            {
                var form = new Forms.VStackForm { TableObj = table, DisableButtonEvent = () => { }, CommandOptions = new CommandOptionsVStackModel { IsAllStackField = true } };
                form.Show();
                // The return is dropped; the call only waits until Load has built the field lists.
                Control(form, "mivenorTableInfo");
                // Reads the form's private lists by reflection. If a field name does not match,
                // GetField returns null and GetValue throws.
                MIVENORTableInfoButton List(string name) => (MIVENORTableInfoButton)typeof(Forms.VStackForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

                Assert.Empty(List("_tableFixedField").GetSelectedIndex());
                Assert.Equal(new[] { 0, 1 }, List("_tableStackField").GetSelectedIndex());
                form.Dispose();
            });
        }

        /// <summary>
        /// One click on the select-all box must raise CbxAllClickEvent once and tick fields 0 and
        /// 1. After the columns are resized, the box must sit centred over the first column.
        /// </summary>
        [Fact]
        public async Task ExtractForm_SelectAllBoxClicked_TicksEveryFieldAndTellsTheFormOnce_AndTheBoxStaysOverItsColumn()
        {
            var (_, table) = await NewProjectWithSales();

            OnFormsThread(() =>
            {
                var form = new ExtractForm { TableObj = table, DisableButtonEvent = () => { } };
                form.Show();
                var fields = (MIVENORTableInfo)Control(form, "mivenorTableInfo");
                int told = 0;
                fields.CbxAllClickEvent += (s, e) => told++;

                var selectAll = (CheckBox)typeof(MIVENORTableInfo).GetField("_cbAll", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fields);
                // OnClick is invoked directly, so exactly one Click reaches the box without any
                // mouse input.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(selectAll, new object[] { EventArgs.Empty });

                Assert.Equal(1, told);
                Assert.Equal(new[] { 0, 1 }, fields.SelectedIndex);

                // The list moved in from its parent's edge, then its first two columns given widths.
                fields.Dock = DockStyle.None;
                fields.Left = 40;
                fields.ColumnSecondWidth = 100;
                fields.ColumnFirstWidth = 50;
                // Centred in a first column 50 wide: a box 15 wide gives (50 - 15) / 2 = 17 by
                // integer division. The list's Left of 40 must not enter the result.
                Assert.Equal((50 - selectAll.Width) / 2, selectAll.Left);
                form.Dispose();
            });
        }

        [Fact]
        public void CustomComboBox_ItemClickedInTheList_TellsTheCommittedChoice()
        {
            // This test builds no project, so services are registered before any control is made.
            TestServices.EnsureRegistered();

            OnFormsThread(() =>
            {
                var form = new Form();
                var combo = new MIVENORCustomComboBox { DataSource = new List<GarbeRa.UI.Utils.OptionsCombobox> { new GarbeRa.UI.Utils.OptionsCombobox { Value = "a", Display = "A" }, new GarbeRa.UI.Utils.OptionsCombobox { Value = "b", Display = "B" } } };
                int committed = 0;
                combo.ChangeSelectedItemCommittedClick = () => committed++;
                form.Controls.Add(combo);
                form.Show();

                // The second item picked in the list with the mouse.
                var list = (ListBox)typeof(MIVENORCustomComboBox).GetField("listBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(combo);
                // The index is set before the click, so the click commits item B.
                list.SelectedIndex = 1;
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });

                Assert.Equal(1, committed);
                form.Dispose();
            });
        }

        /// <summary>
        /// With no ClientID stored, CheckLicence shows the login form. The timer fills in that form
        /// and presses its accept button, and with no licence server the login is refused.
        /// </summary>
        [Fact]
        public void LicenceCheck_FirstLoginWithoutALicenceServer_IsRefusedWithTheNetworkMessage()
        {
            TestServices.EnsureRegistered();
            // No login stored: the start asks for a name and a password.
            AppSettingUtils.ClientID = string.Empty;
            LoginResModel result = null;
            string message = null;

            OnFormsThread(() =>
            {
                // Polls every 100 ms because CheckLicence blocks the forms thread inside the login
                // form's modal loop, and timer ticks still run within that loop.
                var login = new System.Windows.Forms.Timer { Interval = 100 };
                login.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.OfType<GarbeRa.UI.LoginForm>().FirstOrDefault(f => f.Visible);
                    if (form == null) return;
                    // Disposed on the first hit so the credentials are submitted only once.
                    login.Dispose();
                    // The first two text boxes in control order are taken as name and then
                    // password.
                    var boxes = form.Controls.OfType<TextBox>().ToList();
                    boxes[0].Text = "user";
                    boxes[1].Text = "password";
                    ((Button)form.AcceptButton).PerformClick();
                };
                login.Start();
                // Armed over the whole call, since the network error box appears inside
                // CheckLicence after the login is pressed.
                using (CatchMessageBox(text => message = text))
                {
                    result = GarbeRa.UI.Program.CheckLicence();
                }
            });

            Assert.Null(result);
            Assert.Equal(Languages.Error_Message_Network_Login, message);
            // A refused login returns null and leaves ClientID empty, so no login is kept for the
            // next start.
            Assert.True(string.IsNullOrEmpty(AppSettingUtils.ClientID));
        }

        /// <summary>The named control of the form, once its Load has made it.</summary>
        private static Control Control(Control form, string name)
        {
            // Until pumps messages so the form can finish building; a name that never appears
            // fails the test at the 30-second limit. Find searches every descendant, and the first
            // match is returned.
            Until(() => form.Controls.Find(name, true).Length > 0);
            return form.Controls.Find(name, true)[0];
        }

        /// <summary>Clicks the form's confirm button and gives back the text of the message box it shows.</summary>
        private static string ConfirmAndReadMessage(Form form)
        {
            string text = null;
            using (CatchMessageBox(t => text = t))
            {
                ((Button)form.Controls.Find("btnConfirm", true).Single()).PerformClick();
                // Waits until the timer has read a box; with no box, the 30-second limit fails the
                // test.
                Until(() => text != null);
            }
            return text;
        }

        /// <summary>Pumps the forms thread's messages until the condition holds.</summary>
        internal static void Until(Func<bool> condition)
        {
            // The deadline is 30 seconds from now. The condition is checked before each pump, so
            // one that already holds returns without pumping.
            var end = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                // DoEvents lets timers, posted work and Load run while the body holds the forms
                // thread; the 20 ms sleep keeps the loop from spinning.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// A timer that closes the next message box (MessageUtil's modal MessageBox) and hands on
        /// its text; Mono's message box form keeps the text in its msgbox_text field.
        /// </summary>
        internal static System.Windows.Forms.Timer CatchMessageBox(Action<string> read)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The box is found only once visible; until then each tick returns and waits for
                // the next.
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                // Stopped before reading so a later tick cannot handle the same box again; the
                // caller's using disposes the timer.
                timer.Stop();
                // When GetField finds no msgbox_text, it gives null, and the form's own Text is
                // used instead.
                read((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box) ?? box.Text);
                // Closing the box ends its modal loop, so the click or call that opened it can
                // return.
                box.Close();
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// One forms thread for the whole run, pumping messages between the tests, as the program
        /// has one UI thread: Mono's WinForms posts the work of every forms synchronization context
        /// to the first thread that made a control, so that thread must outlive the tests.
        /// </summary>
        private static readonly Lazy<Control> FormsThread = new Lazy<Control>(() =>
        {
            Control pump = null;
            // Value blocks on this event until the pump control has its handle, so the first
            // BeginInvoke has a target.
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                pump = new Control();
                pump.CreateControl();
                ready.Set();
                // Run with no form keeps the message loop alive for the whole process;
                // IsBackground lets the process exit while the loop is still running.
                Application.Run();
            }) { IsBackground = true };
            // WinForms controls need a single-threaded apartment, so this is set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return pump;
        });

        /// <summary>Runs the body on the forms thread.</summary>
        internal static void OnFormsThread(Action body)
        {
            Exception error = null;
            // Posts the body to the pump's thread. Exceptions are caught there, including failed
            // asserts, and carried back to the caller.
            var done = FormsThread.Value.BeginInvoke(new Action(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
            }));
            // A body that hangs fails the test after two minutes instead of blocking the run.
            Assert.True(done.AsyncWaitHandle.WaitOne(TimeSpan.FromMinutes(2)), "the forms did not finish");
            // Throws the body's exception on the test's thread, so xunit reports it against this
            // test.
            if (error != null) throw error;
        }
    }
}
