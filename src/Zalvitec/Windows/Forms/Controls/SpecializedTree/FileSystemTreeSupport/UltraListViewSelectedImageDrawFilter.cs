/*
 * Draws the image of a selected UltraListView item as a tinted copy and leaves unselected items to
 * normal drawing. GetPhasesToFilter asks for the BeforeDrawImage phase only for an image inside a
 * selected item. DrawElement then clones the bitmap, scales its color channels by factors chosen
 * for the current XP theme and paints the clone in the element's rectangle.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
  [SuppressMessage ("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
  internal class UltraListViewSelectedImageDrawFilter : IUIElementDrawFilter
  {
    /// <summary>
    /// Each table holds one factor per theme, in the order NormalColor, HomeStead, Metallic, then
    /// any other theme.
    /// </summary>
    private static readonly double[] RED_TINT_FACTOR = new double[]{ .59f, .78f, .85f, .52f };
    private static readonly double[] GREEN_TINT_FACTOR = new double[]{ .70f, .82f, .85f, .57f };
    private static readonly double[] BLUE_TINT_FACTOR = new double[]{ .88f, .72f, .87f, .71f };
    /// <summary>
    /// A theme name outside the three listed falls through to the last entry.
    /// </summary>
    public static double RedTintFactor
    {
      get
      {
        switch (XPThemes.CurrentThemeName)
        {
          case "NormalColor": return RED_TINT_FACTOR[0];
          case "HomeStead": return RED_TINT_FACTOR[1];
          case "Metallic": return RED_TINT_FACTOR[2];
          default: return RED_TINT_FACTOR[3];
        }
      }
    }
    public static double GreenTintFactor
    {
      get
      {
        switch (XPThemes.CurrentThemeName)
        {
          case "NormalColor": return GREEN_TINT_FACTOR[0];
          case "HomeStead": return GREEN_TINT_FACTOR[1];
          case "Metallic": return GREEN_TINT_FACTOR[2];
          default: return GREEN_TINT_FACTOR[3];
        }
      }
    }
    public static double BlueTintFactor
    {
      get
      {
        switch (XPThemes.CurrentThemeName)
        {
          case "NormalColor": return BLUE_TINT_FACTOR[0];
          case "HomeStead": return BLUE_TINT_FACTOR[1];
          case "Metallic": return BLUE_TINT_FACTOR[2];
          default: return BLUE_TINT_FACTOR[3];
        }
      }
    }
    /// <summary>
    /// Tint the bitmap
    /// </summary>
    /// <param name="bitmap"></param>
    /// <param name="redFactor">0.0 - no red, 1.0 - full red</param>
    /// <param name="greenFactor">0.0 - no green, 1.0 - full green</param>
    /// <param name="blueFactor">0.0 - no blue, 1.0 - full blue</param>
    public static void TintBitmap (ref Bitmap bitmap, double redFactor, double greenFactor, double blueFactor)
    {
      // Channels are scaled in place in the bitmap's locked pixel memory, so the caller's bitmap
      // itself changes.
      if (bitmap == null) return;
      int height = bitmap.Height;
      int width = bitmap.Width;
      BitmapData bitmapData = null;
      try
      {
        bitmapData = new BitmapData ();
        Rectangle rectangle = new Rectangle (0, 0, width, height);
        bitmapData = bitmap.LockBits (rectangle, ImageLockMode.ReadWrite, bitmap.PixelFormat);
        int stride = bitmapData.Stride;
        // Bytes per pixel come from the row stride; for example, a 16-pixel-wide 32-bit bitmap has
        // stride 64, giving 4.
        int colorBytes = stride / bitmap.Width;
        byte[] bytes = new byte[stride * height];
        IntPtr scan0 = bitmapData.Scan0;
        Marshal.Copy (scan0, bytes, 0, bytes.Length);
        for (int line = 0; line < height; line++)
        {
          int position = line * stride;
          for (int j = 0; j < width; j++)
          {
            // Pixels are read with blue at the lowest byte, then green, then red, and any further
            // byte in the pixel is left untouched.
            Color pixelColor = Color.FromArgb (bytes [position + 2], bytes [position + 1], bytes [position]);
            // Each channel is multiplied and truncated, with a cap at 255 for factors above 1; for
            // example, red 200 with factor 0.85 becomes 170.
            int red = Math.Min ((int) (pixelColor.R * redFactor), 255);
            int green = Math.Min ((int) (pixelColor.G * greenFactor), 255);
            int blue = Math.Min ((int) (pixelColor.B * blueFactor), 255);
            bytes [position + 2] = (byte) red;
            bytes [position + 1] = (byte) green;
            bytes[position] = (byte) blue;
            position += colorBytes;
          }
        }
        Marshal.Copy (bytes, 0, scan0, bytes.Length);
      }
      finally
      {
        // Unlocking in finally releases the lock even when the loop throws.
        if (bitmapData != null) bitmap.UnlockBits (bitmapData);
      }
    }
    public DrawPhase GetPhasesToFilter (ref UIElementDrawParams drawParams)
    {
      UltraListViewImageUIElement imageUIElement = drawParams.Element as UltraListViewImageUIElement;
      // Walks up from the image element to its item element so the item's selection state can be
      // read.
      UltraListViewItemUIElement itemUIElement = imageUIElement != null ? imageUIElement.GetAncestor (typeof (UltraListViewItemUIElement)) as UltraListViewItemUIElement : null;
      UltraListViewItem item = itemUIElement != null ? itemUIElement.Item : null;
      if (item != null)
      {
        return item.IsSelected ? DrawPhase.BeforeDrawImage : DrawPhase.None;
      }
      return DrawPhase.None;
    }
    public bool DrawElement (DrawPhase drawPhase, ref UIElementDrawParams drawParams)
    {
      UltraListViewImageUIElement imageUIElement = drawParams.Element as UltraListViewImageUIElement;
      if (imageUIElement != null)
      {
        Graphics graphics = drawParams.Graphics;
        Bitmap bitmap = imageUIElement.Image as Bitmap;
        if (bitmap != null)
        {
          // Tinting works on a clone so the element's own image keeps its original colors.
          Bitmap originalBitmap = bitmap.Clone() as Bitmap;
          TintBitmap (ref originalBitmap, RedTintFactor, GreenTintFactor, BlueTintFactor);
          graphics.DrawImage (originalBitmap, imageUIElement.Rect);
          originalBitmap.Dispose ();
        }
        else return false;
        // Returning true marks the image as drawn so default image drawing is skipped, while false
        // for a non-bitmap image lets it draw normally.
        return true;
      }
      return false;
    }
  }
}
