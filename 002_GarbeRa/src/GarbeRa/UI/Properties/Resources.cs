namespace GarbeRa.UI.Properties
{
    /// <summary>
    /// The images the code names. No art ships with the program, so each is a blank placeholder:
    /// a small transparent bitmap made here, a new one on each read (as a resource read gives).
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Each call hands back a new 16x16 Bitmap that the caller owns. Bitmap is IDisposable and
        /// holds a GDI+ handle, so code that reads a property in a loop or on every repaint should
        /// keep the image once or dispose of it, rather than reading again.
        /// </summary>
        private static System.Drawing.Bitmap Blank()
        {
            // 32bpp ARGB keeps an alpha channel, so the transparent pixels stay see-through when
            // the image is drawn on a button or menu item.
            var bitmap = new System.Drawing.Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // This makes the bitmap's default transparent colour fully transparent. The image is
            // drawn empty, whatever the fresh pixels held.
            bitmap.MakeTransparent();
            return bitmap;
        }

        /// <summary>
        /// Every getter below builds a new object per read. Two reads, even of the same property,
        /// are never reference-equal, so comparing a control's Image with one of these to detect
        /// its state always finds them different.
        /// </summary>
        internal static System.Drawing.Bitmap Evaluation_of_samples => Blank();

        internal static System.Drawing.Bitmap excel => Blank();

        internal static System.Drawing.Bitmap file => Blank();

        internal static System.Drawing.Bitmap folder => Blank();

        internal static System.Drawing.Bitmap graph => Blank();

        internal static System.Drawing.Bitmap icon_FullJoin => Blank();

        internal static System.Drawing.Bitmap icon_InnerJoin => Blank();

        internal static System.Drawing.Bitmap icon_InnerJoin2 => Blank();

        internal static System.Drawing.Bitmap icon_LeftJoin => Blank();

        internal static System.Drawing.Bitmap icon_OutJoin => Blank();

        internal static System.Drawing.Bitmap icon_RightJoin => Blank();

        internal static System.Drawing.Bitmap icon__freezeMenuPanel => Blank();

        internal static System.Drawing.Bitmap icon_age => Blank();

        internal static System.Drawing.Bitmap icon_arrow_down => Blank();

        internal static System.Drawing.Bitmap icon_arrow_middle => Blank();

        internal static System.Drawing.Bitmap icon_arrow_up => Blank();

        internal static System.Drawing.Bitmap icon_benford => Blank();

        internal static System.Drawing.Bitmap icon_close => Blank();

        internal static System.Drawing.Bitmap icon_compile => Blank();

        internal static System.Drawing.Bitmap icon_complement => Blank();

        internal static System.Drawing.Bitmap icon_crosstab => Blank();

        internal static System.Drawing.Bitmap icon_deviation => Blank();

        internal static System.Drawing.Bitmap icon_document => Blank();

        internal static System.Drawing.Bitmap icon_downarrow => Blank();

        internal static System.Drawing.Bitmap icon_duplicate => Blank();

        internal static System.Drawing.Bitmap icon_excel => Blank();

        internal static System.Drawing.Bitmap icon_export => Blank();

        internal static System.Drawing.Bitmap icon_export_folder => Blank();

        internal static System.Drawing.Bitmap icon_extract_excel_information => Blank();

        internal static System.Drawing.Bitmap icon_file => Blank();

        internal static System.Drawing.Bitmap icon_folder => Blank();

        internal static System.Drawing.Bitmap icon_folder_open => Blank();

        internal static System.Drawing.Bitmap icon_folder_reference => Blank();

        internal static System.Drawing.Bitmap icon_freezeMenuTopColumn => Blank();

        internal static System.Drawing.Bitmap icon_fuzzydup => Blank();

        internal static System.Drawing.Bitmap icon_gap => Blank();

        internal static System.Drawing.Bitmap icon_group_extract => Blank();

        internal static System.Drawing.Bitmap icon_histogram => Blank();

        internal static System.Drawing.Bitmap icon_keyword_extract => Blank();

        internal static System.Drawing.Bitmap icon_left_scroll => Blank();

        internal static System.Drawing.Bitmap icon_loading => Blank();

        internal static System.Drawing.Bitmap icon_log => Blank();

        internal static System.Drawing.Bitmap icon_maintaintable => Blank();

        internal static System.Drawing.Bitmap icon_nova_ai => Blank();

        internal static System.Drawing.Bitmap icon_pin_filled => Blank();

        internal static System.Drawing.Bitmap icon_pin_outline => Blank();

        internal static System.Drawing.Bitmap icon_right_scroll => Blank();

        internal static System.Drawing.Bitmap icon_sample => Blank();

        internal static System.Drawing.Bitmap icon_script => Blank();

        internal static System.Drawing.Bitmap icon_scripting => Blank();

        internal static System.Drawing.Bitmap icon_search_navigation => Blank();

        internal static System.Drawing.Bitmap icon_sequence => Blank();

        internal static System.Drawing.Bitmap icon_stratify => Blank();

        internal static System.Drawing.Bitmap icon_summary => Blank();

        internal static System.Drawing.Bitmap icon_synthetic => Blank();

        internal static System.Drawing.Bitmap icon_table => Blank();

        internal static System.Drawing.Bitmap icon_table_reference => Blank();

        internal static System.Drawing.Bitmap icon_template_import => Blank();

        internal static System.Drawing.Bitmap icon_text_split => Blank();

        internal static System.Drawing.Bitmap icon_uparrow => Blank();

        internal static System.Drawing.Bitmap icon_verify => Blank();

        internal static System.Drawing.Bitmap icon_vstack => Blank();

        internal static System.Drawing.Bitmap movie => Blank();

        internal static System.Drawing.Bitmap pdf => Blank();

        internal static System.Drawing.Bitmap word => Blank();
    }
}
