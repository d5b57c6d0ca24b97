/*
 * Extends AsposeBorder to cover all four outer sides of a range at once, while the indexer wraps
 * just one converted side.
 */
using Aspose.Cells;

namespace Board.Reporting.Excel.Aspose
{
	internal class AsposeBorderCollection : AsposeBorder, IBorderCollection
	{
		#region Properties
		public IBorder this[BorderIndex index]
		{
			get { return new AsposeBorder(Data, AsposeConverters.BorderIndex.ToSpecific(index)); }
		}
		#endregion
		
		
		#region Ctors

		internal AsposeBorderCollection(Range data) :
			base(data, BorderType.BottomBorder, BorderType.RightBorder, BorderType.TopBorder, BorderType.LeftBorder)
		{

		}

		#endregion
	}
}
