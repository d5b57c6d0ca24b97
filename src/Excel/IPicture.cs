namespace Board.Reporting.Excel
{
    /// <summary>
    /// Represents a picture.
    /// </summary>
    public interface IPicture : IFloatingObject
    {
        /// <summary>
        /// Returns the original width of an image.
        /// </summary>
        int OriginalWidth { get; }
        /// <summary>
        /// Returns the original height of an image.
        /// </summary>
        int OriginalHeight { get; }
    }
}
