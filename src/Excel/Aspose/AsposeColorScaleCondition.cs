/*
 * Wraps a colour-scale FormatCondition with its target Range; ColorScaleCriteria reaches the
 * minimum and maximum points, and priority 1 counts as first.
 */
using Aspose.Cells;
using Aspose.Cells.Rendering;


namespace Board.Reporting.Excel.Aspose
{
	internal class AsposeColorScaleCondition : BaseWrapper<FormatCondition>, IColorScaleCondition
	{
		#region Fields

		private readonly Range _range;
		#endregion


		#region Properties

		public IRange ReferTo
		{
			get { return new AsposeRange(_range); }
		}

		public IColorScaleCriteriaCollection ColorScaleCriteria
		{
			// Built anew on each read over the same condition, so edits through it write straight
			// to Data.
			get { return new AsposeColorScaleCriteriaCollection(Data); }
		}

		#endregion


		#region Ctors

		internal AsposeColorScaleCondition(FormatCondition data, Range range) : base(data)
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
