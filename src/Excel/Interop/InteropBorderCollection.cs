/*
 * Handles all four outer edges of a Borders object together through the base class. The indexer
 * wraps the same Borders object limited to one converted edge.
 */
using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropBorderCollection : InteropBorder, IBorderCollection
    {
        public IBorder this[BorderIndex index]
        {
            get { return new InteropBorder(Data, InteropConverters.BorderIndex.ToSpecific(index)); }
        }
        internal InteropBorderCollection(Borders data) : base(data, XlBordersIndex.xlEdgeBottom, XlBordersIndex.xlEdgeRight, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeLeft) { }
    }
}
