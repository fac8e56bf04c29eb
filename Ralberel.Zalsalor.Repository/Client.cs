using System.Runtime.Serialization;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// A client with its file properties and authorizations; PermissionLevel is the caller's own.
    /// </summary>
    [DataContract(Namespace = Constants.WCF_NAMESPACE)]
    public class Client : Entity
    {
        [DataMember(Name = "Adm")]
        public string Administrator { get; set; }

        [DataMember(Name = "Props")]
        public FileProperty[] Properties { get; set; }

        [DataMember(Name = "Perms")]
        public Authorization[] Authorizations { get; set; }

        [DataMember(Name = "Lvl")]
        public PermissionLevel PermissionLevel { get; set; }
    }
}
