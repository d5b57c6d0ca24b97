/*
 * Wraps an Aspose FormatCondition with the Range it applies to, exposing its first formula,
 * operator and style. Priority 1 counts as first: SetFirstPriority assigns it and HasFirstPriority
 * tests for it.
 */
using Aspose.Cells;
namespace Board.Reporting.Excel.Aspose
{
	internal class AsposeCellValueCondition : BaseWrapper<FormatCondition>, ICellValueCondition
	{
		#region Fields

		private readonly Range _range;

		#endregion


		#region Properties

		public IRange ReferTo
		{
			get { return new AsposeRange(_range); }
		}

		public string Formula
		{
			get { return Data.Formula1; }
		}

		public FormatConditionOperator Operator
		{
			get { return AsposeConverters.FormatConditionOperator.ToGeneric(Data.Operator); }
		}

		public IFontStyle Font
		{
			// Font and Interior both wrap the same condition Style, so edits through either change
			// one object.
			get { return new AsposeFontStyle(Data.Style); }
		}

		public IStyle Interior
		{
			get { return new AsposeInteriorStyle(Data.Style); }
		}

		#endregion


		#region Ctors

		internal AsposeCellValueCondition(FormatCondition data, Range range) : base(data)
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
