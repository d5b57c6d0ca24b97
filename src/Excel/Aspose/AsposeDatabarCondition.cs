/*
 * Wraps a data-bar FormatCondition with its target Range, exposing the bar colour directly and
 * treating priority 1 as first.
 */
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Rendering;


namespace Board.Reporting.Excel.Aspose
{
	internal class AsposeDatabarCondition : BaseWrapper<FormatCondition>, IDatabarFormatCondition
	{
		#region Fields

		private readonly Range _range;
		#endregion


		#region Properties

		public IRange ReferTo
		{
			// Each read builds a new AsposeRange over the stored Range.
			get { return new AsposeRange(_range); }
		}

		public Color Color
		{
			get { return Data.DataBar.Color; }
			set { Data.DataBar.Color = value; }
		}

		#endregion


		#region Ctors

		internal AsposeDatabarCondition(FormatCondition data, Range range) : base(data)
		{
			_range = range;
		}

		#endregion


		#region Methods

		public void SetFirstPriority()
		{
			Data.Priority = 1;
		}

		public bool HasFirstPriority()
		{
			return Data.Priority == 1;
		}

		#endregion
	}
}
