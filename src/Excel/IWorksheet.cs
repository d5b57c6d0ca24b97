using System.Data;

namespace Board.Reporting.Excel
{
    /// <summary>
    /// Represents a worksheet.
    /// </summary>
    public interface IWorksheet : ICellsRetriever
    {
        /// <summary>
        /// Gets the name of the worksheet.
        /// </summary>
	    string Name { get; set; }
        /// <summary>
        /// Returns an object that represents all worksheet-level custom properties of the specified worksheet.
        /// </summary>
	    ICustomPropertyCollection CustomProperties { get; }
        /// <summary>
        /// Returns a collection of the pictures on the worksheet.
        /// </summary>
        IPictureCollection Pictures { get; }
        /// <summary>
        /// Returns a collection of check box controls.
        /// </summary>
        ICheckBoxCollection CheckBoxes { get; }
        /// <summary>
        /// Fills the worksheets cells with the specified data.
        /// </summary>
        void Import(DataTable data, string dateFormatString);
        /// <summary>
        /// Splits and/or freezes panes in the window of the specified worksheet.
        /// </summary>
        void FreezePanes(int row, int column);
        /// <summary>
        /// Deletes the worksheet.
        /// </summary>
	    void Delete();
    }
}
