/*
 * Exposes the background color of a standalone Aspose Style as IStyle.Color, unlike the range
 * version, which sets foreground shading.
 */
using System.Drawing;

using Aspose.Cells;

namespace Board.Reporting.Excel.Aspose
{
  internal class AsposeInteriorStyle : BaseWrapper<Style>, IStyle
  {
    public AsposeInteriorStyle(Style data) : base(data)
    {
    }

    public Color Color
    {
      get
      {
        return Data.BackgroundColor;
      }
      set
      {
        Data.BackgroundColor = value;
      }
    }
  }
}
