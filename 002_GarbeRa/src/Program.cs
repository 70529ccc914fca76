using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms.Welcome;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;
using Services;

namespace GarbeRa.UI
{
    /// <summary>
    /// Start of GarbeRa. With arguments it runs a project's scripts without the UI
    /// (MIVENORBatchConsole). Without, it sets up the application, runs the licence check and,
    /// only when that passes, opens the home menu. Each step is its own method, so a try or a test
    /// can begin behind the check with SetUp and OpenHomeMenu.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Set once the user has confirmed closing the main window; the scripts are then saved and
        /// the application exits without asking again.
        /// </summary>
        public static bool closeAppOnSave = false;

        /// <summary>
        /// First argument of the scheduled task's action (TaskSchedulerService.GenerateActionString).
        /// </summary>
        private const string FROM_BATCH_PARAM = "----fromBatchMivenor----";
        /// <summary>
        /// Followed by the batch id that selects the scheduled-task mode of the batch console.
        /// </summary>
        private const string BATCH_ID_PARAM = "-MIVENOR_BATCH_ID";

        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                RunBatch(args);
                return;
            }

            SetUp();
            APIUtils.CheckUseProxy().GetAwaiter().GetResult();
            LoginResModel loginRes = CheckLicence();
            if (loginRes == null)
            {
                return;
            }
            OpenHomeMenu(loginRes);
            // No form owns the message loop: the home menu and the main window replace each other,
            // and whichever the user closes last exits the application.
            Application.Run();
        }

        /// <summary>
        /// Sets up the application, registers the services and loads the language.
        /// </summary>
        public static void SetUp()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The UI's own services go first: Register() fills the services' fields of these types.
            ServiceProvider.Register<IWebService, WebService>();
            ServiceProvider.Register<IUIService, UIService>();
            ServiceProvider.Register<ILanguageService, LanguageService>();
            ServiceProvider.Register<IMailService, MailService>();
            ServiceProvider.Register();
            LanguageUtils.LoadLanguage();
            AppSettingUtils.AppStartTime = DateTime.UtcNow.ToFileTimeUtc().ToString();
            ServiceProvider.GetService<IWebService>().Start().GetAwaiter().GetResult();
        }

        /// <summary>
        /// From a console: "-project &lt;file&gt; -script &lt;names&gt;" or "-help". From a scheduled task:
        /// "----fromBatchMivenor---- [-MIVENOR_BATCH_ID &lt;id&gt;] -project &lt;file&gt; -script &lt;names&gt;".
        /// The batch console skips its first argument and registers the UI's services itself.
        /// </summary>
        public static void RunBatch(string[] args)
        {
            AppSettingUtils.AppStartTime = DateTime.UtcNow.ToFileTimeUtc().ToString();

            var paramBatch = args.ToList();
            string scheduleTaskId = null;
            int indexBatchId = paramBatch.IndexOf(BATCH_ID_PARAM);
            if (indexBatchId >= 0 && indexBatchId + 1 < paramBatch.Count)
            {
                scheduleTaskId = paramBatch[indexBatchId + 1];
                paramBatch.RemoveRange(indexBatchId, 2);
            }
            if (paramBatch[0] != FROM_BATCH_PARAM)
            {
                paramBatch.Insert(0, Application.ExecutablePath);
            }

            var batchConsole = new MIVENORBatchConsole(paramBatch.ToArray(), scheduleTaskId);
            batchConsole.RunBatchAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// The licence check: the second-time login when a login is stored, else the first-time
        /// login with the name and password the user gives. On a refusal it shows the service's
        /// message and returns null.
        /// </summary>
        public static LoginResModel CheckLicence()
        {
            IAuthencationService authencationService = ServiceProvider.GetService<IAuthencationService>();
            try
            {
                // The login runs off the UI thread: once a form exists, this thread's
                // synchronization context would wait for itself.
                if (authencationService.IsLogged())
                {
                    return Task.Run(() => authencationService.CheckAuthencationSecondTimeLogin(AppConstant.APPLICATION_VERSION)).GetAwaiter().GetResult();
                }
                using (var loginForm = new LoginForm())
                {
                    if (loginForm.ShowDialog() != DialogResult.OK)
                    {
                        return null;
                    }
                    string userName = loginForm.UserName;
                    string password = loginForm.Password;
                    return Task.Run(() => authencationService.CheckAuthencationFirstTimeLogin(userName, password, AppConstant.APPLICATION_VERSION)).GetAwaiter().GetResult();
                }
            }
            catch (ServiceException ex)
            {
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            catch (HttpRequestException)
            {
                MessageUtil.ShowErrorMessage(Languages.Error_Message_Network_Login);
            }
            catch (Exception)
            {
                MessageUtil.ShowErrorMessage(Languages._001005_999);
            }
            return null;
        }

        /// <summary>
        /// Shows the home menu with what the login returned (nothing when loginRes is null).
        /// </summary>
        public static DefaultMenuForm OpenHomeMenu(LoginResModel loginRes = null)
        {
            DefaultMenuForm defaultMenuForm = new DefaultMenuForm()
            {
                VersionListModel = loginRes?.VersionList ?? [],
                UserInfoReadMessageListModel = loginRes?.UserInfoReadMessageList ?? [],
                UserRanking = loginRes?.UserRanking
            };
            defaultMenuForm.Show();
            return defaultMenuForm;
        }
    }

    /// <summary>
    /// Asks for the name and password of the first-time login.
    /// </summary>
    internal class LoginForm : Form
    {
        private readonly TextBox txtUserName = new TextBox();
        private readonly TextBox txtPassword = new TextBox() { UseSystemPasswordChar = true };

        public string UserName => txtUserName.Text;
        public string Password => txtPassword.Text;

        public LoginForm()
        {
            Text = "GARBERA";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(480, 170);

            var lblUserName = new Label() { Text = Languages.DefaultForm_UserInfo_UserId, Location = new Point(12, 12), AutoSize = true };
            var lblPassword = new Label() { Text = Languages.DefaultForm_Login_Password, Location = new Point(12, 66), AutoSize = true };
            txtUserName.SetBounds(12, 32, 456, 24);
            txtPassword.SetBounds(12, 86, 456, 24);
            var btnOk = new Button() { Text = Languages.MessageBox_ButtonOkText, DialogResult = DialogResult.OK, AutoSize = true, MinimumSize = new Size(85, 30) };
            var btnCancel = new Button() { Text = Languages.MessageBox_ButtonCancelText, DialogResult = DialogResult.Cancel, AutoSize = true, MinimumSize = new Size(85, 30) };
            var pnlButtons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, WrapContents = false, Height = 44, Padding = new Padding(6) };
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnOk });
            Controls.AddRange(new Control[] { lblUserName, txtUserName, lblPassword, txtPassword, pnlButtons });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }
}
