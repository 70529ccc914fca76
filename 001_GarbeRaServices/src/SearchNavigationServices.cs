/*
 * Finds files for a search-navigation feature and keeps a persisted list of recently opened
 * results. Initialize sets the workspace root and extension set that both searches read, so it
 * must run before them. SearchFiles lazily yields matching .hdf5 files from each reference
 * project's 04_table folder first, then matching workspace files. SearchFilesByKeyword scans every
 * .scp line in parallel and returns the hits sorted. The history is read from app settings by
 * LoadSearchHistory, changed by SaveToHistory and RemoveHistoryItem, trimmed and written back by
 * SaveSearchHistory, and read per mode by GetByMode.
 */
using System.Text.Json;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services
{
    /// <summary>
    /// 検索ナビゲーションの内容を担当するクラス
    /// </summary>
    public class SearchNavigationServices : ISearchNavigationServices, IBaseService
    {
        /// <summary>
        /// Upper bound on stored history entries; SaveSearchHistory keeps only the 50 most recently
        /// accessed, so a 51st save drops the oldest.
        /// </summary>
        private const int MAX_HISTORY_ITEMS = 50;

        /// <summary>
        /// Singletonのインスタンス
        /// </summary>
        public static SearchNavigationServices Instance
        {
            // Created lazily on first read and reused for every later access, with no lock around
            // the null check.
            get
            {
                if (_instance == null)
                {
                    _instance = new SearchNavigationServices();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Backing field for Instance; stays null until the getter first runs.
        /// </summary>
        private static SearchNavigationServices? _instance = null;

        #region Member

        //----------
        // メンバ変数
        //----------

        private string _workspaceRoot = string.Empty;

        /// <summary>
        /// Compared case-insensitively; SearchFiles yields only workspace files whose extension is
        /// in this set. Entries must carry the leading dot, as Path.GetExtension returns, e.g.
        /// ".log".
        /// </summary>
        private HashSet<string> _ignoreExtensions = new();

        /// <summary>
        /// In-memory history shared by all history methods; it is newest-first after load and
        /// insert.
        /// </summary>
        private List<SearchNavigationModel.SearchHistoryItem> _searchHistory = new();

        /// <summary>
        /// Positionally paired with Common.ROOT_FOLDERS_NAMES: ConvertToDisplayPath picks the entry
        /// at the index where the first folder name matched, so both lists must keep the same
        /// order.
        /// </summary>
        private static readonly List<string> PROJECT_FOLDERS_DISPLAY_NAMES_JP = [
            "スクリプト",
            "ログ",
            "ソースファイル",
            "テーブル",
            "エクスポート",
            "チャート"
        ];

        /// <summary>
        /// English counterpart of the list above, chosen whenever the language setting is anything
        /// other than "ja".
        /// </summary>
        private static readonly List<string> PROJECT_FOLDERS_DISPLAY_NAMES_EN = [
            "Script",
            "Log",
            "Source File",
            "Table",
            "Export File",
            "Chart File"
        ];

        /// <summary>
        /// Extensions whose display name drops the extension, so a keyword is matched against the
        /// bare file name.
        /// </summary>
        private static readonly HashSet<string> _stripExtensionFiles = new(StringComparer.OrdinalIgnoreCase)
        {
            ".hdf5",
            ".scp",
            ".duckdb",
            ".log"
        };

        #endregion Member

        #region Public Method

        //-----------
        // 公開メソッド
        //-----------
        /// <summary>
        /// 前回編集時の状態をクリアし、編集を開始するためのメソッド
        /// </summary>
        /// <param name="workspaceRoot"></param>
        /// <param name="ignoreExtensions"></param>
        public void Initialize(string workspaceRoot, string[] ignoreExtensions)
        {
            // Replaces the previous state outright; the search history is left untouched.
            _workspaceRoot = workspaceRoot;
            // Rebuilt with a case-insensitive comparer so ".HDF5" and ".hdf5" count as the same
            // extension.
            _ignoreExtensions = new HashSet<string>(ignoreExtensions, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 入力されたキーワードを含むファイルとフォルダを検索する
        /// </summary>
        /// <param name="keyword">
        /// 入力されたキーワード
        /// </param>
        /// <param name="listReferenceProject">
        /// ワークスペースに紐づいた参照プロジェクト一覧
        /// </param>
        /// <returns>
        /// キーワードに合致したファイル/フォルダを順次yield returnするコレクション。
        /// 見つからない場合は0件のコレクションを返す。
        /// </returns>
        public IEnumerable<SearchNavigationModel.SearchResultItem> SearchFiles(string keyword, List<ReferenceProject> listReferenceProject)
        {
            //ハードデータ（hdf5）が存在していない参照プロジェクトはリストから除外（歯抜け可）
            for (var i = listReferenceProject.Count - 1; i >= 0; i--)
            {
                // Runs backward so RemoveAt never shifts an entry not yet visited. This prunes the
                // caller's own list, and because the method is an iterator it only happens once
                // enumeration starts, not at the call.
                var scpPath = listReferenceProject[i].MivenorPath;

                // The folder that holds the project file is treated as the project folder.
                var projectParentFolder = Path.GetDirectoryName(scpPath);

                // Projects are kept only when their 04_table folder exists; no individual .hdf5
                // file is checked here.
                if (!Directory.Exists(Path.Combine(projectParentFolder, "04_table")))
                {
                    listReferenceProject.RemoveAt(i);
                }
            }

            bool isCheckWorkspaceRoot = true;

            // workspaceRoot の妥当性チェック
            if (string.IsNullOrWhiteSpace(_workspaceRoot) || !Directory.Exists(_workspaceRoot))
            {
                // An unusable workspace root does not stop the search while reference projects
                // remain.
                isCheckWorkspaceRoot = false;
            }

            // 両方共無効なら終了
            if (!isCheckWorkspaceRoot && listReferenceProject.Count == 0)
            {
                // Nothing to search, so the enumeration ends with zero items.
                yield break;
            }

            //参照プロジェクトの検索
            if (listReferenceProject.Count > 0)
            {
                // Reference-project results are always yielded before any workspace results.
                for (var i = 0; i < listReferenceProject.Count; i++)
                {
                    var scpPath = listReferenceProject[i].MivenorPath;

                    var projectParentFolder = Path.GetDirectoryName(scpPath);

                    // 検索対象をプロジェクトの「04_table」フォルダのみに絞り込む
                    var searchRootPath = Path.Combine(projectParentFolder, "04_table");

                    // パスの存在をチェック
                    if (!Directory.Exists(searchRootPath))
                    {
                        // Rechecked because the folder can disappear between pruning and this
                        // point.
                        continue;
                    }

                    #region キーワード検索(HDF5)

                    // Enumerated lazily through all subfolders, so each match reaches the caller
                    // as soon as it is found.
                    foreach (var filePath in Directory.EnumerateFiles(searchRootPath, "*.hdf5", SearchOption.AllDirectories))
                    {
                        var fileExt = Path.GetExtension(filePath);
                        // The display text is "ProjectName: fileName", e.g. project "Alpha" with
                        // "data.hdf5" gives "Alpha: data", and a keyword like "pha: d" matches
                        // across both parts.
                        var keywordDisplay = string.Empty;

                        // ファイル名にプロジェクト名も付加する（02章セットを参照した場合であって、プロジェクト名が変わっている場合、わかるようにするため）
                        keywordDisplay = listReferenceProject[i].ProjectName + ": " + Path.GetFileNameWithoutExtension(filePath);

                        // A null or empty keyword skips the filter and yields every file; a
                        // whitespace keyword is matched literally.
                        if (!string.IsNullOrEmpty(keyword)
                            && !keywordDisplay.Contains(keyword, StringComparison.OrdinalIgnoreCase)) continue;

                        // Relative to the project folder the first segment is 04_table, so the
                        // display prefix depends on that name being in Common.ROOT_FOLDERS_NAMES;
                        // otherwise RelativePath comes back empty.
                        var dir = Path.GetDirectoryName(filePath);

                        // Reference results carry the project name and the reference flag so the
                        // history can record where they came from.
                        yield return new SearchNavigationModel.SearchResultItem
                        {
                            Keyword = keywordDisplay,
                            FullPath = filePath,
                            RelativePath = ConvertToDisplayPath(dir, projectParentFolder),
                            IsReferenceTable = true,
                            ReferenceProjectName = listReferenceProject[i].ProjectName
                        };
                    }

                    #endregion キーワード検索(HDF5)
                }
            }

            // IsCheckWorkspaceRootがFalseの場合は終了
            if (!isCheckWorkspaceRoot)
            {
                // Results already yielded from reference projects stand; only the workspace pass
                // is skipped.
                yield break;
            }

            #region ワークスペース内ファイル検索

            // 対象拡張子のファイルとフォルダを再帰的に探す（ワースペースの2章データ全て）
            foreach (var filePath in Directory.EnumerateFiles(_workspaceRoot, "*.*", SearchOption.AllDirectories))
            {
                // Files whose extension is outside the configured set are skipped before any name
                // matching.
                if (!_ignoreExtensions.Contains(Path.GetExtension(filePath))) continue;

                // 拡張子がHDF5 / ターミナルSCP / DuckDBの場合でも先頭ファイル名を見せるようにする
                var fileExt = Path.GetExtension(filePath);
                // E.g. "run01.scp" is shown and matched as "run01", while a listed extension
                // outside the strip set keeps its full name.
                var keywordDisplay = _stripExtensionFiles.Contains(fileExt) ? Path.GetFileNameWithoutExtension(filePath) : Path.GetFileName(filePath);

                // Same rule as the reference pass: an empty keyword lets every remaining file
                // through.
                if (!string.IsNullOrEmpty(keyword)
                    && !keywordDisplay.Contains(keyword, StringComparison.OrdinalIgnoreCase)) continue;

                // The containing folder, not the file, is converted, so the display path ends at
                // the folder.
                var dir = Path.GetDirectoryName(filePath);

                // Workspace results leave IsReferenceTable and ReferenceProjectName at their
                // defaults.
                yield return new SearchNavigationModel.SearchResultItem
                {
                    Keyword = keywordDisplay,
                    FullPath = filePath,
                    RelativePath = ConvertToDisplayPath(dir, _workspaceRoot)
                };
            }

            #endregion ワークスペース内ファイル検索
        }

        /// <summary>
        /// 入力されたキーワードを含むSCPを検索する
        /// </summary>
        /// <param name="keyword">
        /// 入力されたキーワード
        /// </param>
        /// <returns>
        /// キーワードに合致したファイル/フォルダを順次yield returnするコレクション。
        /// 見つからない場合は0件のコレクションを返す。
        /// </returns>
        public IEnumerable<SearchNavigationModel.SearchResultItem> SearchFilesByKeyword(string keyword)
        {
            // Unlike SearchFiles, a blank or whitespace keyword returns nothing here, as does a
            // missing workspace root.
            if (string.IsNullOrWhiteSpace(_workspaceRoot) || !Directory.Exists(_workspaceRoot) || string.IsNullOrWhiteSpace(keyword))
            {
                // Returned eagerly; this method is not an iterator, so the whole scan below runs
                // during the call.
                return Enumerable.Empty<SearchNavigationModel.SearchResultItem>();
            }

            // 結果を記録するコレクション
            var results = new System.Collections.Concurrent.ConcurrentBag<SearchNavigationModel.SearchResultItem>();

            // .scpファイルをすべて取得
            var scpFiles = Directory.EnumerateFiles(_workspaceRoot, "*.scp", SearchOption.AllDirectories);

            // 並列処理
            Parallel.ForEach(
                scpFiles,
                new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount }, // 最大並列数を明示
                filePath =>
                    {
                        // Local to each file's delegate, so parallel files never share a counter;
                        // lines are counted from 1.
                        var lineNumber = 0;

                        // A file that fails partway keeps any matches already added before the
                        // failure.
                        try
                        {
                            // Streams the file line by line instead of loading it whole.
                            foreach (var line in File.ReadLines(filePath))
                            {
                                lineNumber++;

                                // キーワードが含まれているかチェック
                                if (!string.IsNullOrWhiteSpace(line) && line.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    // 一致した行を記録する
                                    results.Add(new SearchNavigationModel.SearchResultItem
                                    {
                                        Keyword = keyword,
                                        FullPath = filePath,
                                        LineNumber = lineNumber
                                    });
                                }
                            }
                        }
                        catch
                        {
                            // ファイルアクセスエラーは無視（アクセス権限なしなど）
                        }
                    }
                );

            // ConcurrentBag has no stable order, so results are sorted by path and then line
            // number. Parallel.ForEach has finished by now, so the bag is complete.
            return results
                .OrderBy(r => r.FullPath)
                .ThenBy(r => r.LineNumber);
        }

        /// <summary>
        /// フルパスをプロジェクトルートからの相対パスに変換する
        /// </summary>
        /// <param name="fullPath"></param>
        /// <param name="projectRoot"></param>
        /// <returns></returns>
        private string ConvertToDisplayPath(string fullPath, string projectRoot)
        {
            // Read once per call; only the exact value "ja" selects Japanese names.
            var language = AppSettingUtils.Language;

            // Blank input yields an empty display path instead of an exception from
            // GetRelativePath.
            if (string.IsNullOrWhiteSpace(fullPath) || string.IsNullOrWhiteSpace(projectRoot))
            {
                return string.Empty;
            }

            // ファイルを含むパスが渡されている場合は、フォルダのパスに変換する
            if (File.Exists(fullPath))
            {
                // Accepts a file path too by stepping up to its folder; the callers in this class
                // already pass folders.
                fullPath = Path.GetDirectoryName(fullPath);
            }

            // 相対パスを取得
            var relativePath = Path.GetRelativePath(projectRoot, fullPath);

            // プロジェクトフォルダ自身の場合、相対パスが空（.）になるため空文字にする
            if (string.IsNullOrEmpty(relativePath) || relativePath == ".")
            {
                // E.g. a folder equal to the root gives ".", which is shown as an empty path.
                return string.Empty;
            }

            // 必要に応じてディレクトリ名を日本語/英語に変換する
            var dirs = relativePath.Split(Path.DirectorySeparatorChar, StringSplitOptions.RemoveEmptyEntries);

            // プロジェクトの直下ファイルは先頭フォルダが必ず存在するため、インデックスが存在しない場合は空文字を返す
            if (dirs.Length == 0)
            {
                // Guard so dirs[0] below is never read from an empty array.
                return string.Empty;
            }

            // Stays null unless the first folder matches a known root folder name.
            var displayPath = default(string);
            // Only the first path segment is matched, and case is ignored.
            for (int i = 0; i < Common.ROOT_FOLDERS_NAMES.Count; i++)
            {
                if (dirs[0].Equals(Common.ROOT_FOLDERS_NAMES[i], StringComparison.OrdinalIgnoreCase))
                {// ROOT_FOLDERS_NAMES[] のいずれかのフォルダの場合

                    // E.g. segments ["X","a","b"] where X is ROOT_FOLDERS_NAMES[i] give the i-th
                    // display name joined with "a" and "b".
                    string projectFolderDisplayName = language == "ja" ? PROJECT_FOLDERS_DISPLAY_NAMES_JP[i] : PROJECT_FOLDERS_DISPLAY_NAMES_EN[i];

                    // 末尾までフォルダパスに含めるべき階層がなかった場合
                    if (dirs.Length == 1)
                    {
                        displayPath = $"{projectFolderDisplayName}";
                        break;
                    }

                    // The matched root is replaced by its display name and the deeper segments
                    // keep their real names.
                    displayPath = Path.Combine(projectFolderDisplayName, Path.Combine(dirs.Skip(1).ToArray()));

                    break;
                }
            }

            // A path whose first folder matches no known root is shown as empty.
            return displayPath ?? string.Empty;
        }

        /// <summary>
        /// 検索履歴を読み込む
        /// </summary>
        public void LoadSearchHistory(string currentWorkspaceRoot, List<ReferenceProject> listReferenceProject)
        {
            // Any failure below, such as malformed JSON or an unusable stored path, leaves the
            // history empty instead of throwing.
            try
            {
                var historyJson = AppSettingUtils.SearchNavigationHistory;
                // No stored history yet, so start with an empty list.
                if (string.IsNullOrEmpty(historyJson))
                {
                    _searchHistory = new List<SearchNavigationModel.SearchHistoryItem>();
                    return;
                }

                // Normalized with exactly one trailing separator so a root like "C:\ws" cannot
                // prefix-match "C:\ws2\file".
                var currentWsRoot = Path.GetFullPath(currentWorkspaceRoot).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

                var listRootFolder = new List<string>
                {
                    currentWsRoot
                };

                if (listReferenceProject.Count > 0)
                {
                    for (var i = 0; i < listReferenceProject.Count; i++)
                    {
                        var scpPath = listReferenceProject[i].MivenorPath;

                        var projectParentFolder = Path.GetDirectoryName(scpPath);

                        // Reference roots are the same 04_table folders that SearchFiles scans.
                        var refHistoryRoot = Path.Combine(projectParentFolder, "04_table");

                        if (Directory.Exists(refHistoryRoot))
                        {
                            // Added as built, without the full-path normalization and trailing
                            // separator applied to the workspace root.
                            listRootFolder.Add(refHistoryRoot);
                        }
                    }
                }

                // Keeps only entries under the current workspace or an existing reference root,
                // newest first. Entries dropped here are gone from memory, and the next save
                // overwrites the stored history with this filtered list.
                _searchHistory = JsonSerializer.Deserialize<List<SearchNavigationModel.SearchHistoryItem>>(historyJson)
                                ?.Where(h =>
                                {
                                    var fullPath = Path.GetFullPath(h.FullPath);

                                    return listRootFolder.Any(rootPath => fullPath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase));
                                })
                                .OrderByDescending(h => h.LastAccessed)
                                .ToList() ?? new List<SearchNavigationModel.SearchHistoryItem>();
            }
            catch
            {
                _searchHistory = new List<SearchNavigationModel.SearchHistoryItem>();
            }
        }

        /// <summary>
        /// 検索履歴を保存する
        /// </summary>
        public void SaveSearchHistory()
        {
            try
            {
                // Sorts newest first before trimming, so the oldest entries beyond
                // MAX_HISTORY_ITEMS are the ones dropped.
                _searchHistory = _searchHistory
                    .OrderByDescending(h => h.LastAccessed)
                    .Take(MAX_HISTORY_ITEMS)
                    .ToList();

                // Writes the whole list back to the app setting that LoadSearchHistory reads.
                AppSettingUtils.SearchNavigationHistory = JsonSerializer.Serialize(_searchHistory);
            }
            catch
            {
                // 保存に失敗してもアプリケーションは続行
            }
        }

        /// <summary>
        /// 履歴に追加する
        /// </summary>
        public void SaveToHistory(string displayName, string searchMode, string fullPath, string RelativePath, int lineNumber, bool isReferenceTable, string referenceProjectName)
        {
            try
            {
                // An entry counts as a duplicate when path, mode and line number all match, so
                // reopening a result moves it to the top instead of adding a copy.
                _searchHistory.RemoveAll(h =>
                    h.FullPath == fullPath &&
                    h.SearchMode == searchMode &&
                    h.LineNumber == lineNumber);

                // Inserted at the front with the current local time, so it sorts as the newest
                // entry.
                _searchHistory.Insert(0, new SearchNavigationModel.SearchHistoryItem
                {
                    Keyword = displayName,
                    SearchMode = searchMode,
                    DisplayName = displayName,
                    FullPath = fullPath,
                    RelativePath = RelativePath,
                    LineNumber = lineNumber,
                    LastAccessed = DateTime.Now,
                    IsReferenceTable = isReferenceTable,
                    ReferenceProjectName = referenceProjectName
                });

                // Every addition is persisted at once, which also applies the size limit.
                SaveSearchHistory();
            }
            catch
            {
                // 保存に失敗してもアプリケーションは続行
            }
        }

        /// <summary>
        /// 指定した履歴アイテムを削除する
        /// </summary>
        /// <param name="item">削除する履歴アイテム</param>
        public void RemoveHistoryItem(SearchNavigationModel.SearchResultItem item)
        {
            // Results that did not come from history have no HistoryId and are ignored.
            if (item.HistoryId == null) return;

            // Matches the result's HistoryId against each entry's Id, removing every entry that
            // shares it.
            _searchHistory.RemoveAll(h =>
                h.Id == item.HistoryId
                );

            // Persisted at once so the removal survives a reload.
            SaveSearchHistory();
        }

        /// <summary>
        /// 指定した検索モードの履歴を取得する
        /// </summary>
        /// <param name="mode">検索モード</param>
        /// <returns>指定したモードの履歴リスト（最新順）</returns>
        public IReadOnlyList<SearchNavigationModel.SearchHistoryItem> GetByMode(SearchNavigationModel.SearchMode mode, int maxItems)
        {
            // Mode is compared by its enum name, so entries match only when SaveToHistory was
            // given that exact string; at most maxItems newest entries are returned.
            return _searchHistory
                .Where(h => h.SearchMode == mode.ToString())
                .OrderByDescending(h => h.LastAccessed)
                .Take(maxItems)
                .ToList();
        }

        #endregion Public Method
    }
}
