/*
 * Reads and sets the fill color of a range through its style's foreground color and solid shading.
 */
using System.Drawing;

using Aspose.Cells;

namespace Board.Reporting.Excel.Aspose
{
  internal class AsposeRangeInteriorStyle : BaseWrapper<Range>, IStyle
  {
    public Color Color
    {
      get
      {
        Color color = Data.GetStyle().ForegroundColor;
        // An unset foreground color is reported as White, so an unfilled range reads White.
        return color == Color.Empty ? Color.White : color;
      }
      set
      {
        Data.SetStyle(style =>
        {
          style.ForegroundColor = value;
          // The pattern is set to Solid so the foreground color shows as the cell's fill.
          style.Pattern = BackgroundType.Solid;
        },
        flag =>
        {
          flag.CellShading = true;
        });
      }
    }

    internal AsposeRangeInteriorStyle(Range data) : base(data)
    {
    }
  }
}
