// Stand-in for Aspose.Words written from the calls in src/: tables, rows, cells and their formats.
using System.Linq;

namespace Aspose.Words.Tables
{
    public enum CellVerticalAlignment
    {
        Top, Center, Bottom
    }

    public enum CellMerge
    {
        None, First, Previous
    }

    public enum HeightRule
    {
        AtLeast, Exactly, Auto
    }

    public enum AutoFitBehavior
    {
        AutoFitToContents, AutoFitToWindow, FixedColumnWidths
    }

    /// <summary>
    /// A preferred width: Auto, or a width in points.
    /// </summary>
    public class PreferredWidth
    {
        public static readonly PreferredWidth Auto = new PreferredWidth(null);

        private PreferredWidth(double? points)
        {
            Points = points;
        }

        /// <summary>
        /// Unlike Aspose.Words, whose PreferredWidth exposes Type and Value publicly and can also
        /// be made from a percent, this stub keeps only an internal point count, null for Auto.
        /// </summary>
        internal double? Points { get; }

        public static PreferredWidth FromPoints(double points)
        {
            return new PreferredWidth(points);
        }
    }

    public class Table : CompositeNode
    {
        public Table(Document doc) : base(doc)
        {
        }

        public override NodeType NodeType => NodeType.Table;
        public NodeCollection<Row> Rows => new NodeCollection<Row>(this, NodeType.Row, only: true);
        internal AutoFitBehavior? AutoFitBehavior { get; private set; }

        public void ClearBorders()
        {
            foreach (var row in Rows)
                foreach (var cell in row.Cells)
                    cell.CellFormat.Borders.LineStyle = LineStyle.None;
        }

        /// <summary>
        /// Fitting to contents or window drops the cells' preferred widths; fixed widths keep them.
        /// </summary>
        public void AutoFit(AutoFitBehavior behavior)
        {
            AutoFitBehavior = behavior;
            if (behavior == Tables.AutoFitBehavior.FixedColumnWidths)
                return;
            foreach (var row in Rows)
                foreach (var cell in row.Cells)
                    cell.CellFormat.PreferredWidth = PreferredWidth.Auto;
        }
    }

    public class Row : CompositeNode
    {
        public Row(Document doc) : base(doc)
        {
        }

        public override NodeType NodeType => NodeType.Row;
        public RowFormat RowFormat { get; } = new RowFormat();
        public NodeCollection<Cell> Cells => new NodeCollection<Cell>(this, NodeType.Cell, only: true);
    }

    public class RowFormat
    {
        public bool AllowBreakAcrossPages { get; set; } = true;
        public bool HeadingFormat { get; set; }
        public double Height { get; set; }
        public HeightRule HeightRule { get; set; } = HeightRule.Auto;
    }

    public class Cell : CompositeNode
    {
        public Cell(Document doc) : base(doc)
        {
        }

        public override NodeType NodeType => NodeType.Cell;
        public CellFormat CellFormat { get; internal set; } = new CellFormat();
        public NodeCollection<Paragraph> Paragraphs => new NodeCollection<Paragraph>(this, NodeType.Paragraph);
    }

    public class CellFormat
    {
        private double _width;

        /// <summary>
        /// Setting the width also makes it the preferred width.
        /// </summary>
        public double Width
        {
            get => _width;
            set
            {
                _width = value;
                PreferredWidth = PreferredWidth.FromPoints(value);
            }
        }

        public PreferredWidth PreferredWidth { get; set; }
        public BorderCollection Borders { get; private set; } = new BorderCollection();
        public Shading Shading { get; private set; } = new Shading();
        public bool WrapText { get; set; } = true;
        public bool FitText { get; set; }
        public CellVerticalAlignment VerticalAlignment { get; set; }
        public CellMerge HorizontalMerge { get; set; }
        public CellMerge VerticalMerge { get; set; }
        public double LeftPadding { get; set; } = 5.4;
        public double TopPadding { get; set; }
        public double RightPadding { get; set; } = 5.4;
        public double BottomPadding { get; set; }

        public void SetPaddings(double left, double top, double right, double bottom)
        {
            LeftPadding = left;
            TopPadding = top;
            RightPadding = right;
            BottomPadding = bottom;
        }

        /// <summary>
        /// A copy for the next cell: borders and shading carry on, merges do not.
        /// </summary>
        internal CellFormat Clone()
        {
            var copy = (CellFormat) MemberwiseClone();
            copy.HorizontalMerge = copy.VerticalMerge = CellMerge.None;
            copy.Shading = new Shading { BackgroundPatternColor = Shading.BackgroundPatternColor };
            copy.Borders = new BorderCollection();
            foreach (var type in new[] { BorderType.Top, BorderType.Left, BorderType.Bottom, BorderType.Right }.Where(t => Borders[t].IsSet))
            {
                copy.Borders[type].LineStyle = Borders[type].LineStyle;
                copy.Borders[type].Color = Borders[type].Color;
            }
            return copy;
        }
    }
}
