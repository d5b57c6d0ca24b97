/*
 * Indexes into a colour scale's criteria, passing the index unchanged to Excel's
 * ColorScaleCriteria and wrapping the criterion it returns.
 */
using ColorScale = Microsoft.Office.Interop.Excel.ColorScale;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropColorScaleCriteriaCollection : BaseWrapper<ColorScale>, IColorScaleCriteriaCollection
    {
        public IColorScaleCriteria this[int index]
        {
            get { return new InteropColorScaleCriteria(Data.ColorScaleCriteria[index]); }
        }

        internal InteropColorScaleCriteriaCollection(ColorScale data) : base(data) { }
    }
}
