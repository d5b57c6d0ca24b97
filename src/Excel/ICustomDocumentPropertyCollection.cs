/*
 * Workbook-level named properties kept as strings; caller-supplied delegates convert values on Set
 * and Get.
 */
#region Using Directives

using System;

#endregion

namespace Board.Reporting.Excel
{
    public interface ICustomDocumentPropertyCollection
    {
        bool Contains(string name);
        void Delete(string name);
        T Get<T>(string name, Func<string, object> deserializer);
        void Set<T>(string name, T value, Func<T, string> serializer);
    }
}
