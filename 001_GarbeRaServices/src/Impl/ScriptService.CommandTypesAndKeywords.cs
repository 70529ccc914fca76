/*
 * Maps a script command line to a COMMAND_TYPE_CPP value by reading its first word and, for some
 * commands, the next few words. It also holds static phrase tables that sort commands into groups.
 * Some tables use the spaced script form, such as "DEFINE FIELD"; COMMAND_PROGRESS uses enum-style
 * names, such as "CROSS_TAB". The remaining helpers work on files under the folder of
 * AppSettingUtils.LastProjectPath, and one wraps certain result objects for display. None of these
 * members depends on calls being made in a set order.
 */
using System.Text.Json;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using static GarbeRa.Services.Constants.Command;
using Path = System.IO.Path;

namespace GarbeRa.Services.Impl
{
    public partial class ScriptService : IScriptService, IBaseService
    {
        /// <summary>
        /// The command is split on spaces and its first word picks the case; later words refine the
        /// result only where the case checks them. Matching is exact and case-sensitive, so "sort"
        /// matches no case. The text must contain at least one non-space word, or reading
        /// cmdsList[0] throws. A known first word whose follow-up words fit nothing returns
        /// NONE_CMD rather than throwing.
        /// </summary>
        public COMMAND_TYPE_CPP GetCommandType(string cmd)
        {
            // Only the space character separates words, and runs of spaces collapse: "IMPORT
            // DELIMITED x" gives ["IMPORT", "DELIMITED", "x"]. Tabs stay inside a word.
            List<string> cmdsList = cmd.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            switch (cmdsList[0])
            {
                case Command.EXTRACT:
                    // "EXTRACT EXCELINFO ..." gives EXTRACT_EXCELINFO; "EXTRACT" followed by
                    // anything else, or by nothing, gives EXTRACT.
                    if (cmdsList.Count >= 2 && cmdsList[1] == Command.EXCELINFO)
                        return COMMAND_TYPE_CPP.EXTRACT_EXCELINFO;
                    else return COMMAND_TYPE_CPP.EXTRACT;
                case Command.OPEN: return COMMAND_TYPE_CPP.OPEN;
                case Command.SORT: return COMMAND_TYPE_CPP.SORT;
                case Command.JOIN: return COMMAND_TYPE_CPP.JOIN;
                case Command.SUMMARIZE: return COMMAND_TYPE_CPP.SUMMARIZE;
                case Command.APPEND: return COMMAND_TYPE_CPP.APPEND;
                case Command.SAMPLE: return COMMAND_TYPE_CPP.SAMPLE;
                case Command.CROSSTAB: return COMMAND_TYPE_CPP.CROSS_TAB;
                case Command.EVALUATE: return COMMAND_TYPE_CPP.EVALUATE;
                case Command.AGE: return COMMAND_TYPE_CPP.AGE;
                case Command.DEFINE:
                    // The TYPE check runs first. RELATION needs a third word, so "DEFINE RELATION
                    // CHART" gives DEFINE_RELATION_CHART and "DEFINE RELATION X" gives
                    // DEFINE_RELATION. A bare "DEFINE RELATION" has only two words and falls
                    // through to DEFINE_FIELD, as does any other DEFINE.
                    if (cmdsList.Count >= 2 && cmdsList[1] == Command.TYPE)
                        return COMMAND_TYPE_CPP.DEFINE_TYPE_FIELD;
                    else if (cmdsList.Count >= 3 && cmdsList[1] == Command.RELATION)
                        if (cmdsList[2] == Command.CHART) return COMMAND_TYPE_CPP.DEFINE_RELATION_CHART;
                        else return COMMAND_TYPE_CPP.DEFINE_RELATION;

                    else return COMMAND_TYPE_CPP.DEFINE_FIELD;
                case Command.DELETE:
                    // Only "DELETE FIELD" is singled out. Every other DELETE form, such as "DELETE
                    // TABLE x", becomes DELETE_DIR.
                    if (cmdsList.Count >= 2 && cmdsList[1] == Command.FIELD)
                        return COMMAND_TYPE_CPP.DELETE_FIELD;
                    else
                        return COMMAND_TYPE_CPP.DELETE_DIR;
                case Command.EXPORT: return COMMAND_TYPE_CPP.EXPORT;
                case Command.FOLDEREXPORT: return COMMAND_TYPE_CPP.FOLDER_EXPORT;
                case Command.COMPLEMENT: return COMMAND_TYPE_CPP.COMPLEMENT;
                // This case and GROUPSUM and CHART below match literal strings, not Command
                // constants.
                case "KEYWORDEXTRACT": return COMMAND_TYPE_CPP.KEYWORD_EXTRACT;
                case Command.COMPILE: return COMMAND_TYPE_CPP.COMPILE;
                case Command.IMPORT:
                    // With fewer than two words, a bare "IMPORT" returns NONE_CMD. The last else
                    // belongs to this outer if.
                    if (cmdsList.Count >= 2)
                        if (cmdsList[1] == Command.DELIMITED)
                            return COMMAND_TYPE_CPP.IMPORT_CSV;
                        else if (cmdsList[1] == Command.EXCEL)
                            return COMMAND_TYPE_CPP.IMPORT_EXCEL;
                        else if (cmdsList[1] == Command.TYPE)
                        {
                            // All five words "IMPORT TYPE EXCEL FROM TEMPLATE" must be present in
                            // that order. Any other IMPORT TYPE form is NONE_CMD.
                            if (cmdsList.Count > 4 && cmdsList[2] == "EXCEL" && cmdsList[3] == "FROM" && cmdsList[4] == "TEMPLATE")
                            {
                                return COMMAND_TYPE_CPP.TEMPLATE_IMPORT;
                            }
                            return COMMAND_TYPE_CPP.NONE_CMD;
                        }
                        else if (cmdsList[1] == Command.FOLDER)
                        {
                            // At least four words are needed. The fourth word is tested before the
                            // third, so "IMPORT FOLDER EMAIL EXCEL" yields IMPORT_FOLDER_EXCEL,
                            // not IMPORT_FOLDER_EMAIL. "IMPORT FOLDER EMAIL" alone has three words
                            // and returns NONE_CMD.
                            if (cmdsList.Count > 3)
                            {
                                if (cmdsList[3] == Command.EXCEL)
                                    return COMMAND_TYPE_CPP.IMPORT_FOLDER_EXCEL;
                                if (cmdsList[3] == Command.DELIMITED)
                                    return COMMAND_TYPE_CPP.IMPORT_FOLDER_CSV;
                                if (cmdsList[2] == Command.EMAIL)
                                    return COMMAND_TYPE_CPP.IMPORT_FOLDER_EMAIL;
                            }
                            return COMMAND_TYPE_CPP.NONE_CMD;
                        }
                        else if (cmdsList[1] == Command.XML)
                            return COMMAND_TYPE_CPP.IMPORT_XML;
                        else if (cmdsList[1] == Command.ACCESS)
                            return COMMAND_TYPE_CPP.IMPORT_ACCESS;
                        else if (cmdsList[1] == Command.EMAIL)
                            return COMMAND_TYPE_CPP.IMPORT_EMAIL;
                        else return COMMAND_TYPE_CPP.NONE_CMD;
                    else return COMMAND_TYPE_CPP.NONE_CMD;
                case "GROUPSUM": return COMMAND_TYPE_CPP.GROUPSUM;
                case Command.SIZE: return COMMAND_TYPE_CPP.SAMPLE_SIZE;
                case Command.CREATE:
                    // The three-word form needs one of the six folder kinds as the second word.
                    // FOLDER as the third word gives CREATE_FOLDER, TYPE gives CREATE_CHART, and
                    // anything else gives CREATE_FILE. So "CREATE CHART x" is CREATE_FILE, while a
                    // two-word "CREATE CHART" reaches the next branch and is CREATE_CHART.
                    if (cmdsList.Count >= 3 &&
                            (cmdsList[1] == Command.SCRIPT || cmdsList[1] == Command.LOG || cmdsList[1] == Command.SOURCE
                            || cmdsList[1] == Command.TABLE || cmdsList[1] == Command.EXPORT || cmdsList[1] == Command.CHART))
                    {
                        if (cmdsList[2] == Command.FOLDER)
                            return COMMAND_TYPE_CPP.CREATE_FOLDER;
                        else if (cmdsList[2] == Command.TYPE)
                            return COMMAND_TYPE_CPP.CREATE_CHART;
                        else return COMMAND_TYPE_CPP.CREATE_FILE;
                    }
                    else if (cmdsList.Count >= 2 && cmdsList[1] == Command.CHART)
                        return COMMAND_TYPE_CPP.CREATE_CHART;
                    else if (cmdsList.Count >= 2 && cmdsList[1] == Command.DATA)
                        return COMMAND_TYPE_CPP.CREATE_DATA_CHART;
                    else return COMMAND_TYPE_CPP.NONE_CMD;
                case Command.REFRESH:
                    if (cmdsList.Count >= 2 && cmdsList[1] == Command.DATA)
                        return COMMAND_TYPE_CPP.REFRESH_DATA_CHART;
                    else return COMMAND_TYPE_CPP.NONE_CMD;
                case Command.GAPS: return COMMAND_TYPE_CPP.GAPS;
                case Command.COPY:
                    // COPY uses the same six folder kinds as CREATE. A third word FOLDER selects
                    // the folder variant, and any other third word selects the file variant.
                    if (cmdsList.Count >= 3 &&
                        (cmdsList[1] == Command.SCRIPT || cmdsList[1] == Command.LOG || cmdsList[1] == Command.SOURCE
                        || cmdsList[1] == Command.TABLE || cmdsList[1] == Command.EXPORT || cmdsList[1] == Command.CHART))
                    {
                        if (cmdsList[2] == Command.FOLDER)
                            return COMMAND_TYPE_CPP.COPY_FOLDER;
                        else return COMMAND_TYPE_CPP.COPY_FILE;
                    }
                    return COMMAND_TYPE_CPP.NONE_CMD;
                case Command.MOVE:
                    // MOVE follows the same rule as COPY. Fewer than three words, or another
                    // second word, gives NONE_CMD.
                    if (cmdsList.Count >= 3 &&
                      (cmdsList[1] == Command.SCRIPT || cmdsList[1] == Command.LOG || cmdsList[1] == Command.SOURCE
                      || cmdsList[1] == Command.TABLE || cmdsList[1] == Command.EXPORT || cmdsList[1] == Command.CHART))
                    {
                        if (cmdsList[2] == Command.FOLDER)
                            return COMMAND_TYPE_CPP.MOVE_FOLDER;
                        else return COMMAND_TYPE_CPP.MOVE_FILE;
                    }
                    return COMMAND_TYPE_CPP.NONE_CMD;
                case Command.RENAME:
                    // RENAME FIELD is tested before the folder-kind check, so it needs only two
                    // words.
                    if (cmdsList.Count >= 2 &&
                        cmdsList[1] == Command.FIELD
                        )
                    {
                        return COMMAND_TYPE_CPP.RENAME_FIELD;
                    }
                    else if (cmdsList.Count >= 3 && (cmdsList[1] == Command.SCRIPT || cmdsList[1] == Command.LOG || cmdsList[1] == Command.SOURCE
                        || cmdsList[1] == Command.TABLE || cmdsList[1] == Command.EXPORT || cmdsList[1] == Command.CHART))
                    {
                        if (cmdsList[2] == Command.FOLDER)
                            return COMMAND_TYPE_CPP.RENAME_FOLDER;
                        else return COMMAND_TYPE_CPP.RENAME_FILE;
                    }
                    else return COMMAND_TYPE_CPP.NONE_CMD;
                case Command.SEQUENCE: return COMMAND_TYPE_CPP.SEQUENCE;
                case Command.BENFORD: return COMMAND_TYPE_CPP.BENFORD;
                case Command.VERIFY: return COMMAND_TYPE_CPP.VERIFY;
                case Command.DOCUMENT: return COMMAND_TYPE_CPP.DOCUMENT;
                case Command.DUPLICATES: return COMMAND_TYPE_CPP.DUPLICATES;
                case Command.FUZZYDUP: return COMMAND_TYPE_CPP.FUZZYDUP;
                case Command.FUZZYJOIN: return COMMAND_TYPE_CPP.FUZZYJOIN;
                case Command.GROUPEXTRACT: return COMMAND_TYPE_CPP.GROUP_EXTRACT;

                case Command.DEVIATION: return COMMAND_TYPE_CPP.DEVIATION;

                case Command.HISTOGRAM: return COMMAND_TYPE_CPP.HISTOGRAM;
                case Command.STRATIFY: return COMMAND_TYPE_CPP.STRATIFY;
                case Command.TEXTSPLIT: return COMMAND_TYPE_CPP.TEXTSPLIT;
                case Command.VSTACK: return COMMAND_TYPE_CPP.VSTACK;
                // Only "CHART EXPORT" is recognised; "CHART" alone or with another second word
                // gives NONE_CMD.
                case "CHART":
                    if (cmdsList.Count >= 2 && cmdsList[1] == Command.EXPORT)
                        return COMMAND_TYPE_CPP.CHART_EXPORT;
                    return COMMAND_TYPE_CPP.NONE_CMD;
            }
            // Reached only when the first word matches no case, because every case body returns.
            // The original command text is passed as the error parameter.
            throw new ServiceException(new MIVENORResError()
            {
                Detail = "020020-220",
                ErrorParam = [cmd]
            });
        }
        /// <summary>
        /// Picks the .hdf5 extension and keep-newest behaviour in CheckTableNameExists, and is the
        /// folder DeleteHelperFile scans.
        /// </summary>
        private const string TABLE_FORDER_IN_PROJECT = "04_table";

