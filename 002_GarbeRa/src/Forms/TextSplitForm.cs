/*
 * Collects a delimiter, one character-type split field, a set of other output fields, an optional
 * filter condition and an output file path, then runs a text split through ITextSplitService. Load
 * builds two column lists from the table schemas and places a single-key picker and a multi-field
 * picker into the body panels; when CommandOptions is set, the inputs are prefilled from it.
 * Confirm validates the inputs, validates any filter formula through IScriptService, executes the
 * split with the progress bar callback and then closes. TableObj must be set before the form
 * loads, because its setter also derives _tablePath. _isCloseByUser decides whether closing asks
 * for confirmation.
 */
using System.Data;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;

namespace Forms
{
    public partial class TextSplitForm : Form
    {
        /// <summary>
        /// Backing field for TableObj; it is assigned only through that setter, so _tablePath stays
        /// in step with it.
        /// </summary>
        private GarbeRa.Services.Database.Models.Table _tableData;

        public GarbeRa.Services.Models.API.CommandOptionsTextSplitModel CommandOptions { get; set; }

        public Action DisableButtonEvent { get; set; }

        public GarbeRa.Services.Database.Models.Table TableObj
        {
            get
            {
                return _tableData;
            }
            set
            {
                _tableData = value;
                // A null table leaves _tablePath empty, and Load then reports the missing table
                // using that empty path's file name.
                _tablePath = value?.FileFullPath ?? string.Empty;
            }
        }

        /// <summary>
        /// Source table path, used for the header label, the request's TablePath and the same-name
        /// check against the output file.
        /// </summary>
        private string _tablePath { get; set; }

        public string FilterCondition { get; set; }

        /// <summary>
        /// Every schema column ordered by its Index, including its display format; it backs the
        /// other-field picker and the all-fields comparison.
        /// </summary>
        private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();
        /// <summary>
        /// Only the columns whose converted data type contains the C member name of
        /// DataTypeToScriptInBackend; these are the only split-field choices.
        /// </summary>
        private List<TableColumnInfo> _columnCharacterList = new List<TableColumnInfo>();
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        /// <summary>
        /// While true, a user close asks for confirmation; it is set to false before each close the
        /// code triggers itself, so no prompt appears then.
        /// </summary>
        private bool _isCloseByUser = true;
        private MIVENORTableOneKey _tableTextSplitField = new MIVENORTableOneKey();
        private MIVENORTableInfoButton _tableTextSplitOtherField = new MIVENORTableInfoButton();
        /// <summary>
        /// Single placeholder entry sent as OtherFields when the user keeps every column in its
        /// original order.
        /// </summary>
        private readonly List<TableColumnInfo> _allField = new List<TableColumnInfo> { new TableColumnInfo { FieldName = "ALLFIELDS" } };
        /// <summary>
        /// Attached to the form in Load; its CallbackExecute receives progress from the text split
        /// service.
        /// </summary>
        private InitializeProgressBar progressBar = new();

        public TextSplitForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private async void TextSplitForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);
            nameLbl.Text = FunctionUtils.GetDisplayTableName(_tablePath, nameLbl);
            string folderTable = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

            // Without a table the form shows an error and closes without a prompt. When it was not
            // opened with CommandOptions, DisableButtonEvent is invoked, so callers must set it in
            // that case.
            if (_tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                this.Close();
                if (CommandOptions == null) this.DisableButtonEvent.Invoke();
                return;
            }

