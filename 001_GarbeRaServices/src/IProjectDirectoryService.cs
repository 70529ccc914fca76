/*
 * Declares project-tree operations. They cover listing ProjectDirectoryInfo nodes, creating
 * folders and scripts, renaming, removing, copy-paste and drag-drop, and name-existence checks.
 * They also remember the last project path and expanded node ids and handle dropped files. Most
 * members are async, while the expanded-id, project-path, dropped-file, recursive-listing,
 * directory name-check and distinct-rename members are synchronous.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IProjectDirectoryService : IBaseService
    {
        // Directory
        Task<List<ProjectDirectoryInfo>> GetListProjectDirectory();

        Task DragDropDirectory(List<ProjectDirectoryInfo> dragNodes, ProjectDirectoryInfo dropNode);

        bool CheckNameExistOnDirectory(string path, string name, bool isFile);

        /// <summary>
        /// ModifyType is nested in Impl.ProjectDirectoryService, so this interface depends on that
        /// implementation class.
        /// </summary>
        Task<bool> CheckNameExist(string path, string name, ObjectType objectType, Impl.ProjectDirectoryService.ModifyType modifyType, bool isFile);

        Task CreateFolder(string path, string name, bool isReplace, ObjectType type);

        List<int> GetLastIdsNodeExpanded(string path);

        void SetLastProjectPath(string Path);

        void SetLastIdsNodeExpanded(List<int> Ids);

        /// <summary>
        /// The public modifier on these members changes nothing, since interface members are public
        /// by default.
        /// </summary>
        public Task CreateScript(string path, string name, bool isReplace);

        /// <summary>
        /// removeTable defaults to the empty string, so callers may leave it out.
        /// </summary>
        public Task Rename(string path, string name, bool isReplace, bool isDirectory, ObjectType typeNode, string removeTable = "");

        public Task Remove(List<DirModelReq> model);

        public Task CopyPaste(List<DirModelReq> copies, DirModelReq paste);

        Task RenameDuplicateFileInProject(ObjectType typeForder);
        Task RefreshNavigation(List<NodeObjectDiff> diffNodes);
        bool HandleFileDropProject(string[] files, string typeFolderDropFile);
        /// <summary>
        /// parrent defaults to null, so callers may pass only the path.
        /// </summary>
        List<ProjectDirectoryInfo> GetDirectoryRecursive(string path, ProjectDirectoryInfo parrent = null);
        Task CheckFileStructureMivenor(string pathFile);
        void RenameDuplicateFileDistinct(ObjectType typeForder);
    }
}
