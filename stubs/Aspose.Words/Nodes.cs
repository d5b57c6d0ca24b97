// Stand-in for Aspose.Words written from the calls in src/: the node tree (sections, stories, paragraphs, runs).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Words
{
    public enum NodeType
    {
        Document, Section, Body, HeaderFooter, Paragraph, Run, Table, Row, Cell, Shape, StructuredDocumentTag, Field
    }

    public abstract class Node
    {
        protected Node(Document doc)
        {
            Document = doc;
        }

        public Document Document { get; internal set; }
        public CompositeNode ParentNode { get; internal set; }
        public abstract NodeType NodeType { get; }
        public Node PreviousSibling => ParentNode?.Children.ElementAtOrDefault(ParentNode.Children.IndexOf(this) - 1);

        public void Remove()
        {
            ParentNode?.Children.Remove(this);
            ParentNode = null;
        }

        /// <summary>
        /// An unattached copy in the same document; src/ asks only for copies with their children.
        /// </summary>
        public Node Clone(bool isCloneChildren)
        {
            return Clone(Document);
        }

        /// <summary>
        /// Copies the node (and what it holds) into the given document, unattached.
        /// </summary>
        internal virtual Node Clone(Document doc)
        {
            var copy = (Node) MemberwiseClone();
            copy.Document = doc;
            copy.ParentNode = null;
            return copy;
        }
    }

    public abstract class CompositeNode : Node
    {
        internal List<Node> Children = new List<Node>();

        protected CompositeNode(Document doc) : base(doc)
        {
        }

        public bool HasChildNodes => Children.Count > 0;
        public Paragraph FirstParagraph => Children.OfType<Paragraph>().FirstOrDefault();
        public Paragraph LastParagraph => Children.OfType<Paragraph>().LastOrDefault();

        public Node AppendChild(Node node)
        {
            return InsertAt(Children.Count, node);
        }

        /// <summary>
        /// A node has one parent: inserting it elsewhere takes it out of where it was.
        /// </summary>
        internal Node InsertAt(int index, Node node)
        {
            if (node.ParentNode == this && Children.IndexOf(node) < index)
                index--;
            node.Remove();
            node.ParentNode = this;
            node.Document = Document;
            Children.Insert(index, node);
            return node;
        }

        public NodeCollection<Node> GetChildNodes(NodeType type, bool isDeep)
        {
            return new NodeCollection<Node>(this, type, isDeep);
        }

        internal IEnumerable<Node> Walk(bool isDeep)
        {
            foreach (var child in Children.ToList())
            {
                yield return child;
                if (isDeep && child is CompositeNode composite)
                    foreach (var inner in composite.Walk(true))
                        yield return inner;
            }
        }

        internal override Node Clone(Document doc)
        {
            var copy = (CompositeNode) base.Clone(doc);
            copy.Children = new List<Node>();
            foreach (var child in Children)
                copy.AppendChild(child.Clone(doc));
            return copy;
        }
    }

    /// <summary>
    /// A live view of the children (or descendants) of one type; Add appends to the parent. Over
    /// a parent that holds only that type (rows of a table, cells of a row) it counts and indexes
    /// the children directly.
    /// </summary>
    public class NodeCollection<T> : IEnumerable<T> where T : Node
    {
        private readonly CompositeNode _parent;
        private readonly NodeType _type;
        private readonly bool _deep;
        private readonly bool _only;

        internal NodeCollection(CompositeNode parent, NodeType type, bool deep = false, bool only = false)
        {
            _parent = parent;
            _type = type;
            _deep = deep;
            _only = only;
        }

        private IEnumerable<T> Items => _parent.Walk(_deep).Where(n => n.NodeType == _type).Cast<T>();

        public int Count => _only ? _parent.Children.Count : Items.Count();

        public T this[int index] => _only ? (T) _parent.Children[index] : Items.ElementAt(index);

        public void Add(Node node)
        {
            _parent.AppendChild(node);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Section : CompositeNode
    {
        public Section(Document doc) : base(doc)
        {
            HeadersFooters = new HeaderFooterCollection(this);
        }

        public override NodeType NodeType => NodeType.Section;
        public PageSetup PageSetup { get; internal set; } = new PageSetup();
        public HeaderFooterCollection HeadersFooters { get; }
        public Body Body => Children.OfType<Body>().FirstOrDefault();
    }

    public class Body : CompositeNode
    {
        public Body(Document doc) : base(doc)
        {
        }

        public override NodeType NodeType => NodeType.Body;
    }

    public enum HeaderFooterType
    {
        HeaderEven, HeaderPrimary, FooterEven, FooterPrimary, HeaderFirst, FooterFirst
    }

    public class HeaderFooter : CompositeNode
    {
        public HeaderFooter(Document doc, HeaderFooterType headerFooterType) : base(doc)
        {
            HeaderFooterType = headerFooterType;
        }

        public override NodeType NodeType => NodeType.HeaderFooter;
        public HeaderFooterType HeaderFooterType { get; }
        public bool IsHeader => HeaderFooterType == HeaderFooterType.HeaderPrimary || HeaderFooterType == HeaderFooterType.HeaderFirst || HeaderFooterType == HeaderFooterType.HeaderEven;

        /// <summary>
        /// Only stored; nothing reads it. A section is written with just the headers and footers
        /// it holds.
        /// </summary>
        public bool IsLinkedToPrevious { get; set; }
    }

    public class HeaderFooterCollection : NodeCollection<HeaderFooter>
    {
        internal HeaderFooterCollection(Section section) : base(section, NodeType.HeaderFooter)
        {
        }

        public HeaderFooter this[HeaderFooterType type] => this.FirstOrDefault(h => h.HeaderFooterType == type);
    }

    public class Paragraph : CompositeNode
    {
        public Paragraph(Document doc) : base(doc)
        {
            ParagraphFormat = new ParagraphFormat(doc);
        }

        public override NodeType NodeType => NodeType.Paragraph;
        public ParagraphFormat ParagraphFormat { get; private set; }
        public NodeCollection<Run> Runs => new NodeCollection<Run>(this, NodeType.Run);

        /// <summary>
        /// An empty paragraph with this one's format.
        /// </summary>
        internal Paragraph Follower()
        {
            return new Paragraph(Document) { ParagraphFormat = ParagraphFormat.Clone(Document) };
        }

        internal string Text => string.Concat(Runs.Select(r => r.Text));

        internal override Node Clone(Document doc)
        {
            var copy = (Paragraph) base.Clone(doc);
            copy.ParagraphFormat = ParagraphFormat.Clone(doc);
            return copy;
        }
    }

    /// <summary>
    /// Text of one font; "\f" is a page break, "\v" a line break and "\t" a tab.
    /// </summary>
    public class Run : Node
    {
        public Run(Document doc) : this(doc, string.Empty)
        {
        }

        public Run(Document doc, string text) : base(doc)
        {
            Text = text;
        }

        public override NodeType NodeType => NodeType.Run;
        public string Text { get; set; }
        public Font Font { get; private set; } = new Font();

        internal override Node Clone(Document doc)
        {
            var copy = (Run) base.Clone(doc);
            copy.Font = Font.Clone();
            return copy;
        }
    }
}
