/*
 * Checks MatchFormulaConverter.Convert against fixed pairs of input and expected output, and
 * returns a readable log plus the number of failures through the out parameter. The pairs show the
 * rewrite: the first MATCH argument moves to the end and keeps its own text and spaces. They cover
 * nested MATCH calls and separators hidden inside brackets, quotes, escapes and backquotes. They
 * also cover full-width commas and malformed input, such as unclosed parentheses, quotes or
 * brackets, which must come back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GarbeRa.Services.Utils;

namespace TalraRen.CustomControl.MIVENORMaintainForm
{
    /// <summary>
    /// <see cref="MatchFormulaConverter"/> の健全性を確かめる簡易テスト。
    /// </summary>
    public static class MatchFormulaConverterTests
    {
        /// <summary>
        /// 全ケースを実行してログ文字列を返す。
        /// </summary>
        public static string Run(out int failed)
        {
            // The log gets one block per case: a PASS or FAIL header, then the input and the
            // actual output.
            var sb = new StringBuilder();
            failed = 0;
            for (int i = 0; i < Cases.Length; i++)
            {
                var actual = MatchFormulaConverter.Convert(Cases[i].Key);
                // This is an exact ordinal match, so any whitespace difference fails. For example,
                // "MATCH( [A], [B], 0 )" must become "MATCH( [B], 0 , [A])", where the spaces
                // around each argument stay as they were.
                bool pass = actual == Cases[i].Value;
                if (!pass) failed++;
                sb.AppendLine($"[{i}] {(pass ? "PASS" : "FAIL")}");
                sb.AppendLine("  input   : " + Cases[i].Key);
                sb.AppendLine("  actual  : " + actual);
                // The expected text is printed only on failure, right under the actual output, so
                // the two lines can be compared.
                if (!pass) sb.AppendLine("  expected: " + Cases[i].Value);
            }
            // With 22 cases and one failure, this prints "==> 21/22 passed".
            sb.AppendLine($"==> {Cases.Length - failed}/{Cases.Length} passed");
            return sb.ToString();
        }

        /// <summary>
        /// A short builder so each case below reads as an input followed by its expected output.
        /// </summary>
        private static KeyValuePair<string, string> P(string input, string expected)
            => new KeyValuePair<string, string>(input, expected);

        /// <summary>
        /// 入力 → 期待値の組。
        /// </summary>
        internal static readonly KeyValuePair<string, string>[] Cases = new[]
        {
            // --- 基本 ---
            P("MATCH(a,b,c)", "MATCH(b,c,a)"),
            // スペース入りの例
            P("MATCH( [配分摘要], [集約_c_集約_当月除く月], 0 )", "MATCH( [集約_c_集約_当月除く月], 0 , [配分摘要])"),

            // --- ネスト ---
            P("STRING(MATCH(MATCH([A],[B],0),[B],0))", "STRING(MATCH([B],0,MATCH([B],0,[A])))"),
            P("MATCH([A],MATCH([X],[Y],1),MATCH([P],[Q],2))", "MATCH(MATCH([Y],1,[X]),MATCH([Q],2,[P]),[A])"),

            // --- [] や引用符の中の MATCH・括弧・カンマは区切りとして扱わない ---
            P("MATCH([MATCH(x,y,z)],\"a,b)\",'MATCH(1,2,3)')", "MATCH(\"a,b)\",'MATCH(1,2,3)',[MATCH(x,y,z)])"),

            // --- 対象外（そのまま返す） ---
            P("XMATCH(a,b,c)", "XMATCH(a,b,c)"),    // 別の関数名
            P("MATCH(a,b)", "MATCH(a,b)"),            // 引数不足
            P("MATCH(a,b,c", "MATCH(a,b,c"),          // 閉じ括弧なし

            // --- MATCH 以外の文が混ざっていても壊さない ---
            P("MATCH([A]+1,(2*3),ROUND([B],2)) + 1", "MATCH((2*3),ROUND([B],2),[A]+1) + 1"),

            // --- 引用符（カンマが引用符内でも区切り扱いしないこと） ---
            P("MATCH(\"a\\\"b,c\", [F], 0)", "MATCH( [F], 0,\"a\\\"b,c\")"),
            P("MATCH('a\\',b', [F], 0)", "MATCH( [F], 0,'a\\',b')"),
            P("MATCH('a\",b', \"c',d\", [F])", "MATCH( \"c',d\", [F],'a\",b')"),

            // --- 引用符の中にバックスラッシュ ---
            P("MATCH(\"a\\\\\", \"b,\", \",c\")", "MATCH( \"b,\", \",c\",\"a\\\\\")"),

            // --- バッククォート引用 ---
            P("MATCH(`x,y`, `(z`, 1)", "MATCH( `(z`, 1,`x,y`)"),

            // --- 引用符の中に括弧 ---
            P("MATCH(\"(\", \")\", \"[\")", "MATCH( \")\", \"[\",\"(\")"),

            // --- [] / 引用符 混在 ---
            P("MATCH([col\"a,b], [x'y(], 0)", "MATCH( [x'y(], 0,[col\"a,b])"),

            // --- 空文字を含む ---
            P("MATCH(\"\", '', [F])", "MATCH( '', [F],\"\")"),

            // --- 入れ子の関数の引用符内にカンマ ---
            P("MATCH(REPLACE([A], \",\", \";\"), [B], 0)", "MATCH( [B], 0,REPLACE([A], \",\", \";\"))"),

            // 第1引数=引用符内に MATCH と区切り
            P("MATCH(\"MATCH(1,2,3)\", MATCH([X],\"y,z\",2), [F])", "MATCH( MATCH(\"y,z\",2,[X]), [F],\"MATCH(1,2,3)\")"),

            // --- 全角カンマ ---
            P("MATCH([A]，[B], [C], 0)", "MATCH( [C], 0,[A]，[B])"),

            // --- 閉じ引用符なし：対象外（そのまま返す） ---
            P("MATCH(\"a,b, c)", "MATCH(\"a,b, c)"),

            // --- 閉じ角括弧なし：対象外（無限ループしないこと） ---
            P("MATCH([a,b,c)", "MATCH([a,b,c)"),
        };
    }
}
