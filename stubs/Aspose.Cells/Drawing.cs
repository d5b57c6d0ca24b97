// Stand-in for Aspose.Cells written from the calls in src/: pictures (held by ClosedXML) and check boxes.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ClosedXML.Excel.Drawings;

namespace Aspose.Cells.Drawing
{
    public enum FillType { None, Solid }

    public class SolidFill
    {
        public Color Color { get; set; }
    }

    public class FillFormat
    {
        public FillType FillType { get; set; }

        public SolidFill SolidFill { get; } = new SolidFill();
    }

    /// <summary>
    /// A picture placed at a cell. Left and Top are its offset in pixels from that cell's corner;
    /// Width and Height its size in pixels.
    /// </summary>
    public class Picture
    {
        private readonly IXLPicture _picture;

        internal Picture(IXLPicture picture)
        {
            _picture = picture;
        }

        public int UpperLeftRow => _picture.TopLeftCell.Address.RowNumber - 1;

        public int UpperLeftColumn => _picture.TopLeftCell.Address.ColumnNumber - 1;

        public int Left
        {
            get { return _picture.GetOffset(XLMarkerPosition.TopLeft).X; }
            set { _picture.MoveTo(_picture.TopLeftCell, value, Top); }
        }

        public int Top
        {
            get { return _picture.GetOffset(XLMarkerPosition.TopLeft).Y; }
            set { _picture.MoveTo(_picture.TopLeftCell, Left, value); }
        }

        public int Width
        {
            get { return _picture.Width; }
            set { _picture.Width = value; }
        }

        public int Height
        {
            get { return _picture.Height; }
            set { _picture.Height = value; }
        }

        public int OriginalWidth => _picture.OriginalWidth;

        public int OriginalHeight => _picture.OriginalHeight;
    }

    public class PictureCollection : IEnumerable<Picture>
    {
        private readonly Worksheet _sheet;

        internal PictureCollection(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public Picture this[int index] => new Picture(_sheet.Xl.Pictures.ElementAt(index));

        /// <summary>
        /// Places the image at its own size at the cell (0-based); returns its index.
        /// </summary>
        public int Add(int upperLeftRow, int upperLeftColumn, Stream stream)
        {
            _sheet.Xl.AddPicture(stream).MoveTo(_sheet.Xl.Cell(upperLeftRow + 1, upperLeftColumn + 1));
            return _sheet.Xl.Pictures.Count() - 1;
        }

        public IEnumerator<Picture> GetEnumerator() => _sheet.Xl.Pictures.Select(p => new Picture(p)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A check box at a cell, placed like a picture. ClosedXML keeps no form controls, so check
    /// boxes live on the sheet object, and CheckBoxPart writes them into the package and reads them back.
    /// </summary>
    public class CheckBox
    {
        public int UpperLeftRow { get; internal set; }
        public int UpperLeftColumn { get; internal set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Value { get; set; }
        public FillFormat Fill { get; } = new FillFormat();
    }

    public class CheckBoxCollection : IEnumerable<CheckBox>
    {
        private readonly List<CheckBox> _items = new List<CheckBox>();

        public CheckBox this[int index] => _items[index];

        public int Add(int upperLeftRow, int upperLeftColumn, int height, int width)
        {
            _items.Add(new CheckBox { UpperLeftRow = upperLeftRow, UpperLeftColumn = upperLeftColumn, Height = height, Width = width });
            return _items.Count - 1;
        }

        public IEnumerator<CheckBox> GetEnumerator() => _items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
