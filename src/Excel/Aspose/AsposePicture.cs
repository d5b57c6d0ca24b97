/*
 * Wraps a picture on a worksheet. Position and size pass straight through to the Aspose Picture.
 * The worksheet is kept so RefersTo can turn the picture's upper-left anchor into a one-cell
 * range.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;

namespace Board.Reporting.Excel.Aspose
{
  internal class AsposePicture : BaseWrapper<Picture>, IPicture
  {
    private readonly Worksheet _worksheet;

    public IRange RefersTo
    {
      get
      {
        // The anchor row and column are zero-based. The range is built from the cell's own
        // address, so anchor row 2, column 1 gives B3:B3.
        Cell cell = _worksheet.Cells.GetCell(Data.UpperLeftRow, Data.UpperLeftColumn);
        return new AsposeRange(_worksheet.Cells.CreateRange(cell.Name, cell.Name));
      }
    }

    public int Left
    {
      get
      {
        return Data.Left;
      }
      set
      {
        Data.Left = value;
      }
    }

    public int Top
    {
      get
      {
        return Data.Top;
      }
      set
      {
        Data.Top = value;
      }
    }

    public int Width
    {
      get
      {
        return Data.Width;
      }
      set
      {
        Data.Width = value;
      }
    }

    public int Height
    {
      get
      {
        return Data.Height;
      }
      set
      {
        Data.Height = value;
      }
    }

    public int OriginalWidth
    {
      get
      {
        // OriginalWidth and OriginalHeight are the image's native size; setting Width or Height
        // leaves them unchanged.
        return Data.OriginalWidth;
      }
    }

    public int OriginalHeight
    {
      get
      {
        return Data.OriginalHeight;
      }
    }

    internal AsposePicture(Worksheet worksheet, Picture data) : base(data)
    {
      _worksheet = worksheet;
    }
  }
}
