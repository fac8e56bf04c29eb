/*
 * Converts property values between the interop and repository forms, and checks an interop value
 * against its file property definition. Both Map methods are lazy iterators, so no conversion
 * happens until the result is enumerated. For the document overload, the document's case or client
 * is also not read until then. Validate throws on the first rule that fails and returns nothing on
 * success.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Ralberel.Zalsalor.Repository.Interop;
using Resources = Ralberel.Zalsalor.Repository.Properties.Resources;

namespace Ralberel.Zalsalor.Repository.Extensions
{
    internal static class PropertyValueExtensions
    {
        public static IEnumerable<PropertyValue> Map (this IEnumerable<Interop.PropertyValue> c)
        {
            foreach (var i in c)
                yield return i.Map();
        }

        /// <summary>
        /// Definitions come from the document's client case when it has one, otherwise from its
        /// client. If neither is set the result is empty, so a document with no case and no client
        /// maps to nothing even when c has items.
        /// </summary>
        public static IEnumerable<Interop.PropertyValue> Map (this IEnumerable<PropertyValue> c, Interop.Document d)
        {
            var cc = d.ClientCase;
            Interop.FileProperties fps = null;
            if (cc != null)
                fps = cc.Properties;
            else
            {
                var client = d.Client;
                if (client != null)
                    fps = client.Properties;
            }
            if (fps != null)
            {
                foreach (var i in c)
                    yield return Interop.PropertyValue.Map (i, fps.Items);
            }
        }

        public static void Validate (this Interop.PropertyValue item)
        {
            Assert.IsNotNull (item, "item");
            // Only a required property rejects a null value; an optional one goes on to the type
            // checks.
            if (item.FileProperty.Required)
                Assert.IsNotNull (item.Value, "Value (" + item.FileProperty.Title + ")");
            switch ((DataType)item.FileProperty.DataType)
            {
            case DataType.String:
                Assert.IsClassOf<string> (item.Value, "Value");
                break;
            // The Convert calls serve only as parse checks and their results are discarded. They
            // throw when the value cannot be read in the invariant culture; for example, the
            // string 12.5 fails ToInt64. A null value passes them, because Convert returns a
            // default for null.
            case DataType.Int64:
                Convert.ToInt64 (item.Value, CultureInfo.InvariantCulture);
                break;
            case DataType.Double:
                Convert.ToDouble (item.Value, CultureInfo.InvariantCulture);
                break;
            case DataType.DateTime:
                Convert.ToDateTime (item.Value, CultureInfo.InvariantCulture);
                break;
            // User values must be strings and then pass the logon-name-or-null check.
            case DataType.User:
                Assert.IsClassOf<string> (item.Value, "Value");
                Assert.IsLogonNameOrNull ((string)item.Value, "Value");
                break;
            case DataType.Boolean:
                Convert.ToBoolean (item.Value, CultureInfo.InvariantCulture);
                break;
            default:
                // Any DataType outside the handled cases is reported using the EnumError resource
                // format.
                throw new InvalidOperationException (String.Format (CultureInfo.InvariantCulture, Resources.EnumError, "DataType", (DataType)item.FileProperty.DataType));
            }
        }
    }
}
