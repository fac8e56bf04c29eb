/*
 * Defines a data contract pairing a logon name with a permission level under short wire names,
 * with ToString for diagnostics.
 */
using System.Runtime.Serialization;

namespace Ralberel.Zalsalor.Repository
{
    [DataContract(Namespace = Namespaces.Data, Name = "Perm")]
    public class Authorization
    {
        [DataMember(Name = "Name")]
        public string LogonName { get; set; }

        [DataMember(Name = "Lvl")]
        public PermissionLevel PermissionLevel { get; set; }


        public override string ToString()
        {
            return "(Authorization: " + LogonName + ";" + PermissionLevel + ")";
        }
    }
}
