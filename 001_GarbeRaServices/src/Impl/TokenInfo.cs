namespace GarbeRa.Services.Impl;

/// <summary>
/// Holds one token cut from a command line: its list position, total length and text.
/// </summary>
public class TokenInfo
{
    /** List index of token */
    public int Index { set; get; }

    /** Total length token */
    public int Length { set; get; }

    /** Value token */
    public string Value { set; get; } = "";
}
