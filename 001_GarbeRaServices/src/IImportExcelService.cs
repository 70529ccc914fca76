/*
 * Declares the Excel-import operations: two async reads, plus script strings built from an
 * ImportScriptModel for a file or a folder. GetListSheetName and GetDataBySheetName both return a
 * PreviewSheetResModel, which is the type AddSourceColumnExcel takes, so a result from either can
 * be passed on to it.
 */
using Microsoft.VisualBasic.Devices;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IImportExcelService : IBaseService
    {
        Task<PreviewSheetResModel> GetDataBySheetName(ImportExcelReqModel model);

        string CreateImportExcelScript(ImportScriptModel importQueryModel);

        string CreatImportExcelFolderScript(ImportScriptModel importQueryModel);

        void AddSourceColumnExcel(PreviewSheetResModel previewSheet, string filePathSource, string folderSource);

        Task<PreviewSheetResModel> GetListSheetName(ImportExcelReqModel param);
    }
}
