/*
 * Adapts an Aspose Range to IRange and presents one-based rows, columns and sheets over Aspose's
 * zero-based indexes. Style setters go through SetStyle with two delegates: one edits the style
 * and the other marks the attribute that changed. The Value setter writes a scalar or a
 * two-dimensional array cell by cell. GetValue returns a one-based array. Navigation members
 * return new wrappers on each call.
 */
using System;

using Aspose.Cells;

namespace Board.Reporting.Excel.Aspose
{
  internal class AsposeRange : BaseWrapper<Range>, IRange
  {
    public IApplication Application
    {
      get
      {
        return new AsposeApplication(Data.Worksheet.Workbook);
      }
    }

    public int Sheet
    {
      get
      {
        return Data.Worksheet.Index + 1;
      }
    }

    public IWorksheet Worksheet
    {
      get
      {
        return new AsposeWorksheet(Data.Worksheet.Workbook.Worksheets, Data.Worksheet);
      }
    }

    public int Row
    {
      get
      {
        // Row and Column are one-based, so a range starting at B3 reports Row 3 and Column 2.
        return Data.FirstRow + 1;
      }
    }

    public int Column
    {
      get
      {
        return Data.FirstColumn + 1;
      }
    }

    public IRange Rows
    {
      get
      {
        // Rows gives the first column across all the range's rows, so B2:D4 yields B2:B4; Columns
        // below gives B2:D2.
        Cell startCell = Data.Worksheet.Cells[Data.FirstRow, Data.FirstColumn];
        Cell endCell = Data.Worksheet.Cells[Data.FirstRow + Data.RowCount - 1, Data.FirstColumn];
        return new AsposeRange(Data.Worksheet.Cells.CreateRange(startCell.Name, endCell.Name));
      }
    }

    public IRange Columns
    {
      get
      {
        Cell startCell = Data.Worksheet.Cells[Data.FirstRow, Data.FirstColumn];
        Cell endCell = Data.Worksheet.Cells[Data.FirstRow, Data.FirstColumn + Data.ColumnCount - 1];
        return new AsposeRange(Data.Worksheet.Cells.CreateRange(startCell.Name, endCell.Name));
      }
    }

    public int Count
    {
      get
      {
        // Count is a number of cells, so a 3-row by 4-column range gives 12.
        return Data.RowCount * Data.ColumnCount;
      }
    }

    public int Width
    {
      get
      {
        // The width is read from the first column only, but the setter applies the value to every
        // column in the range.
        return Data.Worksheet.Cells.GetColumnWidthPixel(Data.FirstColumn);
      }
      set
      {
        CellArea area = Data.ToCellArea();
        for (int c = area.StartColumn; c <= area.EndColumn; c++)
        {
          Data.Worksheet.Cells.SetColumnWidthPixel(c, value);
        }
      }
    }

    public int Height
    {
      get
      {
        return Data.Worksheet.Cells.GetRowHeightPixel(Data.FirstRow);
      }

      set
      {
        CellArea area = Data.ToCellArea();
        for (int r = area.StartRow; r <= area.EndRow; r++)
        {
          Data.Worksheet.Cells.SetRowHeightPixel(r, value);
        }
      }
    }

    public IFontStyle Font
    {
      get
      {
        return new AsposeRangeFontStyle(Data);
      }
    }

    public IStyle Interior
    {
      get
      {
        return new AsposeRangeInteriorStyle(Data);
      }
    }

    public IBorderCollection Borders
    {
      get
      {
        return new AsposeBorderCollection(Data);
      }
    }

    public bool Locked
    {
      get
      {
        return Data.GetStyle().IsLocked;
      }

      set
      {
        // The second delegate marks Locked in the style flags, naming it as the attribute being
        // set.
        Data.SetStyle(style =>
        {
          style.IsLocked = value;
        },
        flag =>
        {
          flag.Locked = true;
        });
      }
    }

