/*
 * Wraps the application's persisted settings (Properties.Settings.Default) as static properties,
 * so all callers read and write one shared store. Every persisted setter assigns the value and
 * then calls Save right away, so each change is written immediately, and a failed write is ignored
 * without notice. Getters mostly return stored values as they are. Some turn null into an empty
 * string, and a few apply a default or range check (splitter distance, page size) or convert
 * between List types and StringCollection. CurrentProjectFilePath has no backing setting and lives
 * only in memory for the life of the process.
 */
using GarbeRa.Services.Constants;

namespace GarbeRa.Services.Utils;

/// <summary>
/// アプリケーション設定管理
/// </summary>
public class AppSettingUtils
{
    /// <summary>
    /// Value the splitter getter returns when the stored distance is 0, which it treats as never
    /// set.
    /// </summary>
    private const int DEFAULT_SPLIT_CONTAINER_DISTANCE = 260;

    /// <summary>
    /// アプリケーション設定の保存
    /// </summary>
    private static void Save()
    {
        // Any exception from writing the settings is caught and dropped, so no setter throws on a
        // failed write. The new value still stays in memory and is returned by later reads in this
        // process.
        try
        {
            // Persists every current value of Properties.Settings.Default, not only the one the
            // calling setter changed.
            Properties.Settings.Default.Save();
        }
        catch
        {
        }
    }

    /// <summary>
    /// 言語
    /// </summary>
    public static string Language
    {
        get
        {
            // Null is turned into an empty string, so callers never receive null for the language.
            return Properties.Settings.Default.Lang ?? "";
        }
        set
        {
            Properties.Settings.Default.Lang = value;
            // Because each setter saves, assigning several properties in a row writes the whole
            // store once per assignment.
            Save();
        }
    }

    /// <summary>
    /// 最後に開いたプロジェクトのパス
    /// </summary>
    public static string LastOpenProjectPath
    {
        get
        {
            // Returned exactly as stored, with no null fallback, unlike Language or UserID.
            return Properties.Settings.Default.LastOpenProjectPath;
        }
        set
        {
            Properties.Settings.Default.LastOpenProjectPath = value;
            Save();
        }
    }

    /// <summary>
    /// 最後に開いたテーブル
    /// </summary>
    public static string LastOpenTable
    {
        get
        {
            return Properties.Settings.Default.LastOpenTable;
        }
        set
        {
            Properties.Settings.Default.LastOpenTable = value;
            Save();
        }
    }

    /// <summary>
    /// 最後に開いたインポートファイル
    /// </summary>
    public static string LastImportFilePath
    {
        get
        {
            return Properties.Settings.Default.LastOpenImportFile;
        }
        set
        {
            Properties.Settings.Default.LastOpenImportFile = value;
            Save();
        }
    }

    /// <summary>
    /// テンプレートのファイル名
    /// </summary>
    public static string LastTemplateFilePath
    {
        get
        {
            return Properties.Settings.Default.LastTemplateFilePath;
        }
        set
        {
            Properties.Settings.Default.LastTemplateFilePath = value;
            Save();
        }
    }

    /// <summary>
    /// 最後にアクセスしたフォルダパス
    /// </summary>
    public static string? LastImportFolderPath
    {
        get
        {
            // Declared nullable, so callers must handle a missing folder path.
            return Properties.Settings.Default.LastImportFolderPath;
        }
        set
        {
            Properties.Settings.Default.LastImportFolderPath = value;
            Save();
        }
    }

    /// <summary>
    /// ツールバー展開
    /// </summary>
    public static bool ToolbarExpanded
    {
        get
        {
            return Properties.Settings.Default.ToolbarExpand;
        }
        set
        {
            Properties.Settings.Default.ToolbarExpand = value;
            Save();
        }
    }

    /// <summary>
    /// IsUserDisable
    /// </summary>
    public static string IsUserDisable
    {
        get
        {
            // This flag is kept and returned as a string, not a bool. The text passes through
            // unchanged, so readers and writers must agree on its form.
            return Properties.Settings.Default.IsUserDisable;
        }
        set
        {
            Properties.Settings.Default.IsUserDisable = value;
            Save();
        }
    }

