using System.Runtime.Serialization;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// A case of a client, with its own file properties and authorizations.
    /// </summary>
    [DataContract(Namespace = Constants.WCF_NAMESPACE)]
    public class ClientCase : Entity
    {
        [DataMember(Name = "Props")]
        public FileProperty[] Properties { get; set; }

        [DataMember(Name = "Perms")]
        public Authorization[] Authorizations { get; set; }

        [DataMember(Name = "Lvl")]
        public PermissionLevel PermissionLevel { get; set; }
    }
}
