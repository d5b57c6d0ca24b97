/*
 * Creates checkboxes in a Word table's cells and keeps them for enumeration in the order they were
 * added. Add accepts only the Word worksheet's AsposeRange and throws NotImplementedException for
 * any other IRange type. Its height and width are passed on in the constructor's width-then-height
 * order to AsposeCheckBox, which puts a checkbox in each cell of the range.
 */
using Aspose.Words;
using Board.Reporting.Excel;
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Words.Tables;

namespace Board.Reporting.Word.Aspose.Worksheet
{
    internal class AsposeCheckBoxCollection : ICheckBoxCollection
    {
        private readonly DocumentBuilder _builder;
        private readonly Table _table;
        private readonly List<AsposeCheckBox> _cache;

        public AsposeCheckBoxCollection(DocumentBuilder builder, Table table)
        {
            _builder = builder;
            _table = table;
            _cache = new List<AsposeCheckBox>();
        }

        public ICheckBox Add(IRange range, int height, int width)
        {
            var asposeRange = range as AsposeRange;
            if (asposeRange == null)
            {
                throw new NotImplementedException();
            }

            var asposeCheckBox = new AsposeCheckBox(_builder, asposeRange, width, height);
            _cache.Add(asposeCheckBox);
            return asposeCheckBox;
        }

        public IEnumerator<ICheckBox> GetEnumerator()
        {
            return _cache.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
