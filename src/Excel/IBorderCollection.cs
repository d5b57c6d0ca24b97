namespace Board.Reporting.Excel
{
	/// <summary>
	/// Represents borders around an object.
	/// </summary>
	public interface IBorderCollection : IBorder
	{
        /// <summary>
        /// Returns one specified border for a range.
        /// </summary>
        /// <param name="index"> Specifies the border.</param>
        IBorder this[BorderIndex index] { get; }
	}
}
