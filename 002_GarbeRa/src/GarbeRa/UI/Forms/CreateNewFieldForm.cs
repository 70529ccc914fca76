/*
 * Lets the user define or edit a computed field of a table: a name, a data type with a matching
 * format, an initial value expression and a list of conditions. When shown, the form copies the
 * table's schemas and the temp schemas, fills the controls from ItemUpdate if one is set, and
 * removes that item from both lists so it does not clash with itself. Confirm runs local checks,
 * may delete a clashing virtual column, adds a temporary schema to TableParam to validate the
 * formula through the script service, then hands a CreateNewFieldModel to OnSubmitDefineField and
 * closes. Cancel puts the copies back; Delete removes ItemUpdate through the table service and
 * raises OnSubmitDeleteDefineField.
 */
using System.Diagnostics;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Utils;
using Path = System.IO.Path;
using Languages = GarbeRa.UI.Properties.Languages;
using AppSettingUtils = GarbeRa.Services.Utils.AppSettingUtils;

namespace GarbeRa.UI.Forms
{
    public partial class CreateNewFieldForm : Form
    {
        /// <summary>
        /// Callback type that BtnConfirm_Click invokes with the built model once every check and
        /// the formula validation have passed.
        /// </summary>
        public delegate void MIVENOROnSubmitDefineField(CreateNewFieldModel model);

        /// <summary>
        /// Set by the caller; it may stay null because it is invoked with ?.Invoke.
        /// </summary>
        public MIVENOROnSubmitDefineField OnSubmitDefineField;

        /// <summary>
        /// Callback type that BtnDelete_Click invokes after the virtual schema has been deleted.
        /// </summary>
        public delegate void MIVENOROnSubmitDeleteDefineField(DeleteFieldModel model);

        public MIVENOROnSubmitDeleteDefineField OnSubmitDeleteDefineField;
        /// <summary>
        /// Table being edited. CreateNewFieldForm_Shown narrows its Schemas, ValidateFomular
        /// appends a temporary entry to them, and BtnCancel_Click puts the copy taken on Shown
        /// back.
        /// </summary>
        public Table TableParam = new();

        /// <summary>
        /// Field being edited; null means a new field. It chooses the controls' first values,
        /// enables Delete, and gives ScriptName, DisplayName and Index to the validation schema.
        /// </summary>
        public Schema? ItemUpdate { get; set; }
        /// <summary>
        /// Column position sent as IndexColumnInsert and as IndexColumn in the data type check;
        /// BtnConfirm_Click can replace it with the index of a same-named entry in TempSchemas.
        /// </summary>
        public int IndexDefineField { get; set; }
        /// <summary>
        /// Whether the save edits an existing column; BtnConfirm_Click sets it to true when a new
        /// field's name matches an entry in TempSchemas.
        /// </summary>
        public bool IsEditColumn { get; set; } = false;
        /// <summary>
        /// Other fields used for the name clash checks in BtnConfirm_Click; the edited item is
        /// filtered out of it on Shown.
        /// </summary>
        public List<Schema> TempSchemas = new List<Schema>();

        /// <summary>
        /// True while a user close must be confirmed; set to false just before the form closes
        /// itself so CreateNewFieldForm_FormClosing skips the prompt.
        /// </summary>
        private bool _isCloseByUser = true;
        /// <summary>
        /// Stays true until CreateNewFieldForm_Shown has filled the controls, so type changes made
        /// while binding do not call CheckChangeDataType.
        /// </summary>
        private bool _isFirstLoad = true;
        /// <summary>
        /// Copies taken on Shown; OriginalSchemas is null when TableParam.Schemas was null at that
        /// time.
        /// </summary>
        private List<Schema>? OriginalSchemas = new();
        private List<Schema> OriginalTempSchemas = new();

