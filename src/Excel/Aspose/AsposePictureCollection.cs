/*
 * Adds and lists the pictures on one worksheet. Each picture is wrapped together with the
 * worksheet, so its anchor cell can be resolved later.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Aspose.Cells;
using Aspose.Cells.Drawing;

namespace Board.Reporting.Excel.Aspose
{
  internal class AsposePictureCollection : IPictureCollection
  {
    private readonly Worksheet _worksheet;

    internal AsposePictureCollection(Worksheet worksheet)
    {
      _worksheet = worksheet;
    }

    public IPicture Add(IRange range, Stream stream)
    {
      // IRange coordinates are one-based and Aspose's are zero-based, so a range at Row 3, Column
      // 2 anchors the picture at (2, 1), which is cell B3.
      int index = _worksheet.Pictures.Add(range.Row - 1, range.Column - 1, stream);
      Picture picture = _worksheet.Pictures[index];

      return new AsposePicture(_worksheet, picture);
    }

    public IEnumerator<IPicture> GetEnumerator()
    {
      return _worksheet.Pictures.Select(p => new AsposePicture(_worksheet, p)).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
