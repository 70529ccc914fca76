/*
 * Runs a verify command over a table and records the output table, following the same steps as the
 * stack service. ExecuteVerify puts an open query ahead of a generated command and parses the
 * script service's JSON reply. HandleVerify replaces the stored table of that name in the project
 * database, and RemoveFileTemporary deletes the table file afterwards. Output goes either to a new
 * table or to the screen. A single instance is created lazily through Instance.
 */
using Microsoft.EntityFrameworkCore;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services.Constants;
using System.Linq;

namespace GarbeRa.Services.Impl
{
    public class VerifyService : IVerifyService, IBaseService
    {
        private VerifyService()
        {
        }

        private static VerifyService _verifyService;

        public static VerifyService Instance
        {
            get
            {
                if (_verifyService == null)
                {
                    _verifyService = new VerifyService();
                }

                return _verifyService;
            }
        }
        private readonly IScriptService _scriptService = null;
        private readonly ITableService _tableService = null;
        private readonly IOpenService _openService = null;
        private readonly IEventBusService _eventBusService = null;
        public async Task<BaseExecScript> ExecuteVerify(VerifyModel model, CallbackDelegate callbackDelegate)
        {
            // The newline keeps the open query and the verify command as two statements, run in
            // that order against the last opened project.
            var cmd = _openService.CreateOpenQuery(model.TablePath) + "\n" + GenerateScript(model);
            var request = new ExecuteScriptReqModel()
            {
                Command = cmd,
                ProjectPath = AppSettingUtils.LastProjectInfo.Path
            };
            var result = await _scriptService.ExecuteScript(request, callbackDelegate);
            // An empty reply becomes a result with an empty Hdf5Path, so the caller still gets an
            // object.
            if (result.Equals(String.Empty))
            {
                result = JsonSerializer.Serialize(new BaseExecScript()
                {
                    Hdf5Path = String.Empty
                });
            }
            return JsonSerializer.Deserialize<BaseExecScript>(result);
        }

        public async Task HandleVerify(VerifyExecResModel model)
        {
            //Save table properties
            if (model.TableObj != null)
            {
                // Deleting first leaves one stored entry per name, holding the new definition.
                await _tableService.DeleteTable(model.TableObj.Name);

                using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
                var itemNew = new Database.Models.Table()
                {
                    Name = model.TableObj.Name,
                    FileFullPath = model.TableObj.FileFullPath,
                    Schemas = model.TableObj.Schemas,
                    KeepTitle = model.TableObj.KeepTitle
                };
                // Makes the path relative to the 04_table folder beside the project file, then
                // collapses any run of slashes or backslashes into one backslash; project
                // D:\w\p.db with table D:\w\04_table\a//b.hdf5 gives a\b.hdf5.
                var tableRootPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                itemNew.FileFullPath = itemNew.FileFullPath.Replace(tableRootPath + "\\", "");
                itemNew.FileFullPath = Regex.Replace(itemNew.FileFullPath, @"[\\/]+", "\\");
                await appContext.AddAsync(itemNew);
                await appContext.SaveChangesAsync();
            }
        }

        public void RemoveFileTemporary(ParsedScriptVerify model)
        {
            try
            {
                if (model != null && model.TableObject != null)
                {
                    var files = Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath), "*.hdf5", SearchOption.AllDirectories);
                    // Runs when the folder tree holds any .hdf5 file or when the table file itself
                    // is present; a missing folder is caught below and ignored.
                    if (files.Length > 0 || File.Exists(model.TableObject.FileFullPath))
                    {
                        // Deletes the file if it still exists; a delete that fails leaves the
                        // file in place.
                        while (true)
                        {
                            try
                            {
                                if (File.Exists(model.TableObject.FileFullPath))
                                    File.Delete(model.TableObject.FileFullPath);
                                break;
                            }
                            catch
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (DirectoryNotFoundException)
            {
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Tokens are joined by single spaces. Fields A and B, error limit 10, condition X and
        /// table output o.hdf5 give VERIFY ON FIELDS A B ERRORLIMIT 10 IF X TO "o.hdf5" OPEN;
        /// screen output ends in TO SCREEN instead.
        /// </summary>
        private static string GenerateScript(VerifyModel model)
        {
            List<string> cmdLines = new List<string>();
            cmdLines.Add("VERIFY ON");
            // Needs at least one field, since index 0 is read and an empty list throws. When the
            // first name is ALLFIELDS, the FIELDS keyword is left out, but every name, ALLFIELDS
            // included, is still appended.
            if (model.ColumnCheckFields[0].FieldName != "ALLFIELDS")
            {
                cmdLines.Add("FIELDS");
            }
            cmdLines.AddRange(model.ColumnCheckFields.Select(g => g.FieldName).ToList());
            cmdLines.Add($"ERRORLIMIT {model.ErrorLimit}");
            if (!String.IsNullOrEmpty(model.IfStatement))
            {
                cmdLines.Add($"IF {model.IfStatement}");
            }
            cmdLines.Add($"TO");
            if (model.OutputType == OutputType.TABLE)
            {
                cmdLines.Add($"\"{model.OutputTablePath}\" OPEN");
            }
            else
            {
                cmdLines.Add($"SCREEN");
            }

            var script = String.Join(" ", cmdLines);
            return script;
        }
    }
}