    /// <summary>
    /// IsTerminalIdNotExistOrCancel
    /// </summary>
    public static string IsTerminalIdNotExistOrCancel
    {
        get
        {
            // String-typed like IsUserDisable; no conversion or validation happens here.
            return Properties.Settings.Default.IsTerminalIdNotExistOrCancel;
        }
        set
        {
            Properties.Settings.Default.IsTerminalIdNotExistOrCancel = value;
            Save();
        }
    }

    /// <summary>
    /// IsLicenseDisaled
    /// </summary>
    public static string IsLicenseDisaled
    {
        get
        {
            return Properties.Settings.Default.IsLicenseDisaled;
        }
        set
        {
            Properties.Settings.Default.IsLicenseDisaled = value;
            Save();
        }
    }

    /// <summary>
    /// IsLicenseValid
    /// </summary>
    public static string IsLicenseValid
    {
        get
        {
            // Passed through as stored text; nothing here interprets it as true or false.
            return Properties.Settings.Default.IsLicenseValid;
        }
        set
        {
            Properties.Settings.Default.IsLicenseValid = value;
            Save();
        }
    }

    /// <summary>
    /// ClientID
    /// </summary>
    public static string ClientID
    {
        get
        {
            return Properties.Settings.Default.ClientID;
        }
        set
        {
            Properties.Settings.Default.ClientID = value;
            Save();
        }
    }

    /// <summary>
    /// FromScreen
    /// </summary>
    public static bool FromScreen
    {
        get
        {
            return Properties.Settings.Default.FromScreen;
        }
        set
        {
            Properties.Settings.Default.FromScreen = value;
            Save();
        }
    }

    /// <summary>
    /// UserID
    /// </summary>
    public static string UserID
    {
        get
        {
            // Null becomes an empty string, so a missing user ID reads as "".
            return Properties.Settings.Default.UserID ?? "";
        }
        set
        {
            Properties.Settings.Default.UserID = value;
            Save();
        }
    }

    /// <summary>
    /// ExpirationDate
    /// </summary>
    public static string ExpirationDate
    {
        get
        {
            // Dates are held as plain strings; no parsing or format check happens on read or
            // write.
            return Properties.Settings.Default.ExpirationDate;
        }
        set
        {
            Properties.Settings.Default.ExpirationDate = value;
            Save();
        }
    }

    /// <summary>
    /// StartDate
    /// </summary>
    public static string StartDate
    {
        get
        {
            return Properties.Settings.Default.StartDate;
        }
        set
        {
            Properties.Settings.Default.StartDate = value;
            Save();
        }
    }

    /// <summary>
    /// プロジェクトパス
    /// </summary>
    public static string LastProjectPath
    {
        get
        {
            // This is the setting that LastProjectInfo derives its values from;
            // LastOpenProjectPath is a separate entry.
            return Properties.Settings.Default.LastProjectPath;
        }
        set
        {
            Properties.Settings.Default.LastProjectPath = value;
            Save();
        }
    }

    /// <summary>
    /// Current Project file path
    /// </summary>
    public static string CurrentProjectFilePath { get; set; } = string.Empty;

    /// <summary>
    /// アプリケーションバージョン
    /// </summary>
    public static string AppVersion
    {
        get
        {
            // Null becomes an empty string.
            return Properties.Settings.Default.AppVersion ?? "";
        }
        set
        {
            Properties.Settings.Default.AppVersion = value;
            Save();
        }
    }

    /// <summary>
    /// LastProjectInfo
    /// </summary>
    public static LastProjectInfo LastProjectInfo
    {
        get
        {
            // Built anew on every read from LastProjectPath, which must be non-null because
            // Replace is called on it. Example: for C:\Data\Sales\a.prj, double backslashes are
            // stripped first, GetDirectoryName gives C:\Data\Sales, and GetFileName gives the name
            // Sales. Path is the directory taken from the unmodified string, and FullPath is the
            // stored text itself.
            return new LastProjectInfo()
            {
                NameProject = Path.GetFileName(Path.GetDirectoryName(Properties.Settings.Default.LastProjectPath.Replace("\\\\", ""))),
                Path = Path.GetDirectoryName(Properties.Settings.Default.LastProjectPath)!,
                FullPath = Properties.Settings.Default.LastProjectPath,
            };
        }
    }

