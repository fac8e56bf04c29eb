/*
 * Filters sequences by reflection and keeps each item for which at least one readable public
 * property, of exactly the type PropertyType, satisfies the predicate. The property list is built
 * once per call. Filtering is deferred until the result is enumerated, both in the Where-based
 * form and in the iterator form.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
    public static class ListExtensions
    {
        /// <summary>
        /// helper function for filtering on a generic object list with non generic properties
        /// </summary>
        public static IEnumerable<T> WhereAtLeastOnePropertyContains<T, PropertyType>(this IEnumerable<T> source, Predicate<PropertyType> predicate)
        {
            // The match on exact type means a property declared as a subtype or as object is not
            // tested against a predicate over its base type.
            PropertyInfo[] properties = typeof(T).GetProperties().Where(prop => prop.CanRead && prop.PropertyType == typeof(PropertyType)).ToArray();
            return source.Where(item => properties.Any(prop => PropertySatisfiesPredicate(predicate, item, prop)));
        }

        /// <summary>
        /// helper function for filtering on a generic object list, yielding each matching item
        /// </summary>
        public static IEnumerable<T> WhereAtLeastOnePropertyContainsYielded<T, PropertyType>(this IEnumerable<T> source, Predicate<PropertyType> predicate)
        {
            PropertyInfo[] properties = typeof(T).GetProperties().Where(prop => prop.CanRead && prop.PropertyType == typeof(PropertyType)).ToArray();
            foreach (T item in source)
            {
                foreach (PropertyInfo prop in properties)
                {
                    if (PropertySatisfiesPredicate(predicate, item, prop))
                    {
                        yield return item;
                        // The break yields each item only once, even when several of its
                        // properties match.
                        break;
                    }
                }
            }
        }

        private static bool PropertySatisfiesPredicate<T, PropertyType>(Predicate<PropertyType> predicate, T item, PropertyInfo prop)
        {
            try
            {
                // Exceptions from the getter, the cast or the predicate count as no match. For
                // example, with s => s.Contains("x"), a null Title throws and is caught, and
                // checking moves on to the next string property.
                return predicate((PropertyType)prop.GetValue(item, null));
            }
            catch
            {
                return false;
            }
        }
    }
}
