using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

/// <summary>
/// Lazy singleton; the service fields are never assigned in the shown code, so they stay null.
/// </summary>
public class TextSplitService : ITextSplitService, IBaseService
{
    private static TextSplitService _textSplitService;
    private readonly IScriptService _scriptService;
    private readonly ITableService _tableService;
    private readonly IOpenService _openService;
    private readonly IEventBusService _eventBusService;
    
    private TextSplitService()
    {
    }
    
    public static TextSplitService Instance
    {
        get
        {
            if (_textSplitService == null)
            {
                _textSplitService = new TextSplitService();
            }
            
            return _textSplitService;
        }
    }
    
    public async Task<BaseExecScript> ExecuteTextSplit(TextSplitModel model, CallbackDelegate callbackDelegate)
    {
        // Create command with open command
        var command = _openService.CreateOpenQuery(model.TablePath) + "\n" + GenerateScript(model);
        var scriptReqModel = new ExecuteScriptReqModel
        {
            Command = command,
            ProjectPath = AppSettingUtils.LastProjectInfo.Path
        };

        var res = await _scriptService.ExecuteScript(scriptReqModel, callbackDelegate);
        // An empty reply becomes a result with an empty Hdf5Path instead of a deserialization
        // error.
        if (res.Equals(string.Empty))
        {
            res = JsonSerializer.Serialize(new BaseExecScript()
            {
                Hdf5Path = string.Empty
            });
        }

        return JsonSerializer.Deserialize<BaseExecScript>(res);
    }
    
    public async Task HandleTextSplit(TextSplitExecResModel model)
    {
        if (model.TableObj != null)
        {
            // Replaces any table of the same name.
            await _tableService.DeleteTable(model.TableObj.Name);
            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);

            // Create schema
            foreach (var item in model.TableObj.Schemas)
            {
                // Ids are reset so EF Core inserts the schemas as new rows instead of trying to
                // update ones with those keys.
                item.Id = 0;
            }

            var tblTable = new Table
            {
                Name = model.TableObj.Name,
                FileFullPath = model.TableObj.FileFullPath,
                Schemas = model.TableObj.Schemas,
                KeepTitle = model.TableObj.KeepTitle
            };

            string tableDir = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath),"04_table");
            // Stored relative to 04_table; e.g. "C:\\p\\04_table\\x.hdf5" becomes "x.hdf5".
            tblTable.FileFullPath = tblTable.FileFullPath.Replace(tableDir + "\\", "");
            // Runs of mixed slashes collapse to one backslash, e.g. "a//b\\/c" becomes "a\\b\\c".
            tblTable.FileFullPath = Regex.Replace(tblTable.FileFullPath, @"[\\/]+", "\\");
            await appContext.AddAsync(tblTable);
            await appContext.SaveChangesAsync();
        }
    }
    
    public void RemoveFileTemporary(CommandOptionsTextSplitModel model)
    {
        try
        {
            if (model != null)
            {
                if (model.TableObject != null)
                {
                    var directory = Path.GetDirectoryName(model.TableObject.FileFullPath);
                    var files = Directory.GetFiles(directory, "*.hdf5", SearchOption.AllDirectories);
                    // Unlike the template version, nothing is deleted when no hdf5 file is under
                    // the directory.
                    if (files.Length > 0)
                    {
                        // Tries the delete once; a file that is locked or whose delete is refused
                        // is left in place.
                        while (true)
                        {
                            try
                            {
                                if (File.Exists(model.TableObject.FileFullPath))
                                {
                                    File.Delete(model.TableObject.FileFullPath);
                                }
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
        }
        catch (DirectoryNotFoundException)
        {
            // Ignore for non-exist directory 
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    
    #region Ultilities

    /// <summary>
    /// Generate script for text split
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    private static string GenerateScript(TextSplitModel model)
    {
        // The field goes in brackets and the delimiter in quotes, with no escaping of either.
        List<string> textSplitOtherOption = new List<string>()
        {
            "TEXTSPLIT ON",
            "[" + model.SplitField + "]",
            $"\"{model.Delimiter}\"",
            "OTHER"
        };
 
        // Write the option that is in the Other Field
        // It organized the header that you used for the created schema, The check filed of other field
        if (model.OtherFields.Count > 0)
        {
            // Convert the string to text
            if(model.OtherFields[0].FieldName != "ALLFIELDS")
                    textSplitOtherOption.AddRange(model.OtherFields.Select(g => g.FieldName).ToList());
                else
                    textSplitOtherOption.Add("ALLFIELDS");
        }
 
        // Write the option that is in the Text Split IF
        // It used for extract the data that is without one or more field
        if (!string.IsNullOrEmpty(model.IfStatement))
        {
            // The condition text is appended as written.
            textSplitOtherOption.Add("IF " + model.IfStatement);
        }
        
        // Write the common option that is the end of the command(Meet with all)
        // In this case
        // TO: Provide the name of file that is being exported
        // Open: extract the schema that is created automatically
        textSplitOtherOption.Add("TO");
        

        textSplitOtherOption.Add("\"" + model.OutputTablePath + "\"");
        // OPEN after TO makes the output table come back open so its schema can be read.
        textSplitOtherOption.Add("OPEN");
        
        return string.Join(" ", textSplitOtherOption);
    }
    
    #endregion
}
