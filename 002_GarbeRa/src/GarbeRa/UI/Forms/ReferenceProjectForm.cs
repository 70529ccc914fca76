/*
 * Collects a reference project's name and the path to a .mivenor file, and checks both. It then
 * either adds a new ReferenceProject row or, when opened from the reference manager, returns the
 * new values through CommandOptions. Load fills the two text boxes from CommandOptions' old
 * values, and the browse button fills the path box. The confirm handler runs its checks in order
 * and stops at the first failure with an error message. The _isCloseByUser flag links the confirm
 * handler and FormClosing, since only closes made while it is still true ask the user to confirm.
 */
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;
using Microsoft.EntityFrameworkCore;

namespace GarbeRa.UI.Forms;
public partial class ReferenceProjectForm : Form
{
    /// <summary>
    /// When true, the form edits an existing entry. CommandOptions must then be set: its old values
    /// let a name or path that is already taken pass when it belongs to this entry, and the results
    /// go back through it rather than the database.
    /// </summary>
    public bool FromReferenceManagerForm { get; set; }
    public CommandOptionsReferenceProjectModel CommandOptions { get; set; }

    /// <summary>
    /// Starts true so that the window close button, Cancel or ESC asks for confirmation.
    /// </summary>
    private bool _isCloseByUser = true;
    private readonly IEventBusService _eventBusService = ServiceProvider.GetService<IEventBusService>();

    public ReferenceProjectForm()
    {
        InitializeComponent();
        MaximizeBox = false;
        this.AddCloseWhenPressESC();
    }

    private void ReferenceProjectForm_Load(object sender, EventArgs e)
    {
        // CommandOptions can be null in add mode, and the boxes then keep their empty designer
        // values.
        if (CommandOptions != null)
        {
            mivenorTxtNameReference.Value = CommandOptions.ReferenceProjectNameOld;
            mivenorTxtPath.Value = CommandOptions.MivenorPathOld;
        }
    }

