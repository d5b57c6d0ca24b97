/*
 * Stores one string value in custom document properties as pieces of at most 255 characters named
 * "name-1", "name-2" and so on, and reads it back. Set deletes any old pieces first, serializes
 * the value, then splits it and hands each piece to the caller's add callback. Get joins the
 * pieces in the order the collection yields them, not by their number, and then deserializes the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Board.Reporting.Excel
{
    internal static class ICustomDocumentPropertyExtensions
    {
        internal static bool Contains(this IEnumerable<ICustomDocumentProperty> properties, string name)
        {
            // A match on either the bare name or any "name-N" piece counts, so a value already
            // split into pieces is still found.
            return properties != null && properties.Any(property => property.Name == name || IsPiece(property.Name, name));
        }

        internal static void Delete(this IEnumerable<ICustomDocumentProperty> properties, string name)
        {
            // The matches are copied to a list first, so deleting a property does not change the
            // sequence being enumerated.
            foreach (var prop in properties.Where(prop => prop.Name == name || IsPiece(prop.Name, name)).ToList())
            {
                prop.Delete();
            }
        }

        internal static T Get<T>(this IEnumerable<ICustomDocumentProperty> properties, string name, Func<string, object> deserializer)
        {
            var value = string.Empty;
            try
            {
                // If reading any piece throws, the assignment never happens, so value stays empty
                // and the method returns default(T).
                value = properties.Where(prop => IsPiece(prop.Name, name)).Aggregate(value, (current, prop) => current + prop.Value);
            }
            catch
            {
                //ignored
            }
            return string.IsNullOrEmpty(value) ? default(T) : (T)deserializer(value);
        }

        internal static void Set<T>(this IEnumerable<ICustomDocumentProperty> properties, string name, T value, Func<T, string> serializer, Action<string, string> add)
        {
            if (properties == null)
            {
                return;
            }
            // Old pieces go first, so a shorter new value does not leave stale higher-numbered
            // pieces behind; an empty serialization just leaves the property removed.
            properties.Delete(name);

            var serialized = serializer(value);
            if (string.IsNullOrEmpty(serialized))
            {
                return;
            }

            // Example: a 600-character string becomes pieces of 255, 255 and 90 characters, added
            // as name-1, name-2 and name-3.
            var counter = 1;
            while (serialized.Length > 0)
            {
                var chunk = serialized.Substring(0, Math.Min(255, serialized.Length));
                serialized = serialized.Substring(Math.Min(255, serialized.Length));

                add(NameBuilderWithCounter(name, counter), chunk);
                counter++;
            }
        }

        private static readonly Func<string, string> NameBuilder = name => name + "-";

        private static readonly Func<string, int, string> NameBuilderWithCounter = (name, counter) => NameBuilder(name) + counter;

        // Only "name-" and a number is a piece, so "name-other-1" belongs to another property.
        private static readonly Func<string, string, bool> IsPiece = (propertyName, name) => Regex.IsMatch(propertyName, "^" + Regex.Escape(NameBuilder(name)) + @"\d+$");
    }
}
