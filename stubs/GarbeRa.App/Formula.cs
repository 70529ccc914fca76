// Stand-in engine (see Program.cs): VALIDATE_FORMULA. A formula or IF condition validates when it parses
// as an expression (values, [fields], function calls, operators, brackets) and every field it names is a
// field of the request's table; it is not evaluated. A table-view filter that is plain search text passes,
// as does FIND's first argument up to its first ",".
// The answer is then true, else an error answer that ScriptService.ValidateFormula's caller gets as a
// ServiceException: 020020-024 naming the unknown field, or Common.SyntaxError.
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace GarbeRa.App
{
    internal static class Formula
    {
        /// <summary>"w" a word, "n" a number, "v" a "text"/'text'/`literal`, "b" a [field], else the operator or bracket itself.</summary>
        private static readonly Regex Token = new Regex(@"\G\s*(?:(?<v>""(?:\\.|[^""\\])*""|'[^']*'|`[^`]*`)|(?<b>\[[^\]]*\])|(?<n>\d+(?:\.\d*)?|\.\d+)|(?<w>[\p{L}_][\p{L}\p{N}_]*)|(?<o><>|<=|>=|!=|==|[-+*/^%&=<>(),]))");
        private static readonly string[] Binary = { "<>", "<=", ">=", "!=", "==", "=", "<", ">", "+", "-", "*", "/", "^", "%", "&", "AND", "OR" };

        public static string Validate(JObject req)
        {
            var fields = ((req["table"] as JObject)?["schema_list"] as JArray ?? new JArray()).OfType<JObject>()
                .SelectMany(s => new[] { J.S(s, "display_name"), J.S(s, "script_name"), J.S(s, "sql_name") }).Where(n => n != null).ToList();
            var schema = req["schema_target"] as JObject;
            // A filter (validate_for_filter) without a comparison that does not end in ")" is search text:
            // the table view searches it as FIND( text, 0, 0 ), so it is not read as a formula.
            string filter = J.B(schema, "validate_for_filter") ? J.S(schema, "default_value")?.Trim() : null;
            bool search = filter != null && !Regex.IsMatch(filter, "[=<>!]") && !filter.EndsWith(")");
            var texts = new List<string> { J.S(req, "if_stmt"), J.S(schema, "if_stmt"), search ? null : J.S(schema, "default_value") };
            foreach (var computed in (schema?["computed_list"] as JArray ?? new JArray()).OfType<JObject>())
            {
                texts.Add(J.S(computed, "value"));
                texts.Add(J.S(computed, "condition"));
            }
            foreach (string text in texts.Where(t => !string.IsNullOrWhiteSpace(t))) new Parser(text.Trim(), fields).Check();
            return "true";
        }

        private class Parser
        {
            private readonly string text;
            private readonly List<string> fields;
            private readonly List<(string kind, string value)> toks = new List<(string, string)>();
            private int k;

            public Parser(string text, List<string> fields)
            {
                this.text = text;
                this.fields = fields;
                for (int i = 0; i < text.Length;)
                {
                    Match m = Token.Match(text, i);
                    if (!m.Success || m.Index != i) throw Error();
                    Group g = new[] { "v", "b", "n", "w", "o" }.Select(n => m.Groups[n]).First(x => x.Success);
                    toks.Add((g.Name == "o" ? g.Value : g.Name, g.Value));
                    i += m.Length;
                    // FIND's first argument, up to its first ",", is plain search text (the table view writes it unquoted).
                    int comma = g.Value == "(" && toks.Count > 1 && toks[toks.Count - 2].value.ToUpperInvariant() == "FIND" ? text.IndexOf(',', i) : -1;
                    if (comma > i) { toks.Add(("v", text.Substring(i, comma - i))); i = comma; }
                }
            }

            private string Kind => k < toks.Count ? toks[k].kind : "";
            private string Up => k < toks.Count ? toks[k].value.ToUpperInvariant() : "";

            public void Check()
            {
                Expression();
                if (k < toks.Count) throw Error();
            }

            private void Expression()
            {
                Operand();
                while (k < toks.Count && Binary.Contains(Kind == "w" ? Up : Kind))
                {
                    k++;
                    Operand();
                }
            }

            private void Operand()
            {
                while (Kind == "-" || Kind == "+" || (Kind == "w" && Up == "NOT")) k++;
                if (k >= toks.Count) throw Error();
                var t = toks[k++];
                switch (t.kind)
                {
                    case "n":
                    case "v":
                        return;
                    case "b":
                        Field(t.value.Substring(1, t.value.Length - 2).Trim());
                        return;
                    case "(":
                        Expression();
                        Close();
                        return;
                    case "w":
                        if (Kind == "(")
                        {
                            // NAME( [argument {, argument}] )
                            k++;
                            if (Kind == ")") { k++; return; }
                            Expression();
                            while (Kind == ",") { k++; Expression(); }
                            Close();
                        }
                        else if (t.value.ToUpperInvariant() != "ERROR" && t.value.ToUpperInvariant() != "ALLFIELDS")
                        {
                            // A bare word is a field name (ERROR is the value of a cell in error, ALLFIELDS the keyword for every field).
                            Field(t.value);
                        }
                        return;
                }
                throw Error();
            }

            private void Close()
            {
                if (Kind != ")") throw Error();
                k++;
            }

            private void Field(string name)
            {
                if (!fields.Contains(name)) throw new EngineError("020020-024", "Field not found: " + name, name);
            }

            private EngineError Error() => new EngineError("Common.SyntaxError", "Syntax error: " + text);
        }
    }
}
