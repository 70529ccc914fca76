using System.Threading.Tasks;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace TalraRen.CustomControl.MIVENORImportForm
{
    /// <summary>
    /// First step of an e-mail import: the messages of the file (store or message) as rows,
    /// from the start line, with or without the first line as field names.
    /// </summary>
    public class MIVENORPreviewEmailFile : MIVENORPreviewFileBase
    {
        private readonly IImportEmailService _importEmailService = ServiceProvider.GetService<IImportEmailService>();
        private bool _isFirstPreview = true;

        public string EmailPath { get; set; }

        /// <summary>The read request; built from EmailPath and the options when not given.</summary>
        public ImportEmailReqModel Model { get; set; }

        /// <summary>Reads the first rows of the file.</summary>
        public async Task GetDataForm()
        {
            if (Model != null)
            {
                if (Model.Start.HasValue) StartLine = Model.Start.Value;
                if (Model.IsFisrtLineToHeader.HasValue) KeepTitle = Model.IsFisrtLineToHeader.Value;
            }
            await Read();
        }

        protected override Task ReloadPreview() => Read();

        private async Task Read()
        {
            await RunRead(async () =>
            {
                Model ??= new ImportEmailReqModel();
                if (string.IsNullOrEmpty(Model.FilePath)) Model.FilePath = EmailPath;
                Model.Start = StartLine;
                Model.IsFisrtLineToHeader = KeepTitle;
                Model.AllChar = AllChar;
                Model.IsFirstPreview = _isFirstPreview;
                ImportEmailResModel res = await _importEmailService.GetDataPreview(Model);
                _isFirstPreview = false;
                ShowPreview(res?.Body, res?.ListTypeColumn, res?.ListFormatColumn);
            });
        }
    }
}
