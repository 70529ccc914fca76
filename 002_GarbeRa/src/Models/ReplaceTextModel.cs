/*
 * Pairs a column index with a text value that defaults to empty.
 */
using System;

namespace Models
{
    public class ReplaceTextModel
    {
        public int IndexColumn { get; set; }
        public String Text { get; set; } = string.Empty;
    }
}
