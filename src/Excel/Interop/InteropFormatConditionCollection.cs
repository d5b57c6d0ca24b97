/*
 * Adapts an Excel FormatConditions collection to the generic IFormatConditionCollection. Each Add
 * method converts its generic arguments with InteropConverters, calls the matching COM Add, and
 * wraps the returned object in its Interop wrapper. The range passed at construction is kept for
 * two reasons: enumeration reads that range's FormatConditions, and icon-set wrappers need it to
 * reach the application's icon sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropFormatConditionCollection : BaseWrapper<FormatConditions>, IFormatConditionCollection
    {
        /// <summary>
        /// The owning range, used for enumeration and handed to every icon-set wrapper that is
        /// created.
        /// </summary>
        private readonly Range _range;

        internal InteropFormatConditionCollection(FormatConditions data, Range range) : base(data)
        {
            _range = range;
        }

        public ICellValueCondition AddCellValue<T>(FormatConditionOperator conditionOperator, T formula, object s = null)
        {
            const XlFormatConditionType type = XlFormatConditionType.xlCellValue;
            var op = InteropConverters.FormatConditionOperator.ToSpecific(conditionOperator);
            // Arguments are positional, so s lands in the String slot after an omitted second
            // formula, and a null s becomes Type.Missing so COM treats it as not supplied.
            FormatCondition condition = Data.Add(type, op, formula, Type.Missing, s ?? Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            return new InteropCellValueCondition(condition);
        }

        public IDatabarFormatCondition AddDatabar()
        {
            Databar condition = Data.AddDatabar();
            return new InteropDatabarCondition(condition);
        }

        public IColorScaleCondition AddColorScale()
        {
            // The argument 2 asks Excel for a two-color scale rather than a three-color one.
            ColorScale condition = Data.AddColorScale(2);
            return new InteropColorScaleCondition(condition);
        }

        public IIconSetCondition AddIconSet()
        {
            IconSetCondition condition = Data.AddIconSetCondition();
            return new InteropIconSetCondition(condition, _range);
        }

        public void Delete()
        {
            Data.Delete();
        }

        public IEnumerator<IFormatCondition> GetEnumerator()
        {
            // Items come back untyped, so dynamic is used to read Type before choosing which
            // wrapper to build.
            foreach (dynamic item in _range.FormatConditions)
            {
                var type = (XlFormatConditionType)item.Type;
                switch (type)
                {
                    case XlFormatConditionType.xlCellValue:
                        yield return new InteropCellValueCondition(item);
                        break;
                    case XlFormatConditionType.xlColorScale:
                        ColorScale colorScale = item;
                        yield return new InteropColorScaleCondition(colorScale);
                        break;
                    case XlFormatConditionType.xlDatabar:
                        Databar databar = item;
                        yield return new InteropDatabarCondition(databar);
                        break;
                    case XlFormatConditionType.xlIconSets:
                        IconSetCondition iconSet = item;
                        yield return new InteropIconSetCondition(iconSet, _range);
                        break;
                    // Any other condition type, such as an expression rule, ends the enumeration
                    // with an exception after the earlier items have already been yielded.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
