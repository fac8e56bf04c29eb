using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Ralberel.Zalsalor.Repository.Properties;

namespace Ralberel.Zalsalor.Repository.Extensions
{
    /// <summary>
    /// Wrapper class containing a sampling of preconditions.
    /// </summary>
    public static class Assert
    {
        /// <summary>
        /// Asserts a value is of a given class type.
        /// </summary>
        /// <typeparam name="T">The class type.</typeparam>
        /// <param name="value">The value to check, which may be null.</param>
        /// <param name="name">The parameter name to report if assertion has failed.</param>
        public static void IsClassOf<T>(object value, string name) where T : class
        {
            if(value != null && !(value is T))
            {
                // EnumError is the message template used here too, with the parameter name and the
                // value.
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, Resources.EnumError, name, value),
                    name);
            }
        }

        /// <summary>
        /// Asserts that a matter title is valid.
        /// </summary>
        /// <param name="title">The matter title.</param>
        public static void IsTitle(string title)
        {
            IsNotEmpty(title, "Title");
            // Titles with '/' are rejected. IsNotEmpty runs first, so null and "" fail before this
            // check.
            if (title.IndexOf('/') >= 0)
            {
                throw new ArgumentException(Resources.TitleError, "Title");
            }
        }

        /// <summary>
        /// Asserts a value is not null.
        /// </summary>
        /// <param name="value">The value to test.</param>
        /// <param name="name">The parameter name to report if assertion has failed.</param>
        public static void IsNotNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
        /// <summary>
        /// Asserts a value is greater than another value.
        /// </summary>
        /// <typeparam name="T">The IComparable type.</typeparam>
        /// <param name="value">The value to test.</param>
        /// <param name="gtThan">The value to test that the first value is less than.</param>
        /// <param name="name">The parameter name to report if assertion has failed.</param>
        public static void Gt<T>(T value, T gtThan, string name) where T : IComparable<T>
        {
            // The test is strict, so a value equal to gtThan fails. Gt(0, 0, ...) throws.
            if(value.CompareTo(gtThan) <= 0)
            {
                throw new ArgumentOutOfRangeException(
                    name, value, 
                    string.Format(CultureInfo.InvariantCulture, Resources.GtError, gtThan));
            }
        }
        /// <summary>
        /// Asserts a value is correctly formatted as a guid.
        /// </summary>
        /// <param name="value">The value to test.</param>
        /// <param name="name">The parameter name to report if assertion has failed. </param>
        public static void IsGuid(string value, string name)
        {
            try
            {
                // Any Guid format the constructor accepts passes. A null value also raises
                // ArgumentException here, not ArgumentNullException.
                new Guid(value);
            }
            catch (Exception e)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    Resources.GuidError, value), name, e);
            }
        }
        /// <summary>
        /// Asserts a value is within the range of an enumration of type T.
        /// </summary>
        /// <typeparam name="T">An enumerator.</typeparam>
        /// <param name="value">The value to test.</param>
        /// <param name="name">The parameter name to report if assertion has failed.</param>
        public static void IsEnum<T>(int value, string name) where T : struct 
        {
            // Enum.IsDefined accepts only declared values, so a combination of flags that is not
            // itself declared is rejected.
            if (!Enum.IsDefined(typeof(T), value))
            {
                throw new ArgumentOutOfRangeException(name, value,
                    string.Format(CultureInfo.InvariantCulture, Resources.EnumError, typeof(T).Name, value));
            }
        }

        /// <summary>
        /// Asserts a value is within the range of an enumration of type T.
        /// </summary>
        /// <typeparam name="T">An enumerator.</typeparam>
        /// <param name="value">The value to test.</param>
        /// <param name="name">The parameter name to report if assertion has failed.</param>
        public static void IsEnum<T>(T value, string name) where T : struct
        {
            if (!Enum.IsDefined(typeof(T), value))
            {
                throw new ArgumentOutOfRangeException(name, value,
                    string.Format(CultureInfo.InvariantCulture, Resources.EnumError, typeof(T).Name, value));
            }
        }

        internal static void IsNotEmpty(string value, string name)
        {
            IsNotNull(value, name);

            if (value.Length == 0)
            {
                throw new ArgumentOutOfRangeException(name, value,
                    string.Format(CultureInfo.InvariantCulture, Resources.NotEmptyError, name));
            }
        }

        internal static void IsLogonName(string logonName, string name)
        {
            IsNotNull(logonName, name);
            IsLogonNameOrNull(logonName, name);
        }

        internal static void IsLogonNameOrNull(string logonName, string name)
        {
            if(logonName == null)
            {
                return;
            }
            if(!_accountValidator.IsMatch(logonName))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, Resources.LogonName, logonName));
            }
        }
        private static readonly Regex _accountValidator = new Regex(@"^[\w\-]+\\[^\\]+$",
            RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    }
}
