/*
 * Builds the text of OPEN commands and records the current table paths and reference settings in
 * AppSettingUtils. OpenTable writes the primary reference flag and project name, and
 * CreateOpenQuery reads them afterwards when it formats a primary or untyped open. Because the
 * state lives in AppSettingUtils, the order in which these calls happen decides which names appear
 * in a query.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    public class OpenService : IOpenService, IBaseService
    {
        private static OpenService _instance;
        private readonly IEventBusService _eventBusService;

        private OpenService() { }

        public static OpenService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OpenService();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Produces "OPEN", the quoted table, and the type if one is given, separated by spaces.
        /// For example, name "C:/data/orders.tab", type "SECONDARY", and secondary reference on
        /// with project "Proj" give OPEN "Proj:orders" SECONDARY. Any type other than "SECONDARY"
        /// uses the primary settings.
        /// </summary>
        public string CreateOpenQuery(string name, string type = null)
        {
            List<string> queryParams = new List<string>()
            {
                "OPEN"
            };

            if(!string.IsNullOrEmpty(type))
            {
                if(type == "SECONDARY")
                {
                    if(AppSettingUtils.IsReferenceSecondaryTable)
                    {
                        // A reference table is named by its project and file name without
                        // extension, rather than by its full path.
                        queryParams.Add($@"""{AppSettingUtils.ReferenceProjectNameSecondaryTable}:{Path.GetFileNameWithoutExtension(name)}""");
                    } else
                    {
                        queryParams.Add(@"""" + name +@"""");
                    }
                    
                } else
                {
                    if (AppSettingUtils.IsReferencePrimaryTable)
                    {
                        queryParams.Add($@"""{AppSettingUtils.ReferenceProjectNamePrimaryTable}:{Path.GetFileNameWithoutExtension(name)}""");
                    }
                    else
                    {
                        queryParams.Add(@"""" + name + @"""");
                    }
                }
                queryParams.Add(type);
            } else
            {
                if (AppSettingUtils.IsReferencePrimaryTable)
                {
                    queryParams.Add($@"""{AppSettingUtils.ReferenceProjectNamePrimaryTable}:{Path.GetFileNameWithoutExtension(name)}""");
                }
                else
                {
                    queryParams.Add(@"""" + name + @"""");
                }
            }
            return string.Join(" ", queryParams);
        }

        /// <summary>
        /// Any openMode other than "PRIMARY" or "SECONDARY", null included, leaves both stored
        /// paths unchanged.
        /// </summary>
        public void HandleOpenTable(BaseParsedScript model, string openMode = null)
        {
            if(openMode == "PRIMARY")
            {
                AppSettingUtils.PrimaryPathTable = model.SourceTable;
            } else if(openMode == "SECONDARY")
            {
                AppSettingUtils.SecondaryPathTable = model.SourceTable;
            }
        }

        /// <summary>
        /// opentable
        /// </summary>
        public TriggerExecResModel OpenTable(OpenExecResModel model)
        {
            // The primary reference settings are overwritten on every call, whatever role the
            // table plays. The returned model has equal CurrentPath and OldPath.
            AppSettingUtils.IsReferencePrimaryTable = model.TableObj.IsReferenceTable;
            AppSettingUtils.ReferenceProjectNamePrimaryTable = model.TableObj.ReferenceProjectName;
            return new TriggerExecResModel()
            {
                ParsedModel = new ParsedModel() { Command = "TRIGGER" },
                CurrentPath = model.TableObj.FileFullPath,
                OldPath = model.TableObj.FileFullPath,
                ObjectType = ObjectType.TABLE,
                TableObj = model.TableObj
            };
        }
    }
}