    private async void BtnConfirm_Click(object sender, EventArgs e)
    {
        try
        {
            var referenceName = mivenorTxtNameReference.Value.Trim();
            if (string.IsNullOrEmpty(referenceName))
            {
                MessageUtil.ShowErrorMessage(Languages._999_999_989);
                return;
            }
            // The 64-character limit applies to the trimmed name, which is also the message
            // parameter.
            if (referenceName.Length > 64)
            {
                ServiceException serEx = new ServiceException(new MIVENORResError()
                {
                    Detail = "020020-078",
                    ErrorParam = new List<string>() { referenceName }
                });
                MessageUtil.ShowErrorMessage(serEx.GetMessage());
                return;
            }
            // Only the first special character found is reported.
            foreach (char c in referenceName)
            {
                if (Common.SPECIAL_CHARACTERS.Contains(c.ToString()))
                {
                    ServiceException serEx = new ServiceException(new MIVENORResError()
                    {
                        Detail = "Message_Error_Special_Char",
                        ErrorParam = new List<string>() { c.ToString() }
                    });
                    MessageUtil.ShowErrorMessage(serEx.GetMessage());
                    return;
                }
            }

            // Opens the current project's database, and the context is disposed on every exit from
            // this block, including the early returns.
            using (AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                if (await appContext.ReferenceProjects.AsNoTracking().FirstOrDefaultAsync(t => t.ProjectName == referenceName) != null)
                {
                    bool isUnique = false;
                    if (FromReferenceManagerForm)
                    {
                        // In edit mode a taken name is accepted only when it exactly equals the
                        // old name, with case counting. Renaming to another entry's name therefore
                        // fails.
                        isUnique = CommandOptions.ReferenceProjectNameOld == referenceName;
                    }

                    if (!isUnique)
                    {
                        MessageUtil.ShowErrorMessage(Languages.ReferenceProjectForm_ProjectNameExists);
                        return;
                    }
                }

                // The extension check is case-sensitive, so ".MIVENOR" is rejected.
                if (Path.GetExtension(mivenorTxtPath.Value) != ".mivenor" || !File.Exists(mivenorTxtPath.Value))
                {
                    MessageUtil.ShowErrorMessage(Languages.Batch_path_project_error);
                    return;
                }

                // Forward slashes become backslashes before every comparison, so "C:/p/a.mivenor"
                // and "C:\p\a.mivenor" match. This normalized form is also the one stored.
                var mivenorPath = mivenorTxtPath.Value.Replace("/", "\\");
                if (mivenorPath == AppSettingUtils.LastProjectPath.Replace("/", "\\"))
                {
                    MessageUtil.ShowErrorMessage(Languages.ReferenceProjectForm_NotReferenceCurrentProject);
                    return;
                }

                var refName = await appContext.ReferenceProjects.AsNoTracking().FirstOrDefaultAsync(t => t.MivenorPath == mivenorPath);
                if (refName != null)
                {
                    bool isMivenorPathUnique = false;
                    if (FromReferenceManagerForm)
                    {
                        isMivenorPathUnique = CommandOptions.MivenorPathOld.Equals(mivenorPath, StringComparison.OrdinalIgnoreCase);
                    }

                    if (!isMivenorPathUnique)
                    {
                        ServiceException serEx = new ServiceException(new MIVENORResError()
                        {
                            Detail = "ReferenceProjectForm.MivenorPathExists",
                            ErrorParam = new List<string>() { refName.ProjectName, mivenorTxtPath.Value }
                        });
                        MessageUtil.ShowErrorMessage(serEx.GetMessage());
                        return;
                    }
                }

                if (FromReferenceManagerForm)
                {
                    // Edit mode writes nothing to the database. The new values are only placed in
                    // CommandOptions and signalled by DialogResult OK.
                    CommandOptions.ReferenceProjectNameNew = referenceName;
                    CommandOptions.MivenorPathNew = mivenorPath;

                    // Cleared before DialogResult is set: Mono closes a modal form (FormClosing,
                    // as a user's close) as soon as DialogResult is set.
                    _isCloseByUser = false;
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    var referenceProject = new ReferenceProject()
                    {
                        MivenorPath = mivenorPath,
                        ProjectName = referenceName,
                    };
                    // Add mode inserts the row, saves it, and then posts "RefreshTreeNode" on the
                    // event bus.
                    await appContext.ReferenceProjects.AddAsync(referenceProject);
                    await appContext.SaveChangesAsync();
                    _eventBusService.PostEvent(false, "RefreshTreeNode");
                }


                // Clearing the flag makes FormClosing skip the confirmation prompt for this close.
                _isCloseByUser = false;
                this.Close();
            }
        }
        catch (Exception ex)
        {
            // An exception whose inner exception comes from System.Net.Sockets is swallowed
            // without a message. Any other exception is rethrown from this async void handler.
            if (ex.InnerException?.Source != "System.Net.Sockets")
            {
                throw;
            }
        }

    }

    private void BtnCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void btnBrowser_Click(object sender, EventArgs e)
    {
        // Cancelling the file dialog leaves the path box unchanged.
        var projectSerivce = ServiceProvider.GetService<IProjectService>();
        OpenFileDialog openFileDialog = new OpenFileDialog
        {
            InitialDirectory = projectSerivce.GetInitialDirectory(),
            Filter = Languages._010005_020_030 + " (*.mivenor)|*.mivenor",
            FilterIndex = 1,
            Title = Languages._010005_020_031
        };
        if (openFileDialog.ShowDialog() == DialogResult.OK)
        {
            mivenorTxtPath.Value = openFileDialog.FileName;
        }
    }

    private void ProjectReferenceForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Other close reasons pass through untouched. While the flag is still true, answering No
        // in the confirm box cancels the close.
        if (e.CloseReason == CloseReason.UserClosing)
        {
            if (_isCloseByUser)
            {
                e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
            }
            else
                e.Cancel = false;
        }
    }

    private void panelFooter_Paint(object sender, PaintEventArgs e)
    {
    }
}
