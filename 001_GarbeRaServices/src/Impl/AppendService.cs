using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

/// <summary>
/// Singleton service reached only through Instance; the private constructor blocks any other way to
/// create it.
/// </summary>
public class AppendService : IAppendService, IBaseService
{
    #region Contructors

    /// <summary>
    /// private constructor không cho khởi tạo thì phải có cái này
    /// </summary>
    private AppendService() { }
    private static AppendService _instance;

    /// <summary>
    /// Init instance AppendService
    /// </summary>
    public static AppendService Instance
    {
        get
        {
            // The lazy check has no lock, so two threads reaching it at the same time can each
            // create an instance.
            if (_instance == null)
            {
                _instance = new AppendService();
            }

            return _instance;
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// These service fields are readonly and the private constructor never assigns them, so they
    /// keep whatever value the instance starts with.
    /// </summary>
    private readonly IScriptService _scriptService;
    private readonly ITableService _tableService;
    private readonly IEventBusService _eventBusService;

    #endregion

    #region Implements methods

    /// <summary>
    /// Hàm thực thi logic append
    /// </summary>
    /// <param name="model">Model AppendModel</param>
    /// <param name="callbackDelegate">Hàm callback để thực thi logic</param>
    /// <returns>Thông tin table mới</returns>
    public async Task<BaseExecScript> ExecuteAppend(AppendModel model, CallbackDelegate callbackDelegate)
    {
        string query = GenerateScript(model);
        ExecuteScriptReqModel requestModel = new ExecuteScriptReqModel
        {
            Command = query,
            ProjectPath = AppSettingUtils.LastProjectInfo.Path
        };
        var result = await _scriptService.ExecuteScript(requestModel, callbackDelegate, 0);
        // An empty script result is turned into a JSON object with an empty Hdf5Path, so the
        // deserialize below always gets valid JSON and never fails on an empty string.
        if (result.Equals(string.Empty))
        {
            // Tạo đối tượng mới và serialize nó
            BaseExecScript emptyScript = new BaseExecScript
            {
                Hdf5Path = string.Empty
            };
            result = JsonSerializer.Serialize(emptyScript);
        }
        return JsonSerializer.Deserialize<BaseExecScript>(result);
    }

    /// <summary>
    /// Hàm xử lý logic dữ liệu trả về từ script
    /// </summary>
    /// <param name="model">Model script append trả về từ API</param>
    public async Task HandleAppend(AppendExecResModel model)
    {
        // Nếu có file thực thi thì xử lý xóa bản ghi toàn bộ bản ghi giống nhau
        if (model.TableObj != null)
        {
            // Xóa bản ghi giống nhau trước
            await _tableService.DeleteTable(model.TableObj.Name);

            using AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            // Gán các biến cho đối tượng mới
            foreach (var schema in model.TableObj.Schemas)
            {
                // Schema ids are reset to 0 so the context adds them as new rows instead of
                // treating them as existing ones.
                schema.Id = 0;
            }

            Table table = new()
            {
                Name = model.TableObj.Name,
                FileFullPath = model.TableObj.FileFullPath,
                Schemas = model.TableObj.Schemas,
                KeepTitle = model.TableObj.KeepTitle
            };
            // FileFullPath is stored relative to the project's 04_table folder, for example
            // <proj>\04_table\x\t.hdf5 becomes x\t.hdf5, and CheckAppendButton later joins it back
            // onto that folder.
            var targetPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            table.FileFullPath = table.FileFullPath.Replace(targetPath + "\\", "");
            // Any run of slashes or backslashes becomes one backslash, so a/b//c is stored as
            // a\b\c.
            table.FileFullPath = Regex.Replace(table.FileFullPath, @"[\\/]+", "\\"); // Thay thế \ và / thành \\
            await appContext.AddAsync(table);
            await appContext.SaveChangesAsync();
        }
    }

    /// <summary>
    /// Hàm xóa file tạm
    /// </summary>
    /// <param name="model">Model parsed script append</param>
    public void RemoveFileTemporary(ParsedScriptAppend model)
    {
        try
        {
            // Xóa file đầu ra nếu tạo mới table và đang lưu trong file hdf5
            if (model != null && model.TableObject != null && Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath), "*.hdf5", SearchOption.AllDirectories).Length != 0)
            {
                // The delete is attempted once; a file that cannot be removed, such as a locked
                // one, is left in place.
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
        catch (DirectoryNotFoundException)
        {
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Kiểm tra điều kiện để active button Append
    /// </summary>
    public async Task<bool> CheckAppendButton()
    {
        // Lấy danh sách table trong project
        List<Table> tables = await _tableService.GetListTableProject(false);

        // Kiểm tra tồn tại file 
        string targetPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
        if (tables.Count > 0)
        {
            foreach (var item in tables)
            {
                // The button is enabled as soon as one project table file exists; the reference
                // tables are checked only if none is found.
                if (File.Exists(Path.Join(targetPath, item.FileFullPath)))
                {
                    return true;
                }
            }
        }

        // Lấy danh sách tham chiếu
        List<Table> tableReference = await _tableService.GetListTableReference(null);
        if (tableReference.Count > 0)
        {
            foreach (var item in tableReference)
            {
                var projectPath = Path.GetDirectoryName(item.MivenorPath);
                // Reference tables resolve their files against their own project's 04_table
                // folder, taken from the directory of MivenorPath.
                if (File.Exists(Path.Combine(projectPath, "04_table", item.FileFullPath)))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Hàm tạo script để thực thi
    /// </summary>
    /// <param name="model">Dữ liệu yêu cầu để tạo script</param>
    /// <returns>Script cần thực thi</returns>
    private static string GenerateScript(AppendModel model)
    {
        // Chuỗi append
        var queryParts = new List<string>
        {
            "APPEND"
        };

        // Lấy dữ liệu trường cần append
        foreach (var item in model.SelectedsFields)
        {
            // Each field key and the output path are put inside double quotes with no escaping, so
            // a quote inside a name would break the command.
            queryParts.Add($"\"{item.Key}\"");
        }

        // Tên bảng
        queryParts.Add("TO");
        queryParts.Add($"\"{model.OutputTablePath}\"");
        queryParts.Add("OPEN");

        // The option keywords always follow OPEN in this fixed order, for example: APPEND "a" "b"
        // TO "out" OPEN COMMONFIELDS SOURCETABLE.
        if (model.IsOnlyCommonFieldsEachTable)
        {
            queryParts.Add("COMMONFIELDS");
        }

        if (model.IsConvertAllFieldsEachTableCharacter)
        {
            queryParts.Add("ALLCHAR");
        }

        if (model.IsDataypesDifferentConvertToCharacter)
        {
            queryParts.Add("ASCHAR");
        }

        if (model.IsAddTableNameField)
        {
            queryParts.Add("SOURCETABLE");
        }

        return string.Join(" ", queryParts);
    }
    #endregion Implements funcs
}
