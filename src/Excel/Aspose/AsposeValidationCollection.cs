/*
 * Removes data validation from the wrapped range's cell area on its worksheet; Delete is the only
 * operation.
 */
using Aspose.Cells;

namespace Board.Reporting.Excel.Aspose
{
  internal class AsposeValidationCollection : BaseWrapper<Range>, IValidationCollection
  {
    internal AsposeValidationCollection(Range data) : base(data)
    {
    }

    public void Delete()
    {
      Data.Worksheet.Validations.RemoveArea(Data.ToCellArea());
    }
  }
}
