using System;
using System.Runtime.Serialization;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// What every stored item has: its id, its title and the link that answers it.
    /// </summary>
    [DataContract(Namespace = Constants.WCF_NAMESPACE)]
    public class Entity
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember(Name = "T")]
        public string Title { get; set; }

        [DataMember]
        public Uri Link { get; set; }
    }
}