        /// <summary>
        /// Binds the combo boxes to their option lists, sets localized captions and length limits,
        /// and wires OnChangeDatatype. Delete stays disabled unless Shown finds an item to edit,
        /// and the decimal digit box stays hidden until a float type is chosen.
        /// </summary>
        public CreateNewFieldForm()
        {
            InitializeComponent();
            mivenorCbxDataType.DataSource = AppConstant.OptionsTypeFormatField;
            mivenorCbxDataType.GroupBoxName = Languages.Common_DataType;
            mivenorCbxFormat.GroupBoxName = Languages.Common_Format;
            txtInitValue.GroupBoxName = Languages.Common_InitValue;
            mivenorTxtFieldName.GroupBoxName = Languages.Common_FieldName;
            cbxFloatTypeDigit.GroupBoxName = Languages.Languages_CommonFloatTypeDigit;
            mivenorCbxDataType.ChangeSelectedItemClick = OnChangeDatatype;
            mivenorCbxFormat.DataSource = AppConstant.OpptionNone;
            mivenorTxtFieldName.MaxLength = 64;
            txtInitValue.MaxLength = 256;
            btnDelete.Enabled = false;
            cbxFloatTypeDigit.DataSource = AppConstant.OpptionDecimalDigit;
            cbxFloatTypeDigit.Visible = false;
            this.AddCloseWhenPressESC();
        }

        /// <summary>
        /// Runs when the data type selection changes: resets the format list to the one for that
        /// type, selects its first entry, shows the decimal digit box only for float, and picks the
        /// backend type name and default format. For example index 2 gives float64 with format True
        /// and digit entry 1. It is async void as an event callback, so nothing awaits it.
        /// </summary>
        private async void OnChangeDatatype()
        {
            var sqlDataType = string.Empty;
            var defaultFormat = string.Empty;
            // Cases follow the order of AppConstant.OptionsTypeFormatField; an index of -1 matches
            // no case and leaves both strings empty.
            switch (mivenorCbxDataType.SelectedIndex)
            {
                case 0:
                    sqlDataType = "str";
                    mivenorCbxFormat.DataSource = AppConstant.OpptionNone;
                    mivenorCbxFormat.SelectedIndex = 0;
                    defaultFormat = "";
                    cbxFloatTypeDigit.Visible = false;
                    break;
                case 1:
                    sqlDataType = "int64";
                    mivenorCbxFormat.DataSource = AppConstant.OpptionSeparator;
                    mivenorCbxFormat.SelectedIndex = 0;
                    defaultFormat = "True";
                    cbxFloatTypeDigit.Visible = false;
                    break;
                case 2:
                    sqlDataType = "float64";
                    mivenorCbxFormat.DataSource = AppConstant.OpptionSeparator;
                    mivenorCbxFormat.SelectedIndex = 0;
                    cbxFloatTypeDigit.Visible = true;
                    cbxFloatTypeDigit.SelectedIndex = 1;
                    defaultFormat = "True";
                    break;
                case 3:
                    sqlDataType = "datetime";
                    mivenorCbxFormat.DataSource = AppConstant.OptionsFormatDateTime;
                    mivenorCbxFormat.SelectedIndex = 0;
                    defaultFormat = "yyyy/mm/dd";
                    cbxFloatTypeDigit.Visible = false;
                    break;
            }

            if (!_isFirstLoad)
            {
                await CheckChangeDataType(sqlDataType, defaultFormat);
            }
        }

