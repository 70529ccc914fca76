/*
 * Collects the settings for a histogram over one loaded table and passes them to the histogram
 * service. The settings are the field, the interval mode with its bounds, a filter condition, the
 * output destination and the target path. Load builds a one-key field picker from the table
 * schemas and pre-fills it from CommandOptions when they are given. It shows the numeric interval
 * panel only for N or F fields. Later picks in the grid show or hide that panel, and
 * isSelectFieldNumber records its state for Confirm. Confirm validates, builds a HistogramModel,
 * checks the filter formula, runs the service and closes without the confirmation prompt.
 */
namespace Forms
{
	using GarbeRa.Services.Models;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using GarbeRa.UI.TalraRen;
	using GarbeRa.Services;
	using GarbeRa.Services.Constants;
	using GarbeRa.Services.Core;
	using GarbeRa.Services.Models.API;
	using GarbeRa.UI.Utils;
	using GarbeRa.UI.TalraRen.CustomControl;
	using GarbeRa.Services.Utils;
	using GarbeRa.Services.Database.Models;
	using GarbeRa.Services.Exceptions;
	using System.Windows.Forms;
	using GarbeRa.UI.Properties;
	using GarbeRa.UI.Forms;
	using static GarbeRa.UI.Utils.FunctionUtils;
	using System.Windows.Forms.Design.Behavior;

	public partial class HistogramForm : Form
	{
		#region Public properties

		/// <summary>
		/// Gets or sets the command options.
		/// </summary>
		public CommandOptionsHistogramModel CommandOptions { get; set; }

		/// <summary>
		/// Invoked in Load when the table is missing and no command options are given; there is no
		/// null check, so callers that open the form without options must set it.
		/// </summary>
		public Action DisableButtonEvent { get; set; }

		/// <summary>
		/// Gets or sets the table.
		/// </summary>
		/// <value>The table.</value>
		public Table TableObj
		{
			get => _tableData;

			// Keeps _tablePath in step with the table; a null table leaves an empty path.
			set
			{
				_tableData = value;
				_tablePath = value?.FileFullPath ?? string.Empty;
			}
		}

		/// <summary>
		/// Written only through the TableObj setter.
		/// </summary>
		private string _tablePath { get; set; }

		public string FilterCondition { get; set; }

		#endregion

		#region Private fields

		/// <summary>
		/// Filled in Load and handed to the field picker as its rows.
		/// </summary>
		private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();

		private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();

		/// <summary>
		/// While true, a user close asks for confirmation; it is cleared before each programmatic
		/// Close so that prompt is skipped.
		/// </summary>
		private bool _isCloseByUser = true;

		private MIVENORTableOneKey _miveNorTableHistogramFields = new MIVENORTableOneKey();
		private Table _tableData;
		/// <summary>
		/// True while the numeric interval panel is shown; Confirm reads it to decide whether
		/// interval, bounds and IsNumberField are sent.
		/// </summary>
		private bool isSelectFieldNumber = false;

		/// <summary>
		/// Attached to this form in Load; its CallbackExecute is passed to the histogram service to
		/// report progress.
		/// </summary>
		InitializeProgressBar progressBar = new InitializeProgressBar();

		#endregion

		#region Constructor and event methods

		/// <summary>
		/// Initializes a new instance of the <see cref="HistogramForm"/> class.
		/// </summary>
		public HistogramForm()
		{
			InitializeComponent();
			this.AddCloseWhenPressESC();
		}

		/// <summary>
		/// Handles the Load event of the HistogramForm control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private async void HistogramForm_Load(object sender, EventArgs e)
		{
			progressBar.SetProgressBar(this);

			nameLbl.Text = FunctionUtils.GetDisplayTableName(this._tablePath, nameLbl, false);

			pnlIntervalNumber.Visible = false;
			// Re-assigning Dock through None makes the body re-dock and fill the space after the
			// interval panel is hidden or shown; the same pair recurs for that reason.
			pnlBody.Dock = DockStyle.None;
			pnlBody.Dock = DockStyle.Fill;
			// rbEqual starts checked, so only the equal-interval box is editable at first.
			mivenorTextCustomInterval.Enabled = false;

			string workspacePath;
			workspacePath = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
			string tableDirectory = Path.Combine(workspacePath, "04_table");

			if (_tableData == null)
			{
				MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(this._tablePath)));
				// Cleared before Close so FormClosing does not ask the user to confirm.
				_isCloseByUser = false;

				this.Close();
				if (CommandOptions == null)
				{
					DisableButtonEvent();
				}

				return;
			}

			// Columns keep schema Index order; any column whose converted type string contains the
			// name of D is left out of the picker.
			_columnList = _tableData.Schemas.OrderBy(key => key.Index)
					.Select(s => new TableColumnInfo()
					{
						FieldName = s.DisplayName,
						DataType = s.Type.ConvertDataType(),
						Format = s.DisplayFormat
					}
					).Where(s => !s.DataType.Contains(DataTypeToScriptInBackend.D.ToString())).ToList();

