/*
 * Supplies PowerPoint output with named, annotated plain text content.
 */
namespace Board.Reporting.PowerPoint
{
    public class PowerPointTextSource : IPowerPointSource
    {
        public string Name { get; set; }
        public string Annotation { get; set; }
        public string Content { get; set; }
    }
}
