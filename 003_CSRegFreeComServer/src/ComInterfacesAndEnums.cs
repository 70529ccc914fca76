/*
 * Declares the shared enums and four COM interfaces; each interface derives only from IUnknown, so
 * clients bind to its Guid and call methods by vtable slot in declaration order.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms.VisualStyles;
using CSRegFreeComServer;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml.Spreadsheet;
using MsgReader.Mime;
using ExcelDataReader;
using ExcelNumberFormat;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CSRegFreeComServer
{
    /// <summary>
    /// Enumération pour les types de cellules Excel
    /// </summary>
    public enum CellTypes
    {
        /// <summary>
        /// Members are numbered from zero by position, so inserting or reordering changes what any
        /// stored value means.
        /// </summary>
        Date,
        Number,
        String,
        Boolean,
        Header_Column,
        Column_Document,
        Header_With_Format,
    }
    /// <summary>
    /// Code d'erreur pour les exceptions
    /// </summary>
    public enum ErrorCodes
    {
        /// <summary>
        /// Numbered by position from FILE_NOT_FOUND as 0 to UNKNOWN_ERROR as 11; reordering shifts
        /// every later code.
        /// </summary>
        FILE_NOT_FOUND,
        UNAUTHORIZES_ACCESS,
        INVALID_ARGUMENT,
        IO_EXCEPTION,
        OPEN_XML_PACKAGE,
        JSON_READER,
        JSON_SERIALIZATION,
        INVALID_CAST,
        ARGUMENT_OUT_OF_RANGE,
        INVALID_DATA,
        INVALID_OPERATION,
        UNKNOWN_ERROR,
    }

    /// <summary>
    /// Without IDispatch, late-bound clients cannot call these methods by name.
    /// </summary>
    [ComVisible(true)]
    [Guid("65F6E9C1-63EC-4003-B89F-8F425A3C2FEA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITGDExcel
    {
        /// <summary>
        /// Slots follow the three IUnknown methods, so Initialize is slot 3; new members go at the
        /// end or compiled clients call the wrong method.
        /// </summary>
        void Initialize(string list_type, int total_row, string sheetname, string fileName);
        string WriteChunk(string jsondata);
        string WriteSimple(string file_name, string sheet_name, string data_json);
        string WriteExtract(string file_name, string sheet_name, string data_json);
        string SetFormatSameFile(string filePath, string sheetName);
    }

    [ComVisible(true)]
    [Guid("65F6E9C1-63EC-4003-B89F-8F425A3C2FDA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITGDXLS
    {
        /// <summary>
        /// The slot rule applies here too: append after GetHeaders.
        /// </summary>
        string Initialize(string fileName, int startLine);
        string GetDataPreview(string sheetName, bool isImportData, string jsonField);
        string ReadDataByColumnName(string filePath, string json_columns, string sheetNameIn);
        string GetListSheetName();
        void SetHeader();
        string GetHeaders();
    }

    /// <summary>
    /// Same vtable rule as ITGDExcel; implemented by MIVENOREmail.
    /// </summary>
    [ComVisible(true)]
    [Guid("65F6E9C1-63EC-4003-B89F-8F425A3C2FBA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITGDEmail
    {
        /// <summary>
        /// The isPreview default helps only .NET callers; raw vtable callers still pass all five
        /// arguments.
        /// </summary>
        string GetDataEmail(string pathFileEmail, int start, int limit, string fieldEmail, bool isPreview = false);
    }

    /// <summary>
    /// Same vtable rule as ITGDExcel; implemented by MIVENORExcelDetector.
    /// </summary>
    [ComVisible(true)]
    [Guid("65F6E9C1-63EC-4003-B89F-8F425A3C2FCA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITGDExcelDetector
    {
        /// <summary>
        /// Changing this signature breaks the binary contract tied to this Guid.
        /// </summary>
        string StringToSerialNumber(string value, string format, int fmtId);
    }
}
