/*
 * Name-keyed helpers over a collection of custom properties. Delete removes the first property
 * with a given name, and Get passes its string value through a deserializer, giving default(T)
 * when the name is absent. Set replaces a property by deleting the old one and handing the
 * serialized value to a caller-supplied add callback, so the collection itself is never written to
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Board.Reporting.Excel
{
    internal static class ICustomPropertyExtensions
    {
        internal static void Delete(this IEnumerable<ICustomProperty> properties, string name)
        {
            var property = properties.FirstOrDefault(prop => prop.Name == name);
            if (property == null)
            {
                return;
            }

            property.Delete();
        }

        internal static T Get<T>(this IEnumerable<ICustomProperty> properties, string name, Func<string, object> deserializer)
        {
            var property = properties.FirstOrDefault(p => p.Name == name);
            if (property == null)
            {
                return default(T);
            }

            // The cast throws InvalidCastException if the deserializer returns an object of
            // another type.
            return (T) deserializer(property.Value);
        }

        internal static void Set<T>(this IEnumerable<ICustomProperty> properties, string name, T value, Func<T, string> serializer, Action<string, string> add)
        {
            if (properties == null)
            {
                return;
            }

            // Deleting comes before serializing, so a value that serializes to null or empty
            // leaves the property removed, which makes Set also work as a clear.
            properties.Delete(name);

            var formattedValue = serializer(value);
            if (string.IsNullOrEmpty(formattedValue))
            {
                return;
            }

            // Only this callback creates the new property; with a duplicate name just the first
            // match was deleted above.
            add(name, formattedValue);
        }
    }
}
