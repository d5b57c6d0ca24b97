/*
 * The collection itself acts as a border on all four sides of each cell, while the indexer returns
 * a border for one side, mapped through AsposeWordConverters.BorderIndex.
 */
using Board.Reporting.Excel;

namespace Board.Reporting.Word.Aspose.Worksheet
{
    internal class AsposeBorderCollection : AsposeBorder, IBorderCollection
    {
        public IBorder this[BorderIndex index] => new AsposeBorder(Range, AsposeWordConverters.BorderIndex.ToSpecific(index));

        internal AsposeBorderCollection(AsposeRange range)
            : base(range, global::Aspose.Words.BorderType.Bottom, global::Aspose.Words.BorderType.Right, global::Aspose.Words.BorderType.Top, global::Aspose.Words.BorderType.Left)
        {
        }
    }
}
