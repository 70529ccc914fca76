/*
 * Builds an AGE script from an AgeModel, runs it through the script service, and turns the JSON
 * result into a display DataTable. ExecuteAge validates and normalizes the model, puts an open
 * query for the source table before the generated command, and deserializes the reply. HandleAge
 * swaps the stored table record for the result table, with its schema display names localized, and
 * RemoveFileTemporary deletes the table file afterwards. The two Convert methods flatten nested
 * blocks of string rows into one DataTable, append a filter expression to each data row, and
 * return the indexes of the field, key, header and age rows. One shared instance is reached
 * through Instance.
 */
using System.Data;
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

/// <summary>
/// Implements both service interfaces; the private constructor means callers get the object through
/// Instance.
/// </summary>
public class StatisticDataService : IStatisticDataService, IBaseService
{
    #region Properties

    /// <summary>
    /// Holds the single object handed out by Instance, set on the first read.
    /// </summary>
    private static StatisticDataService _instance;

    /// <summary>
    /// ExecuteAge uses the open and script services to build and run the script, HandleAge uses the
    /// table service to drop the previous result, and HandleAgeOpenTab forwards to the script
    /// service.
    /// </summary>
    private readonly IScriptService _scriptService;
    private readonly IOpenService _openService;
    private readonly ITableService _tableService;
    private readonly IEventBusService _eventBusService;
    /// <summary>
    /// Cell text compared against key values and interval labels to find error entries; on a match
    /// the filter expressions use VALUE_FILTER_ERROR instead of a quoted value or bound.
    /// </summary>
    private readonly string VALUE_CELL_ERROR_STRING = "***ERROR***";
    /// <summary>
    /// Bare token written into filter expressions in place of a quoted key value or numeric bound
    /// for error entries, for example "= ERROR" or "!= ERROR".
    /// </summary>
    private readonly string VALUE_FILTER_ERROR = "ERROR";

    #endregion

    /// <summary>
    /// Contructor
    /// </summary>
    private StatisticDataService()
    {
    }

    /// <summary>
    /// Instance
    /// </summary>
    public static StatisticDataService Instance
    {
        get
        {
            // Created on first access; every later read returns that same object.
            if (_instance == null)
            {
                _instance = new StatisticDataService();
            }

            return (_instance);
        }
    }

    #region Execute

    /// <summary>
    ///     ExecuteAge
    /// </summary>
    /// <param name="model"></param>
    /// <param name="callbackDelegate"></param>
    /// <returns></returns>
    public async Task<BaseExecScript> ExecuteAge(AgeModel model, CallbackDelegate callbackDelegate = null)
    {
        // Throws ServiceException when TimeCompare or Interval is empty or an interval value is
        // invalid; otherwise returns the same model with Interval rewritten as sorted,
        // de-duplicated integers.
        var ageModel = ValidateInputParam(model);

        // The open query is built from the source table path, since the AGE command that follows
        // names no source table of its own.
        var tablePathScript = _openService.CreateOpenQuery(ageModel.TablePath);

        // Open query first and AGE command on the next line, so the table is opened before AGE
        // runs against it.
        var executeScript = tablePathScript + "\n" + GenerateScript(ageModel);

        // The script runs in the context of the last opened project, read from AppSettingUtils.
        var reqModel = new ExecuteScriptReqModel
        {
            Command = executeScript,
            ProjectPath = AppSettingUtils.LastProjectInfo.Path
        };

        // The script service returns a JSON string, which is mapped onto BaseExecScript; a reply
        // that is not valid JSON for that type makes Deserialize throw.
        return JsonSerializer.Deserialize<BaseExecScript>
        (await _scriptService.ExecuteScript(reqModel, callbackDelegate));
    }


    /// <summary>
    /// Handle Age
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public async Task HandleAge(AgeExecResModel model)
    {
        // Nothing is stored when the run produced no table object, for example when output went to
        // the screen.
        if (model.TableObj != null)
        {
            //Remove old table result
            await _tableService.DeleteTable(model.TableObj.Name);
            // The context is opened for the last project and disposed once the new table row has
            // been saved.
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                foreach (var schema in model.TableObj.Schemas)
                {
                    // Display names are rewritten in place on the incoming schemas, which the new
                    // Table then shares, so the caller's model sees the localized names too.
                    schema.DisplayName = ConvertMultiLanguageFieldName(schema.DisplayName);
                }

                var table = new Table
                {
                    Name = model.TableObj.Name,
                    FileFullPath = model.TableObj.FileFullPath,
                    Schemas = model.TableObj.Schemas,
                    KeepTitle = model.TableObj.KeepTitle
                };

                // Stored paths are relative to the project's "04_table" folder, which sits beside
                // the project file.
                var table4Path = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                // Removes the folder prefix only when the path starts with that exact text plus a
                // backslash; for example, with the project in C:\p, "C:\p\04_table\a\b.hdf5"
                // becomes "a\b.hdf5", while any other path is kept whole.
                table.FileFullPath = table.FileFullPath.Replace(table4Path + "\\", "");
                // Collapses each run of slashes or backslashes into one backslash, so "a//b\\c"
                // becomes "a\b\c".
                table.FileFullPath = Regex.Replace(table.FileFullPath, @"[\\/]+", @"\");

                // Added only after DeleteTable has removed the old entry by the same name, so the
                // project keeps one record per result table name.
                await appContext.AddAsync(table);
                await appContext.SaveChangesAsync();
            }
        }
    }

