#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Aspose.Cells;

#endregion
using Board.Reporting.Excel;

namespace Board.Reporting.Excel.Aspose
{
    /// <summary>
    /// Turns the 1-based indexes of this API into the 0-based indexes of the underlying collection.
    /// </summary>
    internal class AsposeWorksheetCollection : IWorksheetCollection
    {
        private readonly WorksheetCollection _collection;
        /// <summary>
        /// Returns worksheet by name.
        /// </summary>
        /// <param name="name"> Case insensitive.</param>
        public IWorksheet this[string name]
        {
            get { return new AsposeWorksheet(_collection, _collection[name]); }
        }
        /// <summary>
        /// Returns worksheet by index.
        /// </summary>
        /// <param name="index"> 1-based index </param>
        public IWorksheet this[int index]
        {
            // Example: index 1 returns the underlying sheet 0.
            get { return new AsposeWorksheet(_collection, _collection[index - 1]); }
        }

        public int Count
        {
            get { return _collection.Count; }
        }

        internal AsposeWorksheetCollection(WorksheetCollection collection)
	    {
		    _collection = collection;
	    }

        /// <summary>
        /// Adds a new worksheet to the worksheets collection with a specified name and returns it. 
        /// </summary>
        public IWorksheet Add(string name)
        {
            // Empty names are rejected together with null ones.
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException();
            return new AsposeWorksheet(_collection, _collection.Add(name));
        }
        
        /// <summary>
        /// Returns the worksheet at the specified 1-based index, adding worksheets as needed, and sets its name.
        /// </summary>
        public IWorksheet AddOrUpdate(int index, string name)
        {
            var ix = index -  1; 
            // Adds blank sheets until the index exists. Example: with 1 sheet, index 3 adds two
            // sheets, then renames the third.
            while (_collection.Count <= ix)
            {
                _collection.Add(SheetType.Worksheet);
            }
            var worksheet = _collection[ix];
            // An existing sheet at that position is renamed, not replaced.
            worksheet.Name = name;
            return new AsposeWorksheet(_collection, worksheet);
        }

	    /// <summary>
		/// Enumerates elements of the collection.
		/// </summary>
		public IEnumerator<IWorksheet> GetEnumerator()
		{
			// The query runs lazily, so sheets added during enumeration may affect it.
			return _collection.Select(s => new AsposeWorksheet(_collection, s)).GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
    }
}
