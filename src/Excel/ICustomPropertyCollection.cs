using System;

namespace Board.Reporting.Excel
{
    /// <summary>
    /// Custom document properties collection that can be attached to worksheets and ranges. It functions as a set of public variables that can be set and used in Excel.
    /// </summary>
    public interface ICustomPropertyCollection
    {
        /// <summary>
        /// Same shape as the workbook-level collection, but scoped to a worksheet or range.
        /// </summary>
        bool Contains(string name);
        void Delete(string name);
        T Get<T>(string name, Func<string, object> deserializer);
        /// <summary>
        /// The serializer decides the stored text, and Get must read it back in the same form.
        /// </summary>
        void Set<T>(string name, T value, Func<T, string> serializer);
	}
}
