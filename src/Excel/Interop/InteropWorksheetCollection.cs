/*
 * Implements IWorksheetCollection over an Excel COM application object, held untyped and cast to
 * _Application on every access. Indexes follow Excel's one-based worksheet numbering. Each
 * returned sheet is a fresh InteropWorksheet wrapper. Both Add and the padding in AddOrUpdate
 * append new sheets after the last existing worksheet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop
{
	internal class InteropWorksheetCollection : IWorksheetCollection
	{
		#region Fields

		private readonly object _excelInstance;

		#endregion


		#region Properties

		private _Application Application
		{
			get { return (_Application)_excelInstance; }
		}

		#endregion


		#region Ctors

		internal InteropWorksheetCollection(object excelInstance)
		{
			_excelInstance = excelInstance;
		}

		#endregion


		#region Interface Implementations

		public int Count
		{
			get { return Application.Worksheets.Count; }
		}

		public IWorksheet this[string name]
		{
			get
			{
				_Worksheet worksheet = Application.Worksheets[name];
				return worksheet != null ? new InteropWorksheet(worksheet) : null;
			}
		}

		public IWorksheet this[int index]
		{
			get
			{
				// Valid indexes run from 1 to Count; e.g. with 3 sheets, 0 and 4 throw.
				if (index < 1 || index > Application.Worksheets.Count)
					throw new ArgumentOutOfRangeException();

				_Worksheet worksheet = Application.Worksheets[index];
				return worksheet != null ? new InteropWorksheet(worksheet) : null;
			}
		}

		public IWorksheet Add(string name)
		{
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException();

			// Arguments are Before, After, Count and Type, so placing one sheet after the last
			// Worksheet appends it at the end.
			_Worksheet worksheet = Application.Worksheets.Add(Type.Missing,
				Application.Worksheets.OfType<Worksheet>().Last(), 1, XlSheetType.xlWorksheet);
			worksheet.Name = name;
			return new InteropWorksheet(worksheet);
		}

		public IWorksheet AddOrUpdate(int index, string name)
		{
			// Appends sheets until the requested index exists; e.g. with 2 sheets and index 4, two
			// sheets are added, then sheet 4 is renamed.
			while (Application.Worksheets.Count < index)
			{
				Application.Worksheets.Add(Type.Missing,
					Application.Worksheets.OfType<Worksheet>().Last(), 1, XlSheetType.xlWorksheet);
			}

			// Held as dynamic, so the Name assignment and the constructor call bind at run time.
			dynamic worksheet = Application.Worksheets[index];
			worksheet.Name = name;

			return new InteropWorksheet(worksheet);
		}

		public IEnumerator<IWorksheet> GetEnumerator()
		{
			// OfType keeps only items that implement _Worksheet before wrapping them.
			return Application.Worksheets.OfType<_Worksheet>()
				.Select(s => new InteropWorksheet(s)).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