    public bool WrapText
    {
      get
      {
        return Data.GetStyle().IsTextWrapped;
      }

      set
      {
        Data.SetStyle(style =>
        {
          style.IsTextWrapped = value;
        },
        flag =>
        {
          flag.WrapText = true;
        });
      }
    }

    public HorizontalAlignment HorizontalAlignment
    {
      get
      {
        return AsposeConverters.HorizontalAlignment.ToGeneric(Data.GetStyle().HorizontalAlignment);
      }

      set
      {
        Data.SetStyle(style =>
        {
          style.HorizontalAlignment = AsposeConverters.HorizontalAlignment.ToSpecific(value);
        },
        flag =>
        {
          flag.HorizontalAlignment = true;
        });
      }
    }

    public VerticalAlignment VerticalAlignment
    {
      get
      {
        return AsposeConverters.VerticalAlignment.ToGeneric(Data.GetStyle().VerticalAlignment);
      }

      set
      {
        Data.SetStyle(style =>
        {
          style.VerticalAlignment = AsposeConverters.VerticalAlignment.ToSpecific(value);
        },
        flag =>
        {
          flag.VerticalAlignment = true;
        });
      }
    }

    public IFormatConditionCollection FormatConditions
    {
      get
      {
        return new AsposeFormatConditionCollection(Data);
      }
    }

    public IValidationCollection Validation
    {
      get
      {
        return new AsposeValidationCollection(Data);
      }
    }

    public string NumberFormat
    {
      get
      {
        // Backslashes are removed from the custom format, so 0.0\x is returned as 0.0x.
        return Data.GetStyle().CultureCustom.Replace("\\", "");
      }

      set
      {
        Data.SetStyle(style =>
        {
          style.CultureCustom = value;
        },
        flags =>
        {
          flags.NumberFormat = true;
        });
      }
    }

    public object Value
    {
      set
      {
        if (value == null)
        {
          // A null value clears the range's cells instead of writing anything.
          Clear();
          return;
        }

        var dataArr = value as object[,];

        // The counter starts one below the array's lower bound because it is incremented at the
        // top of each loop, so a one-based array is read from index 1.
        int row = dataArr == null ? -1 : dataArr.GetLowerBound(0) - 1;

        for (int r = Data.FirstRow; r < Data.FirstRow + Data.RowCount; r++)
        {
          ++row;
          int column = dataArr == null ? -1 : dataArr.GetLowerBound(1) - 1;

          for (int c = Data.FirstColumn; c < Data.FirstColumn + Data.ColumnCount; c++)
          {
            ++column;

            object cell;
            if (dataArr == null)
            {
              // A value that is not an object[,] is written into every cell of the range.
              cell = value;
            }
            else
            {
              // Cells beyond the array's bounds receive null; a 3x3 range given a 2x2 array gets
              // "#N/A" in its third row and column.
              cell = dataArr.GetUpperBound(0) < row || dataArr.GetUpperBound(1) < column ? null : dataArr[row, column];
            }

            Cell asposeCell = Data.Worksheet.Cells[r, c];

            if (cell == null)
            {
              asposeCell.Value = "#N/A";
              continue;
            }
            string formula = cell.ToString();
            if (string.IsNullOrEmpty(formula))
            {
              // An empty string clears the cell by setting an empty formula.
              asposeCell.R1C1Formula = "";
            }
            else if (formula.StartsWith("="))
            {
              asposeCell.Formula = formula;
            }
            else
            {
              asposeCell.Value = cell;
            }
          }
        }
      }
    }

    public IRange Range
    {
      get
      {
        // Range and Cells both return this same range.
        return this;
      }
    }

    public IRange Cells
    {
      get
      {
        return this;
      }
    }