        /// <summary>
        /// Only for an existing field: loads the stored table again, checks that the edited column
        /// is still in it, and asks the import service to convert that column's data to the new
        /// type and format. A ServiceException rolls the combo boxes back to ItemUpdate's type,
        /// shows the error and closes the form without the closing prompt; any other exception
        /// hides the loading overlay and is rethrown.
        /// </summary>
        private async Task CheckChangeDataType(string datatype, string format)
        {
            try
            {
                if (ItemUpdate != null)
                {
                    this.ShowLoading();
                    var formatColumn = new ImportReqFormatColumnModel();
                    var tableService = ServiceProvider.GetService<ITableService>();
                    // Table files sit in the 04_table folder beside the last opened project path;
                    // the loaded table's FileFullPath is joined onto that folder before the import
                    // call.
                    var tablePath = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
                    var tableForderPathProject =
                        Path.Combine(tablePath!, @"04_table");
                    formatColumn.TableObj = (await tableService.GetTableByPath(TableParam.FileFullPath))!;
                    // Matched by SqlName; when the column is no longer in the stored table there
                    // is nothing to convert, so the method returns after hiding the overlay.
                    var defaultSchema =
                        formatColumn.TableObj.Schemas.Where(s => s.SqlName == ItemUpdate.SqlName).FirstOrDefault();
                    if (defaultSchema == null)
                    {
                        this.HideLoading();
                        return;
                    }

                    formatColumn.TableObj.FileFullPath =
                        Path.Combine(tableForderPathProject, formatColumn.TableObj.FileFullPath);

                    var importService = ServiceProvider.GetService<IImportService>();
                    formatColumn.Type = datatype;
                    formatColumn.Format = format;
                    formatColumn.IndexColumn = IndexDefineField;
                    await importService.GetDataColumnAfterChangeFormat(formatColumn);
                    this.HideLoading();
                }
                else
                {
                    this.HideLoading();
                }
            }
            catch (ServiceException e)
            {
                this.HideLoading();
                // For any other error code, the field type caption and, when IndexDefineField is
                // within the option list, that option's value are put in front of the message
                // parameters.
                if (e.ErrorCode != "999-999-1009")
                {
                    e.ErrorParam.Insert(0, Languages.Common_TypeFormatFieldString);
                    if (AppConstant.OptionsTypeFormatField.Count > IndexDefineField)
                    {
                        e.ErrorParam.Insert(1, AppConstant.OptionsTypeFormatField[IndexDefineField].Value);
                    }
                }

                // The combo boxes go back to ItemUpdate's type before the message is shown and the
                // form closes.
                RollBackDefaultType(IndexDefineField);
                // This code shows a fixed localized message instead of the exception's own text.
                if (e.ErrorCode == "020020-070")
                {
                    MessageUtil.ShowErrorMessage(Languages._020020_071);
                }
                else
                {
                    MessageUtil.ShowErrorMessage(e.GetMessage());
                }

                _isCloseByUser = false;
                Close();
            }
            catch
            {
                this.HideLoading();
                throw;
            }
        }

        /// <summary>
        /// Reselects type and format from ItemUpdate. Types other than int64, float64 and datetime
        /// select index 0. In the separator list a DisplayFormat of "True" selects entry 0 and
        /// anything else entry 1.
        /// </summary>
        private void RollBackDefaultType(int indexColumnn)
        {
            if (ItemUpdate != null)
            {
                // Clear subscription -> avoid from scrip calling cuz of binding form data
                mivenorCbxDataType.ChangeSelectedItemClick -= OnChangeDatatype;

                if (ItemUpdate.Type == "int64")
                {
                    mivenorCbxDataType.SelectedIndex = 1;
                }
                else if (ItemUpdate.Type == "float64")
                {
                    mivenorCbxDataType.SelectedIndex = 2;
                }
                else if (ItemUpdate.Type == "datetime")
                {
                    mivenorCbxDataType.SelectedIndex = 3;
                }
                else
                {
                    mivenorCbxDataType.SelectedIndex = 0;
                }

                var indexCombobox = mivenorCbxDataType.SelectedIndex;
                switch (indexCombobox)
                {
                    case 0:
                        mivenorCbxFormat.DataSource = AppConstant.OpptionNone;
                        mivenorCbxFormat.SelectedIndex = 0;
                        break;
                    case 1:
                        mivenorCbxFormat.DataSource = AppConstant.OpptionSeparator;
                        mivenorCbxFormat.SelectedIndex = ItemUpdate.DisplayFormat == "True" ? 0 : 1;
                        break;
                    case 2:
                        mivenorCbxFormat.DataSource = AppConstant.OpptionSeparator;
                        mivenorCbxFormat.SelectedIndex = ItemUpdate.DisplayFormat == "True" ? 0 : 1;
                        break;
                    case 3:
                        mivenorCbxFormat.DataSource = AppConstant.OptionsFormatDateTime;
                        // Used when no datetime option's Display equals ItemUpdate.DisplayFormat.
                        var index = 4;
                        for (var i = 0; i < AppConstant.OptionsFormatDateTime.Count; i++)
                        {
                            if (AppConstant.OptionsFormatDateTime[i].Display == ItemUpdate.DisplayFormat)
                            {
                                index = i;
                                break;
                            }
                        }

                        mivenorCbxFormat.SelectedIndex = index;
                        break;
                }

                // The decimal digit box follows the restored type.
                cbxFloatTypeDigit.Visible = ItemUpdate.Type == "float64";

                mivenorCbxDataType.ChangeSelectedItemClick += OnChangeDatatype;
            }
        }

