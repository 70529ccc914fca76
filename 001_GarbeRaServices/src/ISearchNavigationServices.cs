/*
 * Declares file search with history. Initialize takes a workspace root and extensions to ignore,
 * and both search methods return SearchResultItem sequences. History items are loaded, saved,
 * added, removed and read back by SearchMode.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services;

public interface ISearchNavigationServices : IBaseService
{
    void Initialize(string workspaceRoot, string[] ignoreExtensions);

    IEnumerable<SearchNavigationModel.SearchResultItem> SearchFiles(
        string keyword,
        List<ReferenceProject> listReferenceProject);

    IEnumerable<SearchNavigationModel.SearchResultItem> SearchFilesByKeyword(string keyword);
    
    void LoadSearchHistory(string workspaceRoot, List<ReferenceProject> listReferenceProject);

    void SaveSearchHistory();

    void RemoveHistoryItem(
        SearchNavigationModel.SearchResultItem item);

    /// <summary>
    /// Only tableName, v and fullPath are required; the rest default to empty strings, 0 or false.
    /// </summary>
    void SaveToHistory(
        string tableName,
        string v,
        string fullPath,
        string RelativePath = "",
        int lineNumber = 0,
        bool isReferenceTable = false,
        string referenceProjectName = "");
    
    /// <summary>
    /// maxItems defaults to 10 when not given.
    /// </summary>
    IReadOnlyList<SearchNavigationModel.SearchHistoryItem> GetByMode(
        SearchNavigationModel.SearchMode mode,
        int maxItems = 10);
}
