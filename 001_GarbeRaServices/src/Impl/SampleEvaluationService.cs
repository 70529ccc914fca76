/*
 * Runs a sampling evaluation on a table: it checks the user's inputs, builds a script that opens
 * the table and then issues an EVALUATE command, runs it through the script service and
 * deserializes the JSON result. ValidateInputParam throws a ServiceException carrying a message
 * key or code at the first failing check, so nothing is executed with bad input. GenerateScript
 * turns the same validated fields into the command text. It covers monetary-unit and record
 * sampling. Two helpers let callers delete the table file left behind by an evaluation and pass
 * the result on to the open tab.
 */
using System.Text.Json;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

public class SampleEvaluationService : ISampleEvaluationService, IBaseService
{
    private static SampleEvaluationService _sampleEvaluationService;
    public string TablePath { get; set; }

    private readonly IOpenService _openService;
    private readonly IScriptService _scriptService;
    private readonly ITableService _tableService;
    private readonly IEventBusService _eventBusService;

    /// <summary>
    /// Lazily created shared instance. The private constructor makes this the only way to get one.
    /// </summary>
    public static SampleEvaluationService Instance
    {
        get
        {
            if (_sampleEvaluationService == null)
            {
                _sampleEvaluationService = new SampleEvaluationService();
            }

            return _sampleEvaluationService;
        }
    }

    private SampleEvaluationService()
    {
    }

    public async Task<ParsedExecScriptSampleEvaluation> ExecuteSampleEvaluation(
        SampleEvaluationModel sampleEvaluationModel, CallbackDelegate callbackDelegate)
    {
        // Validation runs before any script text is built, so a failed check throws before the
        // script service is called.
        ValidateInputParam(sampleEvaluationModel);

        // The open query comes first and the EVALUATE line follows after a newline, so the
        // evaluation runs against the table just opened.
        string scriptCommand =
            _openService.CreateOpenQuery(sampleEvaluationModel.TablePath) + "\n" +
            GenerateScript(sampleEvaluationModel);

        var modelExecScript = new ExecuteScriptReqModel
        {
            Command = scriptCommand,
            ProjectPath = AppSettingUtils.LastProjectInfo.Path,
        };

        string jsonResult = await _scriptService.ExecuteScript(
            modelExecScript, callbackDelegate);

        // Deserialize returns null when the script result is the JSON literal null.
        var model = JsonSerializer.Deserialize<ParsedExecScriptSampleEvaluation>(jsonResult);

        return model;
    }

    public void ValidateInputParam(SampleEvaluationModel sampleEvaluationModel)
    {
        // Checks run in a fixed order: reliability, then sample size, then the fields of the
        // chosen sample type. Null and empty strings are treated alike.
        if (string.IsNullOrEmpty(sampleEvaluationModel.DegreeOfReliability))
            throw new ServiceException(new MIVENORResError
            {
                Detail = "020020-431"
            });

        var inputs = new List<string>
        {
            sampleEvaluationModel.DegreeOfReliability
        };

        var isDataInputsValid = CheckTypeDataInput(inputs);
        if (!isDataInputsValid)
            throw new ServiceException(new MIVENORResError
            {
                Detail = "Sampling.TrustLevelInvalid"
            });

        // For monetary-unit sampling this field holds the sampling interval, which GenerateScript
        // writes after INTERVAL. The message key names it accordingly.
        if (string.IsNullOrEmpty(sampleEvaluationModel.SampleSize))
            throw new ServiceException(new MIVENORResError
            {
                Detail = sampleEvaluationModel.SampleType == SampleType.MONETARY_UNIT.ToString()
                    ? "Sampling.IntervalValueRequired"
                    : "Sampling.SampleSizeRequired"
            });

        var isDataSampleSize = CheckTypeDataInput(new List<string>
        {
            sampleEvaluationModel.SampleSize
        });
        if (!isDataSampleSize)
            throw new ServiceException(new MIVENORResError
            {
                Detail = sampleEvaluationModel.SampleType == SampleType.MONETARY_UNIT.ToString()
                    ? "020020-451"
                    : "020020-452"
            });

        // Any sample type other than MONETARY_UNIT or RECORD skips the type-specific checks.
        if (sampleEvaluationModel.SampleType == SampleType.MONETARY_UNIT.ToString())
        {
            if (string.IsNullOrEmpty(sampleEvaluationModel.FieldName))
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "020020-453"
                });

