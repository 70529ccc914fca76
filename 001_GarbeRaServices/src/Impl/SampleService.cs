/*
 * Builds and runs a sampling script and registers the table it produces. ExecuteSample validates
 * the model, puts the open query for the source table first, appends a SAMPLE command built from
 * the model's kind and selection method, and sends both to the script service with the active
 * project path. The JSON reply is deserialized into the result. HandleSample takes a result that
 * carries a table, deletes any table with that name, and then adds the new table to the project
 * database with its file path made relative to the project's 04_table folder. The service is
 * reached through the lazily created Instance.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using log4net;
using Microsoft.EntityFrameworkCore;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    /// <summary>
    /// サンプル取得サービス実装クラス。
    /// </summary>
    public class SampleService : ISampleService
    {
        /// <summary>
        /// 自らのインスタンス。
        /// </summary>
        private static SampleService? _sampleService;

        /// <summary>
        /// OPENサービス。
        /// </summary>
        private readonly IOpenService _openService;

        /// <summary>
        /// スクリプト実行サービス。
        /// </summary>
        private readonly IScriptService _scriptService;

        /// <summary>
        /// テーブルサービス。
        /// </summary>
        private readonly ITableService _tableService;

        /// <summary>
        /// イベントバスサービス。
        /// </summary>
        private readonly IEventBusService _eventBusService;

        /// <summary>
        /// アプリのパス。
        /// </summary>
        public string? TablePath { get; set; }

        /// <summary>
        /// The constructor is private, so the only way to get this service is through Instance.
        /// </summary>
        private SampleService()
        {
        }

        /// <summary>
        /// サンプル取得サービスのインスタンスを取得する。
        /// </summary>
        public static SampleService Instance => _sampleService ?? (_sampleService = new SampleService());

        /// <summary>
        /// サンプル実行
        /// </summary>
        /// <param name="sampleModel">サンプル分析モデル</param>
        /// <param name="callbackDelegate">コールバックデリゲート</param>
        /// <returns></returns>
        public async Task<ParsedExecScriptSample> ExecuteSample(SampleModel sampleModel,
            CallbackDelegate callbackDelegate)
        {
            // Validation runs before any script is built, so a monetary-unit request with no field
            // name throws a ServiceException before the script service is called.
            ValidateInputParam(sampleModel);
            string openQuery = _openService.CreateOpenQuery(sampleModel.TablePath);
            // The newline keeps the open query and the sample command on separate script lines. If
            // GenerateScript finds no matching kind and method and returns empty, the script holds
            // only the open query.
            string scriptStr = string.Concat(openQuery, "\n", GenerateScript(sampleModel));
            var execScriptReqModel = new ExecuteScriptReqModel()
            {
                Command = scriptStr,
                ProjectPath = AppSettingUtils.LastProjectInfo!.Path
            };
            // The script service returns a string that is deserialized as JSON shaped like
            // ParsedExecScriptSample.
            string response = await _scriptService.ExecuteScript(execScriptReqModel, callbackDelegate);
            ParsedExecScriptSample? execScriptSample =
                JsonSerializer.Deserialize<ParsedExecScriptSample>(response);
            // Deserialize returns null when the response is the JSON literal null, and the
            // null-forgiving operator passes that null on to the caller.
            return execScriptSample!;
        }

        /// <summary>
        /// 入力値チェック.
        /// </summary>
        /// <param name="sampleModel">サンプル分析モデル。</param>
        /// <exception cref="ServiceException"></exception>
        public void ValidateInputParam(SampleModel sampleModel)
        {
            // Only monetary-unit sampling needs a field name, because the MUS command is built
            // around it. Record sampling passes with no checks.
            if (sampleModel.Kind == SampleType.MONETARY_UNIT.ToString() &&
                string.IsNullOrEmpty(sampleModel.FieldName))
            {
                throw new ServiceException(new MIVENORResError { Detail = "020020-453" });
            }
        }

        /// <summary>
        /// 入力値チェック
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static bool CheckTypeDataInput(string input)
        {
            // Input that is not numeric, is empty, or is outside the int range fails to parse and
            // returns false. For example, "5" gives true and "-1" gives false.
            if (int.TryParse(input, out int intOut))
            {
                return intOut >= 0;
            }

            return false;
        }

        /// <summary>
        /// スクリプト生成.
        /// </summary>
        /// <param name="model">サンプル分析モデル。</param>
        /// <returns>スクリプト</returns>
        private static string GenerateScript(SampleModel model)
        {
            // Kind and SelectionMethod are compared with the enum names as exact, case-sensitive
            // strings.
            if (model.Kind == SampleType.MONETARY_UNIT.ToString())
            {
                // The MUS command starts with the field name in brackets. Each option is added as
                // its own piece, and the pieces are joined with single spaces.
                List<string> valueSeqMus = new()
                {
                    "SAMPLE ON MUS [" + model.FieldName + "]"
                };
                if (model.SelectionMethod == SelectionMethodSample.INTERVAL.ToString())
                {
                    // In interval MUS, IntervalOrSampleSize is the interval, FirstOrSeed is the
                    // fixed start, PopulationOrCutoff is the cutoff and SeedRandomOrCutoff is the
                    // random seed. For example, field Amount, interval 1000, first 5 and table S1
                    // give SAMPLE ON MUS [Amount] INTERVAL  "1000" FIXED "5" TO "S1" OPEN, with
                    // two spaces after INTERVAL from the literal.
                    valueSeqMus.Add("INTERVAL  \"" + model.IntervalOrSampleSize + "\"");
                    if (!string.IsNullOrEmpty(model.FirstOrSeed))
                    {
                        valueSeqMus.Add("FIXED \"" + model.FirstOrSeed + "\"");
                    }

                    if (!string.IsNullOrEmpty(model.PopulationOrCutoff))
                    {
                        valueSeqMus.Add("CUTOFF \"" + model.PopulationOrCutoff + "\"");
                    }

                    if (!string.IsNullOrEmpty(model.SeedRandomOrCutoff))
                    {
                        valueSeqMus.Add("RANDOM \"" + model.SeedRandomOrCutoff + "\"");
                    }

                    valueSeqMus.Add("TO \"" + model.TableName + "\" OPEN");
                    return string.Join(" ", valueSeqMus);
                }

                if (model.SelectionMethod == SelectionMethodSample.RANDOM.ToString())
                {
                    // In random MUS the shared fields take different roles. IntervalOrSampleSize
                    // is the sample size and PopulationOrCutoff is the population, which is
                    // written even when empty. SeedRandomOrCutoff becomes the CUTOFF and
                    // FirstOrSeed becomes the RANDOM seed.
                    valueSeqMus.Add("NUMBER \"" + model.IntervalOrSampleSize + "\" POPULATION \"" +
                                    model.PopulationOrCutoff + "\"");
                    if (!string.IsNullOrEmpty(model.SeedRandomOrCutoff))
                    {
                        valueSeqMus.Add("CUTOFF \"" + model.SeedRandomOrCutoff + "\"");
                    }

                    if (!string.IsNullOrEmpty(model.FirstOrSeed))
                    {
                        valueSeqMus.Add("RANDOM \"" + model.FirstOrSeed + "\"");
                    }

                    valueSeqMus.Add("TO \"" + model.TableName + "\" OPEN");
                    return string.Join(" ", valueSeqMus);
                }
            }
            else if (model.Kind == SampleType.RECORD.ToString())
            {
                // Record sampling names no field and has no cutoff. It takes an interval or a
                // number, plus an optional fixed start or seed.
                List<string> valueSeqRecord = new() { "SAMPLE ON RECORD" };
                if (model.SelectionMethod == SelectionMethodSample.INTERVAL.ToString())
                {
                    valueSeqRecord.Add("INTERVAL \"" + model.IntervalOrSampleSize + "\"");
                    if (!string.IsNullOrEmpty(model.FirstOrSeed))
                    {
                        valueSeqRecord.Add("FIXED \"" + model.FirstOrSeed + "\"");
                    }

                    valueSeqRecord.Add("TO \"" + model.TableName + "\" OPEN");
                    return string.Join(" ", valueSeqRecord);
                }

                if (model.SelectionMethod == SelectionMethodSample.RANDOM.ToString())
                {
                    // For example, size 30, seed 7 and table R1 give SAMPLE ON RECORD NUMBER "30"
                    // RANDOM "7" TO "R1" OPEN.
                    valueSeqRecord.Add("NUMBER \"" + model.IntervalOrSampleSize + "\"");
                    if (!string.IsNullOrEmpty(model.FirstOrSeed))
                    {
                        valueSeqRecord.Add("RANDOM \"" + model.FirstOrSeed + "\"");
                    }

                    valueSeqRecord.Add("TO \"" + model.TableName + "\" OPEN");
                    return string.Join(" ", valueSeqRecord);
                }
            }

            // This line is reached for an unknown kind, or for a known kind with a selection
            // method that is neither INTERVAL nor RANDOM.
            return string.Empty;
        }

        /// <summary>
        /// サンプル実行結果を処理する。
        /// </summary>
        /// <param name="model">サンプル実行結果</param>
        public async Task HandleSample(SampleExecResModel model)
        {
            // A result with no table object is ignored.
            if (model.TableObj != null)
            {
                //　過去実行によって、テーブルが存在している場合、テーブル,Viewの削除
                await _tableService.DeleteTable(model.TableObj.Name);

                //　テーブルインポートをする。
                using (AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                {
                    // The old table is deleted first so that a re-run can reuse the same name. The
                    // new row copies the name, file path, schemas and title flag from the result.
                    Table table = new Table()
                    {
                        Name = model.TableObj.Name,
                        FileFullPath = model.TableObj.FileFullPath,
                        Schemas = model.TableObj.Schemas,
                        KeepTitle = model.TableObj.KeepTitle
                    };
                    // The table folder is 04_table, inside the directory that holds the project
                    // file.
                    var tablePath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!,
                        "04_table");
                    // Removing the folder prefix and its backslash makes the stored path relative,
                    // so C:\proj\04_table\S1.csv becomes S1.csv. Replace is case-sensitive, so a
                    // path spelled differently or using forward slashes keeps its full form.
                    table.FileFullPath = table.FileFullPath.Replace(tablePath + @"\", "");
                    // Runs of slashes of either kind collapse into one backslash, so sub//a\\b
                    // becomes sub\a\b.
                    table.FileFullPath = Regex.Replace(table.FileFullPath, @"[\\/]+", @"\");
                    await appContext.AddAsync(table);
                    // The save happens inside the using block, so the context is disposed only
                    // after the row is written.
                    await appContext.SaveChangesAsync();
                }
            }
        }
    }
}
