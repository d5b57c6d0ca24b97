/*
 * Creates conditional-formatting rules for the wrapped range and lists the rules on that range's
 * worksheet. Each Add method goes through CreateFormatCondition, which registers a new formatting
 * collection on the worksheet, binds it to the range's cell area and adds one condition of the
 * requested type. The result is then wrapped together with the range. Delete removes formatting
 * over the range's rectangle. Enumeration walks every collection on the worksheet, not just those
 * covering this range, and picks a wrapper by condition type.
 */
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;

namespace Board.Reporting.Excel.Aspose
{
  using FormatConditionType = global::Aspose.Cells.FormatConditionType;
  internal class AsposeFormatConditionCollection : BaseWrapper<Range>, IFormatConditionCollection
  {
    internal AsposeFormatConditionCollection(Range data) : base(data)
    {
    }

    public ICellValueCondition AddCellValue<T>(FormatConditionOperator conditionOperator, T formula, object s = null)
    {
      FormatCondition condition = CreateFormatCondition(FormatConditionType.CellValue);
      condition.Operator = AsposeConverters.FormatConditionOperator.ToSpecific(conditionOperator);

      // The operand is stored as text through ToString, so 5 becomes "5". A null formula throws a
      // NullReferenceException here.
      condition.Formula1 = formula.ToString();
      return new AsposeCellValueCondition(condition, Data);
    }

    public IDatabarFormatCondition AddDatabar()
    {
      return new AsposeDatabarCondition(CreateFormatCondition(FormatConditionType.DataBar), Data);
    }

    public IColorScaleCondition AddColorScale()
    {
      FormatCondition condition = CreateFormatCondition(FormatConditionType.ColorScale);
      // Setting Is3ColorScale to false produces a two-color scale with only minimum and maximum
      // stops.
      condition.ColorScale.Is3ColorScale = false;

      return new AsposeColorScaleCondition(condition, Data);
    }

    public IIconSetCondition AddIconSet()
    {
      return new AsposeIconSetCondition(CreateFormatCondition(FormatConditionType.IconSet), Data);
    }

    private FormatCondition CreateFormatCondition(FormatConditionType type)
    {
      // Each call adds its own collection, so two rules added to the same range end up in two
      // separate collections.
      int index = Data.Worksheet.ConditionalFormattings.Add();

      FormatConditionCollection formatConditionCollection = Data.Worksheet.ConditionalFormattings[index];

      formatConditionCollection.AddArea(Data.ToCellArea());

      int conditionIndex = formatConditionCollection.AddCondition(type);

      FormatCondition condition = formatConditionCollection[conditionIndex];

      // StopIfTrue is set on every condition created here.
      condition.StopIfTrue = true;

      return condition;
    }

    public void Delete()
    {
      // The rectangle is given as a zero-based start plus counts, so B2:D4 becomes (1, 1, 3, 3).
      Data.Worksheet.ConditionalFormattings.RemoveArea(Data.FirstRow, Data.FirstColumn, Data.RowCount, Data.ColumnCount);
    }

    public IEnumerator<IFormatCondition> GetEnumerator()
    {
      // This iterates every conditional format on the worksheet, whatever range this collection
      // was created from.
      foreach (FormatConditionCollection formatConditionCollection in Data.Worksheet.ConditionalFormattings)
      {
        for (var i = 0; i < formatConditionCollection.Count; i++)
        {
          FormatCondition formatCondition = formatConditionCollection[i];
          // Only the first cell area of a collection is reported as the rule's range.
          Range range = formatConditionCollection.GetCellArea(0).ToRange(Data.Worksheet);

          switch (formatCondition.Type)
          {
            case FormatConditionType.CellValue:
              {
                yield return new AsposeCellValueCondition(formatCondition, range);
              }
              break;

            case FormatConditionType.ColorScale:
              {
                yield return new AsposeColorScaleCondition(formatCondition, range);
              }
              break;
            case FormatConditionType.DataBar:
              {
                yield return new AsposeDatabarCondition(formatCondition, range);
              }
              break;
            case FormatConditionType.IconSet:
              {
                yield return new AsposeIconSetCondition(formatCondition, range);
              }
              break;
            // Any other condition type throws ArgumentOutOfRangeException and ends the enumeration
            // partway through.
            default:
              throw new System.ArgumentOutOfRangeException();
          }
        }
      }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
