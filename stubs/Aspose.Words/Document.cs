// Stand-in for Aspose.Words written from the calls in src/: the document, its saving and loading, and Compare.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Aspose.Words
{
    public enum SaveFormat
    {
        Docx
    }

    public enum RevisionType
    {
        Insertion, Deletion, FormatChange
    }

    public class Revision
    {
        internal Revision(RevisionType type, Action reject)
        {
            RevisionType = type;
            Reject = reject;
        }

        public RevisionType RevisionType { get; }
        internal Action Reject { get; }
    }

    public class RevisionCollection
    {
        internal readonly List<Revision> Items = new List<Revision>();

        public int Count => Items.Count;

        public Revision this[int index] => Items[index];

        /// <summary>
        /// Undoes every revision, last first: insertions go, deletions and format changes are
        /// taken back.
        /// </summary>
        public void RejectAll()
        {
            for (var i = Items.Count - 1; i >= 0; i--)
                Items[i].Reject();
            Items.Clear();
        }
    }

    /// <summary>
    /// A new document has one section with an empty paragraph; Save and the path constructor
    /// hand the .docx file work to DocumentFormat.OpenXml.
    /// </summary>
    public class Document : CompositeNode
    {
        public Document() : base(null)
        {
            Document = this;
            var section = (Section) AppendChild(new Section(this));
            section.AppendChild(new Body(this));
            section.Body.AppendChild(new Paragraph(this));
        }

        public Document(string fileName) : base(null)
        {
            Document = this;
            DocxReader.Read(this, fileName);
        }

        public override NodeType NodeType => NodeType.Document;
        internal Style Style { get; } = new Style();
        public NodeCollection<Section> Sections => new NodeCollection<Section>(this, NodeType.Section);
        public Section LastSection => Sections.LastOrDefault();
        public RevisionCollection Revisions { get; } = new RevisionCollection();

        public void Save(string fileName, SaveFormat saveFormat)
        {
            using (var file = File.Create(fileName))
                Save(file, saveFormat);
        }

        public void Save(Stream stream, SaveFormat saveFormat)
        {
            DocxWriter.Write(this, stream);
        }

        /// <summary>
        /// Marks in this document where the other one differs, as revisions (the author and date
        /// are not kept): the paragraphs are matched by their text (longest common subsequence); a
        /// paragraph only here is a deletion, one only there is inserted here as an insertion,
        /// and a matched paragraph whose characters differ in font takes the other's runs as a
        /// format change.
        /// </summary>
        public void Compare(Document document, string author, DateTime dateTime)
        {
            var mine = GetChildNodes(NodeType.Paragraph, true).Cast<Paragraph>().ToList();
            var theirs = document.GetChildNodes(NodeType.Paragraph, true).Cast<Paragraph>().ToList();
            var common = new int[mine.Count + 1, theirs.Count + 1];
            for (var i = mine.Count - 1; i >= 0; i--)
                for (var j = theirs.Count - 1; j >= 0; j--)
                    common[i, j] = mine[i].Text == theirs[j].Text ? common[i + 1, j + 1] + 1 : Math.Max(common[i + 1, j], common[i, j + 1]);

            Paragraph last = null;
            int m = 0, t = 0;
            while (m < mine.Count || t < theirs.Count)
            {
                if (m < mine.Count && t < theirs.Count && mine[m].Text == theirs[t].Text)
                {
                    if (FontsOf(mine[m]) != FontsOf(theirs[t]))
                        ChangeFormat(mine[m], theirs[t]);
                    last = mine[m++];
                    t++;
                }
                else if (m < mine.Count && (t == theirs.Count || common[m + 1, t] >= common[m, t + 1]))
                {
                    Revisions.Items.Add(new Revision(RevisionType.Deletion, () => { }));
                    last = mine[m++];
                }
                else
                {
                    var inserted = (Paragraph) theirs[t++].Clone(this);
                    var parent = last?.ParentNode ?? LastSection.Body;
                    parent.InsertAt(last == null ? 0 : parent.Children.IndexOf(last) + 1, inserted);
                    Revisions.Items.Add(new Revision(RevisionType.Insertion, inserted.Remove));
                    last = inserted;
                }
            }
        }

        private static string FontsOf(Paragraph paragraph)
        {
            return string.Join(";", paragraph.Runs.SelectMany(r => r.Text.Select(c => r.Font.Key)));
        }

        private void ChangeFormat(Paragraph paragraph, Paragraph other)
        {
            var old = paragraph.Runs.ToList();
            foreach (var run in old)
                run.Remove();
            foreach (var run in other.Runs)
                paragraph.AppendChild(run.Clone(this));
            Revisions.Items.Add(new Revision(RevisionType.FormatChange, () =>
            {
                foreach (var run in paragraph.Runs.ToList())
                    run.Remove();
                foreach (var run in old)
                    paragraph.AppendChild(run);
            }));
        }
    }
}
