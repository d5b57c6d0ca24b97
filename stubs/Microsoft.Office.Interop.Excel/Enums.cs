// A stand-in for Excel's automation interface, written from the calls in src/.
namespace Microsoft.Office.Interop.Excel
{
    // Only the members that src/ names, with Excel's numbers, since src/ casts raw values to them.
    public enum XlBordersIndex
    {
        xlEdgeLeft = 7,
        xlEdgeTop = 8,
        xlEdgeBottom = 9,
        xlEdgeRight = 10
    }

    public enum XlLineStyle
    {
        xlContinuous = 1,
        xlLineStyleNone = -4142
    }

    public enum XlBorderWeight
    {
        xlThin = 2,
        xlMedium = -4138,
        xlThick = 4
    }

    public enum XlFormatConditionType
    {
        xlCellValue = 1,
        xlColorScale = 3,
        xlDatabar = 4,
        xlIconSets = 6
    }

    public enum XlFormatConditionOperator
    {
        xlEqual = 3,
        xlGreater = 5,
        xlLess = 6,
        xlGreaterEqual = 7,
        xlLessEqual = 8
    }

    public enum XlConditionValueTypes { xlConditionValueNumber = 0 }

    public enum Constants
    {
        xlCenter = -4108,
        xlRight = -4152,
        xlLeft = -4131,
        xlTop = -4160,
        xlBottom = -4107
    }

    public enum XlIconSet
    {
        xl3Arrows = 1,
        xl3ArrowsGray = 2,
        xl3Flags = 3,
        xl3TrafficLights1 = 4,
        xl3TrafficLights2 = 5,
        xl3Signs = 6,
        xl3Symbols = 7,
        xl3Symbols2 = 8,
        xl5Arrows = 14,
        xl5ArrowsGray = 15,
        xl5CRV = 16,
        xl5Quarters = 17
    }

    public enum XlSheetType { xlWorksheet = -4167 }

    public enum XlFileFormat { xlOpenXMLWorkbook = 51 }

    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    // Named only by using aliases in src/; none of their values is used.
    public enum XlPageOrientation { }

    public enum XlPaperSize { }

    public enum XlUnderlineStyle { }
}
