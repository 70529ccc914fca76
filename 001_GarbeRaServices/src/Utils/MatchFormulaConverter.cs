/*
 * Rewrites each 3-argument MATCH(...) call in formula text so its arguments move from (a, b, c) to
 * (b, c, a), and counts the rewrites. The model overloads walk a table's schemas and, for each
 * schema, its DefaultValue and every computed Condition and Value, assigning the rewritten text
 * back in place. ConvertCore scans once, copying quoted or bracketed literals untouched, uses
 * SplitArgs to find top-level arguments and recurses into each argument so nested calls are
 * rewritten too.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Utils
{
    public static class MatchFormulaConverter
    {
        /// <summary>
        /// Compared ordinally and case-sensitively, so match( or Match( are left alone.
        /// </summary>
        public const string Key = "MATCH";

        /// <summary>
        /// Mutates item's schemas in place and returns the same instance; the per-schema counts are
        /// discarded.
        /// </summary>
        public static FormulaTableModel Convert(FormulaTableModel item)
        {
            foreach (FormulaSchemaModel schema in item.Schemas)
            {
                Convert(schema);
            }

            return item;
        }


        /// <summary>
        /// One counter is shared across DefaultValue and every Condition and Value, so the result
        /// is the schema's total number of rewritten calls.
        /// </summary>
        public static int Convert(FormulaSchemaModel schema)
        {
            int count = 0;

            schema.DefaultValue = ConvertCore(schema.DefaultValue, ref count);

            foreach(FormulaComputedModel computed in schema.Computeds)
            {
                computed.Condition = ConvertCore(computed.Condition, ref count);
                computed.Value     = ConvertCore(computed.Value, ref count);
            }

            return count;
        }

        public static string Convert(string s)
        {
            int c = 0;
            return ConvertCore(s, ref c);
        }

        public static string Convert(string s, out int count)
        {
            count = 0;
            return ConvertCore(s, ref count);
        }

        private static string ConvertCore(string s, ref int count)
        {
            // Text without MATCH is returned as is, and null comes back as "", so model fields are
            // never set to null.
            if (string.IsNullOrEmpty(s) || !s.Contains(Key))
            {
                return s ?? "";
            }

            var sb = new StringBuilder(s.Length + 8);
            int pos = 0;

            while (pos < s.Length)
            {
                // 文字列リテラル内はそのまま通す
                int litLen = LiteralLength(s, pos);
                if (litLen > 0)
                {
                    sb.Append(s, pos, litLen);
                    pos += litLen;
                    continue;
                }

                // MATCH( の検出
                if (pos + Key.Length <= s.Length
                    && string.CompareOrdinal(s, pos, Key, 0, Key.Length) == 0
                    && (pos == 0 || !IsIdentChar(s[pos - 1])))
                {
                    // Reached only when MATCH is not preceded by a letter, digit or underscore, so
                    // XMATCH is skipped. p then steps over blanks to find the (.
                    int p = pos + Key.Length;
                    while (p < s.Length && IsBlankChar(s[p]))
                    {
                        p++;
                    }

                    // Without a matching ), the outer call is not rewritten and scanning continues
                    // one character later.
                    if (p < s.Length && s[p] == '(' && SplitArgs(s, p, out var args, out int close))
                    {
                        // 中身を再帰変換してから並び替える
                        for (int i = 0; i < args.Count; i++)
                        {
                            // Arguments are converted first, so nested calls are rewritten and
                            // counted before the outer one.
                            args[i] = ConvertCore(args[i], ref count);
                        }

                        if (args.Count == 3)
                        {
                            // Example: MATCH(a, b, c) splits into "a", " b", " c" and is written
                            // as MATCH( b, c,a). Each argument keeps its surrounding spaces, and
                            // blanks between MATCH and ( are dropped.
                            count++;
                            sb.Append(Key).Append('(').Append(args[1]).Append(',')
                              .Append(args[2]).Append(',').Append(args[0]).Append(')');
                        }
                        else
                        {
                            // 3引数以外は、戻り値が変わるため、元の順番で返却する
                            sb.Append(s, pos, p - pos)
                              .Append('(');
                                // Other counts keep the original order. MATCH() stays MATCH()
                                // because SplitArgs returns one empty argument.
                                sb.Append(string.Join(",", args));
                            sb.Append(')');
                        }

                        pos = close + 1;
                        continue;
                    }
                }

                sb.Append(s[pos++]);
            }

            return sb.ToString();
        }

        /// <summary>空白に加えて全角スペース、NBSP、BOMも空白扱いにする</summary>
        private static bool IsBlankChar(char c)
        {
            return char.IsWhiteSpace(c) || c == '\u3000' || c == '\u00a0' || c == '\uFEFF';
        }

        /// <summary>識別子を構成する文字（英数字またはアンダースコア）かどうかを判別する。</summary>
        private static bool IsIdentChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        /// <summary>
        /// 引用符で囲まれた文字列リテラルの長さを返す。
        /// allowEscape が true の場合は、バックスラッシュに続く 1 文字を読み飛ばす。
        /// 閉じ引用符がない場合は末尾までの長さを返す。
        /// </summary>
        private static int ScanQuoted(string raw, int pos, char quote, bool allowEscape)
        {
            int i = pos + 1;

            while (i < raw.Length)
            {
                if (allowEscape && raw[i] == '\\' && i + 1 < raw.Length)
                {
                    i += 2;
                    continue;
                }

                if (raw[i] == quote)
                {
                    // The length includes both quotes: 'ab' at pos 0 gives 4.
                    return i + 1 - pos;
                }

                i++;
            }

            return raw.Length - pos;
        }

        private static int LiteralLength(string s, int pos)
        {
            {
                char ch = s[pos];
                if (ch == '"' || ch == '\'')
                {
                    // ダブルクォートとシングルクォートは、バックスラッシュのエスケープを考慮する。
                    return ScanQuoted(s, pos, ch, true);
                }
            }

            {
                char ch = s[pos];
                if (ch == '`')
                {
                    // バッククォートは、バックスラッシュのエスケープを考慮しない。
                    return ScanQuoted(s, pos, ch, false);
                }
            }

            {
                char ch = s[pos];
                if (ch == '[')
                {
                    // Brackets neither nest nor escape; the first ] ends the literal, so commas
                    // and parentheses inside [...] never split arguments.
                    int end = s.IndexOf(']', pos + 1);
                    return (end >= 0) ? end + 1 - pos : s.Length - pos;
                }
            }

            return 0;
        }

        /// <summary>最も外側の括弧内の引数を args に、閉じ ) の位置を close に返す</summary>
        private static bool SplitArgs(string s, int open, out List<string> args, out int close)
        {
            args  = new List<string>();
            close = 0;

            // s[open] is (, so the first step raises depth to 1, and only commas at depth 1
            // separate arguments.
            int depth = 0;
            int argStart = open + 1;

            for (int i = open; i < s.Length; i++)
            {
                int litLen = LiteralLength(s, i);
                if (litLen > 0)
                {
                    // Minus one because the loop's i++ supplies the last step.
                    i += litLen - 1;
                    continue;
                }

                char ch = s[i];
                if (ch == '(')
                {
                    depth++;
                }
                else if (ch == ')')
                {
                    if (--depth == 0)
                    {
                        // The last argument is added at the closing ), so n top-level commas yield
                        // n+1 arguments.
                        args.Add(s.Substring(argStart, i - argStart));
                        close = i;
                        return true;
                    }
                }
                else if (ch == ',' && depth == 1)
                {
                    args.Add(s.Substring(argStart, i - argStart));
                    argStart = i + 1;
                }
            }

            return false;
        }

    }
}