        /// <summary>
        /// Puts back the schema lists copied on Shown, undoing the removal of the edited item, then
        /// closes; _isCloseByUser is left unchanged, so the closing confirm still applies.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            TableParam.Schemas = OriginalSchemas;
            TempSchemas = OriginalTempSchemas;
            Close();
        }

        /// <summary>
        /// Takes the copies before anything changes the lists, hides the link and binds the
        /// condition table to TableParam. For an edited item int32 and float32 map onto the int64
        /// and float64 entries, and a separator format of "False" selects entry 1, anything else
        /// entry 0.
        /// </summary>
        private void CreateNewFieldForm_Shown(object sender, EventArgs e)
        {
            OriginalSchemas = TableParam.Schemas != null
                ? new List<Schema>(TableParam.Schemas)
                : null;
            OriginalTempSchemas = new List<Schema>(TempSchemas);
            linkLabel2.Visible = false;
            lblTableName.Text = Path.GetFileNameWithoutExtension(TableParam.FileFullPath);
            mivenorTblConditions.TableParam = TableParam;

            if (ItemUpdate != null)
            {
                mivenorTxtFieldName.Value = ItemUpdate.DisplayName;
                if (ItemUpdate.Type == DataType.str.ToString())
                {
                    mivenorCbxDataType.SelectedIndex = 0;
                    mivenorCbxFormat.SelectedIndex = 0;
                }
                else if (ItemUpdate.Type == DataType.int64.ToString() ||
                         ItemUpdate.Type == DataType.int32.ToString())
                {
                    mivenorCbxDataType.SelectedIndex = 1;
                    mivenorCbxFormat.SelectedIndex = ItemUpdate.DisplayFormat == "False" ? 1 : 0;
                }
                else if (ItemUpdate.Type == DataType.float64.ToString() ||
                         ItemUpdate.Type == DataType.float32.ToString())
                {
                    mivenorCbxDataType.SelectedIndex = 2;
                    mivenorCbxFormat.SelectedIndex = ItemUpdate.DisplayFormat == "False" ? 1 : 0;
                }
                else if (ItemUpdate.Type == DataType.datetime.ToString())
                {
                    mivenorCbxDataType.SelectedIndex = 3;
                    // hh:mm is rewritten to hh:mm:ss on ItemUpdate itself before the lookup;
                    // FindIndex returns -1 when no option's Value matches.
                    if (ItemUpdate.DisplayFormat == "hh:mm")
                    {
                        ItemUpdate.DisplayFormat = "hh:mm:ss";
                    }

                    mivenorCbxFormat.SelectedIndex = AppConstant.OptionsFormatDateTime.FindIndex(c =>
                        c.Value == ItemUpdate.DisplayFormat);
                }
                else
                {
                    mivenorCbxDataType.SelectedIndex = 0;
                }

                // DefaultValue wins over IfStmt when both are set; with neither, the initial value
                // box keeps its empty value.
                if (!string.IsNullOrEmpty(ItemUpdate.DefaultValue))
                {
                    txtInitValue.Value = ItemUpdate.DefaultValue;
                }
                else if (!string.IsNullOrEmpty(ItemUpdate.IfStmt))
                {
                    txtInitValue.Value = ItemUpdate.IfStmt;
                }

                if (ItemUpdate.Computeds != null)
                {
                    mivenorTblConditions.SetConditionAndExpresstionValue(ItemUpdate.Computeds.ToList());
                }

                // Drops the edited field from both lists, so the name checks and the formula
                // validation do not see its old copy.
                TableParam.Schemas = TableParam.Schemas.Where(item => item.SqlName != ItemUpdate.SqlName).ToList();
                TempSchemas = TempSchemas.Where(item => item.SqlName != ItemUpdate.SqlName).ToList();
                btnDelete.Enabled = true;
                // Only a type of exactly float64 shows the digit box here; a null
                // DecimalPointDigits selects entry 0.
                if (ItemUpdate.Type == DataType.float64.ToString())
                {
                    cbxFloatTypeDigit.Visible = true;
                    cbxFloatTypeDigit.SelectedIndex = ItemUpdate.DecimalPointDigits ?? 0;
                }
                else
                {
                    cbxFloatTypeDigit.Visible = false;
                }
            }
            else
            {
                // New field: no data type selected, which BtnConfirm_Click rejects until the user
                // picks one.
                mivenorCbxDataType.SelectedIndex = -1;
                mivenorCbxFormat.SelectedIndex = 0;
            }

            // From here on, type changes go through CheckChangeDataType.
            _isFirstLoad = false;
        }

