/*
 * Exposes the font of a standalone Aspose Style through IFontStyle by reading and writing
 * Style.Font on that object directly. Changes stay on this Style instance, and nothing here
 * applies it to cells; AsposeRangeFontStyle does that for ranges.
 */
using System.Drawing;

using Aspose.Cells;

namespace Board.Reporting.Excel.Aspose
{
  internal class AsposeFontStyle : BaseWrapper<Style>, IFontStyle
  {
    public Color Color
    {
      get
      {
        return Data.Font.Color;
      }
      set
      {
        Data.Font.Color = value;
      }
    }

    public double Size
    {
      get
      {
        // DoubleSize keeps fractional point sizes, so 10.5 is read and written without rounding.
        return Data.Font.DoubleSize;
      }
      set
      {
        Data.Font.DoubleSize = value;
      }
    }

    public bool Bold
    {
      get
      {
        return Data.Font.IsBold;
      }
      set
      {
        Data.Font.IsBold = value;
      }
    }

    public bool Italic
    {
      get
      {
        return Data.Font.IsItalic;
      }
      set
      {
        Data.Font.IsItalic = value;
      }
    }


    public string Name
    {
      get
      {
        return Data.Font.Name;
      }
      set
      {
        Data.Font.Name = value;
      }
    }

    internal AsposeFontStyle(Style data) : base(data)
    {
    }
  }
}
