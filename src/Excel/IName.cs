namespace Board.Reporting.Excel
{
    /// <summary>
    /// A defined name in the workbook that points to a cell or range.
    /// </summary>
    public interface IName
    {
        /// <summary>
        /// A String that represents the name of the object.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// returns a value that represents a cell or a range.
        /// </summary>
        string Value { get; }
        /// <summary>
        /// Returns an object that represents a range.
        /// </summary>
        IRange RefersToRange { get; }
        /// <summary>
        /// Deletes the name.
        /// </summary>
        void Delete();
    }
}
