/*
 * Declares project-level operations: creating a project at a path, reading the initial directory
 * and project uuid, updating the project path, and creating, editing, deleting and reading
 * ReferenceProject entries by project name.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IProjectService : IBaseService
    {
        Task<string> CreateProject(string projectPath);

        string GetInitialDirectory();

        Task UpdateProjectPath(string path);

        Task<List<ReferenceProject>> GetAllReferenceProject();

        Task<ReferenceProject> GetReferenceProjectByProjectName(string projectName);

        Task CreateReferenceProject(CommandOptionsReferenceProjectModel referenceProjectModel);

        Task EditReferenceProject(CommandOptionsReferenceProjectModel referenceProjectModel);

        Task DeleteReferenceProject(string projectName);

        Task<string> GetProjectUuid();
    }
}
