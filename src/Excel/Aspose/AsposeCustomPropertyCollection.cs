/*
 * Adapts an Aspose CustomPropertyCollection to ICustomPropertyCollection. Add and Contains work
 * directly, while Delete, Get and Set go through extension methods over a sequence of
 * AsposeCustomProperty wrappers.
 */
using System.Collections.Generic;
using System.Linq;
using Aspose.Cells.Properties;


namespace Board.Reporting.Excel.Aspose
{
	internal class AsposeCustomPropertyCollection : ICustomPropertyCollection
	{
		#region Fields

		private readonly CustomPropertyCollection _collection;
		
		#endregion
		
		#region Ctors

		internal AsposeCustomPropertyCollection(CustomPropertyCollection collection)
		{
			_collection = collection;
		}

		#endregion

		#region Methods

		public ICustomProperty Add(string name, string value)
		{
			// Add returns the new entry's index, which is used to fetch that entry for wrapping.
			int index = _collection.Add(name, value);
			return new AsposeCustomProperty(_collection, _collection[index]);
		}

		public bool Contains(string name)
		{
			// Names are compared with exact, case-sensitive string equality.
			return GetEnumerable().Any(property => property.Name == name);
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
			GetEnumerable().Set(name, value, serializer, (n, v) => _collection.Add(n, v));
		}
		private IEnumerable<ICustomProperty> GetEnumerable()
		{
			// Select is deferred, so each enumeration wraps the entries present at that time.
			return _collection.Select(c => new AsposeCustomProperty(_collection, c));
		}

		#endregion
	}
}
