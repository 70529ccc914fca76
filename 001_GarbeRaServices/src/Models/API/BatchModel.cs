using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    /// <summary>
    /// Settings for creating, renaming or changing a scheduled batch through Windows Task
    /// Scheduler.
    /// </summary>
    public class CommandOptionsBatchSettingsModel
    {
        public HandleBatchBtn HandleBatch { get; set; }
        /// <summary>
        /// Đường dẫn project
        /// </summary>
        public string ProjectPath { get; set; } = string.Empty;
        /// <summary>
        /// Đổi tên tên batch
        /// </summary>
        public string BatchNameOld { get; set; } = string.Empty;
        /// <summary>
        /// Đổi tên tên batch mới
        /// </summary>
        public string BatchNameNew { get; set; } = string.Empty;
        /// <summary>
        /// Table thông báo
        /// </summary>
        public string NotificationTargetTable { get; set; } = string.Empty;
        /// <summary>
        /// Email thông báo
        /// </summary>
        public string EmailAddress { get; set; } = string.Empty;
        /// <summary>
        /// Mail thông báo kết quả
        /// </summary>
        public string ResultMessage { get; set; } = string.Empty;
        /// <summary>
        /// Danh sách command
        /// </summary>
        public List<string> ListScript { get; set; } = new List<string>();
        /// <summary>
        /// Chỉ chạy khi người dùng đăng ký
        /// </summary>
        public bool RunOnlyWhenUserLoggedIn { get; set; } = true;
        /// <summary>
        /// windows account name
        /// </summary>
        public string WindowsUserName { get; set; } = string.Empty;
        /// <summary>
        /// Held as plain text in memory and passed to the scheduler when the task is registered.
        /// </summary>
        public string UserPassword { get; set; } = string.Empty;
        /// <summary>
        /// List trigger
        /// </summary>
        public List<Trigger> ListTrigger { get; set; } = new List<Trigger>();
    }

    public class BatchMailModel
    {
        /// <summary>
        /// 接続先のemail
        /// </summary>
        [JsonPropertyName("ToMail")]
        public List<string> Email { get; set; }
        public string Subject { get; set; }
        public string Content { get; set; }
    }
    /// <summary>
    /// Tham chiếu project
    /// </summary>
    public class CommandOptionsReferenceProjectModel
    {
        /// <summary>
        /// HandleBatchBtn is reused to choose the action on the project reference, not only for
        /// batches.
        /// </summary>
        public HandleBatchBtn Action {  get; set; } 
        /// <summary>
        /// Name project cũ
        /// </summary>
        public string ReferenceProjectNameOld { get; set; } = string.Empty;
        /// <summary>
        /// Name project新
        /// </summary>
        public string ReferenceProjectNameNew { get; set; } = string.Empty;
        /// <summary>
        /// Path Mivenor
        /// </summary>
        public string MivenorPathOld { get; set; } = string.Empty;
        /// <summary>
        /// MivenorPath move cũ
        /// </summary>
        public string MivenorPathNew { get; set; } = string.Empty;
    }
}
