/*
 * Recolors bitmaps pixel by pixel into a new bitmap of the same size and leaves the source
 * unchanged. Pixels that are not matched stay transparent in the result, because a new Bitmap
 * starts fully transparent.
 */
using System.Drawing;

namespace GarbeRa.UI.TalraRen.Treeview
{
    internal static class BitmapExtensions
    {
        /// <summary>
        /// Every pixel with alpha above 0 takes the given color, including its alpha. Fully
        /// transparent pixels stay transparent, so the shape's outline is kept.
        /// </summary>
        internal static Bitmap SetColor(this Bitmap bitmap, Color color)
        {
            Bitmap changedBitmap = new Bitmap(bitmap.Width, bitmap.Height);
            for (int i = 0; i < bitmap.Width; ++i)
            {
                for (int j = 0; j < bitmap.Height; ++j)
                {
                    if (bitmap.GetPixel(i, j).A > 0)
                    {
                        changedBitmap.SetPixel(i, j, color);
                    }
                }
            }
            return changedBitmap;
        }

        /// <summary>
        /// Only exact matches are recoloured and everything else becomes transparent. Colors
        /// are compared by ARGB value, so a named color such as Color.Red matches the unnamed red
        /// that GetPixel returns.
        /// </summary>
        internal static Bitmap ChangeColor(this Bitmap bitmap, Color oldColor, Color newColor)
        {
            Bitmap changedBitmap = new Bitmap(bitmap.Width, bitmap.Height);
            for (int i = 0; i < bitmap.Width; ++i)
            {
                for (int j = 0; j < bitmap.Height; ++j)
                {
                    if (bitmap.GetPixel(i, j).ToArgb() == oldColor.ToArgb())
                    {
                        changedBitmap.SetPixel(i, j, newColor);
                    }
                }
            }
            return changedBitmap;
        }

        internal static Bitmap ChangeColor(this Bitmap bitmap, Color newColor)
        {
            Bitmap changedBitmap = new Bitmap(bitmap.Width, bitmap.Height);
            // Compared with Color's equality, so only pixels that are exactly (0,0,0,0) are
            // skipped. Unlike SetColor, a pixel with alpha 0 but nonzero RGB is still recolored.
            Color transparentColor = Color.FromArgb(0, 0, 0, 0);
            for (int i = 0; i < bitmap.Width; ++i)
            {
                for (int j = 0; j < bitmap.Height; ++j)
                {
                    if (bitmap.GetPixel(i, j) != transparentColor)
                    {
                        changedBitmap.SetPixel(i, j, newColor);
                    }
                }
            }
            return changedBitmap;
        }
    }
}