        /// <summary>
        /// Opens the expression builder with the current formula, table, type code and format; the
        /// formula is copied back only when the dialog returns OK.
        /// </summary>
        private void BtnConditionInitValue_Click(object sender, EventArgs e)
        {
            var frmCalculate = new CalculateForm()
            {
                Formula = txtInitValue.Value,
                TableParam = TableParam,
                DataTypeField = ConvertDataTypeToScript(mivenorCbxDataType.SelectedIndex),
                Format = ConvertFormatToScript(),
                ItemUpdate = ItemUpdate
            };
            if (frmCalculate.ShowDialog(this) == DialogResult.OK)
            {
                txtInitValue.Value = frmCalculate.Formula;
            }
        }

        /// <summary>
        /// Validates and saves the field in this order: required type and initial value, condition
        /// table state, name rules, clashes with TempSchemas, deletion of a clashing column,
        /// formula validation, then the callback and close. A ServiceException is shown as a
        /// validation popup or a message and leaves the form open.
        /// </summary>
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                if (mivenorCbxDataType.SelectedIndex == -1)
                {
                    throw new ServiceException(Languages._020020_121);
                }

                // An initial value of only whitespace counts as empty.
                if (string.IsNullOrEmpty(txtInitValue.Value.Trim()))
                    throw new ServiceException(Languages.Validate_Initvalue_Empty);

