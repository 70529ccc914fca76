/*
 * Shows a table file's data and field definitions in a grid and lets the user add, edit and delete
 * computed fields, holding the changes in memory until Save sends them to the table service. The
 * constructor stores the path, and Shown runs LoadDataTable, which fetches the data, binds the
 * grid and connects the grid's callbacks back to this form. Cell clicks enable the buttons through
 * ClickCellToAddField; Add, Edit and Delete go through HandleDefineFieldContextMenu, whose submit
 * handlers change the working schema list _schemasDefault and the three pending lists, then reload
 * the grid. BtnSave_Click sends the pending deletes, edits and new fields in that order, posts
 * refresh events and closes without asking, while _isCloseByUser decides whether other closes need
 * confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;
using GarbeRa.UI.TalraRen.CustomControl;

namespace GarbeRa.UI.Forms
{
    public partial class MaintainTableForm : Form
    {
        /// <summary>
        /// All three action buttons start disabled and wait for a cell click. Field initializers
        /// such as _params run before this body, so PathTable can be stored here. An
        /// indexDefineField of 0 leaves _indexDefineField at 0, so Shown will not open the field
        /// dialog by itself.
        /// </summary>
        public MaintainTableForm(string path, bool isTriggerDefineField = false, int indexDefineField = 0)
        {
            this.InitializeComponent();
            this.WindowState = FormWindowState.Maximized;
            this.Text = GarbeRa.UI.Properties.Languages.TitleMaintainTableForm;
            _params.PathTable = path;
            this.lblFileName.Text = GarbeRa.UI.Utils.FunctionUtils.GetDisplayTableName(path, this.lblFileName, false);
            this.btnAddField.Enabled = false;
            this.btnEditNewField.Enabled = false;
            this.btnSave.Enabled = false;
            if (isTriggerDefineField)
            {
                _indexDefineField = indexDefineField;
                this.btnAddField.Enabled = true;
            }
            GarbeRa.UI.Utils.UIExtension.AddCloseWhenPressESC(this);
        }

        public delegate void CallbackDelegate(GarbeRa.Services.Constants.CallbackExecuteRes model);


    /// <summary>
    /// Sets the grid's clicked column to index so HandleDefineFieldContextMenu reads it as if the
    /// user had clicked there. _checkUpdateLog is passed as IsEdit: with its initial false the
    /// dialog opens to add a field at index, and with true it edits the schema at index - 1.
    /// </summary>
    public void TriggerDefineField(int index)
        {
            mivenorMaintainTable.ClickCellColumnIndex = index;
            this.ShowLoading();
            this.HandleDefineFieldContextMenu(_checkUpdateLog, false);
        }
        #region private func

        /// <summary>
        /// Window-menu command id and EnableMenuItem flags, used to gray out and restore the close
        /// box while Save runs.
        /// </summary>
        private const int SC_CLOSE = 0xF060;
        private const int MF_GRAYED = 0x1;
        private const int MF_ENABLED = 0x0;
        /// <summary>
        /// Both services are resolved once, when the form is built, and are used for every load and
        /// save.
        /// </summary>
        private readonly GarbeRa.Services.ITableService _tableService = GarbeRa.Services.Core.ServiceProvider.GetService<GarbeRa.Services.ITableService>();
        private readonly GarbeRa.Services.IEventBusService _eventBusService = GarbeRa.Services.Core.ServiceProvider.GetService<GarbeRa.Services.IEventBusService>();
        /// <summary>
        /// Request shared by every GetTableData call. PathTable comes from the constructor, and
        /// Table is read as soon as GetTableData returns, because nothing in this form assigns it.
        /// </summary>
        private readonly GarbeRa.Services.Models.API.TableReqModel _params = new GarbeRa.Services.Models.API.TableReqModel() { Start = 0, End = 100 };
        public string FilterCondition;
        /// <summary>
        /// A value above 0 makes Shown open the define-field dialog at this column once the data
        /// has loaded.
        /// </summary>
        private int _indexDefineField = 0;
        /// <summary>
        /// True means a user close must be confirmed. It is set to false just before the form
        /// closes itself after a save or when the file is missing.
        /// </summary>
        private bool _isCloseByUser = true;
        /// <summary>
        /// New fields waiting for Save, matched by FieldName and SqlName.
        /// </summary>
        private List<GarbeRa.Services.Models.API.CreateNewFieldModel> _modelTemp = new List<GarbeRa.Services.Models.API.CreateNewFieldModel>();
        /// <summary>
        /// Working schema list in Index order. The submit handlers edit it, and LoadDataTable sends
        /// it back as SchemaDefines and then replaces it with the service's list.
        /// </summary>
        private List<GarbeRa.Services.Database.Models.Schema> _schemasDefault = new List<GarbeRa.Services.Database.Models.Schema>();
        /// <summary>
        /// Changed schemas that already exist (Id != 0), waiting for Save.
        /// </summary>
        private List<GarbeRa.Services.Database.Models.Schema> _schemasEdit = new List<GarbeRa.Services.Database.Models.Schema>();
        /// <summary>
        /// Schemas marked for deletion. Save sends them first.
        /// </summary>
        private List<GarbeRa.Services.Database.Models.Schema> _schemasDelete = new List<GarbeRa.Services.Database.Models.Schema>();
        /// <summary>
        /// Horizontal scroll offset from the last cell click, put back after each reload so the
        /// view does not jump to the left.
        /// </summary>
        private int _horizontalScrollBar = 0;
        public bool _checkUpdateLog = false;
        /// <summary>
        /// Highlight color for a data row whose first cell is pressed.
        /// </summary>
        private Color _backColorRow = Color.FromArgb(232, 234, 239);
        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr HwmdValue, bool revert);

        [DllImport("user32.dll")]
        private static extern IntPtr EnableMenuItem(IntPtr Menu, int targetItem, int targetstatus);
        
        /// <summary>
        /// The data must be loaded before the automatic dialog opens, because the dialog reads
        /// _params.Table and _schemasDefault.
        /// </summary>
        private async void MainTainTableForm_Shown(object sender, EventArgs e)
        {
            this.linkLabel2.Visible = false;
            await LoadDataTable();
            if (_indexDefineField > 0)
            {
                TriggerDefineField(_indexDefineField);
            }
        }
        
        /// <summary>
        /// With IsReload false, errors are shown here; with IsReload true they are rethrown so the
        /// calling submit handler can roll back its changes and report the error itself.
        /// </summary>
        private async Task LoadDataTable(bool IsReload = false, bool IsUpdateFilter = false)
        {
            try
            {
                this.ShowLoading();
                // On the first load the list is still empty and no SchemaDefines are sent; after
                // that the staged schema list is sent, so the reloaded grid shows pending changes.
                if (_schemasDefault.Count > 0)
                {
                    _params.SchemaDefines = _schemasDefault;
                }
                // A missing file is raised as a ServiceException carrying the path, so it goes
                // through the catch below that closes the form.
                if (File.Exists(_params.PathTable) == false)
                {
                    throw new GarbeRa.Services.Exceptions.ServiceException(new MIVENORResError() { Detail = "020020-052", ErrorParam = new List<string>() { _params.PathTable } });
                }
                mivenorMaintainTable.PathTable = _params.PathTable;
                var res = await _tableService.GetTableData(_params);
                mivenorMaintainTable.TableId = _params.Table.Id;
                mivenorMaintainTable.IsUseImportForm = false;
                mivenorMaintainTable.ListTypeField = res.Types;
                mivenorMaintainTable.ListFormatField = res.DisplayFormat;
                mivenorMaintainTable.ListDecimalDigits = res.DecimailDigits;
                // Adds the schema SqlNames, in Index order, as the first body row before it is
                // turned into the grid's DataTable.
                res.Body.Insert(0, res.TableObj.Schemas.OrderBy(g => g.Index).Select(s => s.SqlName).ToList());
                mivenorMaintainTable.OriginSchemas = res.TableObj.Schemas.ToList();
                mivenorMaintainTable.DataSource = res.Body.ConvertDataToDataTable(true, true, 0, false, true);
                // Grid rows 0 to 3 act as header rows: their first cells stay white and row 3 gets
                // its own tint. MIVENORTableInfo_CellMouseDown applies the same colors again.
                mivenorMaintainTable.Columns[0].DefaultCellStyle.BackColor = Color.FromArgb(170, 174, 191);
                mivenorMaintainTable.Rows[0].Cells[0].Style.BackColor = Color.White;
                mivenorMaintainTable.Rows[1].Cells[0].Style.BackColor = Color.White;
                mivenorMaintainTable.Rows[2].Cells[0].Style.BackColor = Color.White;
                mivenorMaintainTable.Rows[3].Cells[0].Style.BackColor = Color.White;
                mivenorMaintainTable.Rows[3].DefaultCellStyle.BackColor = Color.FromArgb(155, 163, 199);
                // Layout rows 1 to 4, holding label12 to label15, are sized to grid rows 0 to 3 so
                // each label sits beside its grid row. With the template height of 25 they become
                // 25, 24, 24 and 24.
                tableLayoutPanel.RowStyles[1].Height = mivenorMaintainTable.Rows[0].Height;
                tableLayoutPanel.RowStyles[2].Height = mivenorMaintainTable.Rows[1].Height - 1;
                tableLayoutPanel.RowStyles[3].Height = mivenorMaintainTable.Rows[2].Height - 1;
                tableLayoutPanel.RowStyles[4].Height = mivenorMaintainTable.Rows[3].Height - 1;
                // These callbacks are set with plain assignment, so each reload replaces them
                // instead of adding to them.
                mivenorMaintainTable.ClickCellEvent = this.ClickCellToAddField;
                mivenorMaintainTable.ClickAddNewFieldEvent = () => this.HandleDefineFieldContextMenu(false);
                mivenorMaintainTable.ClickEditNewFieldEvent = () => this.HandleDefineFieldContextMenu(true);
                mivenorMaintainTable.ClickDeleteFieldEvent = () => this.HandleDefineFieldContextMenu(false, true);
                mivenorMaintainTable.CellValueChange = this.CellValueChange;
                mivenorMaintainTable.DragAndDropEvent = this.DragAndDropEvent;
                // The service's ordered schemas become the new working list, so Index positions
                // match the grid columns again.
                _schemasDefault = res.TableObj.Schemas.OrderBy(x => x.Index).ToList();
                btnSave.Enabled = false;
                mivenorMaintainTable.HorizontalScrollingOffset = _horizontalScrollBar;
                this.HideLoading();
                mivenorMaintainTable.CellMouseDown += MIVENORTableInfo_CellMouseDown;
            }
            catch (GarbeRa.Services.Exceptions.ServiceException exx)
            {
                this.HideLoading();
                // The error is only shown on the first load; during a reload it goes back to the
                // submit handler.
                if (!IsReload)
                {
                    btnSave.Enabled = false;
                    GarbeRa.UI.Utils.MessageUtil.ShowErrorMessage(exx.GetMessage());
                    // This is the same code the missing-file check above puts in Detail, so the
                    // form shuts without asking for confirmation.
                    if (exx.ErrorCode == "020020-052")
                    {
                        _isCloseByUser = false;
                        this.Close();
                    }
                }
                else
                {
                    throw exx;
                }
            }
            catch (Exception)
            {
                this.HideLoading();
                if (!IsReload)
                {
                    btnSave.Enabled = false;
                    GarbeRa.UI.Utils.MessageUtil.ShowErrorMessage(GarbeRa.UI.Properties.Languages._001005_999);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets every row back to white with a gray first cell, applies the header colors to rows 0
        /// to 3 again, and highlights the row only when its first cell is pressed in a data row
        /// (row index 4 or above).
        /// </summary>
        private void MIVENORTableInfo_CellMouseDown(object? sender, DataGridViewCellMouseEventArgs e)
        {
            for (int i = 0; i < mivenorMaintainTable.Rows.Count; i++)
            {
                mivenorMaintainTable.Rows[i].DefaultCellStyle.BackColor = Color.White;
                mivenorMaintainTable.Rows[i].Cells[0].Style.BackColor = Color.FromArgb(170, 174, 191);
            }
            mivenorMaintainTable.Rows[0].Cells[0].Style.BackColor = Color.White;
            mivenorMaintainTable.Rows[1].Cells[0].Style.BackColor = Color.White;
            mivenorMaintainTable.Rows[2].Cells[0].Style.BackColor = Color.White;
            mivenorMaintainTable.Rows[3].Cells[0].Style.BackColor = Color.White;
            mivenorMaintainTable.Rows[3].DefaultCellStyle.BackColor = Color.FromArgb(155, 163, 199);
            if (e.ColumnIndex == 0 && e.RowIndex > 3)
            {
                mivenorMaintainTable.Rows[e.RowIndex].DefaultCellStyle.BackColor = _backColorRow;
            }
        }

        /// <summary>
        /// Called by the grid after a drag and drop. The only effect is that Save becomes
        /// available.
        /// </summary>
        private void DragAndDropEvent()
        {
            btnSave.Enabled = true;
        }

        /// <summary>
        /// The loading indicator is hidden at the end of HandleDefineFieldContextMenu, once the
        /// dialog has closed.
        /// </summary>
        private void BtnAddField_Click(object sender, EventArgs e)
        {
            this.ShowLoading();
            this.HandleDefineFieldContextMenu(false);
        }

        private void BtnEditNewField_Click(object sender, EventArgs e)
        {
            this.ShowLoading();
            this.HandleDefineFieldContextMenu(true);
        }
        /// <summary>
        /// Field names are checked before the confirm prompt, so an invalid name ends in the
        /// ServiceException catch without asking. If the user answers No, noAnswer keeps the
        /// pending lists for another attempt. Any other outcome, failures included, clears
        /// _modelTemp and _schemasEdit in finally; _schemasDelete is not cleared there.
        /// </summary>
        private async void BtnSave_Click(object sender, EventArgs e)
        {
            bool noAnswer = false;
            try
            {
                _tableService.CheckInvalidFieldName(mivenorMaintainTable.AllColumnNames, true);
                var confirm = GarbeRa.UI.Utils.MessageUtil.ShowConfirmMessage(GarbeRa.UI.Properties.Languages._999_999_992, "GARBERA");

                if (confirm == DialogResult.Yes)
                {
                    this.ShowLoading();
                    // The window close box is grayed while the save runs and re-enabled on every
                    // exit path, so the form cannot be closed halfway through the service calls.
                    // Without user32 (Mono on Linux) the close box stays as it is, here and below.
                    try { EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_GRAYED); } catch (Exception pe) when (pe is DllNotFoundException || pe is EntryPointNotFoundException) { }

                    // Schemas being deleted are first removed from the pending edits (matched by
                    // Id) and from the new fields (DisplayName against FieldName), so nothing is
                    // updated or created for a field that is being removed.
                    if (_schemasDelete.Count > 0)
                    {
                        foreach (var m in _schemasDelete)
                        {
                            if (_schemasEdit.Where(i => i.Id == m.Id).FirstOrDefault() != null)
                            {
                                _schemasEdit.Remove(_schemasEdit.Where(i => i.Id == m.Id).First());
                            }
                            if (_modelTemp.Where(i => i.FieldName == m.DisplayName).FirstOrDefault() != null)
                            {
                                _modelTemp.Remove(_modelTemp.Where(i => i.FieldName == m.DisplayName).First());
                            }
                        }
                        var isExec = true;
                        // All deletions go out in one call, each marked IsConfirm and tied to the
                        // current table.
                        await _tableService.DeleteMultipleVituralSchemas(_schemasDelete.Select(m => new DeleteFieldModel() { TargetDeleteField = m, IsConfirm = true, TargetTable = _params.Table }).ToList(), _params.Table.Id, true, isExec);
                    }
                    if (_schemasEdit.Count > 0)
                    {
                        await _tableService.UpdateVituralSchemas(_schemasEdit);
                    }
                    // New fields are created one at a time, in the order they were added.
                    if (_modelTemp.Count > 0)
                    {
                        var ignoreCommand = true;
                        foreach (var item in _modelTemp)
                        {
                            await _tableService.CreateNewField(item, null, ignoreCommand);
                        }
                    }
                    else
                    {
                        // This branch runs only when _modelTemp is empty, and it also needs no
                        // edits and no deletes. For example, with one edit and no new fields,
                        // UpdateVituralSchemas runs and this check fails, so UpdateSchemas is
                        // skipped.
                        if (_schemasEdit.Count == 0 && _modelTemp.Count == 0 && _schemasDelete.Count == 0)
                        {
                            // When no field was defined, the grid's own schema changes are saved.
                            // The reference check runs first because it can fail and stop the
                            // save.
                            await this.CheckRefenceFieldName(mivenorMaintainTable.ColumnNamesImport);
                            var ignoreCommand = true;
                            await _tableService.UpdateSchemas(mivenorMaintainTable.TargetSchemas, null, ignoreCommand);
                        }
                    }
                    // Describes the save as a TRIGGER on the table with the same current and old
                    // path, posted so other listeners open the tab and refresh the log.
                    var data = new TriggerExecResModel()
                    {
                        ParsedModel = new ParsedModel
                        {
                            Command = "TRIGGER"
                        },
                        CurrentPath = _params?.PathTable,
                        OldPath = _params?.PathTable,
                        ObjectType = ObjectType.TABLE
                    };
                    var triggerEvent = new BaseHandleScriptSuccess()
                    {
                        NeedOpenTabPage = true,
                        ObjectExec = data
                    };
                    _eventBusService.PostEvent(triggerEvent, "HandleScriptSuccess");
                    _eventBusService.PostEvent(null, "HandleRefreshLog");
                    this.HideLoading();
                    try { EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_ENABLED); } catch (Exception pe) when (pe is DllNotFoundException || pe is EntryPointNotFoundException) { }
                    // The close that follows is recognised by FormClosing and does not ask for
                    // confirmation.
                    _isCloseByUser = false;
                    this.Close();
                }
                else
                {
                    noAnswer = true;
                }
            }
            catch (GarbeRa.Services.Exceptions.ServiceException ex)
            {
                this.HideLoading();
                // For "020020-045" the close box stays grayed and Save stays enabled; for every
                // other code the close box comes back and Save is disabled. Whatever the code, an
                // error message is shown below.
                switch (ex.ErrorCode)
                {
                    case "020020-045":
                        break;
                    case "020020-025":
                    default:
                        try { EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_ENABLED); } catch (Exception pe) when (pe is DllNotFoundException || pe is EntryPointNotFoundException) { }

                        btnSave.Enabled = false;
                        break;
                }
                // This code shows a fixed localized message instead of the exception's own text.
                if (ex.ErrorCode == "020020-070")
                {
                    GarbeRa.UI.Utils.MessageUtil.ShowErrorMessage(GarbeRa.UI.Properties.Languages._020020_098);
                }
                else
                {
                    GarbeRa.UI.Utils.MessageUtil.ShowErrorMessage(ex.GetMessage());
                }
            }
            catch
            {
                this.HideLoading();
                GarbeRa.UI.Utils.MessageUtil.ShowErrorMessage(GarbeRa.UI.Properties.Languages._001005_999);
                try { EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_ENABLED); } catch (Exception pe) when (pe is DllNotFoundException || pe is EntryPointNotFoundException) { }
                btnSave.Enabled = false;
            }
            finally
            {
                if (!noAnswer)
                {
                    _modelTemp.Clear();
                    _schemasEdit.Clear();
                }
            }
        }
        /// <summary>
        /// Loads the stored table, builds its full path under the "04_table" folder next to the
        /// last project path, and walks its schemas in Index order. The first schema whose
        /// DisplayName is missing from listFieldNames is sent, with its format, type and position,
        /// to the import service; the loop then stops, so at most one column is checked.
        /// </summary>
        private async Task CheckRefenceFieldName(List<string> listFieldNames)
        {
            var model = new ImportReqFormatColumnModel();
            string tableForderPathProject = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            model.TableObj = await _tableService.GetTableByPath(_params.PathTable);
            model.TableObj.FileFullPath = Path.Combine(tableForderPathProject, model.TableObj.FileFullPath);
            var listFieldNameOrigin = model.TableObj.Schemas.OrderBy(s => s.Index).ToList();
            try
            {
                for (int i = 0; i < listFieldNameOrigin.Count; i++)
                {
                    if (!listFieldNames.Contains(listFieldNameOrigin[i].DisplayName))
                    {
                        model.Format = listFieldNameOrigin[i].DisplayFormat;
                        model.Type = listFieldNameOrigin[i].Type;
                        model.IndexColumn = i;
                        await GarbeRa.Services.Core.ServiceProvider.GetService<GarbeRa.Services.IImportService>().GetDataColumnAfterChangeFormat(model);
                        break;
                    }
                }
            }
            catch (GarbeRa.Services.Exceptions.ServiceException ex)
            {
                // Puts the original display name back into the grid's header row 3. The cell is at
                // IndexColumn + 1 because grid column 0 is the label column; the exception is then
                // rethrown so BtnSave_Click reports it.
                mivenorMaintainTable.Rows[3].Cells[model.IndexColumn + 1].Value = listFieldNameOrigin.Where(e => e.Index == model.IndexColumn).First().DisplayName;
                throw ex;
            }
        }
        /// <summary>
        /// The clicked grid column is one to the right of its schema position. Clicking column 3
        /// gives IndexDefineField 2 for an edit (clamped at 0) and 3 for an add or delete, and the
        /// delete path then uses IndexDefineField - 1, which is also 2. The dialog gets
        /// _schemasDefault itself as TempSchemas, not a copy.
        /// </summary>
        private async void HandleDefineFieldContextMenu(bool IsEdit = false, bool IsDelete = false)
        {
            var _createNewFieldForm = new CreateNewFieldForm();
            _createNewFieldForm.TableParam = _params.Table;
            var tempIndex = IsEdit ? mivenorMaintainTable.ClickCellColumnIndex - 1 < 0 ? 0 : mivenorMaintainTable.ClickCellColumnIndex - 1 : mivenorMaintainTable.ClickCellColumnIndex;
            _createNewFieldForm.IndexDefineField = tempIndex;
            _createNewFieldForm.IsEditColumn = IsEdit;
            _createNewFieldForm.TempSchemas = _schemasDefault;
            if (IsDelete)
            {
                try
                {
                    // Deletion needs a Yes, then the VALIDATE_FORMULA command for the schema and a
                    // DeleteVituralSchemas call, both of which must succeed before the local
                    // delete handler runs.
                    var confirm = GarbeRa.UI.Utils.MessageUtil.ShowConfirmMessage(string.Format(GarbeRa.UI.Properties.Languages.ResourceManager.GetString("020020-111"), _schemasDefault[_createNewFieldForm.IndexDefineField - 1].DisplayName), "GARBERA");
                    if (confirm == DialogResult.Yes)
                    {
                        var requestData = new ReqValidateFormula
                        {
                            Table = _params.Table,
                            PathProject = "",
                            IfStmt = "",
                            Schema = _schemasDefault[_createNewFieldForm.IndexDefineField - 1],
                            IsCondition = false,
                        };
                        requestData.Language = AppSettingUtils.Language;
                        await APIUtils.ExecuteApi<bool>(requestData, GarbeRa.Services.Constants.COMMAND_TYPE_CPP.VALIDATE_FORMULA);
                        var model = new DeleteFieldModel() { TargetDeleteField = _schemasDefault[_createNewFieldForm.IndexDefineField - 1] };
                        await GarbeRa.Services.Core.ServiceProvider.GetService<GarbeRa.Services.ITableService>().DeleteVituralSchemas(model, _params.Table.Id);
                        OnSubmitDeleteDefineField(model);
                    }
                }
                catch (GarbeRa.Services.Exceptions.ServiceException ex)
                {
                    GarbeRa.UI.Utils.MessageUtil.ShowErrorMessage(ex.GetMessage());
                    this.HideLoading();
                }
                catch
                {
                    this.HideLoading();
                }
            }
            else
            {
                if (IsEdit)
                {
                    var schemaEdit = _schemasDefault[mivenorMaintainTable.ClickCellColumnIndex - 1 < 0 ? 0 : mivenorMaintainTable.ClickCellColumnIndex - 1];
                    // The DefaultValue is reformatted on the schema object inside _schemasDefault
                    // itself, before it is handed to the dialog as ItemUpdate.
                    schemaEdit.DefaultValue = FunctionUtils.FormatFunctionString(schemaEdit.DefaultValue);
                    _createNewFieldForm.ItemUpdate = schemaEdit;
                    _createNewFieldForm.Text = GarbeRa.UI.Properties.Languages.ToolTip_EditAddNewField;
                }
                else
                {
                    _createNewFieldForm.Text = GarbeRa.UI.Properties.Languages.ToolTip_AddNewField;
                }
                // Each call builds a new dialog, so these handlers are attached once to each
                // dialog and never pile up.
                _createNewFieldForm.OnSubmitDefineField += OnSubmitDefineField;
                _createNewFieldForm.OnSubmitDeleteDefineField += OnSubmitDeleteDefineField;

                _createNewFieldForm.ShowDialog(this);
            }
            // Runs after the modal dialog closes or the delete path finishes, so the loading
            // indicator from the caller is always hidden.
            this.HideLoading();
        }

        #endregion
        /// <summary>
        /// Takes a copy of _schemasDefault by serializing it to JSON and reading it back, so a
        /// failed reload can restore it. Deleting Index 2 out of five schemas turns grid target
        /// Indexes 3 and 4 into 2 and 3 and removes list entry 2, which relies on Index matching
        /// the list position. Any pending new field with that name is dropped as well. finally
        /// enables Save in every case, even after a catch has disabled it.
        /// </summary>
        private async void OnSubmitDeleteDefineField(GarbeRa.Services.Models.API.DeleteFieldModel model)
        {
            var jsonSchemas = JsonSerializer.Serialize(_schemasDefault);
            var schemalRollback = JsonSerializer.Deserialize<List<GarbeRa.Services.Database.Models.Schema>>(jsonSchemas);
            try
            {
                _schemasDelete.Add(model.TargetDeleteField);
                foreach (var item in mivenorMaintainTable.TargetSchemas)
                {
                    if (item.Index > model.TargetDeleteField.Index)
                    {
                        item.Index--;
                    }
                }
                // The reload runs with IsReload true, so its errors arrive in the catches below,
                // which restore the copy.
                _schemasDefault?.RemoveAt(model.TargetDeleteField.Index);
                if (_modelTemp.Where(i => i.FieldName == model.TargetDeleteField.DisplayName).FirstOrDefault() != null)
                {
                    _modelTemp.Remove(_modelTemp.Where(i => i.FieldName == model.TargetDeleteField.DisplayName).FirstOrDefault());
                }
                await LoadDataTable(true, true);
            }
            catch (GarbeRa.Services.Exceptions.ServiceException ex)
            {
                if (_modelTemp.Count == 0)
                {
                    btnSave.Enabled = false;
                }
                _schemasDefault = schemalRollback;
                GarbeRa.UI.Utils.MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            catch
            {
                if (_modelTemp.Count == 0)
                {
                    btnSave.Enabled = false;
                }
                _schemasDefault = schemalRollback;
                GarbeRa.UI.Utils.MessageUtil.ShowErrorMessage(GarbeRa.UI.Properties.Languages._001005_999);
            }
            finally
            {
                this.btnEditNewField.Enabled = false;
                this.btnAddField.Enabled = false;
                this.btnSave.Enabled = true;
            }
        }

        /// <summary>
        /// Turns the dialog result into a Schema, places it in _schemasDefault, renumbers Index
        /// from 0 to n-1, reloads, and then stages it. Existing fields with Id != 0 go to
        /// _schemasEdit, replacing any entry with the same Id; anything else goes to _modelTemp,
        /// replacing any entry with the same SqlName. On failure the JSON copy is restored, both
        /// into the list and into the grid's TargetSchemas.
        /// </summary>
        private async void OnSubmitDefineField(GarbeRa.Services.Models.API.CreateNewFieldModel model)
        {
            var jsonSchemas = JsonSerializer.Serialize(_schemasDefault);
            var schemalRollback = JsonSerializer.Deserialize<List<GarbeRa.Services.Database.Models.Schema>>(jsonSchemas);
            var schemaVirtual = new GarbeRa.Services.Database.Models.Schema();
            //Xử lý model trả về
            try
            {
                if (model.IsEditColumn)
                {
                    // An edit keeps the existing schema's identity fields (Id, SqlName, TableId,
                    // creation time and so on), so the save updates that schema instead of
                    // creating a new one.
                    schemaVirtual.Index = _schemasDefault[model.IndexColumnInsert].Index;
                    schemaVirtual.Id = _schemasDefault[schemaVirtual.Index].Id;
                    schemaVirtual.SqlName = _schemasDefault[schemaVirtual.Index].SqlName;
                    schemaVirtual.IsComputed = _schemasDefault[schemaVirtual.Index].IsComputed;
                    schemaVirtual.TableId = _schemasDefault[schemaVirtual.Index].TableId;
                    schemaVirtual.DecimalPointDigits = _schemasDefault[schemaVirtual.Index].DecimalPointDigits;
                    schemaVirtual.CreatedAt = _schemasDefault[schemaVirtual.Index].CreatedAt;
                    schemaVirtual.DefaultValueType = _schemasDefault[schemaVirtual.Index].DefaultValueType;
                }
                else
                {
                    // A new SqlName is the highest number after the last "_" among computed
                    // fields, plus one; a null name counts as 0. Fields define_field_3 and
                    // define_field_7 give define_field_8, and with no computed fields among five
                    // schemas the result is define_field_5.
                    var sqlNameFields = _schemasDefault.Where(e => e.IsComputed).Select(s => s.SqlName).ToList();
                    var maxSqlNameIndex = sqlNameFields.Count > 0 ? (sqlNameFields.Select(n => n != null ? int.Parse(n.Split("_").Last()) : 0).ToList()).Max() : -1;
                    schemaVirtual.SqlName = $"define_field_{(maxSqlNameIndex == -1 ? _schemasDefault.Count : maxSqlNameIndex + 1)}";
                    schemaVirtual.Index = model.IndexColumnInsert;
                    schemaVirtual.IsComputed = true;
                    schemaVirtual.DefaultValueType = 0;
                }

                // The file time is added to the name so that each save of a field gets a different
                // ScriptName.
                schemaVirtual.ScriptName = model.FieldName + DateTime.Now.ToFileTime().ToString();
                schemaVirtual.DisplayName = model.FieldName;
                schemaVirtual.DefaultValue = model.InitValue;
                schemaVirtual.DisplayFormat = model.Format;
                schemaVirtual.Computeds = model.Conditions;
                schemaVirtual.Category = model.DataType;
                schemaVirtual.Type = GarbeRa.UI.Utils.AppConstant.FieldType[model.DataType];
                schemaVirtual.DecimalPointDigits = model.DecimalDigits ?? 0;
                // An edit removes the old entry and inserts the new one at the same position. An
                // add inserts at the requested position, capped at the end of the list.
                if (model.IsEditColumn)
                {
                    _schemasDefault.RemoveAt(schemaVirtual.Index);
                }
                _schemasDefault.Insert(schemaVirtual.Index > _schemasDefault.Count ? _schemasDefault.Count : schemaVirtual.Index, schemaVirtual);
                for (int i = 0; i < _schemasDefault.Count; i++)
                {
                    _schemasDefault[i].Index = i;
                }
                mivenorMaintainTable.IsDefineColumnChanged = true;
                // Defining a field with the same DisplayName as one marked for deletion cancels
                // that deletion.
                if (_schemasDelete.Where(i => i.DisplayName == schemaVirtual.DisplayName).FirstOrDefault() != null)
                {
                    _schemasDelete.Remove(_schemasDelete.Where(i => i.DisplayName == schemaVirtual.DisplayName).FirstOrDefault());
                }
                await LoadDataTable(true, model.IsEditColumn);
                // The SqlName is copied onto the model only after the reload, because Save sends
                // the model to CreateNewField.
                model.SqlName = schemaVirtual.SqlName;
                if (_schemasEdit.Where(i => i.Id == schemaVirtual.Id).FirstOrDefault() != null)
                {
                    _schemasEdit.Remove(_schemasEdit.Where(i => i.Id == schemaVirtual.Id).FirstOrDefault());
                }
                if (model.IsEditColumn && schemaVirtual.Id != 0)
                {
                    _schemasEdit.Add(schemaVirtual);
                }
                else
                {
                    _modelTemp = _modelTemp.Where(x => x.SqlName != schemaVirtual.SqlName).ToList();
                    _modelTemp.Add(model);
                }

                btnSave.Enabled = true;
            }
            catch (GarbeRa.Services.Exceptions.ServiceException ex)
            {
                if (_modelTemp.Count == 0)
                {
                    btnSave.Enabled = false;
                }
                _schemasDefault = schemalRollback;
                mivenorMaintainTable.TargetSchemas = _schemasDefault;
                GarbeRa.UI.Utils.MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            catch
            {
                if (_modelTemp.Count == 0)
                {
                    btnSave.Enabled = false;
                }
                _schemasDefault = schemalRollback;
                mivenorMaintainTable.TargetSchemas = _schemasDefault;
                GarbeRa.UI.Utils.MessageUtil.ShowErrorMessage(GarbeRa.UI.Properties.Languages._001005_999);
            }
            finally
            {
                this.btnEditNewField.Enabled = false;
                this.btnAddField.Enabled = false;
            }
        }
        /// <summary>
        /// Only reacts when the grid reports a change to the info columns. While such a change is
        /// pending, defining fields is blocked until the change is saved.
        /// </summary>
        private void CellValueChange()
        {
            if (mivenorMaintainTable.IsInforColumnChanged)
            {
                this.btnAddField.Enabled = false;
                this.btnEditNewField.Enabled = false;
                this.btnSave.Enabled = true;
            }
        }
        /// <summary>
        /// Add and Edit are only offered for cells right of column 0 and below row 1. Edit also
        /// needs a computed schema at column - 1, for example Index 3 for column 4, which either
        /// belongs to this table or is found after a field has been defined in this session.
        /// Pending info-column changes block both buttons and leave only Save.
        /// </summary>
        private void ClickCellToAddField(DataGridViewCell cell, int horizontalScrollBar)
        {
            _horizontalScrollBar = horizontalScrollBar;
            if (cell.ColumnIndex > 0 && cell.RowIndex > 1)
            {
                if (mivenorMaintainTable.IsInforColumnChanged)
                {
                    this.btnAddField.Enabled = false;
                    this.btnEditNewField.Enabled = false;
                    this.btnSave.Enabled = true;
                }
                else
                {
                    this.btnAddField.Enabled = true;
                    if (mivenorMaintainTable.TargetSchemas.Where(col => col.Index == (cell.ColumnIndex - 1) && col.TableId == mivenorMaintainTable.TableId && col.IsComputed).ToList().Any())
                    {
                        this.btnEditNewField.Enabled = true;
                    }
                    else if (mivenorMaintainTable.TargetSchemas.Where(col => col.Index == (cell.ColumnIndex - 1) && col.IsComputed).ToList().Any() && mivenorMaintainTable.IsDefineColumnChanged)
                    {
                        this.btnEditNewField.Enabled = true;
                    }
                    else
                    {
                        this.btnEditNewField.Enabled = false;
                    }
                }
            }
            else
            {
                this.btnAddField.Enabled = false;
                this.btnEditNewField.Enabled = false;
            }
        }
        #region event handle
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Close() called from code also reports UserClosing, so _isCloseByUser tells the form's
        /// own closes from the user's. An own close skips the prompt and disables the form while it
        /// shuts down.
        /// </summary>
        private void MainTainTableForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    var confirm = GarbeRa.UI.Utils.MessageUtil.ShowConfirmMessage(GarbeRa.UI.Properties.Languages._999_999_999, "GARBERA");

                    if (confirm == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    Enabled = false;
                }
            }
        }

        /// <summary>
        /// Opens a fixed web address in the default browser; UseShellExecute is what hands the
        /// address to the shell.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var sInfo = new ProcessStartInfo("https://manage-staging.example/")
            {
                UseShellExecute = true,
            };
            Process.Start(sInfo);
        }

        /// <summary>
        /// When the form has an owner, every resize passes it to SetWindowState so the window state
        /// stays tied to the owner.
        /// </summary>
        private void MaintainTableForm_SizeChanged(object sender, EventArgs e)
        {
            if (base.Owner != null)
            {
                this.SetWindowState(base.Owner);
            }
        }

        /// <summary>
        /// Each cell's tooltip shows its value, cut to 255 characters plus "..." when longer. A
        /// 300-character value shows its first 255 characters and "...", and a null value gives an
        /// empty tooltip.
        /// </summary>
        private void mivenorMaintainTable_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                string cellValue = e.Value?.ToString() ?? string.Empty;
                if (cellValue.Length > 255)
                {
                    cellValue = cellValue.Substring(0, 255) + "...";
                }

                mivenorMaintainTable[e.ColumnIndex, e.RowIndex].ToolTipText = cellValue;
            }
        }
        #endregion
    }
}
