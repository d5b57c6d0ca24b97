/*
 * Adapts the Aspose custom document property collection to ICustomDocumentPropertyCollection. Each
 * entry is wrapped, and lookup, delete, get and set are handed to extension methods over the
 * wrapped sequence.
 */
using System.Collections.Generic;
using Aspose.Cells.Properties;


namespace Board.Reporting.Excel.Aspose
{
	internal class AsposeCustomDocumentPropertyCollection : ICustomDocumentPropertyCollection
	{
		#region Fields

		private readonly CustomDocumentPropertyCollection _collection;

		#endregion

		#region Ctors

		internal AsposeCustomDocumentPropertyCollection(CustomDocumentPropertyCollection collection)
		{
			_collection = collection;
		}

		#endregion

		#region Methods

		public bool Contains(string name)
		{
			return GetEnumerable().Contains(name);
		}

		public void Delete(string name)
		{
			GetEnumerable().Delete(name);
		}

		public T Get<T>(string name, System.Func<string, object> deserializer)
		{
			return GetEnumerable().Get<T>(name, deserializer);
		}

		public void Set<T>(string name, T value, System.Func<T, string> serializer)
		{
			// Set receives a callback that adds a name and value to the Aspose collection.
			GetEnumerable().Set(name, value, serializer, (n, v) => _collection.Add(n, v));
		}

		private IEnumerable<ICustomDocumentProperty> GetEnumerable()
		{
			// A lazy iterator: wrappers are made only as the caller enumerates, and each one
			// points back at the collection.
			foreach (DocumentProperty item in _collection)
				yield return new AsposeCustomDocumentProperty(_collection, item);
		}

		#endregion
	}
}
