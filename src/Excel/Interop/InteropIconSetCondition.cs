/*
 * Wraps an icon-set conditional format, converting its icon set and exposing its criteria, its
 * priority and the range it applies to. The range given at construction is used only to reach the
 * active workbook's IconSets when the icon set is changed.
 */
using Microsoft.Office.Interop.Excel;
using _Application = Microsoft.Office.Interop.Excel._Application;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropIconSetCondition : BaseWrapper<IconSetCondition>, IIconSetCondition
    {
        private readonly Range _range;

        public IRange ReferTo
        {
            get { return new InteropRange(Data.AppliesTo); }
        }

        public bool ShowIconOnly
        {
            get { return Data.ShowIconOnly; }
            set { Data.ShowIconOnly = value; }
        }

        public IconSet IconSet
        {
            get
            {
                return InteropConverters.IconSet.ToGeneric((XlIconSet)Data.IconSet.Id);
            }
            set
            {
                XlIconSet xlIconSet = InteropConverters.IconSet.ToSpecific(value);
                // Excel expects an IconSet object rather than an enum value, so the object is
                // looked up in the active workbook, which must exist at that point.
                Data.IconSet = _range.Application.ActiveWorkbook.IconSets[xlIconSet];
            }
        }

        public IIconCriteriaCollection IconCriteria
        {
            get { return new InteropIconCriteriaCollection(Data); }
        }

        internal InteropIconSetCondition(IconSetCondition data, Range range) : base(data)
        {
            _range = range;
        }

        public void SetFirstPriority()
        {
            Data.SetFirstPriority();
        }

        public bool HasFirstPriority()
        {
            // Priority 1 is evaluated first, and SetFirstPriority moves the rule into that
            // position.
            return Data.Priority == 1;
        }
    }
}
