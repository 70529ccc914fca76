/*
 * Runs a duplicates command on a table and records the result. ExecuteDuplicates puts an open
 * query for the source table ahead of the generated DUPLICATES command, runs both through the
 * script service and deserializes the JSON reply. HandleAfterExecuteDuplicates replaces the stored
 * table with the returned one. In doing so it translates aggregate prefixes and a BLANK suffix in
 * field display names into the current language, then saves the table with a path relative to the
 * 04_table folder. RemoveFileTemporary makes one attempt to delete the table file.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using System.Text.RegularExpressions;

namespace GarbeRa.Services.Impl
{
	public class DuplicatesService : IDuplicatesService, IBaseService
	{
		/// <summary>
		/// Shared instance, created on the first read of Instance.
		/// </summary>
		private static DuplicatesService _DuplicatesService;
		private readonly IScriptService _scriptService;
		private readonly IOpenService _openService;
		private readonly ITableService _tableService;
		private readonly IEventBusService _eventBusService;

		private DuplicatesService()
		{
		}

		public static DuplicatesService Instance
		{
			get
			{
				if (_DuplicatesService == null)
				{
					_DuplicatesService = new DuplicatesService();
				}

				return _DuplicatesService;
			}
		}

		public async Task<BaseExecScript> ExecuteDuplicates(DuplicatesModel model, CallbackDelegate callbackDelegate)
		{
			string openQuery = _openService.CreateOpenQuery(model.TableObj.FileFullPath);
			string script = GenerateScript(model);
			// The open query comes first, on its own line, so the duplicates command runs against
			// that table.
			string builder = openQuery + "\n" + script;
			var reqModel = new ExecuteScriptReqModel();
			reqModel.Command = builder;
			reqModel.ProjectPath = AppSettingUtils.LastProjectInfo.Path;
			var resultStr = await _scriptService.ExecuteScript(reqModel, callbackDelegate);
			return System.Text.Json.JsonSerializer.Deserialize<BaseExecScript>(resultStr);
		}

		/// <summary>
		/// Does nothing without TableObj. The old table is deleted by name before the new row is
		/// added, so the name is not stored twice.
		/// </summary>
		public async Task HandleAfterExecuteDuplicates(DuplicatesExecResModel model)
		{
			if (model.TableObj != null)
			{
				await _tableService.DeleteTable(model.TableObj.Name);
				using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
				foreach (var schema in model.TableObj.Schemas)
				{
					schema.DisplayName = ConvertMultiLanguageFieldName(schema.DisplayName);
					// Prefix is translated before suffix: SUM_Price_BLANK becomes <SUM
					// text>_Price_BLANK, then <SUM text>_Price_<BLANK text>.
					schema.DisplayName = ConvertMultiLanguageFieldNameBefore(schema.DisplayName);
				}
				var table = new Table()
				{
					Name = model.TableObj.Name,
					FileFullPath = model.TableObj.FileFullPath,
					Schemas = model.TableObj.Schemas,
					KeepTitle = model.TableObj.KeepTitle
				};
				// 04_table sits beside the project file. Only a prefix followed by a backslash is
				// stripped, and runs of slashes or backslashes collapse to one backslash, so
				// <dir>\04_table\sub//t becomes sub\t.
				var tableFolderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
				table.FileFullPath = table.FileFullPath.Replace(tableFolderPath + @"\", "");
				table.FileFullPath = Regex.Replace(table.FileFullPath, @"[\\/]+", "\\");
				await appContext.AddAsync(table);
				await appContext.SaveChangesAsync();
			}
		}

		public void HandleDuplicateOpenTab(DuplicatesExecResModel model)
		{
			_scriptService?.CallHandleScriptSuccess(model);
		}

		/// <summary>
		/// Null model or TableObject does nothing. Any .hdf5 file found anywhere under the table's
		/// folder only triggers the attempt; just the table file itself is deleted. A missing
		/// folder is ignored, and other errors are rethrown.
		/// </summary>
		public void RemoveFileTemporary(ParsedScriptDuplicates model)
		{
			try
			{
				if (model != null && model.TableObject != null)
				{
					var dirPath = Path.GetDirectoryName(model.TableObject.FileFullPath);
					var hdf5Files = Directory.GetFiles(dirPath, "*.hdf5", SearchOption.AllDirectories);
					var tableFileExists = File.Exists(model.TableObject.FileFullPath);
					// The delete is tried once; a file that stays locked is left in place.
					if (hdf5Files.Length > 0 || tableFileExists)
					{
						while (true)
						{
							try
							{
								if (File.Exists(model.TableObject.FileFullPath)) File.Delete(model.TableObject.FileFullPath);
								break;
							}
							catch { break; }
						}
					}
				};
			}
			catch (DirectoryNotFoundException)
			{
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Fields are indexes into Schemas, and a count equal to the schema count emits ALLFIELDS.
		/// Example: schemas [A,B,C], duplicates [0,2], other [1], AddGroup, table output t gives
		/// DUPLICATES ON FIELDS [A] [C] OTHER [B] ADDGROUP TO "t" OPEN. OTHER has no FIELDS
		/// keyword, and an empty OtherFields leaves OTHER with nothing after it.
		/// </summary>
		private static string GenerateScript(DuplicatesModel model)
		{
			var builder = new List<string>();
			builder.Add("DUPLICATES ON");

			if (model.DuplicatesFields.Count == model.TableObj.Schemas.Count)
			{
				builder.Add("ALLFIELDS");
			}
			else
			{
				builder.Add("FIELDS");
				for (int i = 0; i < model.DuplicatesFields.Count; i++)
				{
					var fieldDup = "[";
					fieldDup += model.TableObj.Schemas.ElementAt(model.DuplicatesFields[i]).DisplayName;
					fieldDup += "]";
					builder.Add(fieldDup);
				}
			}

			builder.Add("OTHER");
			if (model.OtherFields.Count == model.TableObj.Schemas.Count)
			{
				builder.Add("ALLFIELDS");
			}
			else
			{
				for (int i = 0; i < model.OtherFields.Count; i++)
				{
					var fieldOther = "[";
					fieldOther += model.TableObj.Schemas.ElementAt(model.OtherFields[i]).DisplayName;
					fieldOther += "]";
					builder.Add(fieldOther);
				}
			}

			if (model.AddGroup)
			{
				builder.Add("ADDGROUP");
			}

			if (!string.IsNullOrEmpty(model.IfStatement))
			{
				builder.Add("IF " + model.IfStatement);
			}

			builder.Add("TO");
			if (model.OutType == OutputType.TABLE)
			{
				builder.Add("\"" + model.OutputTablePath + "\"");
				builder.Add("OPEN");
			}
			else
			{
				builder.Add("SCREEN");
			}

			return string.Join(" ", builder);
		}

		/// <summary>
		/// Translates the part before the first underscore and keeps the rest; a name with no
		/// underscore is matched whole, so SUM becomes the message alone. PERCENTAGE and
		/// TOTALPERCENTAGE both use Common.TOTALPERCENTAGE, and unknown prefixes return the name
		/// unchanged.
		/// </summary>
		private static string ConvertMultiLanguageFieldName(string name)
		{
			var languageService = ServiceProvider.GetService<ILanguageService>();
			var str1 = name.Split("_")[0];
			var str2 = name.Remove(0, str1.Length);
			return str1 switch
			{
				"SUM" => languageService.GetMessage("Common.SUM") + str2,
				"AVERAGE" => languageService.GetMessage("Common.AVERAGE") + str2,
				"MIN" => languageService.GetMessage("Common.MIN") + str2,
				"MAX" => languageService.GetMessage("Common.MAX") + str2,
				"PERCENTAGE" => languageService.GetMessage("Common.TOTALPERCENTAGE") + str2,
				"PERCENTAGECASES" => languageService.GetMessage("Common.PERCENTAGECASES") + str2,
				"TOTALPERCENTAGE" => languageService.GetMessage("Common.TOTALPERCENTAGE") + str2,
				"STANDARDDEVIATION" => languageService.GetMessage("Common.STANDARDDEVIATION") + str2,
				"COUNTS" => languageService.GetMessage("Common.COUNTS") + str2,
				_ => name,
			};
		}

		//convert _BLANK to the display language
		private static string ConvertMultiLanguageFieldNameBefore(string name)
		{
			var languageService = ServiceProvider.GetService<ILanguageService>();
			// Uses the last underscore segment; a bare BLANK yields only the translated message.
			var str1 = name.Split("_").Last();
			var str2 = name.Remove(name.Length - str1.Length, str1.Length);
			string resultStr;
			if (str1 == "BLANK")
			{
				resultStr = str2 + languageService.GetMessage("Common.BLANK");
			}
			else
			{
				resultStr = name;
			}

			return resultStr;
		}
	}
}
