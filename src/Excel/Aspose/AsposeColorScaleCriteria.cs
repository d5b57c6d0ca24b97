/*
 * Wraps one colour-scale threshold value. The colour it maps to is reached through getter and
 * setter delegates supplied by the creator, because that colour sits on the colour scale rather
 * than on the threshold.
 */
using System.Drawing;
using Aspose.Cells;


namespace Board.Reporting.Excel.Aspose
{
	internal class AsposeColorScaleCriteria : BaseWrapper<ConditionalFormattingValue>, IColorScaleCriteria
	{
		#region Fields

		private readonly System.Action<Color> _colorSetter;
		private readonly System.Func<Color> _colorGetter;

		#endregion


		#region Properties

		public Color Color
		{
			get { return _colorGetter(); }
			set { _colorSetter(value); }
		}

		public ConditionValueType Type
		{
			get { return AsposeConverters.ConditionValueType.ToGeneric(Data.Type); }
			set { Data.Type = AsposeConverters.ConditionValueType.ToSpecific(value); }
		}

		public double Value
		{
			get
			{
				// A boxed int or double is returned as a double; any other content, null included,
				// reads as 0.
				if (Data.Value is int)
					return (int)Data.Value;

				if (Data.Value is double)
					return (double)Data.Value;

				return 0;
			}

			set { Data.Value = value; }
		}

		#endregion


		#region Ctors

		internal AsposeColorScaleCriteria(ConditionalFormattingValue data, System.Action<Color> colorSetter, System.Func<Color> colorGetter)
			: base(data)
		{
			_colorSetter = colorSetter;
			_colorGetter = colorGetter;
		}

		#endregion
	}
}
