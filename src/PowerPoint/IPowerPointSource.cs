namespace Board.Reporting.PowerPoint
{
    /// <summary>
    /// A source that AsposePowerPointDocument can add to a deck.
    /// </summary>
    public interface IPowerPointSource
    {
    }
}
