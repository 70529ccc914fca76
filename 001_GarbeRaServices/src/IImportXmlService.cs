/*
 * Declares XML import: GetListNodeFile yields an XmlTreeView, and GetDataInXmlFile and
 * GetDataPreviewXML both yield an ImportXmlReqFormatColumnModel.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IImportXmlService : IBaseService
    {
        Task<XmlTreeView> GetListNodeFile(ImportXmlReqModel model);

        Task<ImportXmlReqFormatColumnModel> GetDataInXmlFile(NodeResModel model);

        string CreateImportXmlFileScript(ImportScriptModel importQueryModel);

        Task<ImportXmlReqFormatColumnModel> GetDataPreviewXML(PreviewReqXMLTreeNode param);
    }
}
