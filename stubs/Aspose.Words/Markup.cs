// Stand-in for Aspose.Words written from the calls in src/: check box tags.
namespace Aspose.Words.Markup
{
    public enum SdtType
    {
        Checkbox
    }

    public enum MarkupLevel
    {
        Inline
    }

    /// <summary>
    /// An inline content control; as a check box it shows a ticked or an empty box.
    /// </summary>
    public class StructuredDocumentTag : Node
    {
        public StructuredDocumentTag(Document doc, SdtType type, MarkupLevel level) : base(doc)
        {
        }

        public override NodeType NodeType => NodeType.StructuredDocumentTag;
        public bool Checked { get; set; }
    }
}
