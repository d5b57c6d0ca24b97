#region Using Directives

using Aspose.Cells.Properties;
using Board.Reporting.Excel;

#endregion

namespace Board.Reporting.Excel.Aspose
{
    /// <summary>
    /// Keeps the owning collection so the property can remove itself by name.
    /// </summary>
    internal class AsposeCustomDocumentProperty : BaseWrapper<DocumentProperty>, ICustomDocumentProperty
    {
	    private readonly DocumentPropertyCollection _collection;

	    /// <summary>
	    /// Returns the Name of a custom document property collection.
	    /// </summary>
	    public string Name
	    {
            get { return Data.Name; }
	    }
        /// <summary>
        /// Returns the value of a custom document property collection item.
        /// </summary>
        public string Value
		{
            // Values of every type are returned as text; a null value throws here.
            get { return Data.Value.ToString(); }
		}

        public AsposeCustomDocumentProperty(DocumentPropertyCollection collection, DocumentProperty data) : base(data)
	    {
		    _collection = collection;
	    }


		public void Delete()
		{
			_collection.Remove(Data.Name);
		}
    }
}