    /// <summary>
    /// LastIdsNodeExpanded
    /// </summary>
    public static List<int> LastIdsNodeExpanded
    {
        get
        {
            // Each stored string is parsed with int.Parse, so an entry that is not an integer
            // makes the getter throw. When nothing is stored, the second branch parses an empty
            // StringCollection, which simply yields an empty list.
            return Properties.Settings.Default.LastIdsNodeExpanded != null
            ? Properties.Settings.Default.LastIdsNodeExpanded.Cast<string>().Select(s => int.Parse(s)).ToList()
            : new System.Collections.Specialized.StringCollection().Cast<string>().Select(s => int.Parse(s)).ToList();
        }
        set
        {
            // The setting is held as a StringCollection, so each int is written with ToString. For
            // example, [3, 15] is stored as "3" and "15" and read back as the same ints.
            var stringCollection = new System.Collections.Specialized.StringCollection();
            stringCollection.AddRange(value.Select(s => s.ToString()).ToArray());
            Properties.Settings.Default.LastIdsNodeExpanded = stringCollection;
            Save();
        }
    }

    /// <summary>
    /// AppStartTime
    /// </summary>
    public static string AppStartTime
    {
        get
        {
            return Properties.Settings.Default.AppStartTime ?? "";
        }
        set
        {
            Properties.Settings.Default.AppStartTime = value;
            Save();
        }
    }

    /// <summary>
    /// 左右のペインの分割位置
    /// </summary>
    public static int LastSplitterContainerDistance
    {
        get
        {
            // 0 is read as "not saved yet" and mapped to 260, so a stored 0 can never be read
            // back. Negative and other values pass through unchanged.
            if (Properties.Settings.Default.LastSplitterContainerDistance == 0)
            {
                return DEFAULT_SPLIT_CONTAINER_DISTANCE;
            }
            else
            {
                return Properties.Settings.Default.LastSplitterContainerDistance;
            }
        }
        set
        {
            // The raw value is stored. Assigning 0 makes the next read return the default 260.
            Properties.Settings.Default.LastSplitterContainerDistance = value;
            Save();
        }
    }
    /// <summary>
    /// テーブルのプライマリパス
    /// </summary>
    public static string PrimaryPathTable
    {
        get
        {
            return Properties.Settings.Default.PrimaryPathTable;
        }
        set
        {
            Properties.Settings.Default.PrimaryPathTable = value;
            Save();
        }
    }

    /// <summary>
    /// テーブルのセカンダリパス
    /// </summary>
    public static string SecondaryPathTable
    {
        get
        {
            return Properties.Settings.Default.SecondaryPathTable;
        }
        set
        {
            Properties.Settings.Default.SecondaryPathTable = value;
            Save();
        }
    }

    /// <summary>
    /// List Schemas of Origin
    /// </summary>
    public static string ListSchemasOrigin
    {
        get
        {
            return Properties.Settings.Default.ListSchemaOrigin;
        }
        set
        {
            Properties.Settings.Default.ListSchemaOrigin = value;
            Save();
        }
    }

    /// <summary>
    /// List Schemas of Temp
    /// </summary>
    public static string ListSchemasTemp
    {
        get
        {
            return Properties.Settings.Default.ListSchemaTemp;
        }
        set
        {
            Properties.Settings.Default.ListSchemaTemp = value;
            Save();
        }
    }

    public static string PortApi
    {
        get
        {
            return Properties.Settings.Default.PortApi;
        }
        set
        {
            // Here the assignment itself is also inside a try block, so an exception while setting
            // the port is swallowed as well, not only one from Save.
            try
            {
                Properties.Settings.Default.PortApi = value;
                Save();
            }
            catch
            {
            }
        }
    }

