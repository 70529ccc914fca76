using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.UI.Utils
{
    /// <summary>
    /// Moves the MATCH calls of a whole script to the current argument order, line by line,
    /// with MatchFormulaConverter, and lists what it did for the result form: a line whose every
    /// MATCH call had three arguments is CONVERTED; a line with some other MATCH call is
    /// UNSURE_CONVERTED when something on it was converted, else UNSURE_SKIPPED.
    /// </summary>
    public static class MatchScriptMigrator
    {
        private static readonly Regex MatchCall = new Regex(@"(?<![\w])MATCH\s*\(", RegexOptions.Compiled);

        /// <summary>
        /// Returns the converted script and fills res (Converted counts the converted calls).
        /// language is the display language of the run; the result texts are chosen by the
        /// result form.
        /// </summary>
        public static string MigrateText(string script, string language, MigrateMatchScriptResModel res)
        {
            if (string.IsNullOrEmpty(script))
            {
                return script ?? string.Empty;
            }

            string newLine = script.Contains("\r\n") ? "\r\n" : "\n";
            string[] lines = script.Split(new[] { newLine }, StringSplitOptions.None);
            for (int i = 0; i < lines.Length; i++)
            {
                string before = lines[i];
                int calls = MatchCall.Matches(before).Count;
                if (calls == 0)
                {
                    continue;
                }

                string after = MatchFormulaConverter.Convert(before, out int count);
                string status = count == calls
                    ? MigrateMatchScriptItemModel.CONVERTED
                    : count > 0 ? MigrateMatchScriptItemModel.UNSURE_CONVERTED : MigrateMatchScriptItemModel.UNSURE_SKIPPED;
                res.Converted += count;
                res.Items.Add(new MigrateMatchScriptItemModel
                {
                    Status = status,
                    Line = i + 1,
                    Before = before,
                    After = count > 0 ? after : before,
                });
                if (count > 0)
                {
                    lines[i] = after;
                }
            }
            return string.Join(newLine, lines);
        }
    }
}
