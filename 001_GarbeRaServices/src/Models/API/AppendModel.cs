using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API;

/// <summary>
/// SelectedsFields is a public field, not a property, so System.Text.Json skips it under default
/// options. Its keys are whatever strings the caller uses to name each table.
/// </summary>
public class AppendModel
{
    /// <summary>
    /// Paths to add tables
    /// Including parent table and child table
    /// </summary>
    public string TablePath { get; set; }

    /// <summary>
    /// Filtered fields to print
    /// Only common fields in all tables will be printed if it's true
    /// </summary>
    public bool IsOnlyCommonFieldsEachTable { get; set; }

    /// <summary>
    /// Convert all tables fields to character
    /// </summary>
    public bool IsConvertAllFieldsEachTableCharacter { get; set; }

    /// <summary>
    /// Convert all different dataypes to characters
    /// </summary>
    public bool IsDataypesDifferentConvertToCharacter { get; set; }

    /// <summary>
    /// Add new generated column name table_name for tracking the table source
    /// </summary>
    public bool IsAddTableNameField { get; set; }

    /// <summary>
    /// Output for file
    /// </summary>
    public string OutputTablePath { get; set; }

    /// <summary>
    /// List fields selected of each table
    /// </summary>
    public Dictionary<string, List<TableColumnInfo>> SelectedsFields = new();

    /// <summary>
    /// Tables object, including parent table and child table
    /// </summary>
    public Table TableObj { get; set; }
}


/// <summary>
/// Adds nothing to BaseExecScript, but keeps append results a distinct type.
/// </summary>
public class AppendExecResModel : BaseExecScript;
