/*
 * Contract for documents: run a document command, preview a file from a line number, and insert
 * lines at a cursor index. It also writes log data to a document and removes charts by id,
 * returning a string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IDocumentService : Core.IBaseService
    {
        Task Execute(DocumentModel model, CallbackDelegate callbackExecute = null);
        Task<PreviewDocumentResModel> GetDataPreviewDocument(string filePath, int lineNumber);
        Task<InsertDocumentResModel> InsertDocument(string path, List<string> data, int indexCursor);
        void ExportLogDocument(string path, string data, bool IsCheckExistChartId);
        string RemoveChartByChartIds(string filePath, List<string> chartIds);
    }
}
