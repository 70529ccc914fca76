using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services.Exceptions;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace TalraRen.CustomControl.MIVENORImportForm
{
    /// <summary>
    /// First step of the import wizard for XML, e-mail and Access files: the file name, the
    /// options of the read (start line, first line as field names), a preview of the first rows
    /// and the Next and Cancel buttons. The subclasses read the file through their import service
    /// and hand the rows to ShowPreview.
    /// </summary>
    public abstract class MIVENORPreviewFileBase : UserControl
    {
        protected readonly Label lblFileName;
        protected readonly FlowLayoutPanel pnlOptions;
        protected readonly NumericUpDown numStartLine;
        protected readonly CheckBox checkBoxKeepTitle;
        protected readonly MIVENORFilePreviewTable mivenorFilePreviewTable;
        protected readonly Button btnNext;
        protected readonly Button btnCancel;
        /// <summary>True while the options are set from code, so no reload starts.</summary>
        protected bool _suppressReload;

        public Action NextClickEvent { get; set; }
        public Action CancelClickEvent { get; set; }
        public List<string> ListTypeField { get; set; } = new List<string>();
        public List<string> ListFormatField { get; set; } = new List<string>();
        public List<int> DecimalDigits { get; set; } = new List<int>();
        public List<string> FieldShow { get; set; } = new List<string>();
        public List<int> InsertColumnsIndex { get; set; } = new List<int>();
        public List<string> OriginTypes { get; set; } = new List<string>();
        public Dictionary<string, string> MappingColumnName { get; set; } = new Dictionary<string, string>();
        public bool AllChar { get; set; }
        /// <summary>True once the user changed an option after the first preview.</summary>
        public bool IsUserChangeOption { get; set; }
        public bool IsMore65ChanracterFieldName { get; set; }

        public string FileName
        {
            get => lblFileName.Text;
            set => lblFileName.Text = value;
        }

        public long StartLine
        {
            get => (long)numStartLine.Value;
            set
            {
                _suppressReload = true;
                numStartLine.Value = Math.Max(numStartLine.Minimum, Math.Min(numStartLine.Maximum, value));
                _suppressReload = false;
            }
        }

        /// <summary>
        /// The import's KEEPTITLE (IsFisrtLineToHeader): true keeps the first line as a row of data,
        /// that is, the box "first line holds the field names" is cleared.
        /// </summary>
        public bool KeepTitle
        {
            get => !checkBoxKeepTitle.Checked;
            set
            {
                _suppressReload = true;
                checkBoxKeepTitle.Checked = !value;
                _suppressReload = false;
            }
        }

        /// <summary>The rows shown: column 0 the line numbers, row 0 the field names.</summary>
        public DataTable DataTablePreview => mivenorFilePreviewTable.DataTablePreview ?? new DataTable();

        protected MIVENORPreviewFileBase()
        {
            lblFileName = new Label { Dock = DockStyle.Top, Height = 28, AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(8, 0, 8, 0) };
            numStartLine = new NumericUpDown { Minimum = 1, Maximum = 999999999, Value = 1, Width = 90 };
            checkBoxKeepTitle = new CheckBox { Checked = true, AutoSize = true };
            pnlOptions = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34, WrapContents = false, Padding = new Padding(8, 4, 8, 0) };
            pnlOptions.Controls.Add(numStartLine);
            pnlOptions.Controls.Add(checkBoxKeepTitle);
            mivenorFilePreviewTable = new MIVENORFilePreviewTable { Dock = DockStyle.Fill };
            btnNext = new Button { Text = Languages.Common_BtnNext, Width = 100, Height = 30 };
            btnCancel = new Button { Text = Languages.MessageBox_ButtonCancelText, Width = 100, Height = 30 };
            var pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 42, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(8, 6, 8, 0) };
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnNext);

            Controls.Add(mivenorFilePreviewTable);
            Controls.Add(pnlOptions);
            Controls.Add(lblFileName);
            Controls.Add(pnlButtons);

            btnNext.Click += (s, e) => NextClickEvent?.Invoke();
            btnCancel.Click += (s, e) => CancelClickEvent?.Invoke();
            numStartLine.ValueChanged += async (s, e) => await OptionChanged();
            checkBoxKeepTitle.CheckedChanged += async (s, e) => await OptionChanged();
        }

        private async Task OptionChanged()
        {
            if (_suppressReload) return;
            await ReloadPreview();
            IsUserChangeOption = true;
        }

        /// <summary>Reads the file again with the options shown.</summary>
        protected abstract Task ReloadPreview();

        /// <summary>
        /// Shows the rows read (row 0 the field names when the first line holds them, else a
        /// header Column1, Column2 … is made), with their types and formats.
        /// </summary>
        protected void ShowPreview(List<List<string>> body, List<string> types, List<string> formats)
        {
            if (body == null || body.Count == 0)
            {
                btnNext.Enabled = false;
                throw new ServiceException(Languages.ResourceManager.GetString("020020-036"));
            }
            if (!checkBoxKeepTitle.Checked)
            {
                body.Insert(0, Enumerable.Range(1, body.Max(r => r.Count)).Select(i => $"Column{i}").ToList());
            }

            // Field names longer than 64 characters are cut only with the user's consent.
            if (FunctionUtils.IsMoreThan64Characters(body[0]))
            {
                IsMore65ChanracterFieldName = true;
                if (MessageUtil.ShowConfirmMessage(Languages._020020_123, "GARBERA") == DialogResult.Yes)
                {
                    body[0] = FunctionUtils.CuttingTo64CharacterAndRenameDuplicatedInList(body[0]);
                }
                else
                {
                    (ParentForm as ImportForm)?.CloseFormByChirldForm(false);
                    return;
                }
            }
            else
            {
                IsMore65ChanracterFieldName = false;
            }

            CheckSpecialReplaced.IsReplacing = false;
            var replaced = FunctionUtils.ReplaceSpecialCharactersToUnderscores(body[0]);
            for (int i = 0; i < replaced.Count; i++)
            {
                body[0][i] = replaced[i];
            }
            if (CheckSpecialReplaced.IsReplacing)
            {
                MessageUtil.ShowInforMessage(Languages._999_999_983);
            }

            ListTypeField = types ?? new List<string>();
            ListFormatField = formats ?? new List<string>();
            OriginTypes = new List<string>(ListTypeField);
            while (DecimalDigits.Count < ListTypeField.Count) DecimalDigits.Add(0);
            mivenorFilePreviewTable.StartLine = StartLine;
            mivenorFilePreviewTable.IsFirstLineHeader = checkBoxKeepTitle.Checked;
            mivenorFilePreviewTable.DataSource = body;
            btnNext.Enabled = true;
        }

        /// <summary>Runs a read, showing the wait cover and the error of a failed read.</summary>
        protected async Task RunRead(Func<Task> read)
        {
            try
            {
                ParentForm?.ShowLoading();
                await read();
            }
            catch (ServiceException ex)
            {
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            finally
            {
                ParentForm?.HideLoading();
            }
        }
    }
}
