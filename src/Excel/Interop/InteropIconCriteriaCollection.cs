/*
 * Gives indexed access to an icon set's criteria. The index goes straight to Excel's 1-based
 * collection, and each read builds a new wrapper.
 */
using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropIconCriteriaCollection : BaseWrapper<IconSetCondition>, IIconCriteriaCollection
    {
        public IIconCriteria this[int index]
        {
            get { return new InteropIconCriteria(Data.IconCriteria[index]); }
        }

        internal InteropIconCriteriaCollection(IconSetCondition data) : base(data)
        {
        }
    }
}
