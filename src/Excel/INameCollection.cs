using System.Collections;
using System.Collections.Generic;

namespace Board.Reporting.Excel
{
    /// <summary>
    /// A collection of names.
    /// </summary>
    public interface INameCollection : IEnumerable<IName>
    {
        /// <summary>
        /// The number of names in the collection.
        /// </summary>
        int Count { get; }
        /// <summary>
        /// Creates a defined name that points to the given range and returns it.
        /// </summary>
        IName Add(string name, IRange refersTo);
	}
}
