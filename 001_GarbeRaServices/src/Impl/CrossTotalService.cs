/*
 * Builds and runs cross-total scripts and records their output tables. ExecuteCrossTotal prefixes
 * an open of the source table to the command from GenerateScript, sends it to the script service
 * with the last project's path and parses the JSON reply. HandleCrossTotal localizes the result's
 * column display names, then replaces the table record of that name with one whose path is
 * relative to the project's 04_table folder. RemoveFileTemporary tries once to delete the table
 * file, and HandleCrossTotalOpenTab passes a result on to the script service.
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
    public class CrossTotalService : ICrossTotalService, IBaseService
    {
        private static CrossTotalService _crossTotalService;
        private readonly IScriptService _scriptService;
        private readonly ITableService _tableService;
        private readonly IOpenService _openService;
        private readonly IEventBusService _eventBusService;

        private CrossTotalService() { }

        public static CrossTotalService Instance
        {
            get
            {
                if (_crossTotalService == null)
                {
                    _crossTotalService = new CrossTotalService();
                }
                return _crossTotalService;
            }
        }



        /// <summary>
        /// ExecuteCrossTotal for cross total
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<BaseExecScript?> ExecuteCrossTotal(CrossTotalModel model, CallbackDelegate callbackExecute)
        {
            string command = _openService.CreateOpenQuery(model.TablePath) + "\n" + GenerateScript(model);

            ExecuteScriptReqModel reqModel = new ExecuteScriptReqModel()
            {
                Command = command,
                ProjectPath = AppSettingUtils.LastProjectInfo!.Path
            };

            return JsonSerializer.Deserialize<BaseExecScript>(await _scriptService.ExecuteScript(reqModel, callbackExecute));
        }



        public async Task HandleCrossTotal(CrossTotalExecResModel model)
        {
            if (model.TableObj != null)
            {
                // DeleteTable is awaited first, so the old record of this name is handled before
                // the replacement is added.
                await _tableService.DeleteTable(model.TableObj!.Name);

                using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                {
                    // Display names are changed in place on the caller's schema objects, and
                    // newTableObj reuses that same Schemas collection, so the saved record carries
                    // the localized names.
                    foreach (var schema in model.TableObj.Schemas)
                    {
                        // The prefix is localized first and a BLANK suffix second; e.g.
                        // SUM_Sales_BLANK becomes the SUM message plus _Sales_ plus the BLANK
                        // message.
                        schema.DisplayName = ConvertMultiLanguageFieldName(schema.DisplayName);
                        schema.DisplayName = ConvertMultiLanguageFieldNameBefore(schema.DisplayName);
                    }

                    Database.Models.Table newTableObj = new Database.Models.Table()
                    {
                        Name = model.TableObj!.Name,
                        FileFullPath = model.TableObj!.FileFullPath,
                        Schemas = model.TableObj!.Schemas,
                        KeepTitle = model.TableObj!.KeepTitle
                    };

                    var rootPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

                    // With root C:\p\04_table, C:\p\04_table\out//t.hdf5 is stored as out\t.hdf5;
                    // paths outside that exact prefix keep their full form.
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
        public void RemoveFileTemporary(ParsedScriptCrosstab model)
        {
            if (model != null && model.TableObject != null)
            {
                //check isexit file .hdf5 to remove
                string[] fileArray = Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath)!, "*.hdf5", SearchOption.AllDirectories);
                if (fileArray.Length > 0 || File.Exists(model.TableObject.FileFullPath))
                {
                    // The delete is attempted once; a locked file is left in place.
                    while (true)
                    {
                        // The body runs once: success reaches the break below, and any delete
                        // error is swallowed by the break in the catch.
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

        public void HandleCrossTotalOpenTab(CrossTotalExecResModel model)
        {
            // The null-conditional call makes this do nothing when _scriptService is null.
            _scriptService?.CallHandleScriptSuccess(model);
        }


        /// <summary>
        /// Create a cross-total command
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private static string GenerateScript(CrossTotalModel model)
        {
            var command = new List<string>();

            // The first token picks the text or plain crosstab form; IsExportString also gates
            // OUTPUT_ALLRECORDS further down.
            if (model.IsExportString)
            {
                command.Add(ConstantsCommand.CROSSTAB_TEXT_ON);
            }
            else
            {
                command.Add(ConstantsCommand.CROSSTAB_ON);
            }

            // RECORDS replaces the vertical field names entirely when IsOnRecord is set.
            if (model.IsOnRecord)
            {
                command.Add(ConstantsCommand.RECORDS);
            }
            else
            {
                command.AddRange(model.VerticaFields.Select(g => g.FieldName).ToList());
            }

            command.Add(ConstantsCommand.COLUMNS);
            // The single horizontal field is written in square brackets as one token.
            command.Add($"[{model.HorizontalField}]");

            // SUBTOTAL and its names are written only when OtherFields has at least one entry.
            if (model.OtherFields.Select(g => g.FieldName).ToList().Any())
            {
                command.Add(ConstantsCommand.SUBTOTAL);
                command.AddRange(model.OtherFields.Select(g => g.FieldName).ToList());
            }

            if (model.IsExportString && model.IsExportAllRecord)
            {
                command.Add(ConstantsCommand.OUTPUT_ALLRECORDS);
            }

            if (!string.IsNullOrEmpty(model.IfStatement))
            {
                command.Add($"{ConstantsCommand.IF} {model.IfStatement}");
            }

            command.Add(ConstantsCommand.TO);

            // Any OutputType other than TABLE sends output to SCREEN; COUNT and OPEN follow in
            // both cases, so a screen result still ends with OPEN.
            if (model.OutputType == OutputType.TABLE)
            {
                command.Add($"\"{model.OutputTablePath}\"");
            }
            else
            {
                command.Add(ConstantsCommand.SCREEN);
            }

            if (model.IsIncludeCount)
            {
                command.Add(ConstantsCommand.COUNT);
            }

            command.Add(ConstantsCommand.OPEN);

            return string.Join(" ", command);
        }

        /// <summary>
        /// Takes the text before the first underscore, matches it exactly and swaps it for its
        /// localized message while keeping the rest, underscore included; COUNT_Age gives the COUNT
        /// message plus _Age, COUNTS_Age uses the COUNTS message, a name without an underscore is
        /// matched whole, and unknown prefixes return the name unchanged.
        /// </summary>
        private static string ConvertMultiLanguageFieldName(string name)
        {
            var languageService = ServiceProvider.GetService<ILanguageService>();
            var keys = name.Split("_");
            var firstChar = keys[0];
            var removedFirstChar = name.Remove(0, firstChar.Length);

            var returnValue = firstChar switch
            {
                "SUM" => $"{languageService.GetMessage("Common.SUM")}{removedFirstChar}",
                "AVERAGE" => $"{languageService.GetMessage("Common.AVERAGE")}{removedFirstChar}",
                "MIN" => $"{languageService.GetMessage("Common.MIN")}{removedFirstChar}",
                "MAX" => $"{languageService.GetMessage("Common.MAX")}{removedFirstChar}",
                "PERCENTAGE" => $"{languageService.GetMessage("Common.TOTALPERCENTAGE")}{removedFirstChar}",
                "PERCENTAGECASES" => $"{languageService.GetMessage("Common.PERCENTAGECASES")}{removedFirstChar}",
                "TOTALPERCENTAGE" => $"{languageService.GetMessage("Common.TOTALPERCENTAGE")}{removedFirstChar}",
                "STANDARDDEVIATION" => $"{languageService.GetMessage("Common.STANDARDDEVIATION")}{removedFirstChar}",
                "COUNTS" => $"{languageService.GetMessage("Common.COUNTS")}{removedFirstChar}",
                "COUNT" => $"{languageService.GetMessage("Common.COUNT")}{removedFirstChar}",
                _ => name
            };
            return returnValue;
        }

        /// <summary>
        /// Does the same for the text after the last underscore, replacing only an exact BLANK;
        /// Region_BLANK becomes Region_ plus the BLANK message, and any other ending leaves the
        /// name as is.
        /// </summary>
        private static string ConvertMultiLanguageFieldNameBefore(string name)
        {
            var languageService = ServiceProvider.GetService<ILanguageService>();
            var keys = name.Split("_");
            var lastChar = keys.Last();
            var removedLastChar = name.Remove(name.Length - lastChar.Length, lastChar.Length);

            var returnValue = lastChar switch
            {
                "BLANK" => $"{removedLastChar}{languageService.GetMessage("Common.BLANK")}",
                _ => name
            };
            return returnValue;
        }
    }
}
