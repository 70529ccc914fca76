/*
 * Builds document requests for the currently opened project and passes them on. A DOCUMENT … TO …
 * command goes to the script service, and preview and insert requests go through APIUtils with the
 * app language and project path. A log save path is checked, created on disk if needed and handed
 * to event bus listeners. Every request method reads AppSettingUtils.LastProjectInfo, so a project
 * must be set first. RemoveChartByChartIds rereads a script file line by line and returns its text
 * without the CREATE CHART lines whose chart id is listed, or the comment lines directly above
 * them.
 */
using System.Dynamic;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;

namespace GarbeRa.Services.Impl
{
	public class DocumentService : IDocumentService, IBaseService
	{
		/// <summary>
		/// Shared instance, created on the first read of Instance and reused after that.
		/// </summary>
		private static DocumentService _instance;

		private readonly IEventBusService _eventBusService;
		private readonly IScriptService _scriptService;
		private readonly IOpenService _openService;
		private readonly ITableService _tableService;
		/// <summary>
		/// Folder under the project path where script files live; ExportLogDocument places paths
		/// that are outside it under it.
		/// </summary>
		private const string SCRIPT_FORDER_IN_PROJECT = "01_script";

		private DocumentService()
		{
		}

		public static DocumentService Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new DocumentService();
				}