    public IRange this[IRange startCell, IRange endCell]
    {
      get
      {
        // Corners are one-based and relative to this range, and Min/Max accept them in any order.
        // On a range starting at C3, corners (1,1) and (2,3) give C3:E4.
        Cell fCell = Data.Worksheet.Cells[Math.Min(startCell.Row, endCell.Row) - 1 + Data.FirstRow, Math.Min(startCell.Column, endCell.Column) - 1 + Data.FirstColumn];
        Cell lCell = Data.Worksheet.Cells[Math.Max(startCell.Row, endCell.Row) - 1 + Data.FirstRow, Math.Max(startCell.Column, endCell.Column) - 1 + Data.FirstColumn];

        return new AsposeRange(Data.Worksheet.Cells.CreateRange(fCell.Name, lCell.Name));
      }
    }

    internal AsposeRange(Range range) : base(range)
    {
    }

    public IRange GetCell(int rowIndex, int colIndex)
    {
      // Unlike the indexer, these offsets are zero-based and added directly, so GetCell(0, 0) is
      // the range's first cell.
      return Data.Worksheet.Cells.SingleCellRange(rowIndex + Data.FirstRow, colIndex + Data.FirstColumn);
    }

    public object[,] GetValue()
    {
      var value = Data.Value as object[,];
      if (value == null)
      {
        // A single-cell range still returns a 1x1 array whose bounds start at 1.
        var result = (object[,])Array.CreateInstance(typeof(object), new[] { 1, 1 }, new[] { 1, 1 });

        result[1, 1] = Data.Value;
        return result;
      }
      else
      {
        // The result has the same shape with lower bounds of 1, so value[r, c] lands in result[r +
        // 1, c + 1].
        var result = (object[,])Array.CreateInstance(typeof(object), new[] { value.GetUpperBound(0) + 1, value.GetUpperBound(1) + 1 }, new[] { 1, 1 });

        for (int r = 0; r <= value.GetUpperBound(0); r++)
        {
          for (int c = 0; c <= value.GetUpperBound(1); c++)
          {
            Cell cell = Data.Worksheet.Cells[Data.FirstRow + r, Data.FirstColumn + c];

            switch(cell.Type)
            {
              case global::Aspose.Cells.CellValueType.IsError:
                // A cell holding an error gets this fixed integer instead of its stored value.
                result[r + 1, c + 1] = -2146826246;
                break;
              default:
                {
                  if (cell.IsFormula)
                  {
                    // A formula cell is recalculated from its formula text rather than taken from
                    // the cached array.
                    result[r + 1, c + 1] = Data.Worksheet.CalculateFormula(cell.Formula);
                    break;
                  }
                  else
                  {
                    result[r + 1, c + 1] = value[r, c];
                    break;
                  }
                }
            }
          }
        }

        return result;
      }
    }

    public void Autofit(bool rows = true, bool columns = true)
    {
      CellArea area = Data.ToCellArea();

      if (columns)
      {
        // Hidden rows and columns are skipped when fitting.
        Data.Worksheet.AutoFitColumns(area.StartColumn, area.EndColumn, new AutoFitterOptions() { IgnoreHidden = true });
      }

      if (rows)
      {
        Data.Worksheet.AutoFitRows(area.StartRow, area.EndRow, new AutoFitterOptions() { IgnoreHidden = true });
      }
    }

    public void Merge()
    {
      Data.Merge();
    }

    public void ClearFormats()
    {
      var defaultStyle = Data.Worksheet.Workbook.CreateStyle();
      // A fresh default workbook style replaces every format on the range.
      Data.SetStyle(defaultStyle);
    }

    public void Clear()
    {
      CellArea area = Data.ToCellArea();
      // ShiftType.None deletes the cells' contents without moving the surrounding cells.
      Data.Worksheet.Cells.DeleteRange(area.StartRow, area.StartColumn, area.EndRow, area.EndColumn, ShiftType.None);
    }

    public void HideRows()
    {
      // Rows are hidden from the zero-based first row for RowCount rows.
      Data.Worksheet.Cells.HideRows(Data.FirstRow, Data.RowCount);
    }
  }
}
