/*
 * Rebuilds the drop-down under the second item of the cell context menu so its filter conditions
 * fit the grid selection, the column's type and whether a filter is already active. The active
 * filter comes from the parent data view, and column types come from the schemas in _paramsTable.
 * A single cell, several cells in one row and several cells in one column each get their own
 * conditions; any other selection leaves the drop-down empty. Without an active filter the
 * conditions sit in a flat list; with one they are grouped under and, or and replace entries. Each
 * entry's click forwards its settings to HandleMenuContext.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.Web.WebView2.Core;
using GarbeRa.Services;
using GarbeRa.Services.Database.Models;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen.CustomControl;

public partial class MIVENORTableView : UserControl
{
    #region Events
    /// <summary>
    /// Takes no input and returns nothing: its only effects are the rebuilt drop-down of
    /// _contextMenuCellSelecting.Items[1] and the filter copied into _params. That item must exist
    /// and must be a ToolStripMenuItem. With another item type the as-cast gives null, and the
    /// member access that follows throws. Each branch clears the drop-down before adding to it, so
    /// running the method again for a new selection replaces the entries instead of stacking them.
    /// The branches are tried in order: exactly one cell, then several cells sharing a row, then
    /// several cells sharing a column.
    /// </summary>
    private void SetDropdownMenuCellByCondition()
    {
        // Copies the selection into a list because SelectedCells is a non-generic collection, and
        // the cells are indexed and enumerated several times below. The order of this list decides
        // which cell counts as the first one. The row test, the column test and the schema lookup
        // all compare against that cell. With nothing selected the count is zero, so neither the
        // single-cell test nor the multi-cell tests match, and the last branch only clears the
        // drop-down.
        var selectedCells = dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList();

        // This expects the direct parent to be a MIVENORTableDataView. With any other parent the
        // as-cast yields null and the next line throws.
        var parent = Parent as MIVENORTableDataView;

        // Each branch below tests this string. Null or empty means no filter is active, and the
        // conditions are listed flat, each one replacing the filter. Any other value makes the
        // method offer and, or and replace groups, so the user can choose how a new condition
        // combines with the existing filter.
        _params.FilterCondition = parent.Filter;

        // Exactly one cell: the offered conditions depend on that cell's column, which is resolved
        // through its schema.
        if (selectedCells.Count == 1)
        {
            // Schema indexes run one lower than grid column indexes, so grid column 3 maps to the
            // schema with Index 2, and grid column 0 would look for Index -1. First throws
            // InvalidOperationException when no schema has the computed index, so the selected
            // column must have a schema entry.
            var schema = _paramsTable.Schemas.First(x => x.Index == selectedCells[0].ColumnIndex - 1);
            // A datetime column gets date comparisons (IsSame, NotSame, IsAfter, IsBefore and
            // their inclusive forms) instead of the Equal/BiggerThan family used for every other
            // column type.
            if (AppConstant.MappingTypeColumnReverse[schema.Category] == AppConstant.TypeColumn.Datetime)
            {
                // No active filter: the conditions go straight into the drop-down, and each click
                // passes TypeFiltering.replace. This gives eight entries: two equality entries
                // whose wording depends on the display format, four ordering entries, Custom and
                // Color.
                if (string.IsNullOrEmpty(_params.FilterCondition))
                {
                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Clear();

                    // Display formats at positions 3 and 4 of OptionsFormatDateTime, and "hh:mm",
                    // get the Datetime wording for the equality pair and pass schema.DisplayFormat
                    // as an extra argument. Any other format gets the date wording and passes no
                    // format. Only the two equality entries differ between these cases; the
                    // ordering entries never receive the format. The same three-way test is
                    // repeated for each group further down, so a change to the set of formats has
                    // to be made in all four places.
                    if (schema.DisplayFormat == AppConstant.OptionsFormatDateTime[3].Value
                        || schema.DisplayFormat == AppConstant.OptionsFormatDateTime[4].Value
                        || schema.DisplayFormat == "hh:mm")
                    {
                        (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_EqualDatetime, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace, schema.DisplayFormat));

                        (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_NotEqualDatetime, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.NotSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace, schema.DisplayFormat));
                    }
                    else
                    {
                        (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_EqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                        (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_NotEqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.NotSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));
                    }

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_BiggerThanDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsAfter, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_LessThanDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsBefore, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_GreaterThanOrEqualToDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsSameOrAfter, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_LessThanOrEqualToDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e, 
                        AppConstant.TypeCondition.IsSameOrBefore, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_Custom, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.Custom, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_Color, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.Color, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));
                }
                else
                {
                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Clear();

                    // Active filter: the drop-down instead gets three submenus, in the order and,
                    // or, replace. Each one holds the same eight datetime conditions as the flat
                    // list. The groups differ only in the TypeFiltering value their clicks pass.
                    ToolStripMenuItem item1 = new ToolStripMenuItem { Text = Languages.Common_and };
                    // Same format test as in the flat list, repeated for this group. The result is
                    // the same for all three groups, because they all read the same schema object.
                    if (schema.DisplayFormat == AppConstant.OptionsFormatDateTime[3].Value
                        || schema.DisplayFormat == AppConstant.OptionsFormatDateTime[4].Value
                        || schema.DisplayFormat == "hh:mm")
                    {
                        // The lambda captures the local schema variable rather than a copy of
                        // DisplayFormat. The format is therefore read when the entry is clicked,
                        // from the schema object that was looked up when the menu was built.
                        item1.DropDownItems.Add(Languages.Common_EqualDatetime, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.and, schema.DisplayFormat));

                        // NotSame with the Datetime wording, also passing the display format. In
                        // this group the equality pair is the only place the format reaches the
                        // handler.
                        item1.DropDownItems.Add(Languages.Common_NotEqualDatetime, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.NotSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.and, schema.DisplayFormat));
                    }
                    else
                    {
                        // This call leaves out the format argument, so HandleMenuContext must
                        // accept the shorter argument list. For plain date formats the handler
                        // then receives no display format.
                        item1.DropDownItems.Add(Languages.Common_EqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.and));


                        item1.DropDownItems.Add(Languages.Common_NotEqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.NotSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.and));
                    }

                    // The ordering conditions carry the same arguments in both format cases. Only
                    // the TypeFiltering value, here and, separates them from their copies in the
                    // other groups.
                    item1.DropDownItems.Add(Languages.Common_BiggerThanDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsAfter, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.and));

                    // IsBefore is the strict counterpart of IsSameOrBefore further down. Both pass
                    // the same column type and joining word, so the condition value alone tells
                    // them apart.
                    item1.DropDownItems.Add(Languages.Common_LessThanDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsBefore, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.and));

                    item1.DropDownItems.Add(Languages.Common_GreaterThanOrEqualToDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsSameOrAfter, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.and));

                    item1.DropDownItems.Add(Languages.Common_LessThanOrEqualToDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e, 
                        AppConstant.TypeCondition.IsSameOrBefore, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.and));

                    // Custom and Color come after the comparisons in every single-cell datetime
                    // group, so they are always the last two entries of each submenu.
                    item1.DropDownItems.Add(Languages.Common_Custom, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.Custom, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.and));

                    item1.DropDownItems.Add(Languages.Common_Color, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.Color, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.and));


                    // The group is first added to _contextMenuFiltering, then read back as its
                    // Items[0] and added to the drop-down. Adding a ToolStripItem to another
                    // ToolStripItemCollection removes it from the collection that held it, so
                    // after this pair of calls _contextMenuFiltering is empty again. Its Items[0]
                    // then refers to the next group added. This only works while
                    // _contextMenuFiltering holds nothing else when the method runs; any leftover
                    // item would be the one at index 0.
                    _contextMenuFiltering.Items.Add(item1);

                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);

                    // The or group repeats the and group's conditions with TypeFiltering.or. The
                    // joining word passed beside it stays "AND" for every single-cell entry, so in
                    // this branch the combination with the existing filter is carried only by the
                    // TypeFiltering value.
                    ToolStripMenuItem item2 = new ToolStripMenuItem { Text = Languages.Common_or };
                    if (schema.DisplayFormat == AppConstant.OptionsFormatDateTime[3].Value
                        || schema.DisplayFormat == AppConstant.OptionsFormatDateTime[4].Value
                        || schema.DisplayFormat == "hh:mm")
                    {
                        // In the or group the time-format equality entries again pass
                        // schema.DisplayFormat, now together with TypeFiltering.or.
                        item2.DropDownItems.Add(Languages.Common_EqualDatetime, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.or, schema.DisplayFormat));

                        item2.DropDownItems.Add(Languages.Common_NotEqualDatetime, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.NotSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.or, schema.DisplayFormat));
                    }
                    else
                    {
                        item2.DropDownItems.Add(Languages.Common_EqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.or));

                        item2.DropDownItems.Add(Languages.Common_NotEqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.NotSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.or));
                    }

                    item2.DropDownItems.Add(Languages.Common_BiggerThanDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsAfter, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_LessThanDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsBefore, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_GreaterThanOrEqualToDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsSameOrAfter, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_LessThanOrEqualToDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsSameOrBefore, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.or));

                    // Custom in the or group. Its arguments differ from the and group's Custom
                    // only in TypeFiltering.
                    item2.DropDownItems.Add(Languages.Common_Custom, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.Custom, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_Color, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.Color, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.or));


                    // The and group has already moved into the drop-down, so item2 is the only
                    // item in _contextMenuFiltering and becomes its Items[0].
                    _contextMenuFiltering.Items.Add(item2);

                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);

                    // The replace group is built with exactly the arguments of the flat list used
                    // when no filter is active. Choosing an entry here therefore sends the handler
                    // the same values as a click in the flat menu.
                    ToolStripMenuItem item3 = new ToolStripMenuItem { Text = Languages.Common_Replace };
                    if (schema.DisplayFormat == AppConstant.OptionsFormatDateTime[3].Value
                        || schema.DisplayFormat == AppConstant.OptionsFormatDateTime[4].Value
                        || schema.DisplayFormat == "hh:mm")
                    {
                        // The replace group's time-format equality entries pass the display format
                        // exactly as the flat list does.
                        item3.DropDownItems.Add(Languages.Common_EqualDatetime, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace, schema.DisplayFormat));

                        item3.DropDownItems.Add(Languages.Common_NotEqualDatetime, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.NotSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace, schema.DisplayFormat));
                    }
                    else
                    {
                        item3.DropDownItems.Add(Languages.Common_EqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                        item3.DropDownItems.Add(Languages.Common_NotEqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.NotSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));
                    }

                    item3.DropDownItems.Add(Languages.Common_BiggerThanDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsAfter, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_LessThanDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsBefore, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_GreaterThanOrEqualToDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsSameOrAfter, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_LessThanOrEqualToDate, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.IsSameOrBefore, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_Custom, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.Custom, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_Color, null,
                        (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                        AppConstant.TypeCondition.Color, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));


                    // Once the replace group has moved, the drop-down holds and, or and replace in
                    // that order, and _contextMenuFiltering is empty for the next call.
                    _contextMenuFiltering.Items.Add(item3);

                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);

                }
            }
            else
            {
                // Non-datetime single cell. The column type passed to the handler is looked up
                // through MappingTypeColumnReverse[schema.Category] inside each lambda, so that
                // lookup runs when the entry is clicked, not while the menu is built.
                if (string.IsNullOrEmpty(_params.FilterCondition))
                {
                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Clear();

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_Equal, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Equal, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_NotEqual, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEqual, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_BiggerThan, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.BiggerThan, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_LessThan, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.LessThan, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_GreaterThanOrEqualTo, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.GreaterThanOrEqualTo, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_LessThanOrEqualTo, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.LessThanOrEqualTo, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    // Only string columns get Empty and NotEmpty. A string column therefore shows
                    // ten entries: six comparisons, the two emptiness checks, Custom and Color.
                    // Any other non-datetime type shows eight.
                    if (schema.Category == AppConstant.MappingTypeColumn[AppConstant.TypeColumn.String])
                    {
                        (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_Empty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Empty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                        (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_NotEmpty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEmpty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));
                    }

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_Custom, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Custom, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_Color, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Color, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));
                }
                else
                {
                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Clear();

                    // With an active filter, the same conditions are grouped under and, or and
                    // replace, as in the datetime case. Each group repeats the string-only
                    // entries.
                    ToolStripMenuItem item1 = new ToolStripMenuItem { Text = Languages.Common_and };

                    // Equal in the and group. The column type comes from the reverse mapping of
                    // schema.Category and is evaluated when the entry is clicked.
                    item1.DropDownItems.Add(Languages.Common_Equal, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Equal, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));

                    item1.DropDownItems.Add(Languages.Common_NotEqual, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEqual, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));

                    item1.DropDownItems.Add(Languages.Common_BiggerThan, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.BiggerThan, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));

                    item1.DropDownItems.Add(Languages.Common_LessThan, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.LessThan, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));

                    // GreaterThanOrEqualTo and LessThanOrEqualTo are the inclusive forms of
                    // BiggerThan and LessThan. All four are offered for any non-datetime type,
                    // strings included.
                    item1.DropDownItems.Add(Languages.Common_GreaterThanOrEqualTo, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.GreaterThanOrEqualTo, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));

                    item1.DropDownItems.Add(Languages.Common_LessThanOrEqualTo, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.LessThanOrEqualTo, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));

                    // Each group repeats the string test, so the three submenus always have the
                    // same number of entries.
                    if (schema.Category == AppConstant.MappingTypeColumn[AppConstant.TypeColumn.String])
                    {
                        // Empty and NotEmpty exist only inside the string test, so columns of
                        // other types never send these conditions from this group.
                        item1.DropDownItems.Add(Languages.Common_Empty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Empty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));

                        item1.DropDownItems.Add(Languages.Common_NotEmpty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEmpty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));
                    }

                    // Custom comes before Color in every group of this branch, matching the flat
                    // list.
                    item1.DropDownItems.Add(Languages.Common_Custom, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Custom, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));

                    item1.DropDownItems.Add(Languages.Common_Color, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Color, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));


                    // Same add-then-move staging as for the datetime groups. After it the
                    // drop-down holds the and group.
                    _contextMenuFiltering.Items.Add(item1);

                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);

                    // The or group differs from the and group only in passing TypeFiltering.or.
                    ToolStripMenuItem item2 = new ToolStripMenuItem { Text = Languages.Common_or };

                    item2.DropDownItems.Add(Languages.Common_Equal, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Equal, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_NotEqual, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEqual, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_BiggerThan, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.BiggerThan, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_LessThan, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.LessThan, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_GreaterThanOrEqualTo, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.GreaterThanOrEqualTo, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_LessThanOrEqualTo, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.LessThanOrEqualTo, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));

                    if (schema.Category == AppConstant.MappingTypeColumn[AppConstant.TypeColumn.String])
                    {
                        item2.DropDownItems.Add(Languages.Common_Empty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Empty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));

                        item2.DropDownItems.Add(Languages.Common_NotEmpty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEmpty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));
                    }

                    item2.DropDownItems.Add(Languages.Common_Custom, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Custom, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_Color, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Color, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));


                    _contextMenuFiltering.Items.Add(item2);

                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);

                    // The replace group matches the flat list shown when no filter is active.
                    ToolStripMenuItem item3 = new ToolStripMenuItem { Text = Languages.Common_Replace };

                    item3.DropDownItems.Add(Languages.Common_Equal, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Equal, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_NotEqual, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEqual, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_BiggerThan, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.BiggerThan, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_LessThan, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.LessThan, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_GreaterThanOrEqualTo, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.GreaterThanOrEqualTo, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_LessThanOrEqualTo, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.LessThanOrEqualTo, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    if (schema.Category == AppConstant.MappingTypeColumn[AppConstant.TypeColumn.String])
                    {
                        item3.DropDownItems.Add(Languages.Common_Empty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Empty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                        item3.DropDownItems.Add(Languages.Common_NotEmpty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEmpty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));
                    }

                    item3.DropDownItems.Add(Languages.Common_Custom, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Custom, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_Color, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Color, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));


                    // The drop-down ends with and, or and replace. Each group holds eight or ten
                    // conditions, depending on whether the column is a string column.
                    _contextMenuFiltering.Items.Add(item3);

                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);

                }
            }
        }
        else if (selectedCells.Count > 1
            && selectedCells.All(x => x.RowIndex == selectedCells.First().RowIndex))
        {
            // Several cells in one row, for example (row 2, column 1) and (row 2, column 4). These
            // cells sit in different columns that may have different types, so no schema is looked
            // up and each entry passes TypeColumn.Random as the column type. With no active filter
            // there are three flat entries: Equal and NotEqual joined with "AND", and OrNotEqual,
            // which passes the same NotEqual condition with the joining word "OR".
            if (string.IsNullOrEmpty(_params.FilterCondition))
            {
                ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Clear();

                (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_Equal, null,
                       (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                       AppConstant.TypeCondition.Equal, AppConstant.TypeColumn.Random, "AND", AppConstant.TypeFiltering.replace));

                (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_NotEqual, null,
                       (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                       AppConstant.TypeCondition.NotEqual, AppConstant.TypeColumn.Random, "AND", AppConstant.TypeFiltering.replace));

                (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_OrNotEqual, null,
                       (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                       AppConstant.TypeCondition.NotEqual, AppConstant.TypeColumn.Random, "OR", AppConstant.TypeFiltering.replace));
            }
            else
            {
                ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Clear();

                // With an active filter the three entries are copied into and, or and replace
                // groups that differ only in the TypeFiltering value.
                ToolStripMenuItem item1 = new ToolStripMenuItem { Text = Languages.Common_and };

                // Equal over a row selection. The handler receives TypeColumn.Random because the
                // cells' column types are not resolved here.
                item1.DropDownItems.Add(Languages.Common_Equal, null,
                       (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                       AppConstant.TypeCondition.Equal, AppConstant.TypeColumn.Random, "AND", AppConstant.TypeFiltering.and));

                item1.DropDownItems.Add(Languages.Common_NotEqual, null,
                       (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                       AppConstant.TypeCondition.NotEqual, AppConstant.TypeColumn.Random, "AND", AppConstant.TypeFiltering.and));

                // OrNotEqual and NotEqual differ only in the joining word: "OR" here, "AND" for
                // the entry above.
                item1.DropDownItems.Add(Languages.Common_OrNotEqual, null,
                       (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                       AppConstant.TypeCondition.NotEqual, AppConstant.TypeColumn.Random, "OR", AppConstant.TypeFiltering.and));


                // Staged through _contextMenuFiltering and moved into the drop-down, like the
                // single-cell groups.
                _contextMenuFiltering.Items.Add(item1);

                ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);

                ToolStripMenuItem item2 = new ToolStripMenuItem { Text = Languages.Common_or };

                item2.DropDownItems.Add(Languages.Common_Equal, null,
                       (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                       AppConstant.TypeCondition.Equal, AppConstant.TypeColumn.Random, "AND", AppConstant.TypeFiltering.or));

                item2.DropDownItems.Add(Languages.Common_NotEqual, null,
                       (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                       AppConstant.TypeCondition.NotEqual, AppConstant.TypeColumn.Random, "AND", AppConstant.TypeFiltering.or));

                item2.DropDownItems.Add(Languages.Common_OrNotEqual, null,
                       (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                       AppConstant.TypeCondition.NotEqual, AppConstant.TypeColumn.Random, "OR", AppConstant.TypeFiltering.or));


                _contextMenuFiltering.Items.Add(item2);

                ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);

                // The replace group matches the flat list of this branch.
                ToolStripMenuItem item3 = new ToolStripMenuItem { Text = Languages.Common_Replace };

                item3.DropDownItems.Add(Languages.Common_Equal, null,
                       (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                       AppConstant.TypeCondition.Equal, AppConstant.TypeColumn.Random, "AND", AppConstant.TypeFiltering.replace));

                item3.DropDownItems.Add(Languages.Common_NotEqual, null,
                       (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                       AppConstant.TypeCondition.NotEqual, AppConstant.TypeColumn.Random, "AND", AppConstant.TypeFiltering.replace));

                item3.DropDownItems.Add(Languages.Common_OrNotEqual, null,
                       (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                       AppConstant.TypeCondition.NotEqual, AppConstant.TypeColumn.Random, "OR", AppConstant.TypeFiltering.replace));


                // Last move of this branch. The drop-down ends with three groups of three entries.
                _contextMenuFiltering.Items.Add(item3);

                ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);
            }
        }
        else if (selectedCells.Count > 1
            && selectedCells.Where(x => x != selectedCells.First()).All(x => x.RowIndex != selectedCells.First().RowIndex)
            && selectedCells.All(x => x.ColumnIndex == selectedCells.First().ColumnIndex))
        {
            // Several cells in one column, for example (row 0, column 3) and (row 5, column 3).
            // Each cell other than the first must be on a different row from the first cell, and
            // every cell must share the first cell's column. The schema looked up from the first
            // cell therefore describes every selected cell. It uses the same one-lower rule as the
            // single-cell case: grid column 3 uses the schema with Index 2.
            var schema = _paramsTable.Schemas.First(x => x.Index == selectedCells[0].ColumnIndex - 1);
            // This datetime test compares the category with the forward MappingTypeColumn entry,
            // where the single-cell case compared through the reverse mapping. There is no
            // display-format split in this branch: datetime columns always get the date wording,
            // and no format argument is passed.
            if (schema.Category == AppConstant.MappingTypeColumn[AppConstant.TypeColumn.Datetime])
            {

                // No active filter gives four flat entries. EqualDate passes the joining word "OR"
                // and NotEqualDate passes "AND". WithinRange uses WithinRangeDatetime with "AND",
                // and OutRange uses OutRangeDatetime with "OR". Unlike the single-cell list, there
                // are no ordering, Custom or Color entries here.
                if (string.IsNullOrEmpty(_params.FilterCondition))
                {
                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Clear();

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_EqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.IsSame, AppConstant.TypeColumn.Datetime, "OR", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_NotEqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.NotSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_WithinRange, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.WithinRangeDatetime, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_OutRange, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.OutRangeDatetime, AppConstant.TypeColumn.Datetime, "OR", AppConstant.TypeFiltering.replace));
                }
                else
                {
                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Clear();

                    // Active filter: the four entries are grouped under and, or and replace. They
                    // keep the same joining words and change only TypeFiltering.
                    ToolStripMenuItem item1 = new ToolStripMenuItem { Text = Languages.Common_and };

                    // EqualDate keeps the joining word "OR" inside the and group. The group choice
                    // is carried by TypeFiltering.and, not by that word.
                    item1.DropDownItems.Add(Languages.Common_EqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.IsSame, AppConstant.TypeColumn.Datetime, "OR", AppConstant.TypeFiltering.and));

                    item1.DropDownItems.Add(Languages.Common_NotEqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.NotSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.and));

                    item1.DropDownItems.Add(Languages.Common_WithinRange, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.WithinRangeDatetime, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.and));

                    // OutRange keeps "OR" in every group, as EqualDate does, while NotEqualDate
                    // and WithinRange keep "AND".
                    item1.DropDownItems.Add(Languages.Common_OutRange, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.OutRangeDatetime, AppConstant.TypeColumn.Datetime, "OR", AppConstant.TypeFiltering.and));

                    // Staged and moved like the other groups. _contextMenuFiltering must be empty
                    // beforehand for Items[0] to be this group.
                    _contextMenuFiltering.Items.Add(item1);

                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);

                    ToolStripMenuItem item2 = new ToolStripMenuItem { Text = Languages.Common_or };

                    item2.DropDownItems.Add(Languages.Common_EqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.IsSame, AppConstant.TypeColumn.Datetime, "OR", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_NotEqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.NotSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_WithinRange, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.WithinRangeDatetime, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_OutRange, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.OutRangeDatetime, AppConstant.TypeColumn.Datetime, "OR", AppConstant.TypeFiltering.or));

                    _contextMenuFiltering.Items.Add(item2);

                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);

                    // The replace group repeats the flat list of this branch.
                    ToolStripMenuItem item3 = new ToolStripMenuItem { Text = Languages.Common_Replace };

                    item3.DropDownItems.Add(Languages.Common_EqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.IsSame, AppConstant.TypeColumn.Datetime, "OR", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_NotEqualDate, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.NotSame, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_WithinRange, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.WithinRangeDatetime, AppConstant.TypeColumn.Datetime, "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_OutRange, null,
                            (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                            AppConstant.TypeCondition.OutRangeDatetime, AppConstant.TypeColumn.Datetime, "OR", AppConstant.TypeFiltering.replace));

                    // The drop-down ends with three groups of four datetime entries.
                    _contextMenuFiltering.Items.Add(item3);

                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);

                }



            }
            else
            {
                // Non-datetime column selection. The range entries use WithinRange and OutRange
                // rather than their datetime forms, and the column type comes from
                // MappingTypeColumnReverse when the entry is clicked. String columns add Empty and
                // NotEmpty, and Color closes the list. There is no Custom entry, so a string
                // column shows seven entries and any other type five.
                if (string.IsNullOrEmpty(_params.FilterCondition))
                {
                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Clear();

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_Equal, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Equal, AppConstant.MappingTypeColumnReverse[schema.Category], "OR", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_NotEqual, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEqual, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_WithinRange, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.WithinRange, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_OutRange, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.OutRange, AppConstant.MappingTypeColumnReverse[schema.Category], "OR", AppConstant.TypeFiltering.replace));

                    // Same string test as in the single-cell branch. It adds the emptiness checks
                    // between the range entries and Color.
                    if (schema.Category == AppConstant.MappingTypeColumn[AppConstant.TypeColumn.String])
                    {
                        (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_Empty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Empty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                        (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_NotEmpty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEmpty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));
                    }

                    (_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!.DropDownItems.Add(Languages.Common_Color, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Color, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));
                }
                else
                {
                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Clear();

                    // Active filter: the entries are grouped under and, or and replace, as in the
                    // other branches.
                    ToolStripMenuItem item1 = new ToolStripMenuItem { Text = Languages.Common_and };

                    // Equal with "OR" in the and group. The joining word and the TypeFiltering
                    // value are separate arguments, and here they differ.
                    item1.DropDownItems.Add(Languages.Common_Equal, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Equal, AppConstant.MappingTypeColumnReverse[schema.Category], "OR", AppConstant.TypeFiltering.and));

                    item1.DropDownItems.Add(Languages.Common_NotEqual, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEqual, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));

                    item1.DropDownItems.Add(Languages.Common_WithinRange, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.WithinRange, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));

                    // Equal and OutRange pass "OR" here, as in the flat list. NotEqual,
                    // WithinRange and the emptiness checks pass "AND".
                    item1.DropDownItems.Add(Languages.Common_OutRange, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.OutRange, AppConstant.MappingTypeColumnReverse[schema.Category], "OR", AppConstant.TypeFiltering.and));

                    if (schema.Category == AppConstant.MappingTypeColumn[AppConstant.TypeColumn.String])
                    {
                        item1.DropDownItems.Add(Languages.Common_Empty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Empty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));

                        item1.DropDownItems.Add(Languages.Common_NotEmpty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEmpty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));
                    }

                    // Color ends each group, with no Custom entry before it.
                    item1.DropDownItems.Add(Languages.Common_Color, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Color, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.and));

                    // Staged through _contextMenuFiltering and moved, which leaves
                    // _contextMenuFiltering empty for the or group.
                    _contextMenuFiltering.Items.Add(item1);

                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);

                    // The or group differs from the and group only in passing TypeFiltering.or.
                    ToolStripMenuItem item2 = new ToolStripMenuItem { Text = Languages.Common_or };

                    item2.DropDownItems.Add(Languages.Common_Equal, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Equal, AppConstant.MappingTypeColumnReverse[schema.Category], "OR", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_NotEqual, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEqual, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_WithinRange, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.WithinRange, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));

                    item2.DropDownItems.Add(Languages.Common_OutRange, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.OutRange, AppConstant.MappingTypeColumnReverse[schema.Category], "OR", AppConstant.TypeFiltering.or));

                    if (schema.Category == AppConstant.MappingTypeColumn[AppConstant.TypeColumn.String])
                    {
                        item2.DropDownItems.Add(Languages.Common_Empty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Empty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));

                        item2.DropDownItems.Add(Languages.Common_NotEmpty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEmpty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));
                    }

                    item2.DropDownItems.Add(Languages.Common_Color, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Color, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.or));

                    _contextMenuFiltering.Items.Add(item2);

                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);

                    // The replace group matches the flat list of this branch, including the
                    // string-only entries.
                    ToolStripMenuItem item3 = new ToolStripMenuItem { Text = Languages.Common_Replace };

                    item3.DropDownItems.Add(Languages.Common_Equal, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Equal, AppConstant.MappingTypeColumnReverse[schema.Category], "OR", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_NotEqual, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEqual, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_WithinRange, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.WithinRange, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    item3.DropDownItems.Add(Languages.Common_OutRange, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.OutRange, AppConstant.MappingTypeColumnReverse[schema.Category], "OR", AppConstant.TypeFiltering.replace));

                    if (schema.Category == AppConstant.MappingTypeColumn[AppConstant.TypeColumn.String])
                    {
                        item3.DropDownItems.Add(Languages.Common_Empty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Empty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                        item3.DropDownItems.Add(Languages.Common_NotEmpty, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.NotEmpty, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));
                    }

                    item3.DropDownItems.Add(Languages.Common_Color, null,
                           (obj, e) => HandleMenuContext(obj as ToolStripItem, e,
                           AppConstant.TypeCondition.Color, AppConstant.MappingTypeColumnReverse[schema.Category], "AND", AppConstant.TypeFiltering.replace));

                    // The final move leaves the drop-down with and, or and replace. A selection
                    // spanning several rows and several columns matches none of the branches above
                    // and falls to the last else, which only clears the drop-down.
                    _contextMenuFiltering.Items.Add(item3);

                    ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Add(_contextMenuFiltering.Items[0]);
                }

            }
        }
        else
        {
            ((_contextMenuCellSelecting.Items[1] as ToolStripMenuItem)!).DropDownItems.Clear();
        }
    }
    #endregion
}
