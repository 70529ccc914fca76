namespace GarbeRa.Services.Impl;

/// <summary>
/// Parse result for one script command line, with flags and line positions used while it runs.
/// </summary>
public class ParsedCmd
{
    /** Cmd content */
    public string Cmd { set; get; }

    /** First token */
    public string FirstToken { set; get; }

    /** Second token */
    public string SecondToken { set; get; }

    /** Last token */
    public string LastToken { set; get; }

    /** If Cmd content is a line comment */
    public bool IsCommand { set; get; }

    /** If the command checks for error checking */
    public bool IsCheckSafety { set; get; }

    /** If the command needs a second table */
    public bool IsRequiredSecondTable { set; get; }

    /** The line number corresponding to the editor number */
    public int EditorLineNum { set; get; }

    /** The line contains a comment, counted from the line */
    public int StartLineComment { set; get; }

    /** The line contains comments, counted until the end of the content */
    public int EndLineComment { set; get; }

    /** Filename when executing script */
    public string FileName { set; get; }

    /** Number of sub commands */
    public int TotalSubCommands { set; get; }

    /** The line number corresponding to the current script number */
    public int LineNumInCurrentScript { set; get; } = 1;

    /** Total number of lines in the script file */
    public int TotalLine { set; get; } = 1;

    /// <summary>
    /// True when the command comes from a script file rather than a single command.
    /// </summary>
    public bool IsScript { set; get; }

    /** There may be different runs between main script and child script */
    public bool IsResetIndexDoCommand { set; get; }
}
