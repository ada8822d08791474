/*
 * Loads icons embedded as resources next to this class and caches each icon and its bitmap
 * conversion in arrays indexed by the IconName value. GetBitmap goes through GetIcon on first use,
 * and Dispose releases every cached object.
 */
using System;
using System.Drawing;

namespace Zalvitec.Windows.Forms.Icons
{
  public class IconManager : IDisposable
  {
    /// <summary>
    /// Every IconName value used must be 0 to 10, or the array lookups throw.
    /// </summary>
    private const int iconCount = 11;
    private readonly Bitmap[] bitmaps = new Bitmap[iconCount];
    private readonly Icon[] icons = new Icon [iconCount];
    private Icon GetIcon (IconName iconName)
    {
      Icon icon = null;
      System.IO.Stream stream = null;
      // The resource name is the enum member name plus .ICO, and GetManifestResourceStream scopes
      // it to this class's namespace.
      string fileName = iconName + ".ICO";
      System.Type type = GetType ();
      int index = (int) iconName;
      if (icons [index] == null)
      {
        try
        {
          stream = type.Module.Assembly.GetManifestResourceStream (type, fileName);
          if (stream != null)
            icon = new Icon (stream);
          // A missing resource caches null, so later calls look it up again.
          icons [index] = icon;
        }
        finally
        {
          if (stream != null)
          {
            stream.Close ();
            stream.Dispose ();
          }
        }
      }
      else
        icon = icons [index];
      return icon;
    }
    public Bitmap GetBitmap (IconName iconName)
    {
      int index = (int) iconName;
      if (bitmaps [index] == null)
      {
        System.Drawing.Icon icon = GetIcon (iconName);
        try { if (icon != null) bitmaps [index] = Infragistics.Win.DrawUtility.IconToBitmap (icon); }
        finally { if (icon != null) icon.Dispose (); }
      }
      return bitmaps[index];
    }
    public void Dispose ()
    {
      for (int i = 0; i < iconCount; i++)
      {
        if (bitmaps [i] != null)
        {
          bitmaps[i].Dispose ();
          bitmaps[i] = null;
        }
        if (icons [i] != null)
        {
          icons [i].Dispose ();
          icons [i] = null;
        }
      }
    }
  }
}