				return _instance;
			}
		}

		/// <summary>
		/// The command is built from the model and run in the current project; the callback is
		/// passed through to the script service unchanged.
		/// </summary>
		public async Task Execute(DocumentModel model, CallbackDelegate callbackDelegate)
		{
			var reqModel = new ExecuteScriptReqModel();
			reqModel.Command = GenerateScript(model);
			reqModel.ProjectPath = AppSettingUtils.LastProjectInfo.Path;

			await _scriptService.ExecuteScript(reqModel, callbackDelegate);
		}

		/// <summary>
		/// Example: ScriptName s1 and OutputPath o1 give DOCUMENT "s1" TO "o1", with both values
		/// wrapped in double quotes.
		/// </summary>
		private static string GenerateScript(DocumentModel model)
		{
			var builder = new List<string>();
			builder.Add("DOCUMENT");
			builder.Add("\"" + model.ScriptName + "\"");
			builder.Add("TO");
			builder.Add("\"" + model.OutputPath + "\"");
			return string.Join(" ", builder);
		}

		/// <summary>
		/// lineNumber is sent as the cursor index. A null project path becomes "", and a null API
		/// result becomes an empty model, so this method never returns null.
		/// </summary>
		public async Task<PreviewDocumentResModel> GetDataPreviewDocument(string filePath, int lineNumber)
		{
			var reqModel = new PreviewDocumentReqModel();
			reqModel.PathScript = filePath;
			reqModel.Language = AppSettingUtils.Language;
			reqModel.IndexCursor = lineNumber;
			reqModel.ProjectPath = AppSettingUtils.LastProjectInfo.Path ?? "";

			var resultData = await APIUtils.ExecuteApi<PreviewDocumentResModel>(reqModel, Constants.COMMAND_TYPE_CPP.DOCUMENT_PREVIEW);
			return resultData ?? new PreviewDocumentResModel();
		}

		public async Task<InsertDocumentResModel> InsertDocument(string path, List<string> data, int indexCursor)
		{
			var reqModel = new InsertDocumentModel();
			reqModel.PathScript = path;
			reqModel.data = data;
			reqModel.IndexCursor = indexCursor;
			reqModel.Language = AppSettingUtils.Language;
			reqModel.ProjectPath = AppSettingUtils.LastProjectInfo.Path ?? "";

			var resultApi = await APIUtils.ExecuteApi<InsertDocumentResModel>(reqModel, Constants.COMMAND_TYPE_CPP.DOCUMENT_INSERT);
			resultApi ??= new InsertDocumentResModel() ;
			// Open editors are told to reload the script by its path, and this happens even when
			// the API returned nothing.
			_eventBusService.PostEvent(path, "TriggerReloadFileScp");
			return resultApi;
		}

		/// <summary>
		/// Path rules in order: empty returns silently, a path made only of slashes is rejected
		/// with 045005-007, a missing extension becomes .scp, and any other extension is rejected.
		/// Example: logs/run becomes logs/run.scp, then &lt;project&gt;/01_script/logs/run.scp.
		/// </summary>
		public void ExportLogDocument(string path, string data,bool IsCheckExistChartId)
		{
			string projectPath = AppSettingUtils.LastProjectInfo.Path;
			string scriptDirectoryPath = Path.Combine(projectPath, SCRIPT_FORDER_IN_PROJECT);

			if (string.IsNullOrEmpty(path))
			{
				return;
			}
			else if (path.Trim(new char[] { '/', '\\' }).Length == 0)
			{
				throw new ServiceException(new MIVENORResError { Detail = "045005-007" });
			}
			else if (string.IsNullOrEmpty(Path.GetExtension(path)))
			{
				path += ".scp";
			}
			else if (!Path.GetExtension(path).Equals(".scp", StringComparison.OrdinalIgnoreCase))
			{
				throw new ServiceException(new MIVENORResError { Detail = "045005-007" });
			}

			// A path whose folder is outside the script directory is treated as relative to it.
			// Before joining, each character of its file name is checked against
			// SPECIAL_CHARACTERS, with backslash allowed.
			if (!Path.GetDirectoryName(path).StartsWith(scriptDirectoryPath))
			{
				string _path = Path.GetFileNameWithoutExtension(path);

				for (int i = 0; i < _path.Length; i++)
				{
					char c = _path[i];
					if (Constants.Common.SPECIAL_CHARACTERS.Contains(c.ToString()) && c != '\\')
					{
						throw new ServiceException(new MIVENORResError { Detail = "045005-007" });
					}
				}

				path = Path.Combine(scriptDirectoryPath, path);
			}

			//Check name
			string fileName = Path.GetFileNameWithoutExtension(path);
			// File name without extension is limited to 65 characters, with error 999-999-100035;
			// the same limit applies to the folder name below.
			if (fileName.Length > 65)
			{
				throw new ServiceException(new MIVENORResError { Detail = "999-999-100035" });
			}
			if (Constants.Common.SPECIAL_CHARACTERS.Any(fileName.Contains))
			{
				throw new ServiceException(new MIVENORResError { Detail = "045005-007" });
			}
			string folderPath = Path.GetDirectoryName(path);
			// The folder name is the last directory segment with anything after its last dot
			// dropped, so a folder a.b is checked as a.
			string folderName = Path.GetFileNameWithoutExtension(folderPath);
			if (folderName.Length > 65)
			{
				throw new ServiceException(new MIVENORResError { Detail = "999-999-100035" });
			}
			if (Constants.Common.SPECIAL_CHARACTERS.Any(folderName.Contains))
			{
				throw new ServiceException(new MIVENORResError { Detail = "045005-007" });
			}

			if (!Directory.Exists(folderPath))
			{
				Directory.CreateDirectory(folderPath);
			}

			if (!File.Exists(path))
			{
				// The handle from File.Create is released at once so later writers can open the
				// file. Only a new file is announced to the tree view as a CREATE SCRIPT result.
				File.Create(path).Dispose();

				var modelDynamicModel = new BaseDirectoryExecResModel()
				{
					IsDir = false,
					CommandType = Constants.CommandType.CREATE,
					ObjectType = Constants.ObjectType.SCRIPT,
					ParsedModel = new ParsedModel()
					{
						Command = "CREATE " + "SCRIPT",
					},
					CurrentPath = path,
				};

				_eventBusService.PostEvent(modelDynamicModel, "UpdateUITreeView");
			}


			// Path and content are bundled for the listener. SelectFileScript is set first so
			// handlers see the target file; the flag picks chart-id removal or a plain save.
			dynamic data2 = new ExpandoObject();
			data2.path = path;
			data2.data = data;

			AppSettingUtils.SelectFileScript = path;
			if (IsCheckExistChartId)
			{
				_eventBusService.PostEvent(data2, "TriggerRemoveExistChartIdFileScp");
			}else
				_eventBusService.PostEvent(data2, "TriggerSaveFileScp");
		}


		/// <summary>
		/// Returns "" when the file is missing or the id list is null or empty. Only the matching
		/// CREATE CHART line itself is dropped, along with its buffered comments and the blank
		/// lines right after it; later non-blank lines are kept. Example: with ids [c7], a comment,
		/// CREATE CHART CHARTID "c7", a blank line and SUM… yield just SUM….
		/// </summary>
		public string RemoveChartByChartIds(string filePath, List<string> chartIds)
		{
			if (!File.Exists(filePath) || chartIds == null || chartIds.Count == 0) return "";
			var removeSet = new HashSet<string>(chartIds);
			var outputLines = new List<string>();

			using (var reader = new StreamReader(filePath))
			{
				string line;
				var commentBuffer = new List<string>();
				bool skipBlock = false;
				bool skipBlankLines = false;

				while ((line = reader.ReadLine()) != null)
				{
					if (skipBlankLines)
					{
						if (string.IsNullOrWhiteSpace(line)) continue;
						else skipBlankLines = false; // stop skipping after first non-blank line
					}
					// Comments are held until the next command so they stay with it or vanish with
					// it.
					if (IsCommentLine(line))
					{
						commentBuffer.Add(line);
						continue;
					}

					// Match is on the raw line, so an indented CREATE CHART is kept as an ordinary
					// line.
					if (line.StartsWith("CREATE CHART"))
					{
						skipBlock = false;
						var id = ExtractChartId(line);

						if (id != null && removeSet.Contains(id))
						{
							skipBlock = true;
						}

						if (!skipBlock)
						{
							outputLines.AddRange(commentBuffer);
							commentBuffer.Clear();
							outputLines.Add(line);
						}
						else
						{
							commentBuffer.Clear(); // bỏ comment
							skipBlankLines = true;     // bắt đầu skip dòng trống
						}
						continue;
					}

					// Gặp command bình thường
					if (commentBuffer.Count > 0)
					{
						outputLines.AddRange(commentBuffer);
						commentBuffer.Clear();
					}

					outputLines.Add(line);
				}

				// Kết thúc file -> gom phần còn comment nếu cần
				if (commentBuffer.Count > 0)
				{
					outputLines.AddRange(commentBuffer);
				}

				// Lines are rejoined with Environment.NewLine and no trailing newline, whatever
				// endings the file used.
				return string.Join(Environment.NewLine, outputLines);
			}
		}
		private bool IsCommentLine(string line)
		{
			line = line.TrimStart();
			return line.StartsWith("//") && line.Length >= 4 && line[3] == '*';
		}

		/// <summary>
		/// Returns the text between the first two double quotes after CHARTID, e.g. c7 from CHARTID
		/// "c7", or null if CHARTID or either quote is absent.
		/// </summary>
		private string ExtractChartId(string line)
		{
			int idIndex = line.IndexOf("CHARTID");
			if (idIndex < 0) return null;

			int quoteStart = line.IndexOf("\"", idIndex);
			if (quoteStart < 0) return null;

			int quoteEnd = line.IndexOf("\"", quoteStart + 1);
			if (quoteEnd < 0) return null;

			return line.Substring(quoteStart + 1, quoteEnd - quoteStart - 1);
		}

	}
}
