/*
 * Configuration error that carries the names of missing properties, a flag asking for the settings
 * editor, and a Handled flag. CreateForm reads ShowConfigurationEditor and joins MissingProperties
 * into the text it shows in the settings dialog.
 */
using System;
using System.Collections.ObjectModel;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Exceptions
{
    public sealed class RalberelInvalidConfigurationException : Exception
    {
        /// <summary>
        /// Starts as an empty collection, so it is non-null unless a constructor or the setter
        /// passes null.
        /// </summary>
        private Collection<string> missingprops = new Collection<string>();

        public bool Handled { get; set; }
        public bool ShowConfigurationEditor { get; set; }

        public Collection<string> MissingProperties
        {
            get { return missingprops; }
            set { missingprops = value; }
        }

        public RalberelInvalidConfigurationException(string Message) : base(Message) { }
        public RalberelInvalidConfigurationException(string Message, Exception InnerException) : base(Message, InnerException) { }

        public RalberelInvalidConfigurationException(string Message,  Collection<string> MissingProperties) : base(Message)
        {
            // Keeps the caller's collection itself in place of the empty default.
            missingprops = MissingProperties;
        }

        public RalberelInvalidConfigurationException(string Message, Exception InnerException, Collection<string> MissingProperties) : base(Message, InnerException)
        {
            missingprops = MissingProperties;
        }
    }
}
