/*
 * Builds and runs a sample-size calculation script and registers any table it returns.
 * ExecuteSampleSize validates the model, puts the open query first, and appends a SIZE RECORD or
 * SIZE MONETARY command. Which command is used depends on which rate or amount fields are filled
 * in. The request also carries the project path and the parent form, and the JSON reply is
 * deserialized into the result. HandleSampleSize works like the sample handler: it replaces any
 * table with the same name and adds the result table to the project database with its path
 * relative to 04_table.
 */
using System.Numerics;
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
    /// サンプルサイズ算定サービス実装クラス。
    /// </summary>
    public class SampleSizeService : ISampleSizeService
    {
        /// <summary>
        /// 自らのインスタンス。
        /// </summary>
        private static SampleSizeService? _sampleSizeService;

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
        /// The constructor is private. Instance creates the single instance on first use and does
        /// no locking.
        /// </summary>
        private SampleSizeService()
        {
        }

        /// <summary>
        /// サンプルサイズ算定サービスのインスタンスを取得する。
        /// </summary>
        public static SampleSizeService Instance => _sampleSizeService ?? (_sampleSizeService = new SampleSizeService());

        /// <summary>
        /// サンプルサイズ算定実行
        /// </summary>
        /// <param name="sampleSizeModel">サンプルサイズ算定分析モデル</param>
        /// <param name="callbackDelegate">コールバックデリゲート</param>
        /// <returns></returns>
        public async Task<ParsedExecScriptSampleSize> ExecuteSampleSize(SampleSizeModel sampleSizeModel,
            CallbackDelegate callbackDelegate)
        {
            // Validation throws on the first bad field, so the caller sees only that one error.
            ValidateInputParam(sampleSizeModel);
            string openQuery = _openService.CreateOpenQuery(sampleSizeModel.TablePath);
            string scriptStr = string.Concat(openQuery, "\n", GenerateScript(sampleSizeModel));
            // Unlike the sample request, this request also carries FormParent from the model.
            var execScriptReqModel = new ExecuteScriptReqModel()
            {
                Command = scriptStr,
                ProjectPath = AppSettingUtils.LastProjectInfo!.Path, 
                FormParent = sampleSizeModel.FormParent
            };
            string response = await _scriptService.ExecuteScript(execScriptReqModel, callbackDelegate);
            ParsedExecScriptSampleSize? execScriptSampleSize =
                JsonSerializer.Deserialize<ParsedExecScriptSampleSize>(response);
            // If the response is the JSON literal null, the null result is returned to the caller
            // as is.
            return execScriptSampleSize!;
        }

        /// <summary>
        /// 入力値チェック.
        /// </summary>
        /// <param name="sampleSizeModel">サンプルサイズ算定分析モデル。</param>
        /// <exception cref="ServiceException"></exception>
        public void ValidateInputParam(SampleSizeModel sampleSizeModel)
        {
            // Checks run in a fixed order: confidence, then population, then the pair of fields
            // for the chosen kind. Each field is first checked for being empty and then for its
            // format.
            if (string.IsNullOrEmpty(sampleSizeModel.TrustLevelInput))
            {
                throw new ServiceException(new MIVENORResError { Detail = "020020-431" });
            }

            // Confidence must be a non-negative whole number in the long range. "95" passes, while
            // "95.5" and "-1" fail. No upper bound is checked here.
            if (!CheckTypeDataInput(sampleSizeModel.TrustLevelInput))
            {
                throw new ServiceException(new MIVENORResError { Detail = "Sampling.TrustLevelInvalid" });
            }

            if (string.IsNullOrEmpty(sampleSizeModel.PopulationInput))
            {
                throw new ServiceException(new MIVENORResError { Detail = "Sampling.PopulationRequired" });
            }

            // Population is parsed as a BigInteger so that a number too large for long gets its
            // own error. For example, "9223372036854775808" gives 020020-456, "-3" gives
            // PopulationInvalid, and "abc" falls to the else branch.
            if (BigInteger.TryParse(sampleSizeModel.PopulationInput, out BigInteger output))
            {
                if (output < 0)
                {
                    throw new ServiceException(new MIVENORResError { Detail = "Sampling.PopulationInvalid" });
                }

                if (output > long.MaxValue)
                {
                    throw new ServiceException(new MIVENORResError { Detail = "020020-456" });
                }
            }
            else
            {
                throw new ServiceException(new MIVENORResError { Detail = "Sampling.PopulationInvalid" });
            }

            // Only the fields for the chosen kind are required; the other kind's fields are not
            // checked. An unknown kind skips these checks entirely.
            if (sampleSizeModel.Kind == SampleType.MONETARY_UNIT.ToString())
            {
                if (string.IsNullOrEmpty(sampleSizeModel.AllowableErrorAmount))
                {
                    throw new ServiceException(new MIVENORResError
                    {
                        Detail = "Sampling.AllowableErrorAmountRequired"
                    });
                }

                if (!CheckTypeDataInput(sampleSizeModel.AllowableErrorAmount))
                {
                    throw new ServiceException(new MIVENORResError { Detail = "020020-434" });
                }

                if (string.IsNullOrEmpty(sampleSizeModel.ExpectedErrorAmount))
                {
                    throw new ServiceException(new MIVENORResError { Detail = "Sampling.ExpectedErrorAmountRequired" });
                }

                if (!CheckTypeDataInput(sampleSizeModel.ExpectedErrorAmount))
                {
                    throw new ServiceException(new MIVENORResError { Detail = "020020-435" });
                }
            }
            else if (sampleSizeModel.Kind == SampleType.RECORD.ToString())
            {
                if (string.IsNullOrEmpty(sampleSizeModel.TolerableErrorRate))
                {
                    throw new ServiceException(new MIVENORResError { Detail = "Sampling.TolerableErrorRateRequired" });
                }

                if (!CheckTypeDataInput(sampleSizeModel.TolerableErrorRate))
                {
                    throw new ServiceException(new MIVENORResError { Detail = "020020-432" });
                }

                if (string.IsNullOrEmpty(sampleSizeModel.ExpectedErrorRate))
                {
                    throw new ServiceException(new MIVENORResError { Detail = "Sampling.ExpectedErrorRateRequired" });
                }

                if (!CheckTypeDataInput(sampleSizeModel.ExpectedErrorRate))
                {
                    throw new ServiceException(new MIVENORResError { Detail = "020020-433" });
                }
            }
        }

        /// <summary>
        /// 入力値チェック
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static bool CheckTypeDataInput(string input)
        {
            // Parsing uses the default integer style, so surrounding whitespace and a leading sign
            // are accepted. " 5 " and "+5" pass, while "1.5" and values beyond the long range
            // fail.
            if (long.TryParse(input, out long longOut))
            {
                return longOut >= 0;
            }
            return false;
        }

        /// <summary>
        /// スクリプト生成.
        /// </summary>
        /// <param name="model">サンプルサイズ算定分析モデル</param>
        /// <returns>スクリプト</returns>
        private static string GenerateScript(SampleSizeModel model)
        {
            // The command is chosen from which fields are filled, not from Kind. If both rates are
            // filled and the amount pair is incomplete, the result is SIZE RECORD. For example,
            // confidence 95, population 1000, rates 5 and 1 give SIZE RECORD CONFIDENCE "95"
            // POPULATION "1000" PERMISSIBLE "5" PREDICTION "1" TO SCREEN.
            if (!string.IsNullOrEmpty(model.TolerableErrorRate) && !string.IsNullOrEmpty(model.ExpectedErrorRate))
            {
                if (string.IsNullOrEmpty(model.AllowableErrorAmount) || string.IsNullOrEmpty(model.ExpectedErrorAmount))
                {
                    return
                        $"SIZE RECORD CONFIDENCE \"{model.TrustLevelInput}\" POPULATION \"{model.PopulationInput}\" PERMISSIBLE \"{model.TolerableErrorRate}\" PREDICTION \"{model.ExpectedErrorRate}\" TO SCREEN";
                }
            }
            
            // If both amounts are filled and the rate pair is incomplete, the amounts fill the
            // PERMISSIBLE and PREDICTION slots of a SIZE MONETARY command.
            if (!string.IsNullOrEmpty(model.AllowableErrorAmount) && !string.IsNullOrEmpty(model.ExpectedErrorAmount))
            {
                if (string.IsNullOrEmpty(model.TolerableErrorRate) || string.IsNullOrEmpty(model.ExpectedErrorRate))
                {
                    return
                        $"SIZE MONETARY CONFIDENCE \"{model.TrustLevelInput}\" POPULATION \"{model.PopulationInput}\" PERMISSIBLE \"{model.AllowableErrorAmount}\" PREDICTION \"{model.ExpectedErrorAmount}\" TO SCREEN";
                }
            }

            // An empty string is returned when both pairs are complete or neither is. In that case
            // the script sent holds only the open query.
            return string.Empty;
        }

        /// <summary>
        /// サンプルサイズ算定実行結果を処理する。
        /// </summary>
        /// <param name="model">サンプルサイズ算定実行結果</param>
        public async Task HandleSampleSize(SampleSizeExecResModel model)
        {
            // A result with no table object is ignored.
            if (model.TableObj != null)
            {
                //　過去実行によって、テーブルが存在している場合、テーブル,Viewの削除
                await _tableService.DeleteTable(model.TableObj.Name);
                
                //　テーブルインポートをする。
                using (AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                {
                    // The old table is deleted first so the name can be reused. The new row copies
                    // the result's name, path, schemas and title flag.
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
                    // Removing the exact folder prefix plus its backslash makes the path relative,
                    // so C:\proj\04_table\T.csv becomes T.csv.
                    table.FileFullPath = table.FileFullPath.Replace(tablePath + @"\", "");
                    // Repeated forward or back slashes are collapsed into one backslash.
                    table.FileFullPath = Regex.Replace(table.FileFullPath, @"[\\/]+", @"\");
                    await appContext.AddAsync(table);
                    // The row is saved before the context is disposed at the end of the using
                    // block.
                    await appContext.SaveChangesAsync();
                }
            }
        }
    }
}
