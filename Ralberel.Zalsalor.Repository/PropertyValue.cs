using System;
using System.Runtime.Serialization;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// A property record containing an ID and value.
    /// </summary>
    [DataContract(Name = "PV", Namespace = Constants.WCF_NAMESPACE)]
    public class PropertyValue
    {
        /// <summary>
        /// Initializes a new instance of PropertyValue.
        /// </summary>
        public PropertyValue()
        {
        }

        /// <summary>
        /// Gets or sets the property ID.
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        [DataMember(Name = "Val")]
        public object Value { get; set; }
        
        /// <summary>
        /// Returns a string concatenation of all public properties.
        /// </summary>
        public override string ToString()
        {
            // A null Value concatenates as nothing, so an empty value prints as "(PropertyValue:
            // <id>;)". The Guid is formatted with its default "D" layout.
            return "(PropertyValue: " + Id + ";" + Value + ")";
        }
    }
}
