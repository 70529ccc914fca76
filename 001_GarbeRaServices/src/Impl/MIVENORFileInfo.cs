/*
 * Holds the outcome of a file check: validity and existence flags, an error code with its
 * parameters, an optional dialog answer, a confirmed path and a duplicate table name.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarbeRa.Services.Impl;

internal class MIVENORFileInfo
{
    public string Message { get; set; }

    public bool Invalid { get; set; }

    public bool IsExist { get; set; }

    public string ErrorCode { get; set; }
    public List<string> ErrorParam { get; set; }

    public DialogResult? Confirm { get; set; }

    public string PathConfirm { get; set; }

    public string TableNameDuplicate { get; set; }
}
