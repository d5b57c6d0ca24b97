/*
 * Wraps one Aspose CustomProperty together with its owning collection, so it can remove itself.
 */
using Aspose.Cells.Properties;


namespace Board.Reporting.Excel.Aspose
{
	internal class AsposeCustomProperty : BaseWrapper<CustomProperty>, ICustomProperty
	{
		#region Fields

		private readonly CustomPropertyCollection _collection;

		#endregion


		#region Properties

		public string Name
		{
			get { return Data.Name; }
		}

		public string Value
		{
			get { return Data.Value; }
		}

		#endregion


		#region Ctors

		internal AsposeCustomProperty(CustomPropertyCollection collection, CustomProperty data) : base(data)
		{
			_collection = collection;
		}

		#endregion


		#region Methods

		public void Delete()
		{
			// Finds the first entry with the same name and removes it by index, so among
			// duplicates the earliest one goes.
			_collection.RemoveAt(_collection.FindIndex(c => c.Name == Data.Name));
		}

		#endregion
	}
}
