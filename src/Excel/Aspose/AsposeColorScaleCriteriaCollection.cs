/*
 * Exposes the two ends of a colour scale through a one-based indexer, pairing each end's threshold
 * with delegates that read and write its colour.
 */
using System;
using Aspose.Cells;


namespace Board.Reporting.Excel.Aspose
{
	internal class AsposeColorScaleCriteriaCollection : BaseWrapper<FormatCondition>, IColorScaleCriteriaCollection
	{
		#region Properties

		public IColorScaleCriteria this[int index]
		{
			get
			{
				// Only 1 and 2 are accepted: 2 maps to the maximum point, 1 to the minimum, and
				// anything else throws.
				if (index <= 0 || index > 2)
					throw new ArgumentOutOfRangeException();

				if (index == 2)
					return new AsposeColorScaleCriteria(Data.ColorScale.MaxCfvo, color => Data.ColorScale.MaxColor = color, () => Data.ColorScale.MaxColor);

				// by default, return min
				return new AsposeColorScaleCriteria(Data.ColorScale.MinCfvo, color => Data.ColorScale.MinColor = color, () => Data.ColorScale.MinColor);
			}
		}
		#endregion
		
		
		#region Ctors

		internal AsposeColorScaleCriteriaCollection(FormatCondition data)
			: base(data)
		{

		}

		#endregion
	}
}
