namespace Board.Reporting.Excel
{
    public interface ICellsRetriever
    {
        /// <summary>
        /// Returns an object that represents a range.
        /// </summary>
        IRange Range { get; }
        /// <summary>
        /// Returns an object that represents a range.
        /// </summary>
        IRange Cells { get; }
        /// <summary>
        /// Returns one cell as a range.
        /// </summary>
        IRange GetCell(int rowIndex, int colIndex);
    }
}
