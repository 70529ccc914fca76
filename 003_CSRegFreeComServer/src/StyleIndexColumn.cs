/*
 * Holds a spreadsheet cell type together with the OpenXml style index applied to it; contains no
 * logic.
 */
using System;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Newtonsoft.Json;


namespace CSRegFreeComServer
{
    public class StyleIndexColumn
    {
        public CellTypes Type { get; set; }

        public UInt32Value StyleIndex { get; set; }
    }
}