    public static bool IsRunScript
    {
        get
        {
            return Properties.Settings.Default.IsRunScript;
        }
        set
        {
            Properties.Settings.Default.IsRunScript = value;
            Save();
        }
    }

    /// <summary>
    /// IsRunFromScript
    /// </summary>
    public static bool IsRunFromScript
    {
        get
        {
            return Properties.Settings.Default.IsRunFromScript;
        }
        set
        {
            Properties.Settings.Default.IsRunFromScript = value;
            Save();
        }
    }

    /// <summary>
    /// SearchHistory
    /// </summary>
    public static List<string> SearchHistory
    {
        get
        {
            // ToList returns a new list, so changing it does not alter the stored collection until
            // the list is assigned back through the setter.
            return Properties.Settings.Default.SearchHistory != null
            ? Properties.Settings.Default.SearchHistory.Cast<string>().ToList()
            : new List<string>();
        }
        set
        {
            var stringCollection = new System.Collections.Specialized.StringCollection();
            // Replaces the whole stored collection rather than appending. Callers read the list,
            // change it and assign it back. A null list makes the setter throw before anything is
            // stored.
            stringCollection.AddRange(value.ToArray());
            Properties.Settings.Default.SearchHistory = stringCollection;
            Save();
        }
    }

    /// <summary>
    /// HistoryOpenProject
    /// </summary>
    public static List<string> HistoryOpenProject
    {
        get
        {
            // Reload re-reads the persisted settings before each read, so this returns what was
            // last saved, including values saved by another process. Any in-memory value not yet
            // saved, for any setting, is discarded.
            Properties.Settings.Default.Reload();
            return Properties.Settings.Default.HistoryOpenProject != null
            ? Properties.Settings.Default.HistoryOpenProject.Cast<string>().ToList()
            : new List<string>();
        }
        set
        {
            var stringCollection = new System.Collections.Specialized.StringCollection();
            // The setter does not call Reload; it overwrites the in-memory list and then saves.
            stringCollection.AddRange(value.ToArray());
            Properties.Settings.Default.HistoryOpenProject = stringCollection;
            Save();
        }
    }

    public static string AppEndTime
    {
        get
        {
            // Null becomes an empty string, matching AppStartTime.
            return Properties.Settings.Default.AppEndTime ?? "";
        }
        set
        {
            Properties.Settings.Default.AppEndTime = value;
            Save();
        }
    }

    /// <summary>
    /// フィルターの履歴
    /// </summary>
    public static string FilterHistory
    {
        get
        {
            return Properties.Settings.Default.FilterHistory ?? string.Empty;
        }
        set
        {
            Properties.Settings.Default.FilterHistory = value;
            Save();
        }
    }

    /// <summary>
    /// AccessToken
    /// </summary>
    public static string AccessToken
    {
        get
        {
            // Null becomes an empty string, so an absent token reads as "".
            return Properties.Settings.Default.AccessToken ?? string.Empty;
        }
        set
        {
            Properties.Settings.Default.AccessToken = value;
            Save();
        }
    }

    /// <summary>
    /// RefreshToken
    /// </summary>
    public static string RefreshToken
    {
        get
        {
            return Properties.Settings.Default.RefreshToken ?? string.Empty;
        }
        set
        {
            Properties.Settings.Default.RefreshToken = value;
            Save();
        }
    }

    /// <summary>
    /// LastConnectNetWork
    /// </summary>
    public static string LastConnectNetWork
    {
        get
        {
            // Returned as stored, possibly null; there is no empty-string fallback here.
            return Properties.Settings.Default.LastConnectNetWork;
        }
        set
        {
            Properties.Settings.Default.LastConnectNetWork = value;
            Save();
        }
    }

    /// <summary>
    /// SyncTime
    /// </summary>
    public static string SyncTime
    {
        get
        {
            return Properties.Settings.Default.SyncTime;
        }

        set
        {
            Properties.Settings.Default.SyncTime = value;
            Save();
        }
    }

