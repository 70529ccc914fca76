using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using Microsoft.Win32.SafeHandles;
using Microsoft.Win32.TaskScheduler;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Utils;
using Task = Microsoft.Win32.TaskScheduler.Task;

namespace GarbeRa.Services.Impl;

/// <summary>
/// Every job lives in the "GarbeRa" task folder and is recognised only by its registration Source,
/// so jobs from other tools in that folder are never listed, edited by id or returned.
/// </summary>
public sealed class TaskSchedulerService : ITaskSchedulerService, IBaseService
{
    private static TaskSchedulerService _instance;
    private const int LOGON32_LOGON_INTERACTIVE = 2; // Logon interactif (mot de passe requis)
    private const int LOGON32_PROVIDER_DEFAULT = 0;  // Provider standard
    readonly string _folderTask = "GarbeRa";
    readonly string _sourceRegistrationInfo = "GarbeRa.Batch";

    private TaskSchedulerService()
    {
    }

    /// <summary>
    /// The Task Scheduler is a Windows host. Elsewhere (Mono on Linux) TaskService's type initializer
    /// fails, and the half-built instances it leaves end the process when the finalizer reaches them,
    /// so it is not created there: the callers get the TypeInitializationException they handle.
    /// </summary>
    private static TaskService NewTaskService() =>
        Environment.OSVersion.Platform == PlatformID.Win32NT
            ? new TaskService()
            : throw new TypeInitializationException(typeof(TaskService).FullName, new PlatformNotSupportedException());
    #region Using in API
    
