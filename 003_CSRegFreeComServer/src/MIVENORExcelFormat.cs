/*
 * Helpers for writing an OpenXML spreadsheet: one estimates a column width from cell text, and the
 * others register fonts, fills, borders, number formats and cell formats in a Stylesheet. Each
 * AddOrGet method looks for an equal entry and returns its zero-based position. If there is none,
 * it appends the entry, updates Count and puts the collection back on the stylesheet. A CellFormat
 * is matched on its whole XML, so any ids it references must be set before it is passed in.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Linq;

namespace CSRegFreeComServer
{
    class MIVENORExcelFormat
    {
        /// <summary>
        /// For multi-line text, only the line with the most characters is measured. Each char below
        /// 128 counts 1 and any other counts 2.5. For example, "ab\nあいう" picks "あいう" and returns
        /// 7.5. The line is chosen by Length, not by weight, so "abcd\nあいう" returns 4.
        /// </summary>
        public static double GetSizeColumn(string text)
        {
            //Split lines
            string[] lines = text.Split('\n');
            //Remove short lines
            if (lines.Count() > 1)
            {
                string text_max = "";
                foreach (var line in lines)
                {
                    // The strict comparison keeps the first of several equally long lines.
                    if (line.Length > text_max.Length) text_max = line;
                }
                text = text_max;
            }
            double count = 0.000;
            foreach (char c in text)
            {
                if (c < 128) count += 1;
                else count += 2.5;
            }

            return count;

        }

        public static uint AddOrGetStyleIndex(Stylesheet stylesheet, CellFormat cellF)
        {
            // A collection created here is attached to the stylesheet only when something is
            // appended.
            CellFormats cellFormats = stylesheet.CellFormats ?? new CellFormats();

            for (uint i = 0; i < cellFormats.ChildElements.Count; i++)
            {
                // Entries are equal only if their serialized XML text matches exactly.
                if (cellFormats.ChildElements[(int)i].OuterXml == cellF.OuterXml)
                {
                    return i;
                }
            }

            cellFormats.Append(cellF);
            // Count is kept equal to the number of children, so the new entry's index is Count -
            // 1.
            cellFormats.Count = (uint)cellFormats.ChildElements.Count;
            stylesheet.CellFormats = cellFormats;

            // Return the index of the newly added format
            return (uint)cellFormats.Count - 1;
        }

        public static uint AddOrGetBorderId(Stylesheet stylesheet, Border bd)
        {
            Borders borders = stylesheet.Borders ?? new Borders();
            for (uint i = 0; i < borders.ChildElements.Count; i++)
            {
                if (borders.ChildElements[(int)i].OuterXml == bd.OuterXml)
                {
                    return i;
                }
            }

            borders.Append(bd);
            borders.Count = (uint)borders.ChildElements.Count;
            stylesheet.Borders = borders;

            return (uint)borders.Count - 1;
        }

        public static uint AddOrGetFillId(Stylesheet stylesheet, Fill f)
        {
            Fills fills = stylesheet.Fills ?? new Fills();
            for (uint i = 0; i < fills.ChildElements.Count; i++)
            {
                if        (fills.ChildElements[(int)i].OuterXml == f.OuterXml)
                {
                    return i;
                }
            }

            fills.Append(f);
            fills.Count = (uint)fills.ChildElements.Count;
            stylesheet.Fills = fills;

            return (uint)fills.Count - 1;
        }

        public static uint AddOrGetFontId(Stylesheet stylesheet, Font f)
        {
            Fonts fonts = stylesheet.Fonts ?? new Fonts();
            for (uint i = 0; i < fonts.ChildElements.Count; i++)
            {
                if (fonts.ChildElements[(int)i].OuterXml == f.OuterXml)
                {
                    return i;
                }
            }

            fonts.Append(f);
            fonts.Count = (uint)fonts.ChildElements.Count;
            stylesheet.Fonts = fonts;

            return (uint)fonts.Count - 1;
        }

        /// <summary>
        /// Unlike the other helpers, this one matches on FormatCode alone and returns the stored
        /// NumberFormatId, not a position. A new id is one above the highest existing id and never
        /// below 164, since lower ids are reserved for built-in formats. With no custom formats it
        /// returns 164; with a highest id of 170 it returns 171.
        /// </summary>
        public static uint AddOrGetNumberFormatId(Stylesheet stylesheet, NumberingFormat numFormat)
        {
            uint currentId = 0;

            NumberingFormats numberingFormats = stylesheet.NumberingFormats ?? new NumberingFormats();

            for (uint i = 0; i < numberingFormats.ChildElements.Count; i++)
            {                
                var existingFormat = (NumberingFormat)numberingFormats.ChildElements[(int)i];

                if (existingFormat.NumberFormatId > currentId)
                    currentId = (uint)existingFormat.NumberFormatId;

                if (existingFormat.FormatCode == numFormat.FormatCode)
                {
                    return (uint)existingFormat.NumberFormatId;  // Return the ID if a matching format code is found
                }
            }

            if (currentId < 163)
                currentId = 163;

            uint newId = currentId + 1;

            // The caller's NumberingFormat object is itself given the id and appended.
            numFormat.NumberFormatId = newId;
            numberingFormats.Append(numFormat);
            numberingFormats.Count = (uint)numberingFormats.ChildElements.Count;
            stylesheet.NumberingFormats = numberingFormats;

            // Return the ID of the newly added format
            return newId;
        }
    }
}
