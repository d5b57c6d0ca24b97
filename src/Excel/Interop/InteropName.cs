/*
 * Gives a read-only view of an Excel workbook name, plus deletion. Value is the reference text
 * that Excel holds, and RefersToRange wraps the target range in a new InteropRange on each call.
 */
namespace Board.Reporting.Excel.Interop
{
    using Excel = Microsoft.Office.Interop.Excel;

    internal class InteropName : BaseWrapper<Excel.Name>, IName
    {
        public string Name
        {
            get { return Data.Name; }
        }

        public string Value
        {
            get { return Data.Value; }
        }

        public IRange RefersToRange
        {
            get { return new InteropRange(Data.RefersToRange); }
        }

        internal InteropName(Excel.Name data) : base(data)
        {
        }

        public void Delete()
        {
            Data.Delete();
        }
    }
}