    /// <summary>
    /// インタラクティブ実行でのログ自動出力
    /// </summary>
    public static bool IsSaveAutoLogScript
    {
        get
        {
            return Properties.Settings.Default.IsSaveAutoLogScript;
        }
        set
        {
            Properties.Settings.Default.IsSaveAutoLogScript = value;
            Save();
        }
    }

    /// <summary>
    /// UserName
    /// </summary>
    public static string UserName
    {
        get
        {
            return Properties.Settings.Default.UserName ?? "";
        }
        set
        {
            Properties.Settings.Default.UserName = value;
            Save();
        }
    }

    /// <summary>
    /// NOVAエンドポイント
    /// </summary>
    public static string NovaEndPoint
    {
        get
        {
            // Null becomes an empty string, so callers can check for an unset endpoint with a
            // length or emptiness test.
            return Properties.Settings.Default.NovaEndPoint ?? string.Empty;
        }
        set
        {
            Properties.Settings.Default.NovaEndPoint = value;
            Save();
        }
    }

    /// <summary>
    /// サジェストの転記シナリオ
    /// </summary>
    public static string AnalysisScenario
    {
        get
        {
            return Properties.Settings.Default.AnalysisScenario ?? string.Empty;
        }
        set
        {
            Properties.Settings.Default.AnalysisScenario = value;
            Save();
        }
    }

    /// <summary>
    /// サジェストの数値表
    /// </summary>
    public static string AnalysisNumber
    {
        get
        {
            return Properties.Settings.Default.AnalysisNumber ?? string.Empty;
        }
        set
        {
            Properties.Settings.Default.AnalysisNumber = value;
            Save();
        }
    }

    /// <summary>
    /// SelectFileScript メニューの「ファイル選択」
    /// </summary>
    public static string SelectFileScript
    {
        get
        {
            return Properties.Settings.Default.SelectFileScript ?? string.Empty;
        }
        set
        {
            Properties.Settings.Default.SelectFileScript = value;
            Save();
        }
    }

    /// <summary>
    /// IsUseChart
    /// </summary>
    public static string IsUseChart
    {
        get
        {
            return Properties.Settings.Default.IsUseChart;
        }
        set
        {
            Properties.Settings.Default.IsUseChart = value;
            Save();
        }
    }

    /// <summary>
    /// ページサイズ
    /// </summary>
    public static int SizePage
    {
        get
        {
            // Values outside 1000..10000 are replaced by 1000 on read, and both bounds are
            // inclusive. For example, a stored 0 or 500 reads as 1000, 20000 reads as 1000, and
            // 5000 reads as 5000.
            return Properties.Settings.Default.SizePage < 1000 || Properties.Settings.Default.SizePage > 10000 ? 1000 : Properties.Settings.Default.SizePage;
        }
        set
        {
            // No range check on write: an out-of-range value is stored as given and corrected only
            // by the getter.
            Properties.Settings.Default.SizePage = value;
            Save();
        }
    }

    /// <summary>
    /// SearchNavigationHistory
    /// </summary>
    public static string SearchNavigationHistory
    {
        get
        {
            return Properties.Settings.Default.SearchNavigationHistory ?? string.Empty;
        }
        set
        {
            Properties.Settings.Default.SearchNavigationHistory = value;
            Save();
        }
    }

    /// <summary>
    /// AzureAuthDB
    /// </summary>
    public static string AzureAuthDB
    {
        get
        {
            return Properties.Settings.Default.AzureAuthDB;
        }
        set
        {
            Properties.Settings.Default.AzureAuthDB = value;
            Save();
        }
    }

    /// <summary>
    /// GoogleToken
    /// </summary>
    public static string GoogleToken
    {
        get
        {
            return Properties.Settings.Default.GoogleToken;
        }
        set
        {
            Properties.Settings.Default.GoogleToken = value;
            Save();
        }
    }

    /// <summary>
    /// BoxToken
    /// </summary>
    public static string BoxToken
    {
        get
        {
            return Properties.Settings.Default.BoxToken;
        }
        set
        {
            Properties.Settings.Default.BoxToken = value;
            Save();
        }
    }

