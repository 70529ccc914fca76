/*
 * Carries one scheduled batch job's settings, with non-null defaults and a fresh GUID BatchId for
 * each new instance; TaskSchedulerService stores it as JSON in the task's Data and later finds
 * jobs by matching BatchId.
 */
using System;
using System.Collections.Generic;

namespace GarbeRa.Services.Impl;

public class DataTaskSchedulerModel
{
    public string BatchId { get; set; } = Guid.NewGuid().ToString();
    public string ProjectPath { get; set; } = string.Empty;
    public string ResultTask { get; set; } = string.Empty;
    public string NotificationTargetTable { get; set; } = string.Empty;
    public string EmailAddress { get; set; } = string.Empty;
    public string ResultMessage { get; set; } = string.Empty;
    public List<string> ListScript { get; set; } = new();
    public bool RunOnlyWhenUserLoggedIn { get; set; } = true;
    public string WindowsUserName { get; set; } = string.Empty;
    public string UserPassword { get; set; } = string.Empty;
}