    /// <summary>
    /// Remove file temporarily after age complete
    /// </summary>
    /// <param name="model"></param>
    public void RemoveFileTemporary(ParsedScriptAge model)
    {
        // If the table object is null, exit.
        if (model == null || model.TableObject == null) return;

        // Goes ahead when any .hdf5 file exists anywhere under the table file's folder or the file
        // itself exists; the folder must exist, because Directory.GetFiles throws when it does
        // not.
        if (Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath), "*.hdf5"
                , SearchOption.AllDirectories).Any() || File.Exists(model.TableObject.FileFullPath))
        {
            // The delete is attempted once; a file still locked just after the AGE run finishes
            // is left in place.
            while (true)
            {
                try
                {
                    // Only the table file itself is deleted; other .hdf5 files found by the check
                    // above are left alone.
                    if (File.Exists(model.TableObject.FileFullPath))
                    {
                        // If the table file exists, delete it.
                        File.Delete(model.TableObject.FileFullPath);
                    }

                    break;
                }
                catch
                {
                    // Any delete failure is swallowed and the loop ends, so the method returns
                    // without reporting it.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Handle Age when completeness execution tab open script
    /// </summary>
    /// <param name="model"></param>
    public void HandleAgeOpenTab(AgeExecResModel model)
    {
        // Passes the result to the script service's success handler; the null-conditional skips
        // the call when no script service is set.
        _scriptService?.CallHandleScriptSuccess(model);
    }

    #endregion

    #region Generate

    /// <summary>
    /// dataModel.ToString() must give JSON: with key statistics it maps each field to a map of key
    /// labels to row lists, otherwise each field straight to its row list. Each row is a string
    /// list whose cell 0 is the interval label, and the last row of each list is the total. The
    /// output has a leading blank row and, per field, a "■name" row, then per key a key label row,
    /// a header row, the data rows with a filter expression appended, and a blank separator.
    /// </summary>
    public DataTableAgeModel ConvertDataAgeToDataTable(object dataModel, ParsedModel ageParsedModel,
        bool isHaveKeyStatistics,
        bool isInclude)
    {
        // Resolved on each call from the service provider and used to localize the Total label.
        var _languageService = ServiceProvider.GetService<ILanguageService>();
        var dt = new DataTable();
        // Each list stores DataTable row positions so the caller can style those rows: header rows
        // here, then field rows, key label rows and non-total age rows.
        List<int> idxHeader = new List<int>(); // Stage
        List<int> idxRowField = new List<int>(); // field name
        List<int> idxRowKeyField = new List<int>(); // Key(gender) field name
        List<int> idxRowAge = new List<int>(); // age display

        if (isHaveKeyStatistics)
        {
            // In this shape the outer key is the field, the inner key is the key-statistics label
            // such as "Gender: F", and the value is that group's rows.
            var datablock = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, List<List<string>>>>>(
                dataModel.ToString());
            var keyParsedGroups = datablock.Keys.ToList();
            // One unnamed column per cell of the first row of the first group; every row needs the
            // same cell count so that, once the filter is added, it fills exactly up to
            // FilterField, and a longer row makes Rows.Add throw.
            foreach (var item in datablock[keyParsedGroups[0]].Values.ToList()[0][0])
            {
                dt.Columns.Add();
            }

            // Extra last column that receives the filter expression appended to each data row.
            dt.Columns.Add("FilterField");
            // Leading blank row; Rows.Add with a single value fills only the first column and
            // leaves the rest empty.
            dt.Rows.Add(string.Empty);
            foreach (var keyStatistics in datablock.Keys)
            {
                // Field title row, marked with a leading ■ and listed in IndexRowField.
                dt.Rows.Add("■" + keyStatistics);
                idxRowField.Add(dt.Rows.Count - 1);

                var keyDatablock = datablock[keyStatistics].Keys.ToList();
                var rowDatablock = datablock[keyStatistics].Values.ToList();
                for (var i = 0; i < datablock[keyStatistics].Values.Count; i++)
                {
                    // Key label row for this group, listed in IndexRowKeyField.
                    dt.Rows.Add(keyDatablock[i]);
                    idxRowKeyField.Add(dt.Rows.Count - 1);
                    // Header row for the group's columns; its position goes into IndexRowHeader.
                    GetHeaderNames(dt, isInclude);
                    idxHeader.Add(dt.Rows.Count - 1);
                    // Takes the key value after ": "; for "Gender: F", IndexOf gives 6 and
                    // Substring(8) gives "F".
                    var index = keyDatablock[i].IndexOf(":");
                    var value = keyDatablock[i].Substring(index + 2);
                    var indexRow = 0;
                    foreach (var block in rowDatablock[i])
                    {
                        // Add the option "%" to the for Percentage Age
                        block[2] = block[2] + " %";
                        // In this grouped layout both percentage columns, cells 2 and 4, get the "
                        // %" suffix; the cells are changed in place in the deserialized lists.
                        block[4] = block[4] + " %";
                        // Get total field
                        if (rowDatablock[i].IndexOf(block) == rowDatablock[i].Count - 1)
                        {
                            // IndexOf on a list of lists compares references, so it finds this
                            // row's own position; the last row is relabeled with the localized
                            // Total text.
                            block[0] = _languageService.GetMessage("Common.Total");
                        }

                        // The first interval's label starts with its own comparison, so only the
                        // text before the first '-' is appended after the age expression, or "=
                        // ERROR" for an error label.
                        if (indexRow == 0)
                        {
                            // The key value is quoted after doubling backslashes and then escaping
                            // quotes, so a"b becomes "a\"b"; an error key value gives the bare
                            // ERROR token.
                            var firstValue = value.ToString().Equals(VALUE_CELL_ERROR_STRING)
                                ? VALUE_FILTER_ERROR
                                : $"\"{value.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"")}\"";
                            var secondValue = block[0].Equals(VALUE_CELL_ERROR_STRING)
                                ? "= " + VALUE_FILTER_ERROR
                                : block[0].Split("-").First();
                            // Two clauses joined by AND: the first key field equals the key value,
                            // and the age expression is the cutoff with its slashes removed, in
                            // backticks, minus the first ON field.
                            var listEquation = new List<string>
                            {
                                ageParsedModel.KeyStatistics.First() + " = " + firstValue,
                                $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} {secondValue}"
                            };
                            block.Add(string.Join(" AND ", listEquation));
                        }
                        else
                        {
                            // The second row is treated differently because of the first row: when
                            // the first row is an error row, this row's filter excludes errors
                            // instead of setting a lower bound.
                            if (indexRow == 1)
                            {
                                // Contains here means any first label that includes the error
                                // marker switches this row to the "!= ERROR" form.
                                if (rowDatablock[i][0][0].Contains(VALUE_CELL_ERROR_STRING))
                                {
                                    var firstValue = value.ToString().Equals(VALUE_CELL_ERROR_STRING)
                                        ? VALUE_FILTER_ERROR
                                        : $"\"{value.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"")}\"";
                                    var listEquation = new List<string>
                                    {
                                        ageParsedModel.KeyStatistics.First() + " = " + firstValue,
                                        $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} != {VALUE_FILTER_ERROR}",
                                    };
                                    // The second-to-last row, the last interval before Total, gets
                                    // no upper clause, so its range stays open-ended.
                                    if (rowDatablock[i].IndexOf(block) != rowDatablock[i].Count - 2)
                                    {
                                        listEquation.Add(
                                            $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} {block[0]}");
                                    }

                                    block.Add(string.Join(" AND ", listEquation));
                                }
                                else
                                {
                                    // Normal range row: the label is split on '-' for bounds, e.g.
                                    // key "F", label "31-60", field "Birth" gives Gender = "F" AND
                                    // `cutoff` - Birth >= 31 AND `cutoff` - Birth <= 60.
                                    var firstValue = value.ToString().Equals(VALUE_CELL_ERROR_STRING)
                                        ? VALUE_FILTER_ERROR
                                        : $"\"{value.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"")}\"";
                                    var listEquation = new List<string>
                                    {
                                        ageParsedModel.KeyStatistics.First() + " = " + firstValue,
                                        $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} >= {block[0].Split("-").First()}",
                                    };
                                    if (rowDatablock[i].IndexOf(block) != rowDatablock[i].Count - 2)
                                    {
                                        listEquation.Add(
                                            $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} <= {block[0].Split("-").Last()}");
                                    }

                                    block.Add(string.Join(" AND ", listEquation));
                                }
                            }
                            else
                            {
                                // Same range filter as the normal second row: a lower bound from
                                // the label, and an upper bound unless this is the second-to-last
                                // row.
                                var firstValue = value.ToString().Equals(VALUE_CELL_ERROR_STRING)
                                    ? VALUE_FILTER_ERROR
                                    : $"\"{value.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"")}\"";
                                var listEquation = new List<string>
                                {
                                    ageParsedModel.KeyStatistics.First() + " = " + firstValue,
                                    $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} >= {block[0].Split("-").First()}",
                                };
                                if (rowDatablock[i].IndexOf(block) != rowDatablock[i].Count - 2)
                                {
                                    listEquation.Add(
                                        $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} <= {block[0].Split("-").Last()}");
                                }

                                block.Add(string.Join(" AND ", listEquation));
                            }
                        }

                        // The row now has one more cell than it started with, and that cell lands
                        // in FilterField.
                        dt.Rows.Add(block.ToArray());
                        // Get Age displayed rows
                        if (rowDatablock[i].IndexOf(block) != rowDatablock[i].Count - 1)
                        {
                            // Every row except the Total row is listed in IndexRowAge.
                            idxRowAge.Add(dt.Rows.Count - 1);
                        }

                        indexRow++;
                    }

                    // Blank separator after each key group.
                    dt.Rows.Add(string.Empty);
                }
            }
        }
        else
        {
            // Without key statistics each field maps straight to its rows, so there are no key
            // label rows and no key clause in the filters.
            var datablock =
                JsonSerializer.Deserialize<Dictionary<string, List<List<string>>>>(dataModel.ToString());
            List<string> keyList = datablock.Keys.ToList();
            // Columns are sized from the first row of the first field, under the same cell-count
            // rule as the grouped shape.
            foreach (var item in datablock[keyList[0]][0])
            {
                dt.Columns.Add();
            }

            dt.Columns.Add("FilterField");
            dt.Rows.Add(string.Empty);
            foreach (var keyStatistics in datablock.Keys)
            {
                // Field title row with the ■ marker; the header row follows directly, with no key
                // label row between them.
                dt.Rows.Add("■" + keyStatistics);
                idxRowField.Add(dt.Rows.Count - 1);
                GetHeaderNames(dt, isInclude);
                idxHeader.Add(dt.Rows.Count - 1);
                var indexRow = 0;
                foreach (var block in datablock[keyStatistics])
                {
                    // Add the option "%" to the for Percentage Age
                    block[2] = block[2] + " %";
                    // Both percentage cells, 2 and 4, get the " %" suffix, as in the keyed branch.
                    block[4] = block[4] + " %";
                    // Get total field
                    if (datablock[keyStatistics].IndexOf(block) == datablock[keyStatistics].Count - 1)
                    {
                        block[0] = _languageService.GetMessage("Common.Total");
                    }

                    if (indexRow == 0)
                    {
                        // Only the text before the first '-' is tested for the error marker; a
                        // match gives "= ERROR", otherwise that text is appended as the first
                        // interval's comparison.
                        if (block[0].Split("-").First().Contains(VALUE_CELL_ERROR_STRING))
                        {
                            var listEquation =
                                $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} = {VALUE_FILTER_ERROR}";
                            block.Add(listEquation);
                        }
                        else
                        {
                            var listEquation =
                                $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} {block[0].Split("-").First()}";
                            block.Add(listEquation);
                        }
                    }
                    else
                    {
                        if (indexRow == 1)
                        {
                            // Checks the first row's label cell; when it contains the error
                            // marker, the second row excludes errors and uses its own label
                            // unsplit as the condition.
                            if (datablock[keyStatistics][0][0].Contains(VALUE_CELL_ERROR_STRING))
                            {
                                var listEquation = new List<string>
                                {
                                    $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} != {VALUE_FILTER_ERROR}"
                                };
                                if (datablock[keyStatistics].IndexOf(block) != datablock[keyStatistics].Count - 2)
                                {
                                    listEquation.Add(
                                        $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} {block[0]}");
                                }

                                block.Add(string.Join(" AND ", listEquation));
                            }
                            else
                            {
                                var listEquation = new List<string>
                                {
                                    $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} >= {block[0].Split("-").First()}"
                                };
                                // The upper bound is left off for the second-to-last row, the last
                                // interval before Total.
                                if (datablock[keyStatistics].IndexOf(block) != datablock[keyStatistics].Count - 2)
                                {
                                    listEquation.Add(
                                        $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} <= {block[0].Split("-").Last()}");
                                }

                                block.Add(string.Join(" AND ", listEquation));
                            }
                        }
                        else
                        {
                            var listEquation = new List<string>
                            {
                                $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} >= {block[0].Split("-").First()}"
                            };
                            if (datablock[keyStatistics].IndexOf(block) != datablock[keyStatistics].Count - 2)
                            {
                                listEquation.Add(
                                    $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} <= {block[0].Split("-").Last()}");
                            }

                            block.Add(string.Join(" AND ", listEquation));
                        }
                    }

                    // Appends the row with its filter expression in the FilterField column.
                    dt.Rows.Add(block.ToArray());
                    // Get Age displayed rows
                    if (datablock[keyStatistics].IndexOf(block) != datablock[keyStatistics].Count - 1)
                    {
                        idxRowAge.Add(dt.Rows.Count - 1);
                    }

                    indexRow++;
                }

                dt.Rows.Add(string.Empty);
            }
        }

        // The index lists hold positions in Data, in the order the rows were added.
        return new DataTableAgeModel
        {
            Data = dt, IndexRowField = idxRowField, IndexRowHeader = idxHeader,
            IndexRowKeyField = idxRowKeyField, IndexRowAge = idxRowAge
        };
    }

    /// <summary>
    /// Adds one row of localized header captions; with isInclude there are eight captions, adding
    /// average, minimum and maximum, otherwise five, and unfilled columns stay empty.
    /// </summary>
    private void GetHeaderNames(DataTable dt, bool isInclude)
    {
        var _languageService = ServiceProvider.GetService<ILanguageService>();
        if (isInclude)
        {
            dt.Rows.Add(_languageService.GetMessage("Common.Age_FieldName"), _languageService.GetMessage("Common.CountRow"),
                _languageService.GetMessage("Common.PercentCount"),
                _languageService.GetMessage("Common.SubtotalFieldValue"),
                _languageService.GetMessage("Common.ProductClassification"), _languageService.GetMessage("Common.AverageRow"),
                _languageService.GetMessage("Common.Minimum"), _languageService.GetMessage("Common.Maximum"));
        }
        else
        {
            dt.Rows.Add(_languageService.GetMessage("Common.Age_FieldName"), 
                _languageService.GetMessage("Common.CountRow"),
                _languageService.GetMessage("Common.PercentCount"),
                _languageService.GetMessage("Common.SubtotalFieldValue"),
                _languageService.GetMessage("Common.ProductClassification"));
        }
    }

    #region Age result in none-group mode

    /// <summary>
    /// Hidden header
    /// </summary>
    /// <param name="dataModel"></param>
    /// <param name="ageParsedModel"></param>
    /// <param name="isHaveKeyStatistics"></param>
    /// <returns></returns>
    public DataTableAgeModel ConvertDataAgeToDataTableNoGroup(object dataModel, ParsedModel ageParsedModel
        , bool isHaveKeyStatistics)
    {
        // Same walk as ConvertDataAgeToDataTable, with these differences: no leading blank row, an
        // empty field row in place of the "■name" row, a three-caption header, the " %" suffix
        // only on cell 2, and whole-label equality in place of Contains when testing the first row
        // for the error marker.
        var _languageService = ServiceProvider.GetService<ILanguageService>();

        var dt = new DataTable();
        List<int> idxHeader = new List<int>(); // Stage
        List<int> idxRowField = new List<int>(); // field name
        List<int> idxRowKeyField = new List<int>(); // Key(gender) field name
        List<int> idxRowAge = new List<int>(); // age display

        if (isHaveKeyStatistics)
        {
            // Same nested shape as the grouped mode: field, then key label, then rows.
            var datablock = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, List<List<string>>>>>
                (dataModel.ToString());
            var keyParsedGroups = datablock.Keys.ToList();
            foreach (var item in datablock[keyParsedGroups[0]].Values.ToList()[0][0])
            {
                dt.Columns.Add();
            }

            dt.Columns.Add("FilterField");
            foreach (var keyStatistics in datablock.Keys)
            {
                // The field row is blank, but its position is still recorded so the caller gets
                // field indexes in the same layout as the grouped mode.
                dt.Rows.Add("");
                idxRowField.Add(dt.Rows.Count - 1);

                var keyDatablock = datablock[keyStatistics].Keys.ToList();
                var rowDatablock = datablock[keyStatistics].Values.ToList();
                for (var i = 0; i < datablock[keyStatistics].Values.Count; i++)
                {
                    dt.Rows.Add(keyDatablock[i]);
                    idxRowKeyField.Add(dt.Rows.Count - 1);
                    // Only the age, count and percentage captions are written; the remaining
                    // columns of the header row stay empty.
                    GetHeaderNamesNoGroup(dt);
                    idxHeader.Add(dt.Rows.Count - 1);
                    var index = keyDatablock[i].IndexOf(":");
                    // Key value after ": ", e.g. "Gender: M" gives "M".
                    var value = keyDatablock[i].Substring(index + 2);
                    var indexRow = 0;
                    foreach (var block in rowDatablock[i])
                    {
                        // Add the option "%" to the for Percentage Age
                        block[2] = block[2] + " %";
                        // Get total field
                        if (rowDatablock[i].IndexOf(block) == rowDatablock[i].Count - 1)
                        {
                            block[0] = _languageService.GetMessage("Common.Total");
                        }

                        if (indexRow == 0)
                        {
                            var firstValue = value.ToString().Equals(VALUE_CELL_ERROR_STRING)
                                ? VALUE_FILTER_ERROR
                                : $"\"{value.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"")}\"";
                            var secondValue = block[0].Equals(VALUE_CELL_ERROR_STRING)
                                ? "= " + VALUE_FILTER_ERROR
                                : block[0].Split("-").First();
                            var listEquation = new List<string>
                            {
                                ageParsedModel.KeyStatistics.First() + " = " + firstValue,
                                $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} {secondValue}",
                            };
                            block.Add(string.Join(" AND ", listEquation));
                        }
                        else
                        {
                            if (indexRow == 1)
                            {
                                // Equals, not Contains: only a first label that is exactly the
                                // error marker switches this row to the "!= ERROR" form.
                                if (rowDatablock[i][0][0].Equals(VALUE_CELL_ERROR_STRING))
                                {
                                    var firstValue = value.ToString().Equals(VALUE_CELL_ERROR_STRING)
                                        ? VALUE_FILTER_ERROR
                                        : $"\"{value.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"")}\"";

                                    var listEquation = new List<string>
                                    {
                                        ageParsedModel.KeyStatistics.First() + " = " + firstValue,
                                        $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} != {VALUE_FILTER_ERROR}",
                                    };
                                    // Second-to-last row gets no upper bound, leaving the last
                                    // interval open-ended.
                                    if (rowDatablock[i].IndexOf(block) != rowDatablock[i].Count - 2)
                                    {
                                        listEquation.Add(
                                            $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} {block[0]}");
                                    }

                                    block.Add(string.Join(" AND ", listEquation));
                                }
                                else
                                {
                                    var firstValue = value.ToString().Equals(VALUE_CELL_ERROR_STRING)
                                        ? VALUE_FILTER_ERROR
                                        : $"\"{value.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"")}\"";
                                    var listEquation = new List<string>
                                    {
                                        ageParsedModel.KeyStatistics.First() + " = " + firstValue,
                                        $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} >= {block[0].Split("-").First()}",
                                    };
                                    if (rowDatablock[i].IndexOf(block) != rowDatablock[i].Count - 2)
                                    {
                                        listEquation.Add(
                                            $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} <= {block[0].Split("-").Last()}");
                                    }

                                    block.Add(string.Join(" AND ", listEquation));
                                }
                            }
                            else
                            {
                                var firstValue = value.ToString().Equals(VALUE_CELL_ERROR_STRING)
                                    ? VALUE_FILTER_ERROR
                                    : $"\"{value.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"")}\"";
                                var listEquation = new List<string>
                                {
                                    ageParsedModel.KeyStatistics.First() + " = " + firstValue,
                                    $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} >= {block[0].Split("-").First()}",
                                };
                                if (rowDatablock[i].IndexOf(block) != rowDatablock[i].Count - 2)
                                {
                                    listEquation.Add(
                                        $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} <= {block[0].Split("-").Last()}");
                                }

                                block.Add(string.Join(" AND ", listEquation));
                            }
                        }

                        dt.Rows.Add(block.ToArray());
                        // Get Age displayed rows
                        if (rowDatablock[i].IndexOf(block) != rowDatablock[i].Count - 1)
                        {
                            idxRowAge.Add(dt.Rows.Count - 1);
                        }

                        indexRow++;
                    }

                    // Blank separator closes each key group.
                    dt.Rows.Add(string.Empty);
                }
            }
        }
        else
        {
            // Flat shape: each field maps straight to its rows, so filters carry no key clause.
            var datablock =
                JsonSerializer.Deserialize<Dictionary<string, List<List<string>>>>(dataModel
                    .ToString());
            var keyList = datablock.Keys.ToList();
            foreach (var item in datablock[keyList[0]][0])
            {
                dt.Columns.Add();
            }

            dt.Columns.Add("FilterField");
            foreach (var keyStatistics in datablock.Keys)
            {
                // Blank field row recorded like a titled one, followed directly by the short
                // header row.
                dt.Rows.Add("");
                idxRowField.Add(dt.Rows.Count - 1);
                GetHeaderNamesNoGroup(dt);
                idxHeader.Add(dt.Rows.Count - 1);
                var indexRow = 0;
                foreach (var block in datablock[keyStatistics])
                {
                    // Add the option "%" to the for Percentage Age
                    block[2] = block[2] + " %";
                    // Get total field
                    if (datablock[keyStatistics].IndexOf(block) == datablock[keyStatistics].Count - 1)
                    {
                        block[0] = _languageService.GetMessage("Common.Total");
                    }
                    // condition Age
                    if (indexRow == 0)
                    {
                        // A first label that is exactly the error marker becomes "= ERROR";
                        // otherwise the text before the first '-' carries the first interval's
                        // comparison.
                        var secondValue = block[0].Equals(VALUE_CELL_ERROR_STRING) ? "= " + VALUE_FILTER_ERROR : block[0].Split("-").First();
                        var listEquation =
                            $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} {secondValue}";
                        block.Add(listEquation);
                    }
                    else
                    {
                        if (indexRow == 1)
                        {
                            // Whole-label comparison with the error marker decides whether the
                            // second row excludes errors or gets a lower bound.
                            if (datablock[keyStatistics][0][0].Equals(VALUE_CELL_ERROR_STRING))
                            {
                                var listEquation = new List<string>
                                {
                                    $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} != {VALUE_FILTER_ERROR}"
                                };
                                if (datablock[keyStatistics].IndexOf(block) != datablock[keyStatistics].Count - 2)
                                {
                                    listEquation.Add(
                                        $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} {block[0]}");
                                }

                                block.Add(string.Join(" AND ", listEquation));
                            }
                            else
                            {
                                var listEquation = new List<string>
                                {
                                    $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} >= {block[0].Split("-").First()}"
                                };
                                if (datablock[keyStatistics].IndexOf(block) != datablock[keyStatistics].Count - 2)
                                {
                                    listEquation.Add(
                                        $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} <= {block[0].Split("-").Last()}");
                                }

                                block.Add(string.Join(" AND ", listEquation));
                            }
                        }
                        else
                        {
                            var listEquation = new List<string>
                            {
                                $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} >= {block[0].Split("-").First()}"
                            };
                            // The upper bound is skipped for the second-to-last row, the
                            // open-ended last interval.
                            if (datablock[keyStatistics].IndexOf(block) != datablock[keyStatistics].Count - 2)
                            {
                                listEquation.Add(
                                    $"`{ageParsedModel.CutOffDayAge.Replace("/", "")}` - {ageParsedModel.OnFields.First()} <= {block[0].Split("-").Last()}");
                            }

                            block.Add(string.Join(" AND ", listEquation));
                        }
                    }

                    dt.Rows.Add(block.ToArray());
                    // Get Age displayed rows
                    if (datablock[keyStatistics].IndexOf(block) != datablock[keyStatistics].Count - 1)
                    {
                        idxRowAge.Add(dt.Rows.Count - 1);
                    }

                    indexRow++;
                }

                dt.Rows.Add(string.Empty);
            }
        }

        return new DataTableAgeModel
        {
            Data = dt, IndexRowField = idxRowField, IndexRowHeader = idxHeader,
            IndexRowKeyField = idxRowKeyField, IndexRowAge = idxRowAge
        };
    }

    /// <summary>
    /// Header for the no-group layout: three localized captions, with the remaining columns left
    /// empty.
    /// </summary>
    private void GetHeaderNamesNoGroup(DataTable dt)
    {
        var _languageService = ServiceProvider.GetService<ILanguageService>();
        dt.Rows.Add(_languageService.GetMessage("Common.Age_FieldName"), _languageService.GetMessage("Common.CountRow"),
            _languageService.GetMessage("Common.PercentCount"));
    }

    #endregion

    /// <summary>
    ///     GenerateScript
    /// </summary>
    /// <param name="model"> </param>
    /// <returns></returns>
    private static string GenerateScript(AgeModel model)
    {
        // Builds the command as tokens joined by spaces; for example TimeCompare "Birth", Interval
        // "30,60", subtotals A and B, table output "out.hdf5" and group field Gender, with
        // StatisticType 0, give AGE ON [Birth] CUTOFF "…" INTERVAL "30,60" SUBTOTAL A B TO
        // "out.hdf5" OPEN KEY [Gender] STATISTICS.
        var sb = new List<string>
        {
            $"AGE ON [{model.TimeCompare}] CUTOFF \"{model.Timeline}\" INTERVAL \"{model.Interval}\""
        };


        //Add subtotal
        if (model.SubtotalFields.Count > 0)
        {
            // SUBTOTAL is written only when at least one subtotal field is chosen.
            sb.Add($"SUBTOTAL");
            //Add group option
            // Check if the group "All Fields" is checked.
            if (model.SubtotalFields[0].FieldName != "ALLFIELDS")
            {
                // Only the first entry is checked for ALLFIELDS; when it is something else, every
                // field name is added as its own token.
                sb.AddRange(model.SubtotalFields.Select(g => g.FieldName).ToList());
            }
            else
            {
                // ALLFIELDS in the first entry replaces the whole list, and any later entries are
                // ignored.
                sb.Add($"ALLFIELDS");
            }
        }

        if (!string.IsNullOrEmpty(model.IfStatement))
        {
            // The condition text is appended as given, after the IF keyword.
            sb.Add($"IF " + model.IfStatement);
        }

        // TO separates the options from the output target, so it must come after SUBTOTAL and IF.
        sb.Add($"TO");

        //Check outputLocation
        if (model.OutputType == OutputType.TABLE)
        {
            // Table output writes the quoted path and OPEN; every other OutputType falls to
            // SCREEN.
            sb.Add($"\"{model.OutputTablePath}\" OPEN");
        }
        else
        {
            //outputLocation == Screen
            sb.Add($"SCREEN");
        }

        //Add Key Group
        if (!string.IsNullOrEmpty(model.GroupByFields))
        {
            sb.Add($"KEY");
            // GroupByFields goes into a single bracket pair as one string.
            sb.Add($"[" + model.GroupByFields + "]");
        }

        //statisticScheme Age Standard
        if (model.SubtotalFields.Count > 0 && (int)model.StatisticType == 0)
            sb.Add($"STATISTICS");

        // STATISTICS, added just above, is only written when subtotals exist and StatisticType's
        // numeric value is 0.
        return string.Join(" ", sb);
    }

    /// <summary>
    /// Validate input param care data not empty
    /// </summary>
    /// <param name="model"></param>
    /// <exception cref="ServiceException"></exception>
    private static AgeModel ValidateInputParam(AgeModel model)
    {
        // Checks run in order, and the first failure throws with its own detail code.
        if (string.IsNullOrEmpty(model.TimeCompare))
        {
            throw new ServiceException(new MIVENORResError
            {
                Detail = "020020-019"
            });
        }

        if (string.IsNullOrEmpty(model.Interval))
        {
            throw new ServiceException(new MIVENORResError
            {
                Detail = "020020-026"
            });
        }

        var inputs = model.Interval;
        if (inputs != null)
        {
            // Each comma-separated piece is checked separately; an empty piece, as in "30,,60",
            // fails parsing and throws with code 212.
            string[] inputValues = inputs.Split(",");
            if (inputValues == null || inputValues.Length == 0) return model;
            List<int> lists = new List<int>();
            for (int i = 0; i < inputValues.Length; i++)
            {
                // Pieces are trimmed first, so " 30" is accepted.
                var inputValue = CheckIntervalInput(inputValues[i].Trim());
                if (!inputValue.Item1)
                {
                    // CheckIntervalInput returns -1 when the value is out of range, which gives
                    // code 213; text that does not parse gives code 212.
                    if (inputValue.Item2 == -1)
                    {
                        throw new ServiceException(new MIVENORResError()
                        {
                            Detail = "020020-213"
                        });
                    }

                    throw new ServiceException(new MIVENORResError
                    {
                        Detail = "020020-212"
                    });
                }

                // Duplicate values are dropped, so "60, 30,60" becomes [60, 30] and then [30, 60]
                // after sorting.
                if (!lists.Contains(inputValue.Item2))
                {
                    lists.Add(inputValue.Item2);
                }
            }

            lists.Sort();
            string displayValue = String.Join<int>(",", lists);

            // Written back onto the caller's model, which is also the object returned, so the
            // generated script uses the normalized "30,60".
            model.Interval = displayValue;
        }

        return model;
    }

    /// <summary>
    /// Check validation for interval value
    /// </summary>
    /// <param name="input"></param>
    /// <returns>(true/false, the input value)</returns>
    private static (bool, int) CheckIntervalInput(string input)
    {
        int value;
        // Convert to value digital
        if (!Int32.TryParse(input, out value))
        {
            // Text that Int32.TryParse rejects, such as "", "1.5" or a number too large for Int32,
            // returns (false, 0).
            return (false, 0);
        }

        // Accepted range is 0 to 36500 inclusive; "-5" parses but returns (false, -1).
        if (value < 0 || value > 36500)
        {
            return (false, -1);
        }

        return (true, value);
    }

    /// <summary>
    /// Looks at the text before the first underscore: known names map to localized messages with
    /// spaces turned into underscores, so any suffix after the underscore is dropped, for example
    /// "Count_2" becomes the CountRow message; unknown names come back unchanged.
    /// </summary>
    private static string ConvertMultiLanguageFieldName(string name)
    {
        var _languageService = ServiceProvider.GetService<ILanguageService>();

        string splitName = name.Split("_")[0];
        string messageValue = "";
        switch (splitName)
        {
            case "Subtotal field":
                // This case uses the SubtotalFieldCrossTotal message, which is a separate key from
                // SubtotalFieldValue in the case below.
                messageValue = _languageService.GetMessage("Common.SubtotalFieldCrossTotal").Replace(" ", "_");
                break;
            case "Age":
                messageValue = _languageService.GetMessage("Common.Age_FieldName").Replace(" ", "_");
                break;
            case "Count":
                messageValue = _languageService.GetMessage("Common.CountRow").Replace(" ", "_");
                break;
            case "PercentAgeOfCase":
                messageValue = _languageService.GetMessage("Common.PercentCount").Replace(" ", "_");
                break;
            case "SubtotalFieldValue":
                messageValue = _languageService.GetMessage("Common.SubtotalFieldValue").Replace(" ", "_");
                break;
            case "ProductClassification":
                messageValue = _languageService.GetMessage("Common.ProductClassification").Replace(" ", "_");
                break;
            case "Average":
                messageValue = _languageService.GetMessage("Common.AverageRow").Replace(" ", "_");
                break;
            case "Minimum":
                messageValue = _languageService.GetMessage("Common.Minimum").Replace(" ", "_");
                break;
            case "Maximum":
                messageValue = _languageService.GetMessage("Common.Maximum").Replace(" ", "_");
                break;
            default:
                // Unmatched names, including ones with no underscore, are returned whole, suffix
                // included.
                messageValue = name;
                break;
        }

        return messageValue;
    }
    #endregion
}
