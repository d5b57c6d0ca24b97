namespace Board.Reporting.Excel
{
    /// <summary>
    /// Represents available icon sets for conditional formatting
    /// </summary>
    public enum IconSet
    {
        /// <summary>
        /// The number suffix is the number of icons in the set; the maps in AsposeConverters depend
        /// on these names.
        /// </summary>
        ArrowsGray3,
        Arrows3,
        Flags3,
        TrafficLights31,
        TrafficLights32,
        Signs3,
        Symbols3,
        Symbols32,
        ArrowsGray5,
        Arrows5,
        Ratings5,
        Quarters5
    }
}
