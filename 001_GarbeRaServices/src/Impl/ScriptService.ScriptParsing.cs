/*
 * Splits a script into ParsedCmd records, one per command, and reports the first malformed line.
 * ParseScriptToCommands walks the lines in order and asks GetCmdProperties to classify each
 * trimmed line by its leading keywords; a line classified as a command starts a new record, and
 * other lines are folded into the previous record. Lines after startLine must begin with an
 * OPERATION_KEYWORD entry, otherwise ThrowInvalidCommand finds the word to highlight and throws a
 * ServiceException, which the parser passes to the callback before rethrowing. The static FileName
 * and AppSettingUtils.IsRunScript are copied into each record, and ThrowInvalidCommand clears
 * IsRunScript on its main throw path.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Net.Http.Headers;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Utils;
using log4net;
using GarbeRa.Services.Core;
using System.Windows.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using System.Web;
using Microsoft.Identity.Client;
using System.Runtime.CompilerServices;

namespace GarbeRa.Services.Impl
{
    public partial class ScriptService : IScriptService
    {
        /// <summary>
        /// Lines up to startLine are still parsed and grouped but not validated, so a command that
        /// starts there can absorb the continuation lines that follow it.
        /// </summary>
        private static ParsedCmd[] ParseScriptToCommands(string script, int startLine, int? endLine, CallbackDelegate callbackExecute, bool isResetIndexDoCommand = false)
        {
            // Numbering starts at 1 and advances for every split line, blank ones included, so it
            // follows the text returned by RemoveComments.
            var lines = RemoveComments(script).Split("\n");
            var commands = new List<ParsedCmd>();
            var editorLineNum = 0;
            var isOpenComment = false;

            foreach (var x in lines)
            {
                editorLineNum++;
                var line = x.Trim();
                var cmd = GetCmdProperties(line, isOpenComment);

                cmd.EditorLineNum = editorLineNum;
                cmd.LineNumInCurrentScript = editorLineNum;
                cmd.IsResetIndexDoCommand = isResetIndexDoCommand;
                cmd.FileName = FileName;
                cmd.IsScript = AppSettingUtils.IsRunScript;

                try
                {
                    // A blank line is dropped unless it is not classified as a command and the
                    // last record's first line, with whitespace collapsed, starts with DEFINE
                    // FIELD; in that case it falls through and is appended to that block.
                    if (string.IsNullOrEmpty(line) && !(!cmd.IsCommand && commands.Count > 0 && Regex.Replace(commands[^1].Cmd.Split("\n").First(), @"\s+", " ").Trim().StartsWith("DEFINE FIELD")))
                    {
                        continue;
                    }

                    // EXTRACT with an IN FOLDER clause, in any case, is rejected unless its second
                    // word is EXCELINFO or missing.
                    if (cmd.FirstToken == "EXTRACT" && !string.IsNullOrEmpty(cmd.SecondToken) && cmd.SecondToken != "EXCELINFO" && cmd.Cmd.Contains("IN FOLDER", StringComparison.OrdinalIgnoreCase))
                    {
                        ThrowInvalidCommand(cmd, editorLineNum);
                    }

                    // The first line always opens a record, even when it is not a command, so
                    // later continuation lines have a record to join.
                    if (cmd.IsCommand || commands.Count == 0)
                    {
                        cmd.EditorLineNum = editorLineNum;

                        if (cmd.EditorLineNum > startLine)
                        {
                            // Collapsing whitespace lets tabs or repeated spaces between words
                            // still match a multi-word keyword; the text must equal a keyword or
                            // continue past it with a space, so a longer word that only begins
                            // with a keyword fails.
                            string normalizedCmd = Regex.Replace(cmd.Cmd ?? string.Empty, @"\s+", " ").Trim();
                            bool matched = OPERATION_KEYWORD.Any(c =>
                            {
                                return normalizedCmd.StartsWith(c + " ") || normalizedCmd.Equals(c);
                            });

                            if (!matched)
                            {
                                ThrowInvalidCommand(cmd, editorLineNum);

                            }
                        }

                        commands.Add(cmd);
                    }
                    else
                    {
                        // Outside DEFINE FIELD blocks, a non-command line after startLine is an
                        // error, and the error is built from this line alone rather than from the
                        // accumulated record.
                        if (cmd.EditorLineNum > startLine && !Regex.Replace(commands[^1].Cmd.Split("\n").First(), @"\s+", " ").Trim().StartsWith("DEFINE FIELD"))
                        {

                            ThrowInvalidCommand(cmd, editorLineNum, false);
                        }

                        commands[^1].TotalLine += 1;
                        // The untrimmed line x is appended, so continuation lines keep their
                        // indentation in Cmd.
                        commands[^1].Cmd = commands[^1].Cmd + "\n" + x;
                    }
                }
                catch (ServiceException ex)
                {
                    // The callback receives the line number and highlight span, then the exception
                    // is rethrown, so parsing stops at the first bad line.
                    if (callbackExecute != null)
                    {
                        callbackExecute.Invoke(new CallbackExecuteRes()
                        {
                            Line = editorLineNum,
                            LineNumInCurrentScript = editorLineNum,
                            Status = false,
                            Message = ex.GetMessage(),
                            ErrorLine = ex.ErrorLine,
                            ErrorIndex = ex.ErrorIndex,
                            ErrorLength = ex.SelectionLength,
                            TotalLine = cmd.TotalLine,
                            InImportFolderScript = false,
                            CmdScript = cmd.Cmd,
                            FileName = cmd.FileName,
                        });
                    }

                    throw;
                }
            }

            return endLine > 0
                ? commands.Where(s => s.EditorLineNum > startLine && s.EditorLineNum <= endLine).ToArray()
                : commands.Where(s => s.EditorLineNum > startLine).ToArray();
        }

        /// <summary>
        /// Always throws; the word to highlight comes from the keyword that matches the most
        /// leading words of the line.
        /// </summary>
        private static void ThrowInvalidCommand(ParsedCmd cmd, int lineIndex, bool isInsideComputedBlock = false)
        {
            // Each whitespace-separated word with its character offset in cmd.Cmd, which becomes
            // the highlight position.
            var tokens = Regex.Matches(cmd.Cmd ?? string.Empty, @"\S+")
                          .Cast<Match>()
                          .Select(x => new TokenInfo
                          {
                              Value = x.Value,
                              Index = x.Index,
                              Length = x.Length
                          })
                          .ToList();

            // A line with no words throws with an empty keyword and a zero-length selection at
            // offset 0.
            if (tokens.Count == 0)
            {
                throw new ServiceException(
                    new MIVENORResError
                    {
                        Detail = "020020-221",
                        Formula = cmd.Cmd,
                        FileName = cmd.FileName,
                        IsRunScript = cmd.IsScript,
                        IndexLineError = lineIndex,
                        InvalidKeyword = "",
                        SelectionLength = 0,
                        ErrorIndex = 0,
                        ErrorParam = new List<string>() { cmd.Cmd }
                    });
            }

            var invalidToken = tokens[0].Value;
            var invalidIndex = tokens[0].Index;
            var invalidLength = tokens[0].Length;

            int bestMatchCount = -1;

            
            // Leading words are compared case-insensitively up to the first mismatch, and only a
            // strictly higher count replaces the choice, so on a tie the earlier keyword wins.
            // Example: "DELETE X Y" against a keyword whose first word is DELETE and whose second
            // is not X gives a count of 1, so "X" is highlighted at offset 7 with length 1.
            foreach (var keyword in OPERATION_KEYWORD)
            {
                var kwTokens = keyword.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                int matchCount = 0;

                int maxCompare = Math.Min(tokens.Count, kwTokens.Length);
                for (int i = 0; i < maxCompare; i++)
                {
                    if (!string.Equals(tokens[i].Value, kwTokens[i], StringComparison.OrdinalIgnoreCase))
                        break;
                    matchCount++;
                }

                if (matchCount > bestMatchCount)
                {
                    bestMatchCount = matchCount;
                    // When every word of the line matches the keyword prefix there is no next
                    // word, so the previously chosen word is kept.
                    if (matchCount < tokens.Count)
                    {
                        invalidToken = tokens[matchCount].Value;
                        invalidIndex = tokens[matchCount].Index;
                        invalidLength = tokens[matchCount].Length;
                    }
                }
            }

            // Clears the shared run-script flag before throwing; the error still carries
            // cmd.IsScript as captured when the line was parsed.
            AppSettingUtils.IsRunScript = false;            

            throw new ServiceException(
                new MIVENORResError
                {
                    Detail = "020020-221",
                    Formula = cmd.Cmd,
                    FileName = cmd.FileName,
                    IsRunScript = cmd.IsScript,
                    IndexLineError = lineIndex,
                    InvalidKeyword = invalidToken,
                    SelectionLength = invalidLength,
                    ErrorIndex = invalidIndex,
                    ErrorParam = new List<string>() { cmd.Cmd }
                });
        }

        /// <summary>
        /// Builds a keyword from up to three leading words and looks it up in the keyword sets; Cmd
        /// keeps the line exactly as passed in.
        /// </summary>
        private static ParsedCmd GetCmdProperties(string line, bool isOpenComment)
        {
            string cmd = line.Trim();
            string firstToken = string.Empty;
            string secondToken = string.Empty;
            string lastToken = string.Empty;

            // A null separator array splits on any whitespace, and empty entries are dropped, so
            // repeated spaces don't create empty words.
            var tokens = cmd.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);

            // Returns an empty string past the last word, so short lines never index out of range.
            string Get(int i)
            {
                if (i >= tokens.Length) return string.Empty;
                return tokens[i];
            }

            // Lines starting with a comment marker are classified by the marker alone, and no
            // second token is taken.
            if (cmd.StartsWith("//"))
            {
                firstToken = "//";
            }
            else if (cmd.StartsWith("/*"))
            {
                firstToken = "/*";
                if (cmd.EndsWith("*/")) lastToken = "*/";
            }
            else if (isOpenComment && cmd.Contains("*/"))
            {
                firstToken = "*/";
            }
            else
            {
                firstToken = Get(0);
                secondToken = Get(1);

                switch (firstToken)
                {
                    case "DELETE":
                    case "RENAME":
                    case "CREATE":
                    case "MOVE":
                    case "COPY":
                        // With DATA as the second word, three words are joined, e.g. "COPY DATA
                        // TABLE t" gives "COPY DATA TABLE"; otherwise two words are joined, and
                        // TrimEnd turns a lone "COPY" into "COPY" instead of "COPY ".
                        if (secondToken == "DATA")
                            firstToken = $"{firstToken} {secondToken} {Get(2)}".TrimEnd();
                        else
                            firstToken = (firstToken + " " + Get(1)).TrimEnd();
                        break;
                    case "IMPORT":
                        if (Get(1) == "FOLDER") firstToken = firstToken + " " + Get(1);
                        break;
                    case "DEFINE":
                        // DEFINE is extended only when at least three words exist: RELATION gives
                        // "DEFINE RELATION", or "DEFINE RELATION CHART" when CHART follows; TYPE
                        // is extended only to "DEFINE TYPE FIELD" and otherwise stays "DEFINE".
                        if (tokens.Length >= 3)
                        {
                            firstToken = Get(1) switch
                            {
                                "RELATION" => Get(2) == "CHART" ? $"{firstToken} {Get(1)} {Get(2)}" : firstToken + " " + Get(1),
                                "FIELD" => firstToken + " " + Get(1),
                                "TYPE" => Get(2) == "FIELD" ? $"{firstToken} {Get(1)} {Get(2)}" : firstToken,
                                _ => firstToken
                            };
                        }
                        break;
                    case "REFRESH":
                        if (Get(1) == "DATA" && Get(2) == "CHART")
                            firstToken = $"{firstToken} {Get(1)} {Get(2)}";
                        break;
                    case "CHART":
                        // CHART EXPORT is formed only when a third word follows.
                        if (tokens.Length >= 3 && Get(1) == "EXPORT") firstToken = firstToken + " " + Get(1);
                        break;
                }

            }
            // SecondToken keeps the raw second word even when it was merged into FirstToken, while
            // all three flags are lookups of the combined FirstToken.
            var isCommand = OPERATION_KEYWORD.Contains(firstToken);

            return new ParsedCmd()
            {
                Cmd = line,
                FirstToken = firstToken,
                SecondToken = secondToken,
                LastToken = lastToken,
                IsCommand = isCommand,
                IsCheckSafety = REQUIRED_CHECK_SAFETY_KEYWORD.Contains(firstToken),
                IsRequiredSecondTable = REQUIRED_SECOND_TABLE_KEYWORD.Contains(firstToken),
            };
        }    

    }
}
