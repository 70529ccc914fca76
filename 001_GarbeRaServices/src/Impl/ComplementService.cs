/*
 * Builds and runs a complement script and keeps the project's table records and files in step with
 * it. ExecuteComplement prefixes an open of the table's own file to the command from
 * GenerateScript, sends it with the last project's path and parses the JSON reply.
 * HandleAfterExecuteComplement replaces the table record of the result's name with one whose path
 * is relative to the 04_table folder. RemoveFileTemporary deletes the table's file when it can,
 * ignoring delete failures and a missing folder.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    public class ComplementService : IComplementService, IBaseService
    {
        private static ComplementService _complementService;
        private readonly IScriptService _scriptService;
        private readonly IOpenService _openService;
        private readonly ITableService _tableService;
        private readonly IEventBusService _eventBusService;

        private ComplementService() { }

        public static ComplementService Instance
        {
            get
            {
                if (_complementService == null)
                {
                    _complementService = new ComplementService();
                }
                return _complementService;
            }
        }

        /// <summary>
        /// ExecuteComplement for complement
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<BaseExecScript?> ExecuteComplement(ComplementModel model, CallbackDelegate callbackDelegate)
        {
            // The table's own file is opened on the first line, and the complement line runs
            // against it on the next.
            string command = _openService.CreateOpenQuery(model.TableObj!.FileFullPath) + "\n" + GenerateScript(model);

            ExecuteScriptReqModel reqModel = new ExecuteScriptReqModel()
            {
                Command = command,
                ProjectPath = AppSettingUtils.LastProjectInfo!.Path
            };

            return JsonSerializer.Deserialize<BaseExecScript>(await _scriptService.ExecuteScript(reqModel, callbackDelegate));
        }

        public async Task HandleAfterExecuteComplement(ComplementExecResModel model)
        {
            if (model.TableObj != null)
            {
                // DeleteTable is awaited before the context opens, so removal by name finishes
                // before a record with the same name is added and saved.
                await _tableService.DeleteTable(model.TableObj!.Name);

                using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                {
                    Database.Models.Table newTableObj = new Database.Models.Table()
                    {
                        Name = model.TableObj!.Name,
                        FileFullPath = model.TableObj!.FileFullPath,
                        Schemas = model.TableObj!.Schemas,
                        KeepTitle = model.TableObj!.KeepTitle
                    };

                    var rootPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

                    // Strips the root prefix wherever it occurs and then collapses slash runs;
                    // with root C:\p\04_table, C:\p\04_table\x//y.hdf5 becomes x\y.hdf5.
                    newTableObj.FileFullPath = newTableObj.FileFullPath.Replace(rootPath + @"\", "");
                    newTableObj.FileFullPath = Regex.Replace(newTableObj.FileFullPath, @"[\\/]+", @"\");

                    await appContext.AddAsync(newTableObj);
                    await appContext.SaveChangesAsync();
                }
            }
        }

        /// <summary>
        /// RemoveFileTemporary
        /// </summary>
        /// <param name="model"></param>
        public void RemoveFileTemporary(ParsedScriptComplement model)
        {
            try
            {
                //check isexit file .hdf5 to remove
                if (model != null && model.TableObject != null)
                {
                    // Searches the table file's folder and every subfolder; a missing folder
                    // throws DirectoryNotFoundException, which the outer handler swallows.
                    string[] fileArray = Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath)!, "*.hdf5", SearchOption.AllDirectories);
                    // Only the table file itself is deleted, and only when it exists, so a folder
                    // holding other .hdf5 files but not this one deletes nothing.
                    if (fileArray.Length > 0 || File.Exists(model.TableObject.FileFullPath))
                    {
                        // The delete is attempted once; a file held open elsewhere is left in
                        // place.
                        while (true)
                        {
                            try
                            {
                                if (File.Exists(model.TableObject.FileFullPath)) File.Delete(model.TableObject.FileFullPath);
                                break;
                            }
                            catch
                            {
                                // Any delete error, such as a file in use or denied access, stops
                                // here and never reaches the outer handlers.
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
                // Failures other than a missing folder propagate to the caller with their original
                // stack.
                throw;
            }

        }

        /// <summary>
        /// Create complement command
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private static string GenerateScript(ComplementModel model)
        {
            var command = new List<string>
            {
                ConstantsCommand.COMPLEMENT_ON
            };
            // Produces COMPLEMENT_ON, the complement field names, OTHER, the other field names, an
            // optional IF clause, TO, the quoted output path and OPEN, space-joined; OTHER is
            // written even when OtherFields is empty.
            command.AddRange(model.ComplementFields.Select(g => g.FieldName).ToList());

            command.Add(ConstantsCommand.OTHER);
            command.AddRange(model.OtherFields.Select(g => g.FieldName).ToList());

            if (!string.IsNullOrEmpty(model.IfStatement))
            {
                // The condition text is appended exactly as given, after one space.
                command.Add($"{ConstantsCommand.IF} {model.IfStatement}");
            }

            command.Add(ConstantsCommand.TO);
            command.Add($"\"{model.OutputTablePath}\"");
            command.Add(ConstantsCommand.OPEN);

            return string.Join(" ", command);
        }
    }
}
