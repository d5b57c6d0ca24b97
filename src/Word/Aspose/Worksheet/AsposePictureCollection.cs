/*
 * Creates pictures from image streams in a Word table's cells and keeps them for enumeration in
 * the order they were added. Add accepts only the Word worksheet's AsposeRange and throws
 * NotImplementedException for any other IRange type. AsposePicture reads the stream into an inline
 * shape and places that shape in each cell of the range.
 */
using Aspose.Words;
using Board.Reporting.Excel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Aspose.Words.Tables;

namespace Board.Reporting.Word.Aspose.Worksheet
{
    internal class AsposePictureCollection : IPictureCollection
    {
        private readonly DocumentBuilder _builder;
        private readonly Table _table;
        private readonly List<AsposePicture> _cache;

        public AsposePictureCollection(DocumentBuilder builder, Table table)
        {
            _builder = builder;
            _table = table;
            _cache = new List<AsposePicture>();
        }

        public IPicture Add(IRange range, Stream stream)
        {
            var asposeRange = range as AsposeRange;
            if (asposeRange == null)
            {
                throw new NotImplementedException();
            }

            var asposePicture = new AsposePicture(_builder, asposeRange, stream);
            _cache.Add(asposePicture);
            return asposePicture;
        }

        public IEnumerator<IPicture> GetEnumerator()
        {
            return _cache.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
