/*
 * Places one image in every cell of a worksheet range and exposes its size in pixels. The
 * constructor loads the stream into a single inline shape and clears the cells' padding. It puts
 * that shape in the first cell, puts deep copies in the others, and then centres the range. The
 * size setters write to every copy, while the getters and the original size read only the first
 * shape.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Board.Reporting.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Board.Reporting.Word.Aspose.Worksheet
{
    /// <summary>
    /// Holds an inline image placed in each of the range's cells. Left and Top are ignored; size is
    /// set in pixels and stored in points.
    /// </summary>
    internal class AsposePicture : IPicture
    {
        private readonly Shape _shape;
        private readonly List<Shape> _shapes = new List<Shape>();
        private readonly AsposeRange _range;

        public IRange RefersTo => _range;

        public int Left
        {
            get { throw new NotImplementedException(); }

            set
            {
            }
        }

        public int Top
        {
            get { throw new NotImplementedException(); }

            set
            {
            }
        }

        /// <summary>
        /// Width is stored in points and converted back to pixels on get. The int cast drops any
        /// fraction, so a value set in pixels may read back slightly lower.
        /// </summary>
        public int Width { get { return (int) ConvertUtil.PointToPixel(_shape.Width); } set { _shapes.ForEach(shape => shape.Width = ConvertUtil.PixelToPoint(value)); } }

        public int Height
        {
            get { return (int)ConvertUtil.PointToPixel(_shape.Height); }
            set { _shapes.ForEach(shape => shape.Height = ConvertUtil.PixelToPoint(value));

                // Rows only grow to fit the new image height and never shrink. Example: a 20-point
                // row with a 30-point image becomes 30 points, while a 40-point row stays at 40.
                _range.ApplyActionOnRows((i, row) =>
                {
                    if (row.RowFormat.Height > _shape.Height)
                        return;

                    row.RowFormat.Height = _shape.Height;
                });
            }
        }

        public int OriginalWidth => _shape.ImageData.ImageSize.WidthPixels;

        public int OriginalHeight => _shape.ImageData.ImageSize.HeightPixels;

        public AsposePicture(global::Aspose.Words.DocumentBuilder builder, AsposeRange range, System.IO.Stream stream)
        {
            _range = range;

            _shape = new Shape(builder.Document, ShapeType.Image);
            _shape.ImageData.SetImage(stream);
            _shape.WrapType = global::Aspose.Words.Drawing.WrapType.Inline;

            _range.ApplyActionOnCells((row, column, cell) =>
            {
                cell.CellFormat.WrapText = true;
                cell.CellFormat.FitText = true;
                cell.CellFormat.SetPaddings(0, 0, 0, 0);

                // A node stands in one place only, so cells after the first get a copy of the shape.
                var shape = _shapes.Count == 0 ? _shape : (Shape)_shape.Clone(true);
                _shapes.Add(shape);
                cell.LastParagraph.Runs.Add(shape);
            });

            _range.HorizontalAlignment = Reporting.Excel.HorizontalAlignment.Center;
            _range.VerticalAlignment = Reporting.Excel.VerticalAlignment.Center;
        }
    }
}
