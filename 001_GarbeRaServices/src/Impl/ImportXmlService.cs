/*
 * Builds the XML import command and wraps the three native XML preview requests. Each preview
 * method copies the UI language onto its request, calls the API with an XML command type, and
 * throws a ServiceException when the reply is null. CreateImportXmlFileScript writes the target,
 * the source (local path or online link) and the encoding. It then asks the import service for
 * field clauses with RULE enabled, so each emitted field carries its rule text.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using Constants = GarbeRa.Services.Constants;

namespace GarbeRa.Services.Impl
{
    public class ImportXmlService : IImportXmlService, IBaseService
    {
        private static ImportXmlService? _instance = null;

        private readonly IImportService _importServices;

        /// <summary>
        /// Created lazily on first access and returned unchanged on every later access.
        /// </summary>
        public static ImportXmlService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ImportXmlService();
                }
                return _instance;
            }
        }

        public async Task<XmlTreeView> GetListNodeFile(ImportXmlReqModel param)
        {
            param.Language = AppSettingUtils.Language;
            // A null reply, such as a missing or empty response body, becomes a ServiceException.
            // Callers therefore never receive null.
            var result = await APIUtils.ExecuteApi<XmlTreeView>(param, Constants.COMMAND_TYPE_CPP.XML_PREVIEW);
            if (result == null)
            {
                throw new Exceptions.ServiceException(new MIVENORResError() { Detail = "020020-043" });
            }
            return result;
        }

        public async Task<ImportXmlReqFormatColumnModel> GetDataInXmlFile(NodeResModel param)
        {
            param.Language = AppSettingUtils.Language;
            // Sends the same XML_DATA_PREVIEW command as GetDataPreviewXML, but takes a
            // NodeResModel as the request.
            var result = await APIUtils.ExecuteApi<ImportXmlReqFormatColumnModel>(param, Constants.COMMAND_TYPE_CPP.XML_DATA_PREVIEW);
            if (result == null)
            {
                throw new Exceptions.ServiceException(new MIVENORResError() { Detail = "020020-043" });
            }
            return result;
        }

        public async Task<ImportXmlReqFormatColumnModel> GetDataPreviewXML(PreviewReqXMLTreeNode param)
        {
            param.Language = AppSettingUtils.Language;
            var result = await APIUtils.ExecuteApi<ImportXmlReqFormatColumnModel>(param, Constants.COMMAND_TYPE_CPP.XML_DATA_PREVIEW);
            if (result == null)
            {
                throw new Exceptions.ServiceException(new MIVENORResError() { Detail = "020020-043" });
            }
            return result;
        }

        public string CreateImportXmlFileScript(ImportScriptModel importQueryModel)
        {
            List<string> query = new()
            {
                "IMPORT XML TO", "\"" + importQueryModel.SaveFilePath + "\"", "FROM",
            };

            if (importQueryModel.IsImportOnline)
            {
                query.AddRange(new[]
                {
                    importQueryModel.TypeImportDrive!.ToUpper()??"", "LINK", "\"" + importQueryModel.URL + "\"", "ACCOUNT", "\"" + importQueryModel.Email + "\"",
                    "FILE", "\"" + importQueryModel.PathDownloadOnline + "\""
                });
                if (importQueryModel.IsDownloadOnline)
                {
                    query.Add("DOWNLOAD");
                    query.Add("\"" + importQueryModel.PathDownloadSave + "\"");
                }
            }
            else
            {
                query.Add("\"" + importQueryModel.ImportFilePath + "\"");
            }

            // Unlike the delimited builders, no quote character, separator or start line is
            // written. Only the encoding follows the source.
            query.Add("\"" + importQueryModel.Encode + "\"");

            // Passing true for isRuleColumn appends RULE with the rule from list_rule_column at
            // each emitted field's index.
            _importServices.ScriptImportFieldQuery(importQueryModel, query, true, false);
            return string.Join(" ", query);
        }
    }
}