    // 🔥 Import LogonUser function
    [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool LogonUser(
        string lpszUsername,
        string lpszDomain,
        string lpszPassword,
        int dwLogonType,
        int dwLogonProvider,
        out SafeAccessTokenHandle phToken);

    /// <summary>
    /// Lazy singleton without locking; two threads reaching the first get at once can each build an
    /// instance.
    /// </summary>
    public static TaskSchedulerService Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TaskSchedulerService();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Gets all task
    /// </summary>
    /// <returns></returns>
    public List<Task> GetAllTask()
    {
        TaskService taskService;
        try
        {
            taskService = NewTaskService();
        }
        catch (TypeInitializationException)
        {
            // No Task Scheduler host (Mono on Linux): there are no scheduled jobs to list.
            return new List<Task>();
        }
        using var _ = taskService;
        // Filtering on Source keeps tasks placed in the folder by other means out of the list.
        return GetFolderContainingTasks(taskService).GetTasks()
            .Where(task => IsMivenorTask(task.Definition))
            .ToList();
    }

    public Task GetInfoTask(string taskName = null, string taskId = null)
    {
        TaskService taskService;
        try
        {
            taskService = NewTaskService();
        }
        catch (TypeInitializationException)
        {
            // No Task Scheduler host (Mono on Linux): the job is not found.
            return null;
        }
        using var _ = taskService;
        var tasks = GetFolderContainingTasks(taskService).GetTasks();

        Task taskInfo = null;

        if (!string.IsNullOrEmpty(taskName))
        {
            // A name match is returned only when it also passes IsMivenorTask below; the name wins
            // over taskId when both are given.
            taskInfo = tasks.FirstOrDefault(task => task.Name == taskName);
        }
        else if (taskId != null)
        {
            taskInfo = GetTaskByBatchId(taskId);
        }

        if (taskInfo != null)
        {
            if (!IsMivenorTask(taskInfo.Definition))
            {
                return null;
            }
            return taskInfo;
        }

        return null;
    }

    /// <exception cref="ServiceException"></exception>
    public void CreateTask(string taskName, IEnumerable<Trigger> listTrigger, DataTaskSchedulerModel dataTaskSchedulerModel)
    {
        TaskService taskService;
        try
        {
            taskService = NewTaskService();
        }
        catch (TypeInitializationException)
        {
            // No Task Scheduler host (Mono on Linux): the job cannot be registered.
            throw new ServiceException(new MIVENORResError { Detail = "001005-999" });
        }
        using var _ = taskService;
       
        
        var taskFolder = GetFolderContainingTasks(taskService);
        var tasks = taskFolder.GetTasks();
        // Check si la tâche existe déjà
        if (tasks.Any(task => task.Name == taskName))
        {
            // Names are unique per folder, so a duplicate is rejected before registration rather
            // than overwritten.
            throw new ServiceException(new MIVENORResError { Detail = "TaskScheduler.task_already_exists" });
        }

        var task = taskService.NewTask();
        task.RegistrationInfo.Source = _sourceRegistrationInfo;

        foreach (var trigger in listTrigger)
        {
            // Triggers are cloned because a Trigger instance can belong to only one definition;
            // adding the caller's object directly would tie it to this task.
            task.Triggers.Add((Trigger)trigger.Clone());
        }

        // Data is written before registering so the stored JSON carries the BatchId and ResultTask
        // read later.
        task.Data = JsonSerializer.Serialize(dataTaskSchedulerModel);
        string taskAction = GenerateActionString(dataTaskSchedulerModel);
        task.Actions.Add(new ExecAction("GarbeRa.UI.exe", taskAction,AppDomain.CurrentDomain.BaseDirectory));
        // Hidden keeps the job out of the default Task Scheduler view.
        task.Settings.Hidden = true;

        if (dataTaskSchedulerModel.RunOnlyWhenUserLoggedIn)
        {
            task.Principal.UserId = Environment.UserName;
            task.Principal.LogonType = TaskLogonType.InteractiveToken;

            // InteractiveToken needs no password; the job runs only while the current user is
            // logged on.
            taskFolder.RegisterTaskDefinition(
                taskName,
                task,
                TaskCreation.Create,
                null,  // Pas de mot de passe
                null,
                TaskLogonType.InteractiveToken,
                null);
        }
        else
        {
            task.Principal.UserId = Environment.UserName;
            task.Principal.LogonType = TaskLogonType.Password;

            // Password logon stores the credentials with the task so it can run while logged off;
            // a wrong password makes registration throw.
            taskFolder.RegisterTaskDefinition(
                taskName,
                task,
                TaskCreation.Create,
                Environment.UserName,
                dataTaskSchedulerModel.UserPassword,
                TaskLogonType.Password);
        }
    }

    public void EditTask(string taskName, string taskId, string resultTask, IEnumerable<Trigger> listTrigger, string action)
    {
        TaskService taskService;
        try
        {
            taskService = NewTaskService();
        }
        catch (TypeInitializationException)
        {
            // No Task Scheduler host (Mono on Linux): the job is not found.
            throw new ServiceException(new MIVENORResError { Detail = "TaskScheduler.task_not_found" });
        }
        using var _ = taskService;
        var taskFolder = GetFolderContainingTasks(taskService);
        var tasks = taskFolder.GetTasks();
        Task taskToEdit = null;

        // Chercher la tâche à modifier
        if (!string.IsNullOrEmpty(taskName))
        {
            taskToEdit = tasks.FirstOrDefault(task => task.Name == taskName);
        }
        else if (taskId != null)
        {
            taskToEdit = GetTaskByBatchId(taskId);
            if (taskToEdit != null)
            {
                // The batch-id path recovers the real name, because re-registration below is by
                // name.
                taskName = taskToEdit.Name;
            }
        }

        if (taskToEdit == null)
        {
            throw new ServiceException(new MIVENORResError { Detail = "TaskScheduler.task_not_found" });
        }

        var taskDefinition = taskToEdit.Definition;

        // Null means "leave unchanged"; an empty string is a valid value and is saved.
        if (resultTask != null) // Cas spécial null car on peut save String empty

        {
            // Assumes Data holds valid model JSON; a null result or bad JSON throws here.
            var scheduleModel = JsonSerializer.Deserialize<DataTaskSchedulerModel>(taskDefinition.Data);
            scheduleModel.ResultTask = resultTask;
            taskDefinition.Data = JsonSerializer.Serialize(scheduleModel);
        }
       
        if (listTrigger != null)
        {
            // A non-null list replaces every trigger; an empty list leaves the job with none.
            taskDefinition.Triggers.Clear();
            foreach (var trigger in listTrigger)
            {
                taskDefinition.Triggers.Add((Trigger)trigger.Clone());
            }
        }

        if (action != null)
        {
            taskDefinition.Actions.Clear();
            // A supplied action replaces the launcher action created by CreateTask with a
            // powershell.exe call.
            taskDefinition.Actions.Add(new ExecAction("powershell.exe", action));
        }

        // Re-registered with the logon type CreateTask chose; password logon needs the password
        // again, which the job's stored data holds.
        taskFolder.RegisterTaskDefinition(
            taskName,
            taskDefinition,
            TaskCreation.CreateOrUpdate,
            taskDefinition.Principal.UserId,
            taskDefinition.Principal.LogonType == TaskLogonType.Password ? JsonSerializer.Deserialize<DataTaskSchedulerModel>(taskDefinition.Data).UserPassword : null,
            taskDefinition.Principal.LogonType);
    }

    public void DeleteTask(string taskName)
    {
        TaskService taskService;
        try
        {
            taskService = NewTaskService();
        }
        catch (TypeInitializationException)
        {
            // No Task Scheduler host (Mono on Linux): there is no job to delete.
            return;
        }
        using var _ = taskService;
        TaskFolder taskFolder = GetFolderContainingTasks(taskService);
        Task task = taskFolder.GetTasks().FirstOrDefault(task => task.Name == taskName);

        if (task != null)
        {
            // A running instance is stopped first so deletion is not left with a live process.
            if (task.State == TaskState.Running)
            {
                task.Stop();
            }
            taskFolder.DeleteTask(taskName, exceptionOnNotExists: false);
        }
    }


    /// <param name="username"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    public bool ValidateWindowsUser(string username, string password,string domain = null)
    {
        SafeAccessTokenHandle safeTokenHandle;
        // Interactive logon type 2 checks the password for real; the handle is only needed to
        // prove success.
        bool isValid;
        try
        {
            isValid = LogonUser(username, domain, password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, out safeTokenHandle);
        }
        catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
        {
            // No advapi32 (Mono on Linux): the Windows account cannot be checked, so it does not pass.
            return false;
        }
        if (isValid)
        {
            safeTokenHandle.Dispose(); // Libère le handle si le mot de passe est bon
        }
        return isValid;
    }

    /// <summary>
    /// Calcule la prochaine date d'exécution à partir d'une liste de triggers sans créer de tâche visible
    /// </summary>
    /// <param name="triggers">Liste des triggers configurés</param>
    /// <returns>Prochaine DateTime d'exécution calculée</returns>
    public DateTime CalculateNextRunTime(IEnumerable<Trigger> triggers)
    {
        TaskService taskService;
        try
        {
            taskService = NewTaskService();
        }
        catch (TypeInitializationException)
        {
            // No Task Scheduler host (Mono on Linux): no next run time, which callers show as empty.
            return DateTime.MinValue;
        }
        using var _ = taskService;
        
        // 🔥 Créer une définition de tâche temporaire non-visible
        var tempTaskDef = taskService.NewTask();
        tempTaskDef.RegistrationInfo.Description = "TEMP_TASK_FOR_NEXT_RUN_CALC";
        tempTaskDef.Settings.Enabled = true;
        tempTaskDef.Settings.Hidden = true; // 🔥 Cachée
        tempTaskDef.Settings.DisallowStartIfOnBatteries = false;
        
        // 🔥 Ajouter les triggers
        foreach (var trigger in triggers)
        {
            tempTaskDef.Triggers.Add((Trigger)trigger.Clone());
        }
        
        // 🔥 Ajouter une action bidon
        tempTaskDef.Actions.Add(new ExecAction("powershell.exe", "-WindowStyle Hidden -Command \"exit\""));

        // A Guid name keeps concurrent previews from colliding in the root folder.
        string tempName = $"__TEMP_NEXT_RUN_{Guid.NewGuid()}";

        try
        {
            // 🔥 Enregistrer temporairement dans le dossier racine
            var task = taskService.RootFolder.RegisterTaskDefinition(
                tempName, 
                tempTaskDef, 
                TaskCreation.CreateOrUpdate, 
                null, // user
                null, // password
                TaskLogonType.InteractiveToken);

            return task.NextRunTime;
        }
        finally
        {
            // 🔥 Nettoyer la tâche temporaire
            taskService.RootFolder.DeleteTask(tempName, exceptionOnNotExists: false);
        }
    }

    public async System.Threading.Tasks.Task UpdateAllTaskWorkingDirectory()
    {
        try
        {
            // Met à jour les workingDirectory de toutes les tâches pour correspondre au chemin actuel de l'exe
            var listTask = GetAllTask();
            using var taskService = NewTaskService();
            TaskFolder taskFolder = GetFolderContainingTasks(taskService);
            foreach (var task in listTask)
            {
                var updated = false;
                // Jobs launch GarbeRa.UI.exe relative to this folder, so after the program moves
                // each action is pointed at the current location.
                var currentFolder = AppDomain.CurrentDomain.BaseDirectory;
                foreach (var action in task.Definition.Actions)
                {
                    if (action is ExecAction exec && exec.WorkingDirectory != currentFolder)
                    {
                        exec.WorkingDirectory = currentFolder;
                        updated = true;
                    }
                }
                if (updated)
                {
                    // Only changed jobs are re-registered.
                    taskFolder.RegisterTaskDefinition(task.Name, task.Definition);
                }
            }
        }
        catch (Exception ex)
        {
            // Failures are logged rather than rethrown, so a caller never sees an exception from
            // this method.
            IHandleLogService _handleLogService = ServiceProvider.GetService<IHandleLogService>();
            await _handleLogService.CreateLogErrorFile(ex.Message, "1.0.0");
            await _handleLogService.SendUserLog(LogFolder.LogError.ToString());
        }
    }

    #endregion
    #region internal function
    /// <summary>
    /// Create or get folder for task
    /// </summary>
    /// <param name="taskService"></param>
    /// <returns></returns>
    private TaskFolder GetFolderContainingTasks(TaskService taskService)
    {
        //or get, if exist then skip
        var folder = taskService.GetFolder("\\" + _folderTask);
        
        // GetFolder on an absent folder is expected to give null here; the folder is then created
        // on first use.
        if (folder == null)
        {
            folder = taskService.RootFolder.CreateFolder(_folderTask);
        }

        return folder;
    }
    
    private bool IsMivenorTask(TaskDefinition td)
    {
        if (td.RegistrationInfo.Source == _sourceRegistrationInfo)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Récupère une tâche par son ID dans les données de la tâche
    /// </summary>
    /// <param name="batchId">ID de la tâche recherché</param>
    /// <returns>La tâche trouvée ou null</returns>
    private Task GetTaskByBatchId(string batchId)
    {
        using var taskService = NewTaskService();
        var tasks = GetFolderContainingTasks(taskService).GetTasks();
        
        foreach (var task in tasks)
        {
            // Vérifie si c'est une tâche de notre système
            if (IsMivenorTask(task.Definition))
            {
                string serializeDataTask = task.Definition.Data;
                DataTaskSchedulerModel res;
                try
                {
                    res = JsonSerializer.Deserialize<DataTaskSchedulerModel>(serializeDataTask);
                }
                catch
                {
                    // Tasks with unreadable Data are skipped instead of aborting the search.
                    continue;
                }

                // The first matching task wins if two share a BatchId.
                if (res?.BatchId == batchId)
                {
                    return task;
                }
            }
        }
        
        return null; // Tâche non trouvée
    }
    #endregion

    private static string GenerateActionString(DataTaskSchedulerModel dataTaskSchedulerModel)
    {
        var batchId = dataTaskSchedulerModel.BatchId;
        var projectPath = dataTaskSchedulerModel.ProjectPath;
        // Each script is wrapped in quotes; a quote inside a script path is not escaped.
        var scriptArg = string.Join(" ", dataTaskSchedulerModel.ListScript.Select(s => $"\"{s}\""));
        // Build taskAction via interpolation for readability
        var batchIdArg = !string.IsNullOrEmpty(batchId) ? $"-MIVENOR_BATCH_ID {batchId} " : "";
        return $"----fromBatchMivenor---- {batchIdArg}-project \"{projectPath}\" -script {scriptArg}"; 
    }
}
