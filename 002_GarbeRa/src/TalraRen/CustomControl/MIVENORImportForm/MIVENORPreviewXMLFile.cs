using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace TalraRen.CustomControl.MIVENORImportForm
{
    /// <summary>
    /// First step of an XML import: the element tree of the file on the left, where the nodes to
    /// import are checked, and the rows those nodes give on the right.
    /// </summary>
    public class MIVENORPreviewXMLFile : MIVENORPreviewFileBase
    {
        private readonly IImportXmlService _importXmlService = ServiceProvider.GetService<IImportXmlService>();
        private readonly MIVENORPreviewXmlTreeView mivenorPreviewXmlTreeView;

        /// <summary>True while the preview is rebuilt from a logged import.</summary>
        public bool _isShowByLogDetail;

        public string XMLPath { get; set; }

        public string FileEncode { get; set; }

        /// <summary>The read request; built from XMLPath when not given.</summary>
        public ImportXmlReqModel Model { get; set; }

        /// <summary>The rules of the columns read, handed on to the import script.</summary>
        public List<string> list_rule_columns { get; set; } = new List<string>();

        public MIVENORPreviewXMLFile()
        {
            pnlOptions.Visible = false;
            mivenorPreviewXmlTreeView = new MIVENORPreviewXmlTreeView { Dock = DockStyle.Left, Width = 300 };
            mivenorPreviewXmlTreeView.DataChanged += MivenorPreviewXmlTreeView_DataChanged;
            Controls.Add(mivenorPreviewXmlTreeView);
            mivenorPreviewXmlTreeView.BringToFront();
            mivenorFilePreviewTable.BringToFront();
        }

        private void MivenorPreviewXmlTreeView_DataChanged(ImportXmlReqFormatColumnModel data)
        {
            if (data == null) return;
            if (!string.IsNullOrEmpty(data.Encode)) FileEncode = data.Encode;
            list_rule_columns = data.ListRuleColumn ?? new List<string>();
            ShowPreview(data.Body, data.ListTypeColumn, data.ListFormatColumn);
            if (!_isShowByLogDetail)
            {
                IsUserChangeOption = true;
            }
        }

        /// <summary>Reads the element tree of the file and the rows of its default nodes.</summary>
        public async Task GetDataForm()
        {
            await RunRead(async () =>
            {
                Model ??= new ImportXmlReqModel { FilePath = XMLPath, Encode = FileEncode };
                if (string.IsNullOrEmpty(Model.FilePath)) Model.FilePath = XMLPath;
                XmlTreeView tree = await _importXmlService.GetListNodeFile(Model);
                FileEncode = tree?.Encode ?? Model.Encode;
                mivenorPreviewXmlTreeView.FilePath = Model.FilePath;
                mivenorPreviewXmlTreeView.FileEncode = FileEncode;
                if (tree?.Body != null)
                {
                    mivenorPreviewXmlTreeView.LoadTreeView(tree);
                    if (!_isShowByLogDetail)
                    {
                        await mivenorPreviewXmlTreeView.LoadDataTreeView();
                    }
                }
            });
        }

        /// <summary>Checks the nodes of a logged import (FieldShow) and reads their rows.</summary>
        public async Task LoadDataLogDetail()
        {
            mivenorPreviewXmlTreeView.FieldShow = FieldShow ?? new List<string>();
            if (mivenorPreviewXmlTreeView.FieldShow.Count == 0)
            {
                await mivenorPreviewXmlTreeView.LoadDataTreeView();
            }
            else
            {
                mivenorPreviewXmlTreeView.CheckedTreeNode();
            }
            _isShowByLogDetail = false;
        }

        protected override Task ReloadPreview() => mivenorPreviewXmlTreeView.LoadDataTreeView();
    }
}
