/*
 * Wraps an Excel colour-scale condition. ReferTo wraps the range it applies to, and the criteria
 * collection wraps the same ColorScale object.
 */
using Microsoft.Office.Interop.Excel;
using ColorScale = Microsoft.Office.Interop.Excel.ColorScale;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropColorScaleCondition : BaseWrapper<ColorScale>, IColorScaleCondition
    {
        public IRange ReferTo { get { return new InteropRange(Data.AppliesTo); } }

        public IColorScaleCriteriaCollection ColorScaleCriteria
        {
            get { return new InteropColorScaleCriteriaCollection(Data); }
        }

        internal InteropColorScaleCondition(ColorScale data) : base(data) { }

        public void SetFirstPriority()
        {
            Data.SetFirstPriority();
        }

        public bool HasFirstPriority()
        {
            // Priority 1 marks the condition Excel evaluates first, which is where
            // SetFirstPriority places it.
            return Data.Priority == 1;
        }
    }
}