    /// <summary>
    /// 開いているチャートファイルのパス
    /// </summary>
    public static string OpeningChartFilePath
    {
        get
        {
            // Null becomes an empty string, so "no chart open" reads as "".
            return Properties.Settings.Default.OpeningChartFilePath ?? string.Empty;
        }
        set
        {
            Properties.Settings.Default.OpeningChartFilePath = value;
            Save();
        }
    }

    /// <summary>
    /// チャートデータのエクスポート単位
    /// </summary>
    public static int ExportChartDataQueryLimit
    {
        get
        {
            // Unlike SizePage, no bound or default is applied; the stored number is returned as
            // is.
            return Properties.Settings.Default.ExportChartDataQueryLimit;
        }
        set
        {
            Properties.Settings.Default.ExportChartDataQueryLimit = value;
            Save();
        }
    }

    /// <summary>
    /// DecimalBitPrecision
    /// </summary>
    public static int DecimalBitPrecision
    {
        get
        {
            return Properties.Settings.Default.DecimalBitPrecision;
        }
        set
        {
            Properties.Settings.Default.DecimalBitPrecision = value;
            Save();
        }
    }

    /// <summary>
    /// IsReferencePrimaryTable
    /// </summary>
    public static bool IsReferencePrimaryTable
    {
        get
        {
            return Properties.Settings.Default.IsReferencePrimaryTable;
        }
        set
        {
            Properties.Settings.Default.IsReferencePrimaryTable = value;
            Save();
        }
    }

    /// <summary>
    /// ReferenceProjectNamePrimaryTable
    /// </summary>
    public static string ReferenceProjectNamePrimaryTable
    {
        get
        {
            // Returned as stored with no null fallback.
            return Properties.Settings.Default.ReferenceProjectNamePrimaryTable;
        }
        set
        {
            Properties.Settings.Default.ReferenceProjectNamePrimaryTable = value;
            Save();
        }
    }

    /// <summary>
    /// IsReferenceSecondaryTable
    /// </summary>
    public static bool IsReferenceSecondaryTable
    {
        get
        {
            return Properties.Settings.Default.IsReferenceSecondaryTable;
        }
        set
        {
            Properties.Settings.Default.IsReferenceSecondaryTable = value;
            Save();
        }
    }

    /// <summary>
    /// ReferenceProjectNameSecondaryTable
    /// </summary>
    public static string ReferenceProjectNameSecondaryTable
    {
        get
        {
            return Properties.Settings.Default.ReferenceProjectNameSecondaryTable;
        }
        set
        {
            Properties.Settings.Default.ReferenceProjectNameSecondaryTable = value;
            Save();
        }
    }

    /// <summary>
    /// IsDisplayBlankDate
    /// </summary>
    public static bool IsDisplayBlankDate
    {
        get
        {
            return Properties.Settings.Default.IsDisplayBlankDate;
        }
        set
        {
            Properties.Settings.Default.IsDisplayBlankDate = value;
            Save();
        }
    }

    /// <summary>
    /// NovaAgentMode
    /// </summary>
    public static bool NovaAgentMode
    {
        get
        {
            return Properties.Settings.Default.NovaAgentMode;
        }
        set
        {
            Properties.Settings.Default.NovaAgentMode = value;
            Save();
        }
    }

    /// <summary>
    /// NOVAを使用しているか
    /// </summary>
    public static string IsUseAI
    {
        get
        {
            // String-typed like the license flags; the text passes through unchanged.
            return Properties.Settings.Default.IsUseAI;
        }
        set
        {
            Properties.Settings.Default.IsUseAI = value;
            Save();
        }
    }

    /// <summary>
    /// Same pattern as the other string flags: stored as text and saved on every assignment.
    /// </summary>
    public static string IsAdmin
    {
        get
        {
            return Properties.Settings.Default.IsAdmin;
        }
        set
        {
            Properties.Settings.Default.IsAdmin = value;
            Save();
        }
    }
}
