/*
 * Cancels a running script and cleans up the temporary output a script command left behind.
 * Stopping posts a "StopScript" event with no payload on the event bus, runs the web service's
 * blocking Stop on the thread pool and awaits it, then awaits the web service's Start, so the
 * server is fully down before it is brought back up. Cleanup takes a parsed command as a JSON
 * string and reads its command name. It then deserializes the same string again into that
 * command's own model type and hands it to the RemoveFileTemporary of the service that owns that
 * command. The class is a lazily created singleton, and every service it calls is reached through
 * one of its fields.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Impl;

public class StopScriptService : IStopScriptService, IBaseService
{
    /// <summary>
    /// Created on the first read of Instance and returned on every later read.
    /// </summary>
    private static StopScriptService _instance;
    /// <summary>
    /// Used only by Stop: its Stop runs first and its Start is awaited afterwards to restart it.
    /// </summary>
    private readonly IWebService _webService;
    /// <summary>
    /// Handles cleanup for both IMPORT and IMPORT FOLDER, which share one parsed model type.
    /// </summary>
    private readonly IImportService _importServices;
    private readonly ISummaryService _summaryService;
    private readonly IComplementService _complementService;
    private readonly ISortService _sortService;
    private readonly IStatisticDataService _statisticDataService;
    private readonly IAppendService _appendService;
    private readonly IExportService _exportService;
    private readonly IFolderExportService _folderExportService;
    private readonly IExtractService _extractService;
    /// <summary>
    /// Receives both JOIN and FUZZYJOIN cleanups, each arriving with its own model type.
    /// </summary>
    private readonly IJoinService _joinService;
    private readonly ICrossTotalService _crosstabService;
    /// <summary>
    /// Gets the "StopScript" event that Stop posts before the web service is shut down.
    /// </summary>
    private readonly IEventBusService _eventBusService;
    private readonly IGroupSumService _groupSumService;
    private readonly ISequenceService _sequenceService;
    private readonly IVerifyService _verifyService;
    private readonly IFuzzydupService _fuzzydupService;
    private readonly IDeviationService _deviationService;
    private readonly IKeywordExtractService _keywordExtractService;
    private readonly IHistogramService _histogramService;
    private readonly IStratifyService _stratifyService;
    private readonly ITextSplitService _textSplitService;
    private readonly IVStackService _vStackService;

    /// <summary>
    /// Private, so Instance is the only way to get an object of this class.
    /// </summary>
    private StopScriptService() { }

    public static StopScriptService Instance
    {
        get
        {
            // The first read creates the instance, and every later read returns that same object.
            if (_instance == null)
            {
                _instance = new StopScriptService();
            }
            return _instance;
        }
    }

    // Stop
    public async Task Stop()
    {
        // publish stop script
        _eventBusService.PostEvent(null, "StopScript");
        // stop execute script wait server responds
        await Task.Run(() => { _webService.Stop(); });

        // start server again
        await _webService.Start();
    }

    // Remove Temporary files when ScriptService get error or stop
    public void RemoveFileTemporary(string parseModel)
     {
        // A null or empty string means there is nothing to clean up, and the method returns
        // without doing anything.
        if (!string.IsNullOrEmpty(parseModel))
        {
            // The first pass reads only the parts common to every command, the command name and
            // the table object. A string that is not valid JSON makes JsonSerializer throw a
            // JsonException, which is not caught here.
            var baseCommand = JsonSerializer.Deserialize<BaseParsedScript>(parseModel);
            // EXPORT is checked before the table-path test, so export cleanup runs even when the
            // command has no TableObject or an empty FileFullPath.
            if (baseCommand.Command == "EXPORT") // command Export
            {
                // The second pass over the same string fills the export-specific model that the
                // export service expects.
                var parsed = JsonSerializer.Deserialize<ParsedScriptExport>(parseModel);
                _exportService.RemoveFileTemporary(parsed);
            }
            
            else if (baseCommand.TableObject != null && !string.IsNullOrEmpty(baseCommand.TableObject.FileFullPath))
            {
                // Matching is exact and case-sensitive. A name not listed here, such as "sort" in
                // lower case, falls through with no cleanup. Each case deserializes the whole
                // string again into its own model type. For example, a "SORT" command with a
                // non-empty FileFullPath is rebuilt as ParsedScriptSort and passed to the sort
                // service.
                switch (baseCommand.Command)
                {
                    case "IMPORT":
                        var parsed0 = JsonSerializer.Deserialize<ParsedScriptImport>(parseModel);
                        _importServices.RemoveFileTemporary(parsed0);
                        break;
                    // IMPORT FOLDER is parsed and cleaned up exactly like IMPORT.
                    case "IMPORT FOLDER":
                        var parsed1 = JsonSerializer.Deserialize<ParsedScriptImport>(parseModel);
                        _importServices.RemoveFileTemporary(parsed1);
                        break;
                    case "APPEND":
                        var parsed2 = JsonSerializer.Deserialize<ParsedScriptAppend>(parseModel);
                        _appendService.RemoveFileTemporary(parsed2);
                        break;
                    case "SUMMARIZE":
                        var parsed3 = JsonSerializer.Deserialize<ParsedScriptSummarize>(parseModel);
                        _summaryService.RemoveFileTemporary(parsed3);
                        break;
                    case "SORT":
                        var parsed4 = JsonSerializer.Deserialize<ParsedScriptSort>(parseModel);
                        _sortService.RemoveFileTemporary(parsed4);
                        break;
                    case "JOIN":
                        var parsed5 = JsonSerializer.Deserialize<ParsedScriptJoin>(parseModel);
                        _joinService.RemoveFileTemporary(parsed5);
                        break;
                    case "CROSSTAB":
                        var parsed7 = JsonSerializer.Deserialize<ParsedScriptCrosstab>(parseModel);
                        _crosstabService.RemoveFileTemporary(parsed7);
                        break;
                    // EXTRACT is parsed with the crosstab model type and then passed to the
                    // extract service.
                    case "EXTRACT":
                        var parsed8 = JsonSerializer.Deserialize<ParsedScriptCrosstab>(parseModel);
                        _extractService.RemoveFileTemporary(parsed8);
                        break;
                    // AGE goes to the statistic data service held in _statisticDataService.
                    case "AGE":
                        var parsed9 = JsonSerializer.Deserialize<ParsedScriptAge>(parseModel);
                        _statisticDataService.RemoveFileTemporary(parsed9);
                        break;
                    case "COMPLEMENT":
                        var parsed10 = JsonSerializer.Deserialize<ParsedScriptComplement>(parseModel);
                        _complementService.RemoveFileTemporary(parsed10);
                        break;
                    case "GROUPSUM":
                        var parsed11 = JsonSerializer.Deserialize<ParsedScriptGroupSum>(parseModel);
                        _groupSumService.RemoveFileTemporary(parsed11);
                        break;
                    case "SEQUENCE":
                        var parsed12 = JsonSerializer.Deserialize<ParsedScriptSequence>(parseModel);
                        _sequenceService.RemoveFileTemporary(parsed12);
                        break;
                    case "VERIFY":
                        var parsed13 = JsonSerializer.Deserialize<ParsedScriptVerify>(parseModel);
                        _verifyService.RemoveFileTemporary(parsed13);
                        break;
                    // From here on, several commands deserialize into CommandOptions model types
                    // rather than ParsedScript types. Each one matches the parameter type of its
                    // service's RemoveFileTemporary.
                    case "FUZZYDUP":
                        var parsed14 = JsonSerializer.Deserialize<CommandOptionsFuzzydupModel>(parseModel);
                        _fuzzydupService.RemoveFileTemporary(parsed14);
                        break;
                    // FUZZYJOIN cleanup goes to the join service, using its own model type.
                    case "FUZZYJOIN":
                        var parsed15 = JsonSerializer.Deserialize<ParsedScriptFuzzyJoin>(parseModel);
                        _joinService.RemoveFileTemporary(parsed15);
                        break;
                    case "DEVIATION":
                        var parsed16 = JsonSerializer.Deserialize<ParsedScriptDeviation>(parseModel);
                        _deviationService.RemoveFileTemporary(parsed16);
                        break;
                    case "KEYWORDEXTRACT":
                        var parsed17 = JsonSerializer.Deserialize<ParsedScriptKeywordExtract>(parseModel);
                        _keywordExtractService.RemoveFileTemporary(parsed17);
                        break;
                    case "HISTOGRAM":
                        var parsed18 = JsonSerializer.Deserialize<CommandOptionsHistogramModel>(parseModel);
                        _histogramService.RemoveFileTemporary(parsed18);
                        break;
                    case "STRATIFY":
                        var parsed19 = JsonSerializer.Deserialize<CommandOptionsStratifyModel>(parseModel);
                        _stratifyService.RemoveFileTemporary(parsed19);
                        break;
                    case "TEXTSPLIT":
                        var parsed20 = JsonSerializer.Deserialize<CommandOptionsTextSplitModel>(parseModel);
                        _textSplitService.RemoveFileTemporary(parsed20);
                        break;
                    case "VSTACK":
                        var parsed21 = JsonSerializer.Deserialize<CommandOptionsVStackModel>(parseModel);
                        _vStackService.RemoveFileTemporary(parsed21);
                        break;
                }
            }
            
        }
    }

    /// <summary>
    /// Maps the JSON property "status" onto Status when read or written with System.Text.Json.
    /// </summary>
    private class KeepAliveModel
    {
        [JsonPropertyName("status")]
        public string Status { get; set; }
    }
}
