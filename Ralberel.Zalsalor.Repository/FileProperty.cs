/*
 * Data contract for one file property definition: its title, value type, whether a value is
 * required, and its id. The wire names are shortened to Prop, Title, Dt and Req, while Id keeps
 * its own name. ToString joins all four for diagnostics.
 */
using System;
using System.Runtime.Serialization;

namespace Ralberel.Zalsalor.Repository
{
    [DataContract(Namespace = "http://ralberel.dk/Ralberel.Services.Repository/2010/10", Name="Prop")]
    public class FileProperty
    {
        [DataMember(Name="Title")]
        public string Title { get; set; }
        [DataMember(Name="Dt")]
        public DataType DataType { get; set; }
        [DataMember(Name="Req")]
        public bool Required { get; set; }
        [DataMember]
        public Guid Id { get; set; }

        public override string ToString()
        {
            return "(FileProperty: " + Id + ";" + Title + ";" + DataType + ";" + Required +")";
        }
    }
}
