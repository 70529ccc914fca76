/*
 * Turns a Benford analysis request into a script command and runs it, then records a result table
 * in the project database. Execute puts an open query for the model's path in front of the
 * generated BENFORD line and passes both, with the last project's path, to the script service,
 * which reports back through the callback. HandleBenford deletes any table with the result's name
 * and inserts a new row whose file path is stored relative to the project's 04_table folder.
 */
using System.Text.RegularExpressions;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    public class BenfordService : IBenfordService, IBaseService
    {
        private static BenfordService _instance;
        private readonly IEventBusService _eventBusService;
        private readonly IScriptService _scriptService;
        private readonly IOpenService _openService;
        private readonly ITableService _tableService;

        private BenfordService()
        {
        }

        public static BenfordService Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new BenfordService();
                return _instance;
            }
        }

        public async Task Execute(BenfordModel model, CallbackDelegate callbackDelegate)
        {
            // The open command comes first, separated by a newline, so the source at model.Path is
            // opened before the BENFORD line runs.
            string command = _openService.CreateOpenQuery(model.Path) + "\n" + GenerateScript(model);

            var executeScriptReqModel = new ExecuteScriptReqModel()
            {
                Command = command,
                ProjectPath = AppSettingUtils.LastProjectInfo.Path
            };

            await _scriptService.ExecuteScript(executeScriptReqModel, callbackDelegate);
        }

        #region GENERATE SCRIPT
        /// <summary>
        /// Method đùng để gen ra câu lệnh dưới dạng string dựa vào data người dùng chọn gồm BENFORD + Field_Name etc
        /// </summary>
        static string GenerateScript(BenfordModel model)
        {
            var commandParts = new List<string> { "BENFORD ON FIELD" };

            commandParts.Add($"[{model.FieldName}]");
            commandParts.Add("LEADING");
            commandParts.Add(model.Leading.ToString());

            if (model.Bounds)
            {
                commandParts.Add("BOUNDS");
            }

            // The condition text is inserted exactly as given, with no quoting.
            if (!string.IsNullOrEmpty(model.Ifstmt))
            {
                commandParts.Add("IF");
                commandParts.Add(model.Ifstmt);
            }

            commandParts.Add("TO");
            // Any output type other than TABLE sends the result to SCREEN.
            if (model.OutType == OutputType.TABLE)
            {
                commandParts.Add($"\"{model.PathExport}\"");
            }
            else
            {
                commandParts.Add("SCREEN");
            }

            // For example, FieldName Amount, Leading 1, Bounds true, no condition and table output
            // to out.csv give BENFORD ON FIELD [Amount] LEADING 1 BOUNDS TO "out.csv".
            return string.Join(" ", commandParts);
        }
        #endregion

        #region HANDLE BENFORD
        public async Task HandleBenford(BenfordExecuteModel model)
        {
            if (model.TableObj != null)
            {
                // The delete by name runs before the insert, so the new row replaces any earlier
                // table with that name.
                await _tableService.DeleteTable(model.TableObj.Name);

                using (AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                {
                    Database.Models.Table table = new Database.Models.Table
                    {
                        Name = model.TableObj.Name,
                        FileFullPath = model.TableObj.FileFullPath,
                        Schemas = model.TableObj.Schemas,
                        KeepTitle = model.TableObj.KeepTitle,
                    };

                    var _tableFolder = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

                    // The replace is case-sensitive. For a project at C:\p\proj.db,
                    // C:\p\04_table\res.idx becomes res.idx, but a path outside that folder stays
                    // absolute.
                    table.FileFullPath = table.FileFullPath.Replace(_tableFolder + "\\", "");
                    // This collapses each run of slashes into one backslash, so sub//a\\b becomes
                    // sub\a\b.
                    table.FileFullPath = Regex.Replace(table.FileFullPath, @"[\\/]+", "\\");

                    await appContext.AddAsync(table);
                    await appContext.SaveChangesAsync();
                }
            }
        }

        #endregion
    }
}