            if (sampleEvaluationModel.FallacyItems?.Count == 0)
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "Sampling.FallacyRequired"
                });

            // Every fallacy item is checked. One bad erroneous amount or recorded amount rejects
            // the whole list.
            var fallacyItems = sampleEvaluationModel.FallacyItems
                .Select(e => e.FallacyItem)
                .ToList();
            var isDataFallacyItems = CheckTypeDataInput(fallacyItems);
            if (!isDataFallacyItems)
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "Sampling.ErroneousAmountInvalid"
                });

            var recordAmntItems = sampleEvaluationModel.FallacyItems
                .Select(e => e.RecordAmntItem)
                .ToList();
            var isDataRecordAmntItems = CheckTypeDataInput(recordAmntItems);
            if (!isDataRecordAmntItems)
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "Sampling.RecordedAmountOfItemInvalid"
                });
        }
        else if (sampleEvaluationModel.SampleType == SampleType.RECORD.ToString())
        {
            // For record sampling the number of errors is required and must be a whole number of
            // zero or more.
            if (string.IsNullOrEmpty(sampleEvaluationModel.NumberOfError))
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "Sampling.NumberOfErrorsRequired"
                });

            var isNumOfErrorValid = CheckTypeDataInput(new List<string>
            {
                sampleEvaluationModel.NumberOfError
            });
            if (!isNumOfErrorValid)
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "Sampling.NumberOfErrorsInvalid"
                });

            if (string.IsNullOrEmpty(sampleEvaluationModel.NumberOfError))
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "Sampling.ErrorAmountRequired"
                });
            var isErrorAmountValid = CheckTypeDataInput(new List<string>
            {
                sampleEvaluationModel.NumberOfError,
            });
            if (!isErrorAmountValid)
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "Input.ErrorAmountInvalid"
                });
        }
    }

    /// <summary>
    /// Each string must parse as a non-negative int once commas are removed. "1,234" becomes 1234
    /// and passes, while "-1", "2.5", "" and values above int.MaxValue fail. An empty list passes.
    /// </summary>
    private static bool CheckTypeDataInput(List<string>? inputs)
    {
        foreach (var input in inputs)
        {
            var convertInputToIntType = int.TryParse(input.Replace(",", ""), out var a);
            if (!convertInputToIntType) return false;

            if (a < 0) return false;
        }

        return true;
    }

    /// <summary>
    /// Deletes the table file the parsed EVALUATE command left behind; a file that is still locked
    /// is left in place.
    /// </summary>
    public void RemoveFileTemporary(ParsedScriptSampleEvaluation model)
    {
        // Does nothing when there is no model or no table object.
        if (model == null || model.TableObject == null) return;

        // Goes ahead if any .hdf5 file exists anywhere under the table's folder, or if the table
        // file itself exists. The delete below still runs only when that exact file exists.
        if (Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath), "*.hdf5"
                , SearchOption.AllDirectories).Any() || File.Exists(model.TableObject.FileFullPath))
        {
            // The loop ends on its first pass either way. A delete that throws, for example on a
            // locked file, is swallowed and the file stays.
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

    /// <summary>
    /// Hands the evaluation result to the open tab through the script success event.
    /// </summary>
    public void HandleSampleEvaluationOpenTab(ParsedExecScriptSampleEvaluation model)
    {
        // The null-conditional call skips forwarding when _scriptService is null.
        _scriptService?.CallHandleScriptSuccess(model);
    }

    private static string GenerateScript(SampleEvaluationModel model)
    {
        if (model.SampleType == SampleType.MONETARY_UNIT.ToString())
        {
            // Each fallacy item becomes "recorded,erroneous" with thousands commas removed.
            // {RecordAmntItem "1,000", FallacyItem "200"} gives "1000,200", and the pairs are then
            // joined with commas.
            var fallacyItems = model.FallacyItems
                .Select(s => s.RecordAmntItem?.Replace(",", "") + "," + s.FallacyItem?.Replace(",", ""))
                .ToList();

            // Example: field Amount, confidence "95", that item and interval "5000" give EVALUATE
            // MONETARY FIELD [Amount] CONFIDENCE "95" ERRORLIMIT "1000,200" INTERVAL "5000" TO
            // SCREEN.
            return $"EVALUATE MONETARY FIELD [{model.FieldName}] CONFIDENCE \"{model.DegreeOfReliability}\" ERRORLIMIT " +
                   $"\"{string.Join(",", fallacyItems)}\" INTERVAL \"{model.SampleSize}\" TO SCREEN";
        }
        else if (model.SampleType == SampleType.RECORD.ToString())
        {
            // Example: confidence "95", size "50" and errors "2" give EVALUATE RECORD CONFIDENCE
            // "95" SIZE "50" ERRORLIMIT "2" TO SCREEN.
            return $"EVALUATE RECORD CONFIDENCE \"{model.DegreeOfReliability}\" " +
                   $"SIZE \"{model.SampleSize}\" ERRORLIMIT \"{model.NumberOfError}\" TO SCREEN";
        }

        // For any other sample type the command is empty, so the executed script holds only the
        // open query.
        return string.Empty;
    }
}
