/*
 * Presents the workbook's defined names. Add checks its arguments, registers the name, and then
 * points it at an absolute address built from the IRange's first and last cells.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Aspose.Cells;

namespace Board.Reporting.Excel.Aspose
{
  internal class AsposeNameCollection : INameCollection
  {
    private readonly Workbook _workbook;

    public int Count
    {
      get
      {
        return _workbook.Worksheets.Names.Count;
      }
    }

    internal AsposeNameCollection(Workbook workbook)
    {
      _workbook = workbook;
    }

    public IName Add(string name, IRange refersTo)
    {
      // Both a null or empty name and a null range throw a bare ArgumentException before anything
      // is added to the workbook.
      if (string.IsNullOrEmpty(name))
      {
        throw new System.ArgumentException();
      }

      if (refersTo == null)
      {
        throw new System.ArgumentException();
      }

      int index = _workbook.Worksheets.Names.Add(name);

      Name newName = _workbook.Worksheets.Names[index];

      // IRange.Sheet is one-based (AsposeRange adds 1 to the index), so 1 is subtracted to get the
      // worksheet index.
      Worksheet worksheet = _workbook.Worksheets[refersTo.Sheet - 1];

      Cell firstCell = worksheet.Cells.FirstCellFromRange(refersTo);
      Cell lastCell = worksheet.Cells.LastCellFromRange(refersTo);

      string sheetName = worksheet.Name;

      // A sheet name with a space is quoted, so My Sheet becomes 'My Sheet' in the formula.
      if (sheetName.Contains(' '))
      {
        sheetName = "'" + sheetName + "'";
      }

      // For a range running from row 0, column 0 to row 4, column 2 on Sheet1, this gives
      // "=Sheet1!$A$1:$C$5".
      newName.RefersTo = string.Format("={0}!${1}${2}:${3}${4}", sheetName, CellsHelper.ColumnIndexToName(firstCell.Column), CellsHelper.RowIndexToName(firstCell.Row), CellsHelper.ColumnIndexToName(lastCell.Column), CellsHelper.RowIndexToName(lastCell.Row));

      return new AsposeName(_workbook, newName);
    }

    public IEnumerator<IName> GetEnumerator()
    {
      return _workbook.Worksheets.Names.Select(n => new AsposeName(_workbook, n)).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
