/*
 * Edits the font of a range. Getters read Font from the style returned by the range's GetStyle.
 * Each setter passes SetStyle one delegate that changes a single font attribute and another that
 * sets the Font style flag. This differs from AsposeFontStyle, which edits a Style object directly
 * and never writes to cells.
 */
using System.Drawing;

using Aspose.Cells;

namespace Board.Reporting.Excel.Aspose
{
  internal class AsposeRangeFontStyle : BaseWrapper<Range>, IFontStyle
  {
    public Color Color
    {
      get
      {
        return Data.GetStyle().Font.Color;
      }
      set
      {
        // All five setters mark the same Font flag, whatever attribute they change.
        Data.SetStyle(style =>
        {
          style.Font.Color = value;
        },
        flag =>
        {
          flag.Font = true;
        });
      }
    }

    public double Size
    {
      get
      {
        return Data.GetStyle().Font.DoubleSize;
      }
      set
      {
        Data.SetStyle(style =>
        {
          // DoubleSize keeps fractional sizes such as 10.5 when writing to the range.
          style.Font.DoubleSize = value;
        },
        flag =>
        {
          flag.Font = true;
        });
      }
    }

    public bool Bold
    {
      get
      {
        return Data.GetStyle().Font.IsBold;
      }
      set
      {
        Data.SetStyle(style =>
        {
          style.Font.IsBold = value;
        },
        flag =>
        {
          flag.Font = true;
        });
      }
    }

    public bool Italic
    {
      get
      {
        return Data.GetStyle().Font.IsItalic;
      }
      set
      {
        Data.SetStyle(style =>
        {
          style.Font.IsItalic = value;
        },
        flag =>
        {
          flag.Font = true;
        });
      }
    }

    public string Name
    {
      get
      {
        return Data.GetStyle().Font.Name;
      }

      set
      {
        Data.SetStyle(style =>
        {
          style.Font.Name = value;
        },
        flag =>
        {
          flag.Font = true;
        });
      }
    }

    internal AsposeRangeFontStyle(Range data) : base(data)
    {
    }
  }
}