                var listComputeds = new List<Computed>();
                var isCallPython = true;
                // When the conditions were changed, the dialog decides: Yes reads them with true,
                // No reads them with false and passes false on to ValidateFomular, Cancel stops
                // the save. Any other result leaves the list empty.
                if (mivenorTblConditions.IsChangeCondition)
                {
                    var dialogResult = new global::Forms.MIVENORFunctionsForm.ConfirmAddConditionsForm().ShowDialog();
                    if (dialogResult == DialogResult.Yes)
                    {
                        listComputeds = mivenorTblConditions.GetConditionAndExpresstionValue(true);
                    }
                    else if (dialogResult == DialogResult.No)
                    {
                        listComputeds = mivenorTblConditions.GetConditionAndExpresstionValue(false);
                        isCallPython = false;
                    }
                    else if (dialogResult == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                else
                {
                    // Unchanged conditions that still show an error block the save.
                    if (mivenorTblConditions.IsShowError)
                        throw new ServiceException(Languages._020020_224);

                    listComputeds = mivenorTblConditions.GetConditionAndExpresstionValue(false);
                }

                var service = ServiceProvider.GetService<ITableService>();
                service.CheckInvalidFieldName(new List<string>() { mivenorTxtFieldName.Value }, true);
                // Names already used by other fields, display and script names together; a name
                // found here counts as a clash.
                var fieldIgnore = TempSchemas.Select(item => item.DisplayName)
                    .Concat(TempSchemas.Select(item => item.ScriptName)).Distinct();
                // Position of the first TempSchemas entry whose DisplayName equals the trimmed
                // name, or -1; script names are not compared here.
                var indexColumnCoincide =
                    TempSchemas.ToList().FindIndex(x => x.DisplayName.Equals(mivenorTxtFieldName.Value.Trim()));
                var listColumn = TempSchemas.ToList();
                // A new field may not take the name of a field whose CreatedAt is
                // DateTime.MinValue.
                if (!IsEditColumn && indexColumnCoincide != -1 &&
                    fieldIgnore.Contains(mivenorTxtFieldName.Value.Trim()) &&
                    TempSchemas.Find(field => field.DisplayName == mivenorTxtFieldName.Value.Trim())?.CreatedAt ==
                    DateTime.MinValue)
                {
                    var message =
                        string.Format(Languages._020020_025, mivenorTxtFieldName.Value.Trim());
                    MessageUtil.ShowErrorMessage(message);

                    return;
                }

                // Refused: a new field whose name matches a non-computed field, or an edit that
                // renames onto another field's name. && binds tighter than ||, so the two halves
                // are separate cases.
                if (!IsEditColumn && indexColumnCoincide != -1 &&
                    !listColumn[indexColumnCoincide].IsComputed ||
                    IsEditColumn && indexColumnCoincide != -1 &&
                    !ItemUpdate.DisplayName.Equals(mivenorTxtFieldName.Value.Trim()) &&
                    fieldIgnore.Contains(mivenorTxtFieldName.Value.Trim()))
                {
                    var mess = string.Format(Languages._020020_025, mivenorTxtFieldName.Value.Trim());
                    MessageUtil.ShowErrorMessage(mess);
                    return;
                }

                // A new field that matches a computed field may replace it, but only after the
                // user answers Yes.
                if (!IsEditColumn && indexColumnCoincide != -1 &&
                    fieldIgnore.Contains(mivenorTxtFieldName.Value.Trim()))
                {
                    if (MessageUtil.ShowConfirmMessage(
                            string.Format(Languages.ResourceManager.GetString("FieldForm.SameFieldTable")),
                            "GARBERA") !=
                        DialogResult.Yes)
                    {
                        this.HideLoading();
                        return;
                    }
                }

                // A clashing column is deleted from the virtual schemas before the field is saved,
                // only once the checks and the confirm above have passed, so a refused or declined
                // save deletes nothing. If the delete fails, nothing else happens.
                if (!IsEditColumn && indexColumnCoincide != -1 &&
                    fieldIgnore.Contains(mivenorTxtFieldName.Value.Trim()) ||
                    IsEditColumn && indexColumnCoincide != -1 &&
                    !ItemUpdate.DisplayName.Equals(mivenorTxtFieldName.Value.Trim()) &&
                    fieldIgnore.Contains(mivenorTxtFieldName.Value.Trim()))
                {
                    var deleteModel = new DeleteFieldModel()
                        { TargetDeleteField = listColumn[indexColumnCoincide] };
                    try
                    {
                        await service.DeleteVituralSchemas(deleteModel, listColumn[indexColumnCoincide].TableId,
                            false);
                    }
                    catch (ServiceException exception)
                    {
                        MessageUtil.ShowErrorMessage(exception.GetMessage());
                        this.HideLoading();
                        return;
                    }
                    catch
                    {
                        this.HideLoading();
                        return;
                    }
                }

                // A new field with a taken name is saved as an edit of the matched column at its
                // index. When the name matched only a ScriptName, indexColumnCoincide is -1 and
                // IndexDefineField is kept.
                if (!IsEditColumn && fieldIgnore.Contains(mivenorTxtFieldName.Value.Trim()))
                {
                    if (indexColumnCoincide != -1)
                    {
                        IndexDefineField = indexColumnCoincide;
                    }

                    IsEditColumn = true;
                }

                this.ShowLoading();
                // Throws on an invalid formula, which ends the save before the model is built.
                await ValidateFomular(isCallPython);

                var model = new CreateNewFieldModel
                {
                    PathTable = TableParam.FileFullPath,
                    FieldName = mivenorTxtFieldName.Value.Trim(),
                    DataType = ConvertDataTypeToScript(mivenorCbxDataType.SelectedIndex),
                    Format = ConvertFormatToScript(),
                    InitValue = txtInitValue.Value.Trim(),
                    Conditions = listComputeds,
                    IndexColumnInsert = IndexDefineField,
                    IsEditColumn = IsEditColumn
                };
                // Only the float code F carries decimal digits, parsed from the Value of the
                // selected digit option.
                if (model.DataType == "F")
                {
                    model.DecimalDigits = int.Parse(AppConstant.OpptionDecimalDigit[cbxFloatTypeDigit.SelectedIndex].Value);
                }
                OnSubmitDefineField?.Invoke(model);

                // Closes without the discard prompt.
                _isCloseByUser = false;
                this.HideLoading();
                Close();
            }
            catch (ServiceException ex)
            {
                if (ex.IsForValidate())
                {
                    ex.ShowFormValidate();
                }
                else
                {
                    MessageUtil.ShowErrorMessage(ex.GetMessage());
                }

                this.HideLoading();
            }
            catch
            {
                this.HideLoading();
            }
        }

