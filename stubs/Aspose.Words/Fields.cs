// Stand-in for Aspose.Words written from the calls in src/: PAGE and NUMPAGES fields.
namespace Aspose.Words.Fields
{
    public enum FieldType
    {
        FieldPage, FieldNumPages
    }

    /// <summary>
    /// A field in a paragraph: its code, its last result and the font it shows in.
    /// </summary>
    internal class FieldNode : Node
    {
        internal FieldNode(Document doc, FieldType type, Font font, string result) : base(doc)
        {
            Type = type;
            Font = font;
            Result = result;
        }

        public override NodeType NodeType => NodeType.Field;
        internal FieldType Type { get; }
        internal Font Font { get; }
        internal string Result { get; }
        internal string Code => Type == FieldType.FieldPage ? " PAGE " : " NUMPAGES ";
    }
}
