/*
 * Supplies PowerPoint output with named, annotated stream content plus the content's origin width
 * and height.
 */
using System.IO;

namespace Board.Reporting.PowerPoint
{
    public class PowerPointStreamSource : IPowerPointSource
    {
        public string Name { get; set; }
        public string Annotation { get; set; }
        public int OriginWidth { get; set; }
        public int OriginHeight { get; set; }
        public Stream Stream { get; set; }
    }
}
