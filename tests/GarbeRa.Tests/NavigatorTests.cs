/*
 * Exercises the project navigator's folder, script and table operations through the directory
 * service, resolved from ServiceProvider, against projects made fresh by TestProject.Create. Each
 * test checks both the files on disk and the Tables rows of the project database. Item finds a
 * navigator entry by flattening GetListProjectDirectory. OpenFromTheNavigator sets the two
 * AppSettingUtils reference settings from a node, reads a page of rows, then resets them. Tests
 * that need the UI build a MainForm on FormChecksTests.OnFormsThread and reach protected mouse
 * handlers and private fields by reflection. All helpers read AppSettingUtils.LastProjectPath as
 * the open project, so switching it changes what Item and Tables see.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.Treeview;
using GarbeRa.UI.Utils;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>
    /// The project navigator as the main window drives it: its folder and file commands through
    /// IProjectDirectoryService (run by the engine), reference projects and their tables, and the
    /// name check it makes before a rename.
    /// </summary>
    public class NavigatorTests
    {
        /// <summary>
        /// Two data rows whose first column is A and B; the row checks expect { "A", "B" } and a
        /// record count of "2".
        /// </summary>
        private const string SalesCsv = "Name,Amount\nA,1\nB,2\n";

        /// <summary>
        /// Resolved on every access rather than stored, so each call goes through the provider.
        /// </summary>
        private static IProjectDirectoryService Directories => ServiceProvider.GetService<IProjectDirectoryService>();

        /// <summary>The navigator's item of the given path, as GetListProjectDirectory lists it.</summary>
        private static async Task<ProjectDirectoryInfo> Item(string path)
        {
            // Depth-first walk that yields a parent before its children; a null Childrents list is
            // treated as empty instead of stopping the recursion.
            IEnumerable<ProjectDirectoryInfo> Flatten(IEnumerable<ProjectDirectoryInfo> items) =>
                items.SelectMany(i => new[] { i }.Concat(Flatten(i.Childrents ?? new List<ProjectDirectoryInfo>())));
            // Url is compared as an exact string, so callers build the path with Path.Combine the
            // same way the listing does; Assert.Single fails when no entry, or more than one, has
            // that path.
            return Assert.Single(Flatten(await Directories.GetListProjectDirectory()), i => i.Url == path);
        }

        /// <summary>
        /// Reads the Tables rows of whichever project LastProjectPath names, so after
        /// SetLastProjectPath it reads the copy.
        /// </summary>
        private static async Task<List<Table>> Tables()
        {
            using (var db = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                // AsNoTracking returns the rows as stored now, and the using block disposes the
                // context before the caller asserts.
                return await db.Tables.AsNoTracking().ToListAsync();
            }
        }

        /// <summary>
        /// Imports the shared CSV as a table named by tableFile, with Name as a "C" field and
        /// Amount as an "N" field.
        /// </summary>
        private static Task<Table> ImportSales(TestProject project, string tableFile = "Sales.hdf5") =>
            project.ImportCsv(tableFile, SalesCsv,
                new FieldInfor { FieldName = "Name", FieldType = "C" },
                new FieldInfor { FieldName = "Amount", FieldType = "N" });

        /// <summary>Renames Sales to Sales2024 (F2) and drags it onto a new table folder Q3, as the navigator does.</summary>
        private static async Task<string> RenameSalesAndMoveIntoQ3(TestProject project)
        {
            // Table files live under the project's 04_table folder; FileFullPath values in the
            // database are relative to it.
            string tables = Path.Combine(project.Folder, "04_table");
            // The new name is given without extension; the next lines look up Sales2024.hdf5, so
            // the .hdf5 extension is kept.
            await Directories.Rename(Path.Combine(tables, "Sales.hdf5"), "Sales2024", false, false, ObjectType.TABLE);
            await Directories.CreateFolder(tables, "Q3", false, ObjectType.TABLE);
            // Both Item lookups run after the rename and folder creation, because the listing only
            // holds the new name and Q3 once those calls have finished.
            await Directories.DragDropDirectory(new List<ProjectDirectoryInfo> { await Item(Path.Combine(tables, "Sales2024.hdf5")) }, await Item(Path.Combine(tables, "Q3")));
            return Path.Combine(tables, "Q3", "Sales2024.hdf5");
        }

        /// <summary>The navigator's double click on a table node: the check the main window makes, then the table tab's page of rows.</summary>
        private static async Task<string[]> OpenFromTheNavigator(ProjectDirectoryInfo node)
        {
            // The settings are filled from the node before any table call and reset in finally, so
            // a failed assert does not leave a reference setting on for later tests.
            AppSettingUtils.IsReferencePrimaryTable = node.IsReference;
            AppSettingUtils.ReferenceProjectNamePrimaryTable = node.ProjectName;
            try
            {
                Assert.True(await ServiceProvider.GetService<ITableService>().CheckTableExistByPath(node.Url));
                // Rows 0 to 100 cover both imported rows; with an empty Sorts the test expects
                // them in imported order, A then B.
                var page = await ServiceProvider.GetService<ITableService>().GetTableData(new TableReqModel
                {
                    Start = 0, End = 100, Sorts = new Dictionary<string, bool>(), PathTable = node.Url,
                    TableSourceInfo = new TableSourceInfo { IsReferenceTable = node.IsReference, ProjectName = node.ProjectName, TablePath = node.Url },
                });
                // Keeps only the first cell of each row, the Name column.
                return page.Body.Select(r => r[0]).ToArray();
            }
            finally
            {
                AppSettingUtils.IsReferencePrimaryTable = false;
                AppSettingUtils.ReferenceProjectNamePrimaryTable = string.Empty;
            }
        }

        /// <summary>Right-clicks the node's row (the navigator's own mouse handling) and gives back the menu it shows.</summary>
        private static ContextMenuStrip RightClick(MIVENORTreeView tree, MIVENORTreeNode node)
        {
            // Lists the rows the tree shows, in display order: each node is added, and its
            // children only when it is expanded, so a node's index is its row number.
            var rows = new List<MIVENORTreeNode>();
            void Walk(IEnumerable<MIVENORTreeNode> nodes)
            {
                foreach (var n in nodes) { rows.Add(n); if (n.Expanded) Walk(n.Nodes); }
            }
            Walk(tree.Nodes);
            // y = row × ItemHeight + AutoScrollPosition.Y + half a row; for row 2, ItemHeight 20
            // and no scroll, that is 40 + 0 + 10 = 50, the middle of the third row.
            // AutoScrollPosition.Y is zero or negative, which moves the point up when scrolled.
            var at = new MouseEventArgs(MouseButtons.Right, 1, 40, rows.IndexOf(node) * tree.ItemHeight + tree.AutoScrollPosition.Y + tree.ItemHeight / 2, 0);
            foreach (var handler in new[] { "OnMouseDown", "OnMouseUp" })
            {
                // OnMouseDown and OnMouseUp are protected on Control, so they are invoked by
                // reflection in press-then-release order, as a real right click delivers them.
                typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { at });
            }
            // The menu the tree showed is read from its private _contextMenu field.
            return (ContextMenuStrip)typeof(MIVENORTreeView).GetField("_contextMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tree);
        }

        [Fact]
        public async Task FolderAndScriptCreatedRenamedMovedDeleted_ChangeTheProjectFolderAndDatabase()
        {
            var project = await TestProject.Create();
            await ImportSales(project);
            string tables = Path.Combine(project.Folder, "04_table");
            string scripts = Path.Combine(project.Folder, "01_script");

            await Directories.CreateFolder(tables, "Archive", false, ObjectType.TABLE);
            await Directories.CreateScript(scripts, "Report", false);
            // Creating a folder and a script makes a directory and a Report.scp file on disk.
            Assert.True(Directory.Exists(Path.Combine(tables, "Archive")));
            Assert.True(File.Exists(Path.Combine(scripts, "Report.scp")));

            // Like a table rename, the name is given without extension and the .scp extension is
            // kept.
            await Directories.Rename(Path.Combine(scripts, "Report.scp"), "Summary", false, false, ObjectType.SCRIPT);
            Assert.False(File.Exists(Path.Combine(scripts, "Report.scp")));
            Assert.True(File.Exists(Path.Combine(scripts, "Summary.scp")));

            // Dragging the table onto the folder moves its file and its path in the database.
            await Directories.DragDropDirectory(new List<ProjectDirectoryInfo> { await Item(Path.Combine(tables, "Sales.hdf5")) }, await Item(Path.Combine(tables, "Archive")));
            Assert.True(File.Exists(Path.Combine(tables, "Archive", "Sales.hdf5")));
            // After the drag, the single table row holds the path relative to 04_table, with a
            // backslash separator.
            Assert.Equal("Archive\\Sales.hdf5", Assert.Single(await Tables()).FileFullPath);

            // Deleting the folder takes the table inside it out of the database too.
            await Directories.Remove(new List<DirModelReq> { new DirModelReq { AbsPath = Path.Combine(tables, "Archive"), ObjectType = ObjectType.TABLE, IsDir = true } });
            // Removing a folder with IsDir true deletes the directory and also the database row of
            // the table inside it.
            Assert.False(Directory.Exists(Path.Combine(tables, "Archive")));
            Assert.Empty(await Tables());
        }

        [Fact]
        public async Task CopyAndPaste_OfATable_GivesTheCopyItsOwnFileAndRecord()
        {
            var project = await TestProject.Create();
            await ImportSales(project);
            string tables = Path.Combine(project.Folder, "04_table");
            await Directories.CreateFolder(tables, "Copies", false, ObjectType.TABLE);

            await Directories.CopyPaste(
                new List<DirModelReq> { new DirModelReq { AbsPath = Path.Combine(tables, "Sales.hdf5"), ObjectType = ObjectType.TABLE, IsDir = false } },
                new DirModelReq { AbsPath = Path.Combine(tables, "Copies"), ObjectType = ObjectType.TABLE, IsDir = true });

            // A copy keeps the original, so both files exist.
            Assert.True(File.Exists(Path.Combine(tables, "Sales.hdf5")));
            Assert.True(File.Exists(Path.Combine(tables, "Copies", "Sales.hdf5")));
            // Paths are sorted before comparing so the check does not depend on the order the
            // database returns rows in.
            Assert.Equal(new[] { "Copies\\Sales.hdf5", "Sales.hdf5" }, (await Tables()).Select(t => t.FileFullPath).OrderBy(p => p));
        }

        [Fact]
        public async Task TableCopiedIntoAFolder_ThenTheOriginalRenamed_TheCopyKeepsItsRow()
        {
            var project = await TestProject.Create();
            await ImportSales(project);
            string tables = Path.Combine(project.Folder, "04_table");
            await Directories.CreateFolder(tables, "Q3", false, ObjectType.TABLE);
            // The copy goes into a different folder, so it keeps the name Sales.hdf5.
            await Directories.CopyPaste(
                new List<DirModelReq> { new DirModelReq { AbsPath = Path.Combine(tables, "Sales.hdf5"), ObjectType = ObjectType.TABLE, IsDir = false } },
                new DirModelReq { AbsPath = Path.Combine(tables, "Q3"), ObjectType = ObjectType.TABLE, IsDir = true });

            await Directories.Rename(Path.Combine(tables, "Sales.hdf5"), "Sales2024", false, false, ObjectType.TABLE);

            // Only the renamed file's row changes; the copy's row still names Q3\Sales.hdf5.
            Assert.Equal(new[] { "Q3\\Sales.hdf5", "Sales2024.hdf5" }, (await Tables()).Select(t => t.FileFullPath).OrderBy(p => p));
            // The copy still opens with both rows after the original was renamed.
            Assert.Equal(new[] { "A", "B" }, await OpenFromTheNavigator(await Item(Path.Combine(tables, "Q3", "Sales.hdf5"))));
        }

        [Fact]
        public async Task TableCopiedAndPastedFromTheNavigatorsMenu_SendsCopyTableFile_AndTheCopyAppears()
        {
            var project = await TestProject.Create();
            await ImportSales(project);
            string tables = Path.Combine(project.Folder, "04_table");

            FormChecksTests.OnFormsThread(() =>
            {
                var main = new MainForm { ProjectPath = AppSettingUtils.LastProjectPath };
                main.Show();
                var tree = (MIVENORTreeView)main.Controls.Find("navigatorTreeView", true).Single();
                // The tree fills asynchronously after Show, so the test waits until the table's
                // node exists.
                FormChecksTests.Until(() => tree.FindNodeByUrl(Path.Combine(tables, "Sales.hdf5")) != null);
                // Expanding the table root puts Sales in the rows that RightClick walks; otherwise
                // its index would be -1.
                tree.FindNodeByUrl(tables).Expanded = true;

                var menu = RightClick(tree, tree.FindNodeByUrl(Path.Combine(tables, "Sales.hdf5")));
                Assert.True(menu.Visible);
                // Single fails if no visible item, or more than one, carries the localized Copy
                // text.
                menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Available && i.Text == Languages.Common_Copy).PerformClick();
                // The first menu is closed before the second right click opens the folder's menu.
                menu.Close();
                menu = RightClick(tree, tree.FindNodeByUrl(tables));
                menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Available && i.Text == Languages.Common_Paste).PerformClick();
                menu.Close();
                // The paste goes into the folder that already holds Sales.hdf5, so the copy
                // appears as Sales_1.hdf5.
                FormChecksTests.Until(() => tree.FindNodeByUrl(Path.Combine(tables, "Sales_1.hdf5")) != null);
                main.Dispose();
            });

            // The log is read after the forms thread is done, once the paste has run.
            var log = await ServiceProvider.GetService<ILogService>().GetList(new ParamLogSearch());
            // The log line must match exactly, with both absolute paths in double quotes.
            Assert.Contains(log, row => row.Body == $"COPY TABLE FILE \"{Path.Combine(tables, "Sales.hdf5")}\" TO \"{tables}\"");
            Assert.Equal(new[] { "Sales.hdf5", "Sales_1.hdf5" }, (await Tables()).Select(t => t.FileFullPath).OrderBy(p => p));
        }

        [Fact]
        public async Task TableRenamedThenMovedIntoAFolder_OpensWithItsRows_AlsoInTheSaveAsCopy()
        {
            var project = await TestProject.Create();
            await ImportSales(project);

            // Leaves one table, named Sales2024 and stored in Q3.
            string moved = await RenameSalesAndMoveIntoQ3(project);

            Assert.Equal("Q3\\Sales2024.hdf5", Assert.Single(await Tables()).FileFullPath);
            Assert.Equal(new[] { "A", "B" }, await OpenFromTheNavigator(await Item(moved)));
            // The copy goes beside the project folder: a project folder Parent/X gives
            // Parent/Copy/Copy.mivenor.
            string copy = Path.Combine(Path.GetDirectoryName(project.Folder), "Copy", "Copy.mivenor");
            await ServiceProvider.GetService<IProjectService>().UpdateProjectPath(copy);
            // Switching LastProjectPath makes Item and the table service read the copy's folder
            // and database.
            Directories.SetLastProjectPath(copy);
            Assert.Equal(new[] { "A", "B" }, await OpenFromTheNavigator(await Item(Path.Combine(Path.GetDirectoryName(copy), "04_table", "Q3", "Sales2024.hdf5"))));
        }

        [Fact]
        public async Task ReferencedTable_RenamedAndMovedInItsProject_OpensWithItsRows_FromTheNavigatorAndAScript()
        {
            // The referenced project, made first; the second Create below becomes the open project
            // that the reference is added to.
            var reference = await TestProject.Create("Ledger");
            await ImportSales(reference);
            string moved = await RenameSalesAndMoveIntoQ3(reference);
            var project = await TestProject.Create();
            // The reference gets the alias L2, which the script below uses instead of the folder
            // name Ledger.
            await ServiceProvider.GetService<IProjectService>().CreateReferenceProject(new CommandOptionsReferenceProjectModel
            {
                ReferenceProjectNameNew = "L2",
                MivenorPathNew = Path.Combine(reference.Folder, "Ledger.mivenor"),
            });
            // A detached node standing for the open project's table root, which the navigator
            // fills with reference projects.
            var tableRoot = new MIVENORTreeNode { NodeType = await Item(Path.Combine(project.Folder, "04_table")) };
            await FunctionUtils.AddReferenceProjectNodes(tableRoot);
            // Three levels, each holding exactly one node: the reference project, its Q3 folder,
            // then the moved table.
            var node = Assert.Single(Assert.Single(Assert.Single(tableRoot.Nodes).Nodes).Nodes);
            // The node points at the moved file in the referenced project, not at its old path.
            Assert.Equal(moved, node.NodeType.Url);

            Assert.Equal(new[] { "A", "B" }, await OpenFromTheNavigator(node.NodeType));

            await ServiceProvider.GetService<IScriptService>().ExecuteScript(
                new ExecuteScriptReqModel { Command = "OPEN \"L2:Sales2024\"\n", ProjectPath = AppSettingUtils.LastProjectPath, IsScript = true, ScriptName = "main" },
                null, 0, true, null, false, false, "main", true);
            // The log body is the command without its trailing newline; Assert.Single fails if the
            // OPEN line was logged zero times or more than once.
            var open = Assert.Single(await ServiceProvider.GetService<ILogService>().GetList(new ParamLogSearch()), row => row.Body == "OPEN \"L2:Sales2024\"");
            Assert.True(open.Status);
            // RecordNum is a string and counts the two imported rows.
            Assert.Equal("2", open.RecordNum);
        }

        [Fact]
        public async Task PaletteSearchForATableNameInOneScript_ListsTheScript_PickingItOpensIt_AndItsXRemovesItFromRecent()
        {
            var project = await TestProject.Create();
            string scripts = Path.Combine(project.Folder, "01_script");
            await Directories.CreateScript(scripts, "Report", false);
            // Overwrites the new script with one OPEN line containing the text the palette search
            // types.
            File.WriteAllText(Path.Combine(scripts, "Report.scp"), "OPEN \"S24b\"\n");

            FormChecksTests.OnFormsThread(() =>
            {
                var main = new MainForm { ProjectPath = AppSettingUtils.LastProjectPath };
                main.Show();
                main.ShowCommandPalette();
                var palette = Application.OpenForms.OfType<global::Forms.SearchNavigationForm>().Single();
                // Reads a private instance field by reflection and casts it to T.
                T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
                var search = ServiceProvider.GetService<ISearchNavigationServices>();
                // The search service sets its workspace root after the window opens, so the test
                // waits until it names this project's folder.
                FormChecksTests.Until(() => Field<string>(search, "_workspaceRoot") == project.Folder);
                var box = Field<TextBox>(palette, "searchBox");
                var list = Field<ListBox>(palette, "commandList");
                // Each assignment raises TextChanged, so the text grows one character at a time as
                // typing would.
                foreach (var typed in new[] { "#", "#S", "#S2", "#S24", "#S24b" }) box.Text = typed;

                // Exactly one result, the script whose text holds the typed name.
                var hit = Assert.IsType<SearchNavigationModel.SearchResultItem>(Assert.Single(list.Items.Cast<object>()));
                Assert.Equal(Path.Combine(scripts, "Report.scp"), hit.FullPath);
                // A zero height would mean the list holds the item but does not show it.
                Assert.True(list.Height > 0);
                // A left click at (20, 10) falls inside the first row and picks the script.
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 20, 10, 0) });
                var tabs = Field<GarbeRa.UI.TalraRen.CustomControl.MIVENORTabControlV2>(main, "_tabControlV2");
                // Picking a script opens a tab titled with its name, which appears asynchronously.
                FormChecksTests.Until(() => tabs.ListTab.Any(t => t.Title == "Report"));

                // The table picker, clicked, lists the pick as recent; a click a few pixels into the
                // left half of its drawn X removes it.
                int Scale(int value) => (int)palette.GetType().GetMethod("Scale", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(palette, new object[] { value });
                main.ShowCommandPalette();
                // Selects the first entry of the reopened palette, so the click below opens it and
                // records it as recent.
                list.SelectedIndex = 0;
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                // After the pick, the palette lists only that pick, marked as history.
                Assert.True(Assert.IsType<SearchNavigationModel.SearchResultItem>(Assert.Single(list.Items.Cast<object>())).IsHistory);
                var rect = list.GetItemRectangle(0);
                // Offsets go through the palette's own private Scale so the point follows its
                // display scaling; with Scale(v) = v and rect.Right 300, x = 300 − 12 − 16 + 4 =
                // 276, and y is the middle of the row.
                var click = new MouseEventArgs(MouseButtons.Left, 1, rect.Right - Scale(12) - Scale(16) + Scale(4), rect.Y + rect.Height / 2, 0);
                // The X reacts to a mouse press, so OnMouseDown is raised rather than a click.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { click });
                Assert.Empty(list.Items);
                // Removing the entry also empties the Table-mode recent list held by the service.
                Assert.Empty(search.GetByMode(SearchNavigationModel.SearchMode.Table, 10));
                palette.Dispose();
                main.Dispose();
            });
        }

        [Fact]
        public async Task SaveProjectAs_CopiesTheProjectFolder_AndTheCopysDatabaseNamesItsNewFile()
        {
            var project = await TestProject.Create();
            await ImportSales(project);
            // The main window puts the chosen file in a folder of its own name.
            string newPath = Path.Combine(Path.GetDirectoryName(project.Folder), "Copy", "Copy.mivenor");

            // Saving under a new path copies the project folder; the check below finds the table
            // file under the new folder's 04_table.
            await ServiceProvider.GetService<IProjectService>().UpdateProjectPath(newPath);

            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(newPath), "04_table", "Sales.hdf5")));
            using (var db = await AppDbContext.GetDBContext(newPath))
            {
                // The copy's database holds one project row, whose Path is the new file.
                Assert.Equal(newPath, (await db.Projects.AsNoTracking().SingleAsync()).Path);
            }
            // The original project file is still there, so the save copied rather than moved.
            Assert.True(File.Exists(Path.Combine(project.Folder, "Audit.mivenor")));
        }

        [Fact]
        public async Task ReferenceProjectAdded_ItsTableIsUnderTheNavigatorsReferenceNode_AndFound()
        {
            var reference = await TestProject.Create("Ledger");
            await ImportSales(reference);
            string referencePath = Path.Combine(reference.Folder, "Ledger.mivenor");
            var project = await TestProject.Create();

            await ServiceProvider.GetService<IProjectService>().CreateReferenceProject(new CommandOptionsReferenceProjectModel
            {
                ReferenceProjectNameNew = "Ledger2024",
                MivenorPathNew = referencePath,
            });

            // The reference is found by its alias and keeps the full path of the referenced
            // .mivenor file.
            Assert.Equal(referencePath, (await ServiceProvider.GetService<IProjectService>().GetReferenceProjectByProjectName("Ledger2024")).MivenorPath);
            // The navigator puts each reference project under the table folder, with its tables.
            var tableRoot = new MIVENORTreeNode { NodeType = await Item(Path.Combine(project.Folder, "04_table")) };
            await FunctionUtils.AddReferenceProjectNodes(tableRoot);
            var referenceNode = Assert.Single(tableRoot.Nodes);
            // The reference node is marked both as a reference and as a root directory, with the
            // alias as its text.
            Assert.True(referenceNode.NodeType.IsReference && referenceNode.NodeType.IsRootDirectory);
            Assert.Equal("Ledger2024", referenceNode.Text);
            var tableNode = Assert.Single(referenceNode.Nodes);
            Assert.Equal(Path.Combine(reference.Folder, "04_table", "Sales.hdf5"), tableNode.NodeType.Url);

            // Opening it (the navigator's double click) first finds the table in the reference project.
            AppSettingUtils.IsReferencePrimaryTable = tableNode.NodeType.IsReference;
            AppSettingUtils.ReferenceProjectNamePrimaryTable = tableNode.NodeType.ProjectName;
            try
            {
                Assert.True(await ServiceProvider.GetService<ITableService>().CheckTableExistByPath(tableNode.NodeType.Url));
            }
            finally
            {
                AppSettingUtils.IsReferencePrimaryTable = false;
                AppSettingUtils.ReferenceProjectNamePrimaryTable = string.Empty;
            }
        }

        [Fact]
        public async Task ReferenceForm_GivenTheOpenProjectsOwnFile_RefusesItWithItsMessage()
        {
            var project = await TestProject.Create();
            string message = null;

            FormChecksTests.OnFormsThread(() =>
            {
                // Sets the alias and points the path at the open project's own file, then
                // confirms.
                var form = new ReferenceProjectForm();
                form.Show();
                ((MIVENORTextBoxGroup)form.Controls.Find("mivenorTxtNameReference", true).Single()).Value = "Self";
                ((MIVENORTextBoxGroup)form.Controls.Find("mivenorTxtPath", true).Single()).Value = Path.Combine(project.Folder, "Audit.mivenor");
                // The catcher is active for the whole wait, so the message box raised on confirm
                // is recorded instead of blocking the thread.
                using (FormChecksTests.CatchMessageBox(text => message = text))
                {
                    ((Button)form.Controls.Find("btnConfirm", true).Single()).PerformClick();
                    FormChecksTests.Until(() => message != null);
                }
                form.Dispose();
            });

            // The form shows its own-project message, and no reference project was stored.
            Assert.Equal(Languages.ReferenceProjectForm_NotReferenceCurrentProject, message);
            Assert.Empty(await ServiceProvider.GetService<IProjectService>().GetAllReferenceProject());
        }

        [Fact]
        public async Task RenameToAFolderNameThatIsTaken_GivesItsMessage_AndRenamesNothing()
        {
            var project = await TestProject.Create();
            string tables = Path.Combine(project.Folder, "04_table");
            await Directories.CreateFolder(tables, "2023", false, ObjectType.TABLE);
            await Directories.CreateFolder(tables, "2024", false, ObjectType.TABLE);

            // Renaming folder 2024 to 2023 in EDIT mode clashes with the existing 2023 folder and
            // throws ServiceException.
            var ex = await Assert.ThrowsAsync<ServiceException>(() =>
                Directories.CheckNameExist(Path.Combine(tables, "2024"), "2023", ObjectType.TABLE, ProjectDirectoryService.ModifyType.EDIT, true));

            Assert.Equal(Languages.Common_DirExist, ex.GetMessage());
            // The check throws before anything changes, so 2024 still exists.
            Assert.True(Directory.Exists(Path.Combine(tables, "2024")));
        }
    }
}
