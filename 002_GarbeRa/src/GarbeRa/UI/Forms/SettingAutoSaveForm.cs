/*
 * Edits application settings kept in AppSettingUtils: automatic saving of log scripts, the page
 * size for table chunks, decimal bit precision and whether blank dates are shown. Load copies the
 * stored values into the controls, and Confirm validates them, writes them back and closes the
 * form. The _isCloseByUser flag links Confirm to FormClosing: a close by Cancel or the title bar
 * asks the user to confirm, while the close that follows a successful Confirm does not.
 */
using System;
using System.Windows.Forms;
using log4net;
using GarbeRa.Services.Utils;
using GarbeRa.Services.Exceptions;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    public partial class SettingAutoSaveForm : Form
    {

        /// <summary>
        /// Only BtnConfirm_Click clears this, just before it calls Close, so that close skips the
        /// confirmation prompt.
        /// </summary>
        private bool _isCloseByUser = true; //Dispose from user is true
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Close reaches SettingAutoSave_FormClosing as a user close with the flag still true,
            // so the user is asked to confirm, and answering No keeps the form open.
            this.Close();
        }
        public SettingAutoSaveForm()
        {
            InitializeComponent();
            tabPageLogScript.Text = GarbeRa.UI.Properties.Languages.LogScriptText;
            checkLogScript.Font = new System.Drawing.Font(checkLogScript.Font, System.Drawing.FontStyle.Bold);
        }

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                if (checkLogScript.Checked)
                {
                    AppSettingUtils.IsSaveAutoLogScript = true;
                }
                else
                {
                    AppSettingUtils.IsSaveAutoLogScript = false;
                }

                // The page size must parse as an integer from 1000 to 10000 inclusive. For
                // example, "500" and "abc" both show the out-of-range error and return with the
                // form still open, although IsSaveAutoLogScript has already been written above.
                if (int.TryParse(mivenorTextBoxChunkTable.Value, out int sizePage))
                {
                    if (sizePage < 1000 || sizePage > 10000)
                    {
                        MessageUtil.ShowErrorMessage(GarbeRa.UI.Properties.Languages.Page_size_out_of_range);
                        return;
                    }
                    AppSettingUtils.SizePage = sizePage;
                }
                else
                {
                    MessageUtil.ShowErrorMessage(GarbeRa.UI.Properties.Languages.Page_size_out_of_range);
                    return;
                }

                // If the selected value does not parse, the stored precision is left as it was;
                // the blank-date setting below works the same way.
                if (int.TryParse(mivenorCbxBitPrecision.SelectedItemValue, out int bitPrecision))
                {
                    AppSettingUtils.DecimalBitPrecision = bitPrecision;
                }

                if (bool.TryParse(mivenorCbxDisplayBlankDate.SelectedItemValue, out bool displayBlankDate))
                {
                    AppSettingUtils.IsDisplayBlankDate = displayBlankDate;
                }       

                // This is cleared only after every check has passed, so an early return above
                // leaves closes prompting.
                _isCloseByUser = false;
                this.Close();
              
            }
            catch (ServiceException serEx)
            {
                // Service errors are shown to the user and the form stays open for another try.
                MessageUtil.ShowErrorMessage(serEx.GetMessage());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void SettingAutoSave_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    e.Cancel = (MessageUtil.ShowConfirmMessage(Properties.Languages._999_999_999, "GARBERA") == System.Windows.Forms.DialogResult.No);
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        private void SettingAutoSave_Load(object sender, EventArgs e)
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                // Under Mono the combo boxes' pixel scaling in InitializeComponent made the window
                // of the first one and of tabPageTable before the dialog had one, outside it, so the
                // page drew nothing: each is put back under its parent, at its place.
                foreach (Control control in new Control[] { tabPageTable, mivenorCbxDisplayBlankDate })
                {
                    var parent = control.Parent;
                    int index = parent.Controls.GetChildIndex(control);
                    parent.Controls.Remove(control);
                    parent.Controls.Add(control);
                    parent.Controls.SetChildIndex(control, index);
                }
            }
            if (AppSettingUtils.IsSaveAutoLogScript)
            {
                checkLogScript.Checked = true;
            }
            else
            {
                checkLogScript.Checked = false;
            }
            mivenorTextBoxChunkTable.Value = AppSettingUtils.SizePage.ToString();
            // The list is bound before SelectedIndex is set, so the index refers to the loaded
            // options.
            mivenorCbxBitPrecision.DataSource = AppConstant.OpptionBitPrecision;
            // The match is on text, so a stored precision of 2 matches an option whose value is
            // "2". When nothing matches, FindIndex gives -1 and the first option is chosen.
            var indexBitPrecision = AppConstant.OpptionBitPrecision.FindIndex(x => x.Value == AppSettingUtils.DecimalBitPrecision.ToString());
            mivenorCbxBitPrecision.SelectedIndex = indexBitPrecision != -1 ? indexBitPrecision : 0;

            mivenorCbxDisplayBlankDate.DataSource = AppConstant.OpptionDisplayBlankDate;
            // Each option value must be a boolean string such as "True", or bool.Parse throws
            // while the form is loading.
            var indexDisplayBlankDate = AppConstant.OpptionDisplayBlankDate.FindIndex(x => bool.Parse(x.Value) == AppSettingUtils.IsDisplayBlankDate);
            mivenorCbxDisplayBlankDate.SelectedIndex = indexDisplayBlankDate != -1 ? indexDisplayBlankDate : 0;
        }
    }
}