            // Ordering by schema Index keeps the list aligned with the positional check in
            // CompareArrayPosition.
            _columnList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo
            {
                FieldName = s.DisplayName,
                DataType = FunctionUtils.ConvertDataType(s.Type),
                Format = s.DisplayFormat,
                Index = s.Index
            }).ToList();

            _columnCharacterList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo
            {
                FieldName = s.DisplayName,
                DataType = FunctionUtils.ConvertDataType(s.Type),
                Index = s.Index
            }).Where(s => s.DataType.Contains(DataTypeToScriptInBackend.C.ToString())).ToList();

            // The preselected index is a position within the character-only list, not a schema
            // Index: if SplitField is the third character column, index becomes 2. It stays -1
            // (nothing selected) when there are no options or no name matches.
            int index = -1;
            if (CommandOptions != null)
            {
                for (int i = 0; i < _columnCharacterList.Count; i++)
                {
                    if (_columnCharacterList[i].FieldName == CommandOptions.SplitField)
                    {
                        index = i;
                        break;
                    }
                }
            }
            // Replaces the placeholder instance created at field initialisation with one bound to
            // the character columns.
            _tableTextSplitField = new MIVENORTableOneKey
            {
                IndexSelected = index,
                TableName = _tableData.Name,
                Columnlist = _columnCharacterList,
                LabelName = Languages.Common_SplitField,
                Dock = DockStyle.Fill,
                UseSearch = true
            };
            pnlTextSplitField.Controls.Add(_tableTextSplitField);

            // CommandOptions is passed in so that LoadFieldTextSplitOtherField can restore the
            // earlier selection further down.
            _tableTextSplitOtherField = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Languages.Common_OtherField,
                CommandTextSplitOptions = CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "TextSplit"
            };
            pnlTextSplitOtherField.Controls.Add(_tableTextSplitOtherField);

            // FilterCondition is applied first; a non-empty CommandOptions.FilterCondition below
            // overrides it.
            if (!String.IsNullOrEmpty(FilterCondition))
            {
                mivenorTxtCondition.Value = FilterCondition;
            }

            if (CommandOptions != null)
            {
                inputDelimiter.Text = CommandOptions.Delimiter?.ToString();
                if (!String.IsNullOrEmpty(CommandOptions.FilterCondition))
                {
                    mivenorTxtCondition.Value = CommandOptions.FilterCondition;
                }
                // Shows the path relative to the 04_table folder: "C:\p\04_table\out\x.hdf5" finds
                // 04_table, skips its 8 characters plus one separator and gives "out\x.hdf5". When
                // the folder name is absent the whole path is kept, and a null TableObject gives
                // an empty path.
                string filePath = CommandOptions.TableObject != null ? CommandOptions.TableObject.FileFullPath : String.Empty;
                int getIndex = filePath.IndexOf("04_table");
                string lastFilePath = getIndex == -1 ? filePath : filePath.Substring(getIndex + "04_table".Length + 1);
                mivenorFileSelect.FilePath = lastFilePath;
                // Runs after the control is added to its panel and has received CommandOptions.
                _tableTextSplitOtherField.LoadFieldTextSplitOtherField();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Returns the first failing rule as (false, message), or (true, empty). The delimiter must
        /// be 1 to 1052 characters long and a split field must be selected. The output path must
        /// not be blank.
        /// </summary>
        private (bool, string) ValidateUserInput()
        {
            // 妥当性確認
            if (string.IsNullOrEmpty(inputDelimiter.Text) || inputDelimiter.Text.Length > 1052)
            {
                return (false, Languages.TextSplit_Invalid_Delimiter);
            }
            if (_tableTextSplitField.GetSelectedItem() == null )
            {
                return (false, Languages.TextSplit_Empty_Split_Field);
            }

            if (String.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Languages._999_999_989);
            }
            // Checks the output name without its extension: "out/split.hdf5" gives "split". It is
            // rejected if it contains "..", is longer than 69 characters or equals the source
            // table's name (only the names are compared, not the folders). A trailing slash or
            // backslash on the path is also rejected.
            string fileHdf5 = Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim());
            if (fileHdf5.Contains("..")) return (false, string.Format(Languages._020020_020, "."));
            if (fileHdf5.Length > 69) return (false, String.Format(Languages._020020_021, fileHdf5));
            if (Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath))) return (false, Languages._02005_013);
            if (mivenorFileSelect.FilePath.Trim().EndsWith("/")) return (false, String.Format(Languages._020020_020, "/"));
            if (mivenorFileSelect.FilePath.Trim().EndsWith("\\")) return (false, String.Format(Languages._020020_020, "\\"));
            return (true, String.Empty);
        }

        /// <summary>
        /// Only a UserClosing reason is checked; closes for any other reason go ahead without a
        /// prompt. Answering No to the confirmation cancels the close.
        /// </summary>
        private void TextSplitForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        /// <summary>
        /// Opens the formula editor in filter validation mode with the current condition. Only an
        /// OK result writes the edited formula back.
        /// </summary>
        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            var calcForm = new GarbeRa.UI.Forms.CalculateForm
            {
                Formula = mivenorTxtCondition.Value,
                TableParam = _tableData,
                ValidateForFilter = true
            };

            if (calcForm.ShowDialog(this) == DialogResult.OK)
            {
                mivenorTxtCondition.Value = calcForm.Formula;
            }
        }

        /// <summary>
        /// Validation failures return before the loading overlay is shown. Every path after
        /// ShowLoading either closes the form or hides the overlay in a catch block.
        /// </summary>
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                var (isValidate, message) = ValidateUserInput();
                if (!isValidate)
                {
                    MessageUtil.ShowErrorMessage(message);
                    return;
                }

                this.ShowLoading();

                var sortOutput = _tableTextSplitOtherField.GetSelectedColumn();
                // Matches only when the counts are equal and every position matches, so a
                // reordered or partial selection is sent as chosen.
                if (_tableTextSplitOtherField.GetSelectedColumn().Count == _columnList.Count && this.CompareArrayPosition(_columnList, _tableTextSplitOtherField.GetSelectedColumn()))
                {
                    sortOutput = _allField;
                }

                // Create request
                string extensionFile = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : $"{mivenorFileSelect.FilePath}.hdf5";
                // The output path gains ".hdf5" when its file name lacks it: "out/split" becomes
                // "out/split.hdf5", while "a.hdf5" is left unchanged.
                var model = new TextSplitModel
                {
                    TablePath = _tablePath,
                    IfStatement = mivenorTxtCondition.Value.Trim(),
                    SplitField = _tableTextSplitField.GetSelectedItem().FieldName,
                    OtherFields = sortOutput,
                    OutputTablePath = extensionFile,
                    Delimiter = inputDelimiter.Text.ToString()
                };

                FunctionUtils.ResetReferenceInfoByTableModel(_tableData);

                // An empty condition skips formula validation. A ServiceException thrown here
                // jumps to the handler below, so no split runs.
                if (!String.IsNullOrEmpty(model.IfStatement))
                {
                    await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula
                    {
                        Table = _tableData,
                        IfStmt = model.IfStatement
                    });
                }

                // Process and output
                var rs = await ServiceProvider.GetService<ITextSplitService>().ExecuteTextSplit(model, new CallbackDelegate(progressBar.CallbackExecute));

                // Success closes without the confirmation prompt.
                _isCloseByUser = false;
                this.Close();
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                // Errors with code 999999999999 or 020020-045 only hide the overlay and show
                // nothing. Other errors are shown either as a form validation message or as a
                // plain error message.
                if (ex.ErrorCode != "999999999999" && ex.ErrorCode != "020020-045")
                {
                    if (ex.IsForValidate())
                    {
                        ex.ShowFormValidate();
                    }
                    else 
                    {
                        if (ex.IsForValidate())
                        {
                            ex.ShowFormValidate();
                        }
                        else
                        {
                            MessageUtil.ShowErrorMessage(ex.GetMessage());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure hides the loading overlay. A failure whose inner exception comes
                // from System.Net.Sockets is shown as a message; every other one is rethrown.
                this.HideLoading();
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    throw;
                }
                MessageUtil.ShowErrorMessage(ex.InnerException.Message);
            }
        }

        /// <summary>
        ///  Compare array based on position.
        /// </summary>
        /// <param name="origin_array">Original table</param>
        /// <param name="selected_array">Selected array</param>
        private bool CompareArrayPosition(List<TableColumnInfo> origin_array, List<TableColumnInfo> selected_array)
        {
            // Selected names are expected in brackets: origin "Name" matches selected "[Name]".
            // Order matters, so origin A,B matches [A],[B] but not [B],[A].
            if (origin_array.Count != selected_array.Count) return false;
            for (int i = 0; i < origin_array.Count; i++)
            {
                string fieldName = "[" + origin_array[i].FieldName + "]";
                if (fieldName != selected_array[i].FieldName)
                {
                    return false;
                }
            }
            return true;
        }

    }

}