        /// <summary>
        /// Deletes files rather than just checking. It searches the project-relative folder
        /// recursively for "tableName.*" files ending in the folder's extension. In the table
        /// folder the most recently written match is kept and the rest are deleted; in any other
        /// folder every match is deleted. For example, two matching "T.hdf5" files in different
        /// subfolders of 04_table leave only the newer one. Directory.GetFiles throws if the folder
        /// does not exist.
        /// </summary>
        private void CheckTableNameExists(string tableName, string folderType)
        {
            string fileType = folderType == TABLE_FORDER_IN_PROJECT ? ".hdf5" : ".duckdb";
            string projectFileName = AppSettingUtils.LastProjectPath;
            string fullTableFolder = Path.Combine(Path.GetDirectoryName(projectFileName), folderType);
            // The skip count of 1 is what preserves the newest copy. With 0, the loop below
            // removes all matches.
            int countOfSkip = folderType == TABLE_FORDER_IN_PROJECT ? 1 : 0;
            var files = Directory.GetFiles(fullTableFolder, $"{tableName}.*", SearchOption.AllDirectories)
                .Where(x => x.EndsWith(fileType) && !x.EndsWith(".backup"));

            // Newest-first ordering makes Skip drop the latest file. ToList fixes the list before
            // any deletion starts.
            foreach (var filePath in files.OrderByDescending(f => new FileInfo(f).LastWriteTime).Skip(countOfSkip).ToList())
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// A missing root returns an empty list instead of throwing. Otherwise, matching files in
        /// all subfolders are returned as full paths.
        /// </summary>
        private List<string> GetHdf5Files(string rootFolder)
        {
            List<string> hdf5Files = new List<string>();

            if (!Directory.Exists(rootFolder))
                return hdf5Files;

            // Get all .hdf5 files
            var files = Directory.GetFiles(rootFolder, "*.hdf5", SearchOption.AllDirectories);

            hdf5Files.AddRange(files);

            return hdf5Files;
        }

        /// <summary>
        /// A path beginning with "05_export" is treated as relative to the project folder. The
        /// match is case-sensitive. The result is (true, absolute path) only when that file exists;
        /// any other input, or a missing file, gives (false, "").
        /// </summary>
        private (bool, string) ResolveImportFrom05Export(string importPath)
        {
            if (importPath.StartsWith("05_export") == true)
            {
                string subPath = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
                string value = Path.Combine(subPath, importPath);
                if (File.Exists(value) == true)
                    return (true, value);
            }
            return (false, "");
        }

        /// <summary>
        /// Phrases are written in the spaced form used in scripts, often two or three words, for
        /// example "DEFINE TYPE FIELD". This differs from the underscore enum names in
        /// COMMAND_PROGRESS.
        /// </summary>
        private readonly static string[] OPERATION_KEYWORD = new string[]
        {
            "DO",
            "APPEND", "CROSSTAB", "DEFINE FIELD", "EXPORT", "FOLDEREXPORT", "EXTRACT", "IMPORT"
            ,"JOIN", "SORT", "SUMMARIZE", "OPEN", "SET", "DELETE FIELD", "RENAME FIELD"
            ,"DEFINE TYPE FIELD"
            ,"CREATE SCRIPT", "CREATE LOG", "CREATE SOURCE", "CREATE TABLE", "CREATE EXPORT"
            ,"RENAME SCRIPT", "RENAME LOG","RENAME SOURCE", "RENAME TABLE", "RENAME EXPORT", "RENAME CHART"
            ,"COPY SCRIPT", "COPY LOG", "COPY SOURCE", "COPY TABLE", "COPY EXPORT", "COPY CHART"
            ,"PASTE SCRIPT", "PASTE LOG", "PASTE SOURCE", "PASTE TABLE", "PASTE EXPORT", "PASTE CHART"
            ,"MOVE SCRIPT", "MOVE LOG", "MOVE SOURCE", "MOVE TABLE", "MOVE EXPORT", "MOVE CHART"
            ,"DELETE SCRIPT", "DELETE LOG", "DELETE SOURCE", "DELETE TABLE", "DELETE EXPORT", "DELETE CHART"
            ,"IMPORT FOLDER"

            ,"AGE","SIZE"
            ,"SAMPLE","EVALUATE","GROUPSUM","COMPLEMENT"
            ,"DUPLICATES","COMPILE","GAPS","SEQUENCE"
            ,"BENFORD","VERIFY"
            ,"DOCUMENT"
            ,"FUZZYDUP","FUZZYJOIN","GROUPEXTRACT","TEMPLATE IMPORT"

            , "DEVIATION"
            , "KEYWORDEXTRACT"

            , "HISTOGRAM"
            , "STRATIFY"
            , "TEXTSPLIT"
            , "VSTACK"

            , "CREATE CHART", "CREATE DATA CHART", "DEFINE RELATION CHART", "REFRESH DATA CHART"

            , "CHART EXPORT"
            , "EXTRACT EXCELINFO"
        };
        /// <summary>
        /// Every entry here also appears in OPERATION_KEYWORD in the same spaced spelling. A new
        /// command added to this group needs the same spelling in both.
        /// </summary>
        private readonly static string[] REQUIRED_CHECK_SAFETY_KEYWORD = new string[]
        {
            "IMPORT", "JOIN", "SORT", "EXTRACT", "APPEND", "SUMMARIZE", "CROSSTAB", "SORT", "IMPORT FOLDER"

            ,"AGE","SIZE"
            ,"SAMPLE","EVALUATE","GROUPSUM","COMPLEMENT"
            ,"DUPLICATES","COMPILE","GAPS","SEQUENCE"
            , "BENFORD","VERIFY"
            ,"FUZZYDUP","FUZZYJOIN","GROUPEXTRACT","TEMPLATE IMPORT"
            , "DEVIATION"
            , "KEYWORDEXTRACT"

            , "HISTOGRAM"
            , "STRATIFY"
            , "TEXTSPLIT"
            , "VSTACK"
        };

        /// <summary>
        /// Uses the spaced script form, and includes the field commands "RENAME FIELD", "DEFINE
        /// TYPE FIELD" and "DELETE FIELD" alongside the data commands.
        /// </summary>
        private readonly static string[] COMMAND_REQUIRED_SAVE_LOG = new string[]
        {
            "IMPORT", "IMPORT FOLDER", "JOIN", "SORT", "EXTRACT", "APPEND", "DEFINE FIELD"
            , "SUMMARIZE", "CROSSTAB", "EXPORT","FOLDEREXPORT", "AGE"
            ,"EVALUATE","SAMPLE","COMPLEMENT","DUPLICATES"
            ,"COMPILE","GROUPSUM","GAPS","SEQUENCE"
            ,"BENFORD","VERIFY"
            ,"DOCUMENT"
            ,"FUZZYDUP","FUZZYJOIN","GROUPEXTRACT","TEMPLATE IMPORT"

            , "DEVIATION"
            , "RENAME FIELD"
            , "DEFINE TYPE FIELD"
            , "KEYWORDEXTRACT"

            , "HISTOGRAM"
            , "STRATIFY"
            , "TEXTSPLIT"
            , "VSTACK"

            , "REFRESH DATA CHART"
            , "DELETE FIELD"


        };

        /// <summary>
        /// Entries are spelled as COMMAND_TYPE_CPP member names returned by GetCommandType, not as
        /// script words. A CROSSTAB command appears as "CROSS_TAB", SIZE as "SAMPLE_SIZE", and
        /// KEYWORDEXTRACT as "KEYWORD_EXTRACT".
        /// </summary>
        private readonly static string[] COMMAND_PROGRESS = new string[] {
            "AGE", "APPEND", "BENFORD", "COMPILE", "COMPLEMENT", "CROSS_TAB", "DEVIATION", "DOCUMENT","DUPLICATES", "EVALUATE", "EXPORT", "EXTRACT", "EXTRACT_EXCELINFO","FOLDER_EXPORT"
            , "FUZZYDUP", "FUZZYJOIN", "GAPS", "GROUPSUM", "GROUP_EXTRACT", "HISTOGRAM"
            , "IMPORT_ACCESS", "IMPORT_CSV", "IMPORT_EMAIL", "IMPORT_EXCEL", "IMPORT_FOLDER_CSV", "IMPORT_FOLDER_EMAIL", "IMPORT_FOLDER_EXCEL"
            , "IMPORT_XML","JOIN", "KEYWORD_EXTRACT"
            ,"SAMPLE", "SAMPLE_SIZE","SEQUENCE", "SORT", "STRATIFY", "SUMMARIZE","TEMPLATE_IMPORT"
            , "TEXTSPLIT", "VERIFY", "VSTACK"

            , "CREATE_DATA_CHART", "DEFINE_RELATION_CHART", "REFRESH_DATA_CHART"
        };


        /// <summary>
        /// JOIN, COMPILE and FUZZYJOIN are the only entries, and each is also in
        /// REQUIRED_OPEN_COMMAND.
        /// </summary>
        private readonly static string[] REQUIRED_SECOND_TABLE_KEYWORD = new string[]
        {
            "JOIN","COMPILE","FUZZYJOIN"
        };

        /// <summary>
        /// Holds the DELETE phrases. Note that GetCommandType maps "DELETE FIELD" to DELETE_FIELD
        /// but every other DELETE form here to DELETE_DIR.
        /// </summary>
        private readonly static List<string> IGNORE_THROW_SCRIPT = new List<string>()
        {
            "DELETE SCRIPT", "DELETE LOG", "DELETE SOURCE", "DELETE TABLE", "DELETE EXPORT", "DELETE CHART", "DELETE FIELD",
        };

        /// <summary>
        /// Holds single-word commands in spaced script form. Unlike the arrays above, it is a List.
        /// </summary>
        private readonly static List<string> REQUIRED_OPEN_COMMAND = new List<string>()
        {
            "CROSSTAB",
            "EXPORT",
            "JOIN",
            "SUMMARIZE",  "SAMPLE", "GROUPSUM", "COMPLEMENT", "DUPLICATES", "COMPILE", "FUZZYDUP", "FUZZYJOIN", "DEVIATION", "KEYWORDEXTRACT", "GROUPEXTRACT", "SEQUENCE"
            , "HISTOGRAM", "STRATIFY"
            , "AGE", "EVALUATE"
        };
        private static ScriptService _instance = null;
        /// <summary>
        /// The resExec JSON is deserialized as a group-extract result, and the project's table
        /// folder paths are built from the table service list. A project file is deleted when its
        /// name without extension matches, ignoring case, a result table's name, and its built path
        /// equals none of the result paths. Malformed JSON makes the deserializer throw.
        /// </summary>
        private async Task DeleteHelperFile(string resExec)
        {
            GroupExtractExecResModel groupExtractResModel = JsonSerializer.Deserialize<GroupExtractExecResModel>(resExec);
            var tablesInProject = await _tableService.GetListTableProject(true);
            var files = new List<string>();
            string folderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath),
                TABLE_FORDER_IN_PROJECT);
            foreach (var table in tablesInProject)
            {
                // Paths are joined with a literal backslash rather than Path.Combine.
                // table.FileFullPath is appended as a path below 04_table.
                string file = folderPath + @"\" + table.FileFullPath;
                files.Add(file);
            }
            var filesToExclude = new List<string>();
            for (int i = 0; i < groupExtractResModel.TablesObject.Count; i++)
            {
                filesToExclude.Add(groupExtractResModel.TablesObject[i].FileFullPath);
            }
            // Names are lower-cased so that "Sales" and "sales.HDF5" count as the same table. The
            // query is deferred, so it is re-run for each file tested below.
            var fileNamesToExclude = filesToExclude
    .Select(f => Path.GetFileNameWithoutExtension(f).ToLower());
            foreach (var file in files.Where(f =>
   fileNamesToExclude.Contains(Path.GetFileNameWithoutExtension(f).ToLower()) &&
   !filesToExclude.Contains(f, StringComparer.OrdinalIgnoreCase)
))
            {
                // Listed tables whose file no longer exists are skipped instead of raising an
                // error from File.Delete.
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }

        }

        /// <summary>
        /// Being static, this list is shared by every ScriptService instance rather than held per
        /// service.
        /// </summary>
        private static List<ParsedCmd> _allCommandsListTemp = new List<ParsedCmd>();
        /// <summary>
        /// Returns a wrapper with NeedOpenTabPage set to true only when obj is one of the seven
        /// listed result types. Any other object returns null, and so does a null obj, because each
        /// "is" test fails on null.
        /// </summary>
        private GarbeRa.Services.Models.API.BaseHandleScriptSuccess GetObjectHandleScriptSuccess(object obj)
        {
            GarbeRa.Services.Models.API.BaseHandleScriptSuccess item = new BaseHandleScriptSuccess()
            {
                NeedOpenTabPage = true,
                ObjectExec = obj
            };
            if (obj is TriggerExecResModel)
                return item;
            else if (obj is SummaryExecResModel)
                return item;
            else if (obj is HistogramExecResModel)
                return item;
            else if (obj is StratifyExecResModel)
                return item;
            else if (obj is AgeExecResModel)
                return item;
            else if (obj is CrossTotalExecResModel)
                return item;
            else if (obj is DuplicatesExecResModel)
                return item;
            return null;
        }
    }
}
