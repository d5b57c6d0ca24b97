// Stand-in for Aspose.Words written from the calls in src/: shapes (inline images and text boxes placed on the page).
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Aspose.Words.Drawing
{
    public enum ShapeType
    {
        Image, TextBox
    }

    public enum WrapType
    {
        None, Inline
    }

    public enum HorizontalAlignment
    {
        None, Center
    }

    public enum VerticalAlignment
    {
        None, Center
    }

    public enum RelativeHorizontalPosition
    {
        Column, Page
    }

    public enum RelativeVerticalPosition
    {
        Paragraph, Page
    }

    /// <summary>
    /// Sizes and positions in points. A text box holds its own paragraphs.
    /// </summary>
    public class Shape : CompositeNode
    {
        public Shape(Document doc, ShapeType shapeType) : base(doc)
        {
            ShapeType = shapeType;
            ImageData = new ImageData(this);
        }

        public override NodeType NodeType => NodeType.Shape;
        public ShapeType ShapeType { get; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public RelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        public RelativeVerticalPosition RelativeVerticalPosition { get; set; }
        public WrapType WrapType { get; set; }
        public bool BehindText { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public double DistanceBottom { get; set; }
        public Color FillColor { get; set; } = Color.White;
        public Stroke Stroke { get; } = new Stroke();
        public TextBox TextBox { get; } = new TextBox();
        public ImageData ImageData { get; }

        /// <summary>
        /// The height that is written: a box fitted to its text is as tall as its lines.
        /// </summary>
        internal double LaidOutHeight => TextBox.FitShapeToText && ShapeType == ShapeType.TextBox
            ? Children.OfType<Paragraph>().Sum(p => p.ParagraphFormat.SpaceAfter + 1.2 * p.Runs.Select(r => r.Font.Size).DefaultIfEmpty(12).Max()) + 7.2
            : Height;
    }

    public class Stroke
    {
        public Color Color { get; set; } = Color.Black;
    }

    public class TextBox
    {
        public bool FitShapeToText { get; set; }
    }

    public class ImageData
    {
        private readonly Shape _shape;

        internal ImageData(Shape shape)
        {
            _shape = shape;
        }

        internal byte[] Bytes { get; private set; }
        internal bool IsJpeg { get; private set; }
        public ImageSize ImageSize { get; private set; }

        /// <summary>
        /// Keeps PNG and JPEG bytes as they are and turns any other image into PNG; a shape
        /// without a size takes the image's size at 96 pixels an inch.
        /// </summary>
        public void SetImage(Stream stream)
        {
            var memory = new MemoryStream();
            stream.CopyTo(memory);
            using (var image = Image.FromStream(memory))
            {
                IsJpeg = image.RawFormat.Equals(ImageFormat.Jpeg);
                if (!IsJpeg && !image.RawFormat.Equals(ImageFormat.Png))
                {
                    memory = new MemoryStream();
                    image.Save(memory, ImageFormat.Png);
                }
                Bytes = memory.ToArray();
                ImageSize = new ImageSize(image.Width, image.Height);
            }
            if (_shape.Width == 0 && _shape.Height == 0)
            {
                _shape.Width = ConvertUtil.PixelToPoint(ImageSize.WidthPixels);
                _shape.Height = ConvertUtil.PixelToPoint(ImageSize.HeightPixels);
            }
        }
    }

    public class ImageSize
    {
        internal ImageSize(int widthPixels, int heightPixels)
        {
            WidthPixels = widthPixels;
            HeightPixels = heightPixels;
        }

        public int WidthPixels { get; }
        public int HeightPixels { get; }
    }
}