			// Stays -1 when there are no command options or no display name matches HistogramField
			// exactly (case-sensitive).
			int index = -1;
			if (CommandOptions != null)
			{
				for (int i = 0; i < _columnList.Count; i++)
				{
					if (_columnList[i].FieldName == CommandOptions.HistogramField)
					{
						index = i;
						break;
					}
				}
			}

			this._miveNorTableHistogramFields = new MIVENORTableOneKey
			{
				IndexSelected = index,
				TableName = _tableData.Name,
				Columnlist = _columnList,
				LabelName = Languages.Common_HistogramField,
				Dock = DockStyle.Fill,
			};

			// Replaces the placeholder picker created with the field; the handler for it is only
			// subscribed at the end of Load.
			this.pnlHistogramField.Controls.Add(this._miveNorTableHistogramFields);

			// Whenever the destination changes, GetOutPut enables or disables the file box.
			mivenorOutputDestinationType.OutputDestinationType_Click += GetOutPut;

			#region Bind data
			// When command options select a field, this value is overwritten below by
			// CommandOptions.FilterCondition.
			if (!string.IsNullOrEmpty(this.FilterCondition))
			{
				mivenorTxtCondition.Value = this.FilterCondition;
			}

			// During Load isSelectFieldNumber is still false, so the C branch cannot fire here;
			// only an N or F field shows the panel and copies Minimum and Maximum.
			if (index >= 0 && CommandOptions != null)
			{
				string dataType = _columnList[index].DataType;
				if (dataType == DataTypeToScriptInBackend.C.ToString() && isSelectFieldNumber)
				{
					pnlIntervalNumber.Visible = false;
					pnlBody.Dock = DockStyle.None;
					pnlBody.Dock = DockStyle.Fill;
					isSelectFieldNumber = false;
				}

				else if (dataType == DataTypeToScriptInBackend.N.ToString() || dataType == DataTypeToScriptInBackend.F.ToString())
				{
					if (!isSelectFieldNumber)
					{
						pnlIntervalNumber.Visible = true;
						pnlBody.Dock = DockStyle.None;
						pnlBody.Dock = DockStyle.Fill;
						isSelectFieldNumber = true;

						if (CommandOptions.Minimum != null)
						{
							mivenorTextMinimum.Value = CommandOptions.Minimum.ToString();
						}

						if (CommandOptions.Maximum != null)
						{
							mivenorTextMaximum.Value = CommandOptions.Maximum.ToString();
						}
					}
				}

				string path = CommandOptions.TableObject?.FileFullPath ?? string.Empty;
				var indexOf = path.IndexOf("04_table");
				// Strips the part up to the table folder and one separator:
				// ".../04_table/sub/out.hdf5" becomes "sub/out.hdf5"; without that folder the full
				// path is kept.
				var displayTableName = indexOf == -1 ? path : path.Substring(indexOf + "04_table".Length + 1);

				// Interval takes precedence over Free; when both are null the designer default
				// "10" stays in the equal box.
				if (CommandOptions.Interval != null)
				{
					mivenorTextEqualInterval.Value = CommandOptions.Interval.ToString();
				}

				else if (CommandOptions.Free != null)
				{
					// Checking rbCustom clears rbEqual and fires RbEqual_CheckedChanged, which
					// also swaps which box is enabled.
					rbCustom.Checked = true;
					mivenorTextCustomInterval.Value = string.Join(",", CommandOptions.Free);
					mivenorTextCustomInterval.Enabled = true;
					mivenorTextEqualInterval.Enabled = false;
					mivenorTextEqualInterval.Value = "";
				}


				mivenorTxtCondition.Value = CommandOptions.FilterCondition;

				mivenorFileSelect.FilePath = displayTableName;

				// ToScreen wins over ToOpen; when neither is set the output goes to a graph.
				mivenorOutputDestinationType.Type = CommandOptions.ToScreen ? OutputType.SCREEN :
					CommandOptions.ToOpen ? OutputType.TABLE : OutputType.GRAPH;
			}
			#endregion

