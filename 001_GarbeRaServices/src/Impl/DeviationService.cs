/*
 * Builds and runs deviation scripts and records their output tables. ExecuteDeviation prefixes an
 * open of the source table to the command from GenerateScript, sends it with the last project's
 * path and parses the JSON reply. HandleDeviation localizes the prefix of each column display
 * name, then replaces the table record of the result's name with one whose path is relative to the
 * project's 04_table folder. RemoveFileTemporary tries once to delete the table file and ignores a
 * failed delete.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    public class DeviationService : IDeviationService, IBaseService
    {
        private static DeviationService _deviationService;
        private readonly IScriptService _scriptService;
        private readonly IOpenService _openService;
        private readonly ITableService _tableService;
        private readonly IEventBusService _eventBusService;

        private DeviationService() { }

        public static DeviationService Instance
        {
            get
            {
                if (_deviationService == null)
                {
                    _deviationService = new DeviationService();
                }
                return _deviationService;
            }
        }

        /// <summary>
        /// execute Deviation
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<BaseExecScript?> ExecuteDeviation(DeviationModel model, CallbackDelegate callbackExecute)
        {
            string command = _openService.CreateOpenQuery(model.TablePath) + "\n" + GenerateScript(model);

            ExecuteScriptReqModel reqModel = new ExecuteScriptReqModel()
            {
                Command = command,
                ProjectPath = AppSettingUtils.LastProjectInfo!.Path
            };

            return JsonSerializer.Deserialize<BaseExecScript>(await _scriptService.ExecuteScript(reqModel, callbackExecute));
        }

        public async Task HandleDeviation(DeviationExecResModel model)
        {
            if (model.TableObj != null)
            {
                // DeleteTable by name completes before the replacement record is added.
                await _tableService.DeleteTable(model.TableObj!.Name);

                using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                {
                    // Only the part before the first underscore is localized; DEVIATION_Price
                    // becomes the DEVIATION message plus _Price, and the change is made on the
                    // caller's schema objects.
                    foreach (var schema in model.TableObj.Schemas)
                    {
                        schema.DisplayName = ConvertMultiLanguageFieldName(schema.DisplayName);
                    }

                    Database.Models.Table newTableObj = new Database.Models.Table()
                    {
                        Name = model.TableObj!.Name,
                        FileFullPath = model.TableObj!.FileFullPath,
                        Schemas = model.TableObj!.Schemas,
                        KeepTitle = model.TableObj!.KeepTitle
                    };

                    var rootPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

                    // With root C:\p\04_table, C:\p\04_table\d//t.hdf5 is stored as d\t.hdf5; the
                    // prefix match is ordinal and case-sensitive.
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
        public void RemoveFileTemporary(ParsedScriptDeviation model)
        {
            if (model != null && model.TableObject != null)
            {
                //check isexit file .hdf5 to remove
                string[] fileArray = Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath)!, "*.hdf5", SearchOption.AllDirectories);
                if (fileArray.Length > 0 || File.Exists(model.TableObject.FileFullPath))
                {
                    // Attempts the delete once; a file that cannot be removed is left in place.
                    while (true)
                    {
                        // The loop runs once: a successful delete hits the break below, and a
                        // failing one is swallowed by the break in the catch.
                        try
                        {
                            //delete files
                            if (File.Exists(model.TableObject.FileFullPath)) File.Delete(model.TableObject.FileFullPath);
                        }
                        catch
                        {
                            break;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Token order: DEVIATION_ON, RECORDS or the group fields, SUBTOTAL and the deviation
        /// fields, OTHER and optional other fields, an optional IF clause, EXCLUDE, outlier
        /// options, an optional LOGARITHM, TO and the destination, all space-joined.
        /// </summary>
        private static string GenerateScript(DeviationModel model)
        {
            var command = new List<string>
            {
                ConstantsCommand.DEVIATION_ON
            };
            if (model.IsRecords)
            {
                command.Add(ConstantsCommand.RECORDS);
            }
            else
            {
                command.AddRange(model.GroupFields.Select(g => g.FieldName).ToList());
            }

            // SUBTOTAL with the deviation field names and the OTHER keyword are always written;
            // other field names follow OTHER only when IsOther is set.
            command.Add(ConstantsCommand.SUBTOTAL);
            command.AddRange(model.DeviationFields.Select(g => g.FieldName).ToList());
            command.Add(ConstantsCommand.OTHER);

            if (model.IsOther)
            {
                command.AddRange(model.OtherFields.Select(g => g.FieldName).ToList());
            }

            if (!string.IsNullOrEmpty(model.IfStatement))
            {
                command.Add($"{ConstantsCommand.IF} {model.IfStatement}");
            }

            // EXCLUDE comes after the IF clause and before any outlier options.
            if (model.IsExclude)
            {
                command.Add(ConstantsCommand.EXCLUDE);
            }

            // The Smirnov-Grubbs and IQR flags count only when IsInclude is set; either, both or
            // neither may follow INCLUDE_OUTLIER, and OUTLIERS is written in every case.
            if (model.IsInclude)
            {
                command.Add(ConstantsCommand.INCLUDE_OUTLIER);
                if (model.IsInSmirnovGrubbs)
                {
                    command.Add(ConstantsCommand.SMIRNOV_GRUBBS);
                }
                if (model.IsInIqr)
                {
                    command.Add(ConstantsCommand.IQR);
                }
            }
            command.Add(ConstantsCommand.OUTLIERS);

            if (model.IsLogarithm)
            {
                command.Add(ConstantsCommand.LOGARITHM);
            }

            command.Add(ConstantsCommand.TO);
            // For TABLE the quoted path and OPEN form one token; SCREEN output gets no OPEN, so
            // the script ends at SCREEN.
            if (model.OutputType == OutputType.TABLE)
            {
                command.Add($"\"{model.OutputTablePath}\" {ConstantsCommand.OPEN}");
            }
            else
            {
                command.Add(ConstantsCommand.SCREEN);
            }

            return string.Join(" ", command);
        }

        /// <summary>
        /// Matches the text before the first underscore exactly; a matched prefix becomes its
        /// localized message followed by the rest of the name, and any other name comes back
        /// unchanged.
        /// </summary>
        private static string ConvertMultiLanguageFieldName(string name)
        {
            var languageService = ServiceProvider.GetService<ILanguageService>();
            var keys = name.Split("_");
            var firstChar = keys[0];
            var removedFirstChar = name.Remove(0, firstChar.Length);

            var returnValue = firstChar switch
            {
                "DEVIATION" => $"{languageService.GetMessage("Common.DEVIATION")}{removedFirstChar}",
                "EXCLUDED" => $"{languageService.GetMessage("Common.EXCLUDED")}{removedFirstChar}",
                "GI_CRITICAL" => $"{languageService.GetMessage("Common.GI_CRITICAL")}{removedFirstChar}",
                "OUTLIERS" => $"{languageService.GetMessage("Common.OUTLIERS")}{removedFirstChar}",
                _ => name
            };
            return returnValue;
        }
    }
}
