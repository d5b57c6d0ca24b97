/*
 * Wraps a workbook-level defined name. Name and Value return its text and RefersTo formula. The
 * workbook is kept so Delete can remove the name by its text from the workbook's Names collection.
 */
using Aspose.Cells;

namespace Board.Reporting.Excel.Aspose
{
  internal class AsposeName : BaseWrapper<Name>, IName
  {
    private readonly Workbook _workbook;

    public string Name
    {
      get
      {
        return Data.Text;
      }
    }

    public string Value
    {
      get
      {
        return Data.RefersTo;
      }
    }

    public IRange RefersToRange
    {
      get
      {
        return new AsposeRange(Data.GetRange());
      }
    }

    internal AsposeName(Workbook workbook, Name data) : base(data)
    {
      _workbook = workbook;
    }

    public void Delete()
    {
      _workbook.Worksheets.Names.Remove(Data.Text);
    }
  }
}
