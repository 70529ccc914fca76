using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.CustomControl;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>
    /// Scripts, batches and the command log, begun behind the licence check: a
    /// script made in the project's script folder is run as the script editor runs it
    /// (IScriptService.ExecuteScript with its progress callback), the command log is read back and
    /// exported as ScriptingForm does, and the batch console is started as the program's start
    /// starts it.
    /// </summary>
    public class ScriptTests
    {
        private const string SalesCsv = "Id,Name,Amount\r\n1,Apple,12.5\r\n2,Banana,7\r\n3,Cherry,3.25\r\n";

        private readonly List<CallbackExecuteRes> progress = new List<CallbackExecuteRes>();
        private TestProject project;

        private static IScriptService Scripts => ServiceProvider.GetService<IScriptService>();

        /// <summary>A new project holding the table sales, with the script main.scp holding the text.</summary>
        private async Task<string> NewProjectWithScript(string text)
        {
            project = await TestProject.Create();
            await project.ImportCsv("sales.hdf5", SalesCsv,
                new FieldInfor { FieldName = "Id", FieldType = "N" },
                new FieldInfor { FieldName = "Name", FieldType = "C" },
                new FieldInfor { FieldName = "Amount", FieldType = "F", DecimalPointDigit = 2 });
            return await NewScript("main", text);
        }

        /// <summary>A script created in 01_script as the navigator creates it, then saved as the editor saves it.</summary>
        private async Task<string> NewScript(string name, string text)
        {
            string folder = Path.Combine(project.Folder, "01_script");
            await ServiceProvider.GetService<IProjectDirectoryService>().CreateScript(folder, name, false);
            string path = Path.Combine(folder, name + ".scp");
            await Scripts.SaveScriptContent(path, text);
            return path;
        }

        /// <summary>Runs the saved script as the editor's run buttons do (whole, or one step from a line).</summary>
        private async Task Run(string scriptPath, int startLine = 0, bool isStep = false, int? endLine = null)
        {
            string text = await Scripts.GetScriptContent(scriptPath);
            await Scripts.ExecuteScript(new ExecuteScriptReqModel
            {
                Command = text,
                ProjectPath = AppSettingUtils.LastProjectPath,
                IsScript = true,
                ScriptName = Path.GetFileNameWithoutExtension(scriptPath),
            }, Progress, startLine, true, endLine, false, isStep, "main", true);
        }

        private Task Progress(CallbackExecuteRes res)
        {
            lock (progress) progress.Add(res);
            return Task.CompletedTask;
        }

        private static async Task<List<Log>> LogRows() =>
            await ServiceProvider.GetService<ILogService>().GetList(new ParamLogSearch());

        private bool TableFileExists(string name) => File.Exists(project.TablePath(name + ".hdf5"));

        [Fact]
        public async Task ScriptOfTwoCommands_LeavesBothResultsAndTheirLogRows()
        {
            string script = await NewProjectWithScript("OPEN \"sales\"\nEXTRACT ALLFIELDS TO \"sales_ex\"\n");

            await Run(script);

            Assert.NotNull(await ServiceProvider.GetService<ITableService>().GetTableByPath("sales_ex.hdf5"));
            var rows = await LogRows();
            var open = Assert.Single(rows, r => r.Body == "OPEN \"sales\"");
            var extract = Assert.Single(rows, r => r.Command == "EXTRACT");
            Assert.True(open.Status);
            Assert.EndsWith("sales.hdf5", open.SourceTable);
            Assert.True(extract.Status);
            Assert.Equal("3", extract.RecordNum);
            Assert.Contains(rows, r => r.Command == "DO" && r.Body == "DO main");
            Assert.Equal(new[] { 1, 2 }, progress.Where(p => p.Status).Select(p => p.Line).Distinct());
            Assert.True(progress.Last().IsLastCommand);
        }

        [Fact]
        public async Task CommandThatFails_StopsTheScriptOnItsLine_WithItsMessage()
        {
            string script = await NewProjectWithScript("OPEN \"sales\"\nOPEN \"nosuch\"\nEXTRACT ALLFIELDS TO \"late\"\n");

            var error = await Assert.ThrowsAsync<ServiceException>(() => Run(script));

            Assert.Equal(2, error.IndexLineError);
            var failed = Assert.Single(progress, p => !p.Status);
            Assert.Equal(2, failed.Line);
            Assert.Equal(error.GetMessage(), failed.Message);
            Assert.Contains("nosuch", failed.Message);
            var row = Assert.Single(await LogRows(), r => r.Body == "OPEN \"nosuch\"");
            Assert.False(row.Status);
            Assert.Equal(error.ErrorCode, row.StatusDetail);
            Assert.False(TableFileExists("late"));
            Assert.False(AppSettingUtils.IsRunFromScript);
        }

        [Fact]
        public async Task LineThatIsNoCommand_IsRefusedBeforeAnythingRuns_MarkingItsWord()
        {
            string script = await NewProjectWithScript("OPEN \"sales\"\n  EXTRCT ALLFIELDS TO \"x\"\n");

            var error = await Assert.ThrowsAsync<ServiceException>(() => Run(script));

            Assert.Equal("020020-221", error.ErrorCode);
            Assert.Equal(2, error.IndexLineError);
            Assert.Equal(0, error.ErrorIndex);
            Assert.Equal("EXTRCT".Length, error.SelectionLength);
            Assert.Equal(2, Assert.Single(progress).Line);
            Assert.DoesNotContain(await LogRows(), r => r.Command == "OPEN");
        }

        [Fact]
        public async Task DefineFieldWithTwoSpacesInItsKeyword_KeepsItsValueLines()
        {
            string script = await NewProjectWithScript("OPEN \"sales\"\nDEFINE  FIELD Big N COMPUTED\n0\n1 IF Amount > 5\n");

            await Run(script);

            Assert.DoesNotContain(progress, p => !p.Status);
            Assert.True(progress.Last().IsLastCommand);
        }

        [Fact]
        public async Task StepByStep_RunsOneCommandAndPointsAtTheNextLine()
        {
            string script = await NewProjectWithScript("OPEN \"sales\"\n\nEXTRACT ALLFIELDS TO \"sales_ex\"\n");

            await Run(script, 0, isStep: true);

            var first = progress.Last();
            Assert.True(first.IsLastCommand && first.IsStepCommand);
            Assert.Equal(3, first.StepCommandNextLine);
            Assert.False(TableFileExists("sales_ex"));

            // The editor starts the next step one line before the line it was given.
            await Run(script, first.StepCommandNextLine - 1, isStep: true);

            Assert.True(TableFileExists("sales_ex"));
            Assert.Equal(3, progress.Last().Line);
        }

        [Fact]
        public async Task RunStoppedAtABreakpoint_GoesOnToTheEndWithItsOpenTable()
        {
            string script = await NewProjectWithScript("OPEN \"sales\"\nEXTRACT ALLFIELDS TO \"Big\" OPEN\nSORT ON [Amount] D TO \"Sorted\" OPEN\n");

            // Breakpoint on line 2: the editor runs up to it, then Run goes on from line 2.
            await Run(script, 0, endLine: 2);
            Assert.False(TableFileExists("Sorted"));
            await Run(script, 2);

            Assert.True(TableFileExists("Sorted"));
        }

        [Fact]
        public async Task StopDuringARun_EndsItBeforeTheNextCommand()
        {
            string script = await NewProjectWithScript("OPEN \"sales\"\nEXTRACT ALLFIELDS TO \"first\"\nEXTRACT ALLFIELDS TO \"second\"\n");
            string text = await Scripts.GetScriptContent(script);
            bool stopped = false;

            // As the run form's cancel button does it, as soon as line 2 is reported running.
            async Task StopAtLine2(CallbackExecuteRes res)
            {
                if (res.Line == 2 && !stopped)
                {
                    stopped = true;
                    AppSettingUtils.IsRunScript = false;
                    await ServiceProvider.GetService<IStopScriptService>().Stop();
                }
            }

            var error = await Assert.ThrowsAsync<ServiceException>(() => Scripts.ExecuteScript(
                new ExecuteScriptReqModel { Command = text, ProjectPath = AppSettingUtils.LastProjectPath, IsScript = true, ScriptName = "main" },
                StopAtLine2, 0, true));

            Assert.Equal("999999999999", error.ErrorCode);
            Assert.False(TableFileExists("first"));
            Assert.False(TableFileExists("second"));
            Assert.False(AppSettingUtils.IsRunScript);
        }

        [Fact]
        public async Task LogExportedAsScript_HoldsTheCommandsThatRan()
        {
            string script = await NewProjectWithScript("OPEN \"sales\"\nEXTRACT ALLFIELDS TO \"sales_ex\"\n");
            await Run(script);
            string report = await NewScript("report", "");
            // As the home menu does on opening a project: no script chosen before.
            AppSettingUtils.SelectFileScript = string.Empty;
            File.SetLastWriteTime(report, DateTime.Now.AddMinutes(1));

            OnFormsThread(async () =>
            {
                // The main window's tab control writes the exported text into the script.
                var tabs = new MIVENORTabControlV2();
                var scripting = new ScriptingForm();
                scripting.Show();
                var logView = (MIVENORLogView)scripting.Controls.Find("panelLogTree", true).Single().Controls[0];
                await Until(() => logView.Nodes.Count > 0);

                // The user ticks the OPEN and the EXTRACT under it, then confirms.
                var open = logView.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Last(n => n.Text.StartsWith("OPEN sales"));
                open.Checked = true;
                open.Nodes[0].Checked = true;
                ConfirmWhenShown<ExportLogScriptForm>();
                ((Button)scripting.Controls.Find("btnConfirm", true).Single()).PerformClick();
                await Until(() => new FileInfo(report).Length > 0);

                EventBusService.Instance.Unregister(tabs);
                Assert.False(scripting.Visible);
            });

            string exported = File.ReadAllText(report);
            Assert.Contains("OPEN \"sales\"\r\nEXTRACT ALLFIELDS TO \"sales_ex\"", exported.Replace("\r\n", "\n").Replace("\n", "\r\n"));
            Assert.Contains("//O* sales_ex", exported);
        }

        [Fact]
        public async Task LogView_DoubleClickOnARunCommand_OpensItOnce()
        {
            string script = await NewProjectWithScript("OPEN \"sales\"\nEXTRACT ALLFIELDS TO \"sales_ex\"\n");
            await Run(script);
            int opened = 0;

            OnFormsThread(async () =>
            {
                var scripting = new ScriptingForm();
                scripting.Show();
                var logView = (MIVENORLogView)scripting.Controls.Find("panelLogTree", true).Single().Controls[0];
                await Until(() => logView.Nodes.Count > 0);
                logView.LogTreeClickEvent = logs => opened++;

                // The user double-clicks the OPEN the run logged, right of its check box.
                var open = logView.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Last(n => n.Text.StartsWith("OPEN sales"));
                logView.SelectedNode = open;
                typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(logView, new object[] { new TreeNodeMouseClickEventArgs(open, MouseButtons.Left, 2, 200, open.Bounds.Y) });

                scripting.Dispose();
            });

            Assert.Equal(1, opened);
        }

        /// <summary>
        /// The editor raises the Windows cursor counter before its save dialog and in its run paths; under
        /// Mono, which has no user32 ShowCursor, that step is passed over rather than ending the save.
        /// </summary>
        [Fact]
        public void ScriptEditor_CursorStepBeforeItsSaveDialog_PassesUnderMono()
        {
            var ensureCursorVisible = typeof(GarbeRa.UI.TalraRen.MIVENORScriptEditor).GetMethod("EnsureCursorVisible", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);

            ensureCursorVisible.Invoke(null, null);
        }

        [Fact]
        public void BatchStart_WithAMissingProject_EndsInTheBatchConsoleWithItsMessage()
        {
            TestServices.EnsureRegistered();
            string missing = Path.Combine(TestFolders.New(), "Missing.mivenor");
            var start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GarbeRa.UI.exe"), $"-project \"{missing}\" -script x")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };

            string output;
            using (var process = Process.Start(start))
            {
                output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
            }

            Assert.Equal(Languages.Batch_error + Languages.Batch_path_project_error, output.Trim());
        }

        /// <summary>Pumps the forms thread's messages until the condition holds.</summary>
        private static async Task Until(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                await Task.Delay(20);
            }
        }

        /// <summary>Clicks the confirm button of the next dialog of that type once it is shown.</summary>
        private static void ConfirmWhenShown<TForm>() where TForm : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                timer.Dispose();
                ((Button)form.Controls.Find("btnConfirm", true).Single()).PerformClick();
            };
            timer.Start();
        }

        /// <summary>
        /// Runs the body on the run's one forms thread (FormChecksTests: Mono hands every forms
        /// continuation to the thread that made the first control), pumping until it ends.
        /// </summary>
        private static void OnFormsThread(Func<Task> body)
        {
            Task task = null;
            FormChecksTests.OnFormsThread(() =>
            {
                task = body();
                FormChecksTests.Until(() => task.IsCompleted);
            });
            task.GetAwaiter().GetResult();
        }
    }
}
