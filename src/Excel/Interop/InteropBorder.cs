/*
 * Presents a chosen set of edges of an Excel Borders object as a single border. Each getter reads
 * the value from every listed edge and returns it when all of them agree; otherwise it falls back
 * to the property of the whole Borders object. Any COM failure gives Empty or None. Each setter
 * converts the value once, and Set then writes it to every listed edge.
 */
using System;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropBorder : BaseWrapper<Borders>, IBorder
    {
        /// <summary>
        /// These are the edges that getters compare and setters write. An empty array makes the
        /// getters read the whole Borders object and makes the setters do nothing.
        /// </summary>
        private readonly XlBordersIndex[] _types;

        public Color Color
        {
            get
            {
                try
                {
                    // When every edge has the same colour that colour is returned; when they differ,
                    // the colour of the whole Borders object is used, and a mixed one gives Empty.
                    var colorList = _types.Select(t => Data[t].Color).Distinct().ToList();
                    // Example: four red edges give one distinct OLE value, which is converted back
                    // to that Color.
                    return ColorTranslator.FromOle((int)(colorList.Count == 1 ? colorList.First() : Data.Color));
                }
                catch (Exception)
                {
                    return Color.Empty;
                }
            }
            set
            {
                var dataColor = ColorTranslator.ToOle(value);
                Set(border =>
                {
                    border.Color = (double)dataColor;
                    // Setting TintAndShade back to 0 stops an earlier tint or shade from altering
                    // the colour just written.
                    border.TintAndShade = 0;
                });
            }
        }

        public BorderStyle LineStyle
        {
            get
            {
                try
                {
                    var lineStyleList = _types.Select(t => Data[t].LineStyle).Distinct().ToList();
                    // The value read from COM is an int, so it is cast to XlLineStyle before the
                    // converter lookup.
                    int lineStyleRes = (lineStyleList.Count == 1 ? lineStyleList.First() : Data.LineStyle);
                    return InteropConverters.BorderStyle.ToGeneric((XlLineStyle)lineStyleRes);
                }
                catch (Exception)
                {
                    return BorderStyle.None;
                }
            }
            set
            {
                var lineStyle = InteropConverters.BorderStyle.ToSpecific(value);
                Set(border => border.LineStyle = lineStyle);
            }
        }

        public BorderWeight Weight
        {
            get
            {
                try
                {
                    var weightList = _types.Select(t => Data[t].Weight).Distinct().ToList();
                    int resWeight = (weightList.Count == 1 ? weightList.First() : Data.Weight);
                    return InteropConverters.BorderWeight.ToGeneric((XlBorderWeight)resWeight);
                }
                catch (Exception)
                {
                    return BorderWeight.None;
                }
            }
            set
            {
                var weight = InteropConverters.BorderWeight.ToSpecific(value);
                Set(border => border.Weight = weight);
            }
        }
        
        public double WeightDouble
        {
            // This property is write-only. The double is turned into a BorderWeight and stored
            // through Weight, so it reaches every listed edge.
            set { Weight = value.ToEnum(); }
        }

        internal InteropBorder(Borders data, params XlBordersIndex[] types) : base(data)
        {
            _types = types;
        }

        /// <summary>
        /// Applies update to each listed edge in array order.
        /// </summary>
        private void Set(Action<Border> update)
        {
            foreach (var type in _types)
            {
                update(Data[type]);
            }
        }
    }
}