			_miveNorTableHistogramFields.CellMouseDownEvent += TableOneKeyForm_CellMouseDownEvent;
		}

		private void TableOneKeyForm_CellMouseDownEvent(object? sender, DataGridViewCellMouseEventArgs e)
		{

			if(sender == null || e == null)
			{
				return;
			}

			var selectedItem = _miveNorTableHistogramFields.GetSelectedItem();
			if (selectedItem != null)
			{
				string dataType = selectedItem.DataType;
				// Only a change of kind toggles the panel: C hides it, N or F shows it, and any
				// other type leaves it as it was.
				if (dataType == DataTypeToScriptInBackend.C.ToString() && isSelectFieldNumber)
				{
					pnlIntervalNumber.Visible = false;
					pnlBody.Dock = DockStyle.None;
					pnlBody.Dock = DockStyle.Fill;
					isSelectFieldNumber = false;
				}

				else if (dataType == DataTypeToScriptInBackend.N.ToString() || dataType == DataTypeToScriptInBackend.F.ToString())
				{
					if (!isSelectFieldNumber)
					{
						pnlIntervalNumber.Visible = true;
						pnlBody.Dock = DockStyle.None;
						pnlBody.Dock = DockStyle.Fill;
						isSelectFieldNumber = true;
					}
				}
			}
		}

		private void RbEqual_CheckedChanged(object sender, EventArgs e)
		{
			// Exactly one interval box is editable at a time, and focus moves to it.
			if(this.rbEqual.Checked)
			{
				mivenorTextEqualInterval.Enabled = true;
				mivenorTextEqualInterval.Focus();

				mivenorTextCustomInterval.Enabled = false;
			}

			else
			{
				mivenorTextEqualInterval.Enabled = false;

				mivenorTextCustomInterval.Enabled = true;
				mivenorTextCustomInterval.Focus();
			}
				
		}

		/// <summary>
		/// Screen and graph output write no new file, so the target path box is disabled.
		/// </summary>
		private void GetOutPut()
		{
			if (mivenorOutputDestinationType.Type == OutputType.SCREEN || mivenorOutputDestinationType.Type == OutputType.GRAPH)
			{
				mivenorFileSelect.Enabled = false;
			}
			else
			{
				mivenorFileSelect.Enabled = true;
			}
		}

		/// <summary>
		/// Handles the Click event of the BtnCancel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void BtnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Validates the user input.
		/// </summary>
		/// <returns>True means valid user input, otherwise is invalid.</returns>
		private (bool, string) ValidateUserInput()
		{
			// A new table needs a target name; screen and graph output disable the file box,
			// so its path is not required for them.
			if (mivenorOutputDestinationType.Type == OutputType.TABLE && string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
			{
				return (false, Languages._999_999_989);
			}

			if (this._miveNorTableHistogramFields.GetSelectedItem() == null)
			{
				return (false, Languages._999_888_990);
			}

			// The next checks read the file box even for screen or graph output, where it is
			// disabled but may still hold a path.
			if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
			{
				return (false, string.Format(Languages._020020_020, "."));
			}

			// A base name of 70 or more characters is rejected; 69 is allowed.
			if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
			{

				return (false, string.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
			}

			// Compares base names only, ordinal and case-sensitive, so "Sales" and
			// "sub/Sales.hdf5" clash but "sales" does not.
			if (Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath)))
			{
				return (false, Languages._02005_013);
			}

			if (mivenorFileSelect.FilePath.Trim().EndsWith("/"))
			{
				return (false, string.Format(Languages._020020_020, "/"));
			}

			if (mivenorFileSelect.FilePath.Trim().EndsWith("\\"))
			{
				return (false, string.Format(Languages._020020_020, "\\"));
			}

			// The equal interval is only range-checked when non-empty. Text that is not a number
			// is reported as an invalid value.
			if(rbEqual.Checked && this.mivenorTextEqualInterval.Value != "" && !float.TryParse(this.mivenorTextEqualInterval.Value, out _))
			{
				return (false, string.Format(Languages._999_999_10054, this.mivenorTextEqualInterval.Value));
			}

			// float.Parse cannot throw here because TryParse succeeded above; "60000" gives the
			// upper-limit message and "0" or "-1" the next one.
			if(rbEqual.Checked && this.mivenorTextEqualInterval.Value != "" && float.Parse(this.mivenorTextEqualInterval.Value) > 50000)
			{
				return (false, Languages._999_999_10050);
			}

			if(rbEqual.Checked && this.mivenorTextEqualInterval.Value != "" && float.Parse(this.mivenorTextEqualInterval.Value) <= 0)
			{
				return (false, Languages._020023_093);
			}

			if (rbCustom.Checked)
			{
				// Entries are split on commas and spaces and the first that is not a double is
				// reported, e.g. "1, 5,x" reports "x"; an empty or null box passes.
				var invalidValues = mivenorTextCustomInterval.Value?.ToString().Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(v => v.Trim()).FirstOrDefault(v => !double.TryParse(v, out var _));

				if (invalidValues != null)
				{
					return (false, string.Format(Languages._999_999_10054, invalidValues));
				}
			}

			return (true, string.Empty);
		}

		/// <summary>
		/// Handles the Closing event of the HistogramForm control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
		private void HistogramForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only user closes are checked; other close reasons are never cancelled here.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				if (this._isCloseByUser)
				{
					// Answering No cancels the close and keeps the form open.
					e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
				}

				else
				{
					e.Cancel = false;
				}
			}
		}

		private void ViewCalculateCondition_Click(object sender, EventArgs e)
		{
			// The calculator validates the formula as a filter against this table; its result is
			// copied back only when it returns OK.
			CalculateForm frm = new CalculateForm()
			{
				Formula = mivenorTxtCondition.Value,
				TableParam = _tableData,
				ValidateForFilter = true,
			};

			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				this.mivenorTxtCondition.Value = frm.Formula;
			}
		}

		private async void BtnConfirm_Click(object sender, EventArgs e)
		{
			try
			{
				var validationInfo = ValidateUserInput();
				if (!validationInfo.Item1)
				{
					MessageUtil.ShowErrorMessage(validationInfo.Item2);
					return;
				}

				this.ShowLoading(true);

				// ".hdf5" is appended unless the file name already contains it: "out" becomes
				// "out.hdf5", while "a.hdf5.bak" is kept as is.
				string tablePath = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";

				// The new table name is checked only for table output, since screen and graph
				// output write no table.
				if (mivenorOutputDestinationType.Type == OutputType.TABLE)
				{
					List<string> tableList = new List<string>
					{
						Path.GetFileNameWithoutExtension(tablePath)
					};

					ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(tableList, false);
				}

				#region param

				var model = new HistogramModel()
				{
					TablePath = this._tablePath,
					IfStatement = this.mivenorTxtCondition.Value.Trim(),
					IsNumberField = this.isSelectFieldNumber,
					HistogramFields = this._miveNorTableHistogramFields.GetSelectedItem().FieldName,
					OutputTablePath = tablePath,
					OutputType = this.mivenorOutputDestinationType.Type
				};

				// Interval settings are sent only for numeric fields; Interval or Free is null for
				// the mode not chosen, and empty bounds stay unset.
				if (this.isSelectFieldNumber)
				{
					model.IsCustom = this.rbCustom.Checked;

					model.Interval = rbEqual.Checked ? this.mivenorTextEqualInterval.Value : null;
					model.Free = rbCustom.Checked ? this.mivenorTextCustomInterval.Value.Trim() : null;

					if (this.mivenorTextMinimum.Value != "")
					{
						model.Minimum = this.mivenorTextMinimum.Value;
					}

					if (this.mivenorTextMaximum.Value != "")
					{
						model.Maximum = this.mivenorTextMaximum.Value;
					}
				}

				string tableDirectory = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath),
					"04_table");
				// A relative table path is rooted under the project's 04_table folder; a path
				// already starting with that folder is left unchanged.
				model.TablePath = model.TablePath.StartsWith(tableDirectory) ? model.TablePath : Path.Combine(tableDirectory, model.TablePath);
				#endregion

				FunctionUtils.ResetReferenceInfoByTableModel(_tableData, null);

				// The filter is validated against the table before the histogram runs, and only
				// when one is given.
				if (!string.IsNullOrEmpty(model.IfStatement))
				{
					await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula()
					{
						Table = _tableData,
						IfStmt = model.IfStatement
					});
				}

				await ServiceProvider.GetService<IHistogramService>().ExecuteHistogram(model, progressBar.CallbackExecute);

				// Cleared so the Close after a successful run skips the confirmation prompt.
				_isCloseByUser = false;

				this.Close();
			}

			catch(ServiceException se)
			{
				// The form stays open after service errors. The two skipped codes show no message,
				// some known codes show fixed localized text, and other validation errors go to
				// ShowFormValidate.
				this.HideLoading();

				if (se.ErrorCode != "999999999999" && se.ErrorCode != "020020-045")
				{
					if (se.ErrorCode == "045005-005")
					{
						MessageUtil.ShowErrorMessage(Languages._045005_005);
						return;
					}

					if (se.IsForValidate())
					{
						se.ShowFormValidate();
					}
					else
					{
						if (se.ErrorCode == "020020-019")
						{
							MessageUtil.ShowErrorMessage(Languages._020020_019);

							return;
						}

						if (se.ErrorCode == "020020-026")
						{
							MessageUtil.ShowErrorMessage(Languages._020020_026);
							return;
						}

						if (se.ErrorCode == "020020-238")
						{
							MessageUtil.ShowErrorMessage(Languages._020020_238);
							return;
						}

						MessageUtil.ShowErrorMessage(se.GetMessage());
					}
				}
			}
			catch (Exception ex)
			{
				// An exception whose inner Source is System.Net.Sockets is swallowed; others are
				// rethrown from this async void handler, so they reach the UI synchronization
				// context rather than any caller.
				if (ex.InnerException?.Source != "System.Net.Sockets")
				{
					this.HideLoading();
					throw;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on an explicit dispose, not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
