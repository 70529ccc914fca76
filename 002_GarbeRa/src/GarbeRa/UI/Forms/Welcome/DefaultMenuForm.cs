using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;
using Utils;

namespace GarbeRa.UI.Forms.Welcome
{
    /// <summary>
    /// Home menu: create a project, open a project or the recent one, and see the user
    /// information and the messages. Opening a project closes this form and shows MainForm on it.
    /// </summary>
    public partial class DefaultMenuForm : Form
    {
        public int IndexLanguageSelectOS { get; set; }
        public List<string> ListLanguageInstall { get; set; }
        public List<VersionListModel> VersionListModel { get; set; } = [];
        public List<UserInfoReadMessageListModel> UserInfoReadMessageListModel { get; set; } = [];
        public RankingModel UserRanking { get; set; }

        /// <summary>
        /// Cleared just before this form closes to open MainForm, so that close does not exit the
        /// application.
        /// </summary>
        private bool _isCloseApp = true;

        public DefaultMenuForm()
        {
            InitializeComponent();
            btnCreateProject.Text = Languages._010005_020_035;
            btnOpenProject.Text = Languages._010005_020_031;
            lblRecentProject.Text = Languages.DefaultForm_RecentProject_Label;
        }

        private void DefaultMenuForm_Load(object sender, EventArgs e)
        {
            // The read-message list goes first: the version list setter shades the rows read.
            tableUserInfo.UserInfoReadMessageListModel = UserInfoReadMessageListModel;
            tableUserInfo.VersionListModel = VersionListModel;
            tableUserInfo.UserRanking = UserRanking;

            if (!string.IsNullOrEmpty(AppSettingUtils.LastProjectPath) && File.Exists(AppSettingUtils.LastProjectPath))
            {
                linkRecentProject.Text = Path.GetFileNameWithoutExtension(AppSettingUtils.LastProjectPath);
                toolTip.SetToolTip(linkRecentProject, AppSettingUtils.LastProjectPath);
            }
            else
            {
                linkRecentProject.Visible = false;
            }
        }

        private async void BtnCreateProject_Click(object sender, EventArgs e)
        {
            try
            {
                var projectService = ServiceProvider.GetService<IProjectService>();

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.InitialDirectory = projectService.GetInitialDirectory();
                saveFileDialog.Filter = Languages._010005_020_030 + " (*.mivenor)|*.mivenor";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.Title = Languages._010005_020_035;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    var tableService = ServiceProvider.GetService<ITableService>();
                    if (!FunctionUtils.ValidatePathLength(saveFileDialog.FileName, false))
                    {
                        return;
                    }
                    // The project name must also be a valid field name.
                    tableService.CheckInvalidFieldName(new List<string> { Path.GetFileNameWithoutExtension(saveFileDialog.FileName) });

                    string newProjectPath = await projectService.CreateProject(saveFileDialog.FileName);

                    AppSettingUtils.LastOpenProjectPath = saveFileDialog.FileName.Replace(Path.GetFileName(newProjectPath), string.Empty);
                    OpenMainForm(newProjectPath, Path.GetFileNameWithoutExtension(saveFileDialog.FileName));
                }
            }
            catch (ServiceException ex)
            {
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
        }

        private void BtnOpenProject_Click(object sender, EventArgs e)
        {
            var projectService = ServiceProvider.GetService<IProjectService>();
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = projectService.GetInitialDirectory();
            openFileDialog.Filter = Languages._010005_020_030 + " (*.mivenor)|*.mivenor";
            openFileDialog.FilterIndex = 1;
            openFileDialog.Title = Languages._010005_020_031;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                OpenProject(openFileDialog.FileName);
            }
        }

        private void LinkRecentProject_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenProject(AppSettingUtils.LastProjectPath);
        }

        /// <summary>
        /// Same checks as MainForm's open: a project open in another instance is refused, and a
        /// broken project structure gives the generic message.
        /// </summary>
        private async void OpenProject(string projectPath)
        {
            if (FunctionUtils.check_project_open(projectPath))
            {
                MessageUtil.ShowErrorMessage(Languages.Warning_Message_Project_Opened);
                return;
            }
            try
            {
                var directoryService = ServiceProvider.GetService<IProjectDirectoryService>();
                await directoryService.CheckFileStructureMivenor(projectPath);
            }
            catch (Exception)
            {
                MessageUtil.ShowErrorMessage(Languages._020020_233);
                return;
            }

            // Two levels are removed, the file name and then the folder named after the project.
            string projectDirectoryName = Path.GetFileName(projectPath).Replace(".mivenor", string.Empty) + "\\";
            AppSettingUtils.LastOpenProjectPath = projectPath.Replace(Path.GetFileName(projectPath), string.Empty).Replace(projectDirectoryName, string.Empty);
            OpenMainForm(projectPath, Path.GetFileNameWithoutExtension(projectPath));
        }

        private void OpenMainForm(string projectPath, string projectName)
        {
            // The per-project selections are reset so the main window restores nothing from
            // another project.
            AppSettingUtils.LastOpenTable = string.Empty;
            AppSettingUtils.SelectFileScript = string.Empty;
            AppSettingUtils.AnalysisNumber = string.Empty;
            AppSettingUtils.AnalysisScenario = string.Empty;
            MainForm mainForm = new MainForm();
            mainForm.IndexLanguageSelectOS = this.IndexLanguageSelectOS;
            mainForm.ListLanguageInstall = this.ListLanguageInstall;
            mainForm.VersionListModel = this.VersionListModel ?? [];
            mainForm.UserInfoReadMessageListModel = this.UserInfoReadMessageListModel ?? [];
            mainForm.RankingUser = this.UserRanking;
            mainForm.ProjectPath = projectPath;
            AppRunningInfo.GetInstance().UserLogProjectName = projectName;

            _isCloseApp = false;
            this.Close();
            mainForm.Show();

            // Written once the main window has loaded the project, which makes it the last
            // project: the log reads the project's scripts from there.
            var logService = ServiceProvider.GetService<IHandleLogService>();
            string member_id = this.UserRanking != null ? this.UserRanking.GroupName : "";
            logService?.WriteUserLogFile(LogActionType.OPEN_PROJECT.ToString(), new LogCommandModel(), member_id);
        }

        private void DefaultMenuForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_isCloseApp)
            {
                Application.Exit();
            }
        }
    }
}