        /// <summary>
        /// After the user confirms, deletes ItemUpdate's virtual schema for TableParam's table and
        /// then raises OnSubmitDeleteDefineField. The button is only enabled when Shown found an
        /// item to edit.
        /// </summary>
        private async void BtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageUtil.ShowConfirmMessage(
                        string.Format(Languages.ResourceManager.GetString("020020-111"), ItemUpdate.DisplayName),
                        "GARBERA") == DialogResult.Yes)
                {
                    this.ShowLoading();
                    var model = new DeleteFieldModel { TargetDeleteField = ItemUpdate };
                    var service = ServiceProvider.GetService<ITableService>();

                    await service.DeleteVituralSchemas(model, TableParam.Id, false);
                    OnSubmitDeleteDefineField?.Invoke(model);
                    _isCloseByUser = false;
                    this.HideLoading();
                    Close();
                }
            }
            catch (ServiceException ex)
            {
                MessageUtil.ShowErrorMessage(ex.GetMessage());
                this.HideLoading();
            }
            catch
            {
                this.HideLoading();
                throw;
            }
        }

        private void BtnUp_Click(object sender, EventArgs e)
        {
            mivenorTblConditions?.GoUp();
        }

        private void BtnDown_Click(object sender, EventArgs e)
        {
            mivenorTblConditions?.GoDown();
        }

        /// <summary>
        /// Maps the data type index to the backend code: 0 gives C, 1 N, 2 F, 3 D, and -1 or any
        /// other index an empty string.
        /// </summary>
        private static string ConvertDataTypeToScript(int index)
        {
            return index switch
            {
                0 => DataTypeToScriptInBackend.C.ToString(),
                1 => DataTypeToScriptInBackend.N.ToString(),
                2 => DataTypeToScriptInBackend.F.ToString(),
                3 => DataTypeToScriptInBackend.D.ToString(),
                _ => string.Empty
            };
        }

        /// <summary>
        /// Reads the Value of the selected format from the list that belongs to the data type, with
        /// "" for a null Value; the format index must lie within that list. No selected type
        /// returns "".
        /// </summary>
        private string ConvertFormatToScript()
        {
            switch (mivenorCbxDataType.SelectedIndex)
            {
                case 0:
                    return AppConstant.OpptionNone[mivenorCbxFormat.SelectedIndex].Value ?? "";
                case 1:
                case 2:
                    return AppConstant.OpptionSeparator[mivenorCbxFormat.SelectedIndex].Value ?? "";
                case 3:
                    return AppConstant.OptionsFormatDateTime[mivenorCbxFormat.SelectedIndex].Value ?? "";
            }

            return "";
        }

        /// <summary>
        /// Only closes started by the user are checked. While _isCloseByUser is true the user is
        /// asked, and No cancels the close; closes started by the form itself go through.
        /// </summary>
        private void CreateNewFieldForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") ==
                               DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        /// <summary>
        /// Builds a temporary schema named define_field_validate from the controls, appends it to
        /// TableParam.Schemas and asks the script service to validate its formula against the
        /// table. On failure the entry is removed and the exception rethrown; on success it stays
        /// in TableParam.Schemas. A new field's Index is the current count, so with 5 schemas it
        /// gets 5.
        /// </summary>
        private async Task ValidateFomular(bool dialogFlag)
        {
            try
            {
                var service = ServiceProvider.GetService<IScriptService>();
                var listComputeds = new List<Computed>();
                foreach (var computed in mivenorTblConditions.GetConditionAndExpresstionValue(dialogFlag))
                {
                    listComputeds.Add(new Computed()
                    {
                        Condition = computed.Condition,
                        Value = computed.Value
                    });
                }

                // A new field uses the fixed validation name for both its script and display name.
                string nameScript = (ItemUpdate != null) ? ItemUpdate.ScriptName : "define_field_validate";
                string nameDisplay = (ItemUpdate != null) ? ItemUpdate.DisplayName : "define_field_validate";
                
                var dDefine = new Schema()
                {
                    ScriptName = nameScript,
                    SqlName = "define_field_validate",
                    Type = AppConstant.FieldType[ConvertDataTypeToScript(mivenorCbxDataType.SelectedIndex) ?? "C"],
                    DecimalPointDigits = 0,
                    Category = ConvertDataTypeToScript(mivenorCbxDataType.SelectedIndex),
                    DisplayName = nameDisplay, 
                    DisplayFormat = ConvertFormatToScript(),
                    IfStmt = "",
                    IsComputed = true,
                    DefaultValue = txtInitValue.Value.Trim(),
                    Computeds = listComputeds,
                    Index = ItemUpdate != null ? ItemUpdate.Index : TableParam.Schemas.Count()
                };
                mivenorTblConditions.GetConditionAndExpresstionValue(false);
                TableParam.Schemas.Add(dDefine);

                var reqValidateFormula = new ReqValidateFormula
                {
                    Table = this.TableParam,
                    Schema = dDefine,
                    IsCondition = false
                };
                await service.ValidateFormula(reqValidateFormula);
            }
            catch (ServiceException)
            {
                // Filtered by the fixed SqlName, so every temporary validation entry is removed,
                // not only the one just added.
                TableParam.Schemas = TableParam.Schemas.Where(item => item.SqlName != "define_field_validate").ToList();
                throw;
            }
            catch
            {
                TableParam.Schemas = TableParam.Schemas.Where(item => item.SqlName != "define_field_validate").ToList();
                throw;
            }
        }

        private void BtnConditionInitValue_MouseHover(object sender, EventArgs e)
        {
            toolTip.Show(Languages.ToolTip_ExpressionBuilder, btnConditionInitValue);
        }

        /// <summary>
        /// Opens the link through the shell's default handler; the label is hidden on Shown.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var processInfo = new ProcessStartInfo("https://manage-staging.example/");
            processInfo.UseShellExecute = true;
            Process.Start(processInfo);
        }

        /// <summary>
        /// Maximizes the form when it is wider or taller than the primary screen's working area.
        /// </summary>
        private void CreateNewFieldForm_Load(object sender, EventArgs e)
        {
            var workingArea = Screen.PrimaryScreen.WorkingArea.Size;

            if (workingArea.Width < Width || workingArea.Height < Height)
            {
                this.WindowState = FormWindowState.Maximized;
            }
        }

        /// <summary>
        /// Passes every resize on to the condition table.
        /// </summary>
        private void CreateNewFieldForm_Resize(object sender, EventArgs e)
        {
            this.mivenorTblConditions.ResizeChilds();
        }

        /// <summary>
        /// Hands the owner form to SetWindowState on each size change; a form without an owner is
        /// left alone.
        /// </summary>
        private void CreateNewFieldForm_SizeChanged(object? sender, EventArgs e)
        {
            var baseForm = this.Owner;

            if (baseForm != null)
            {
                this.SetWindowState(baseForm);
            }
        }
    }
}
