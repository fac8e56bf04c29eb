/*
 * Persists the state of the send-to view (scope, rows, selection, window bounds, billable time and
 * the work type and employee lists) to a cache file with BinaryFormatter. Save writes the whole
 * object. Load reads it back through CacheBinder, which resolves every type named in the stream
 * and refuses any type outside its rules. Any failure, including a missing file or a refused type,
 * makes Load return null.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using System.IO;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Models
{
    [Serializable]
    internal class ViewSettings
    {
        public readonly Scope Scope;
        public readonly int SelectedRowIndex;
        public readonly ITarget[] Rows;
        public readonly Rectangle FormBounds;
        public readonly TimeSpan BillableTime;
        public readonly ComboBoxRow[] WorkTypes;
        public readonly ComboBoxRow[] Employees;
        public readonly MetaDataViewRow[] Metadata;
        /// <summary>
        /// Computed once when the type is first used, from the application data directory and the
        /// file name held in settings.
        /// </summary>
        private static readonly string CacheFilePath = Path.Combine(AppData.Directory, Settings.Default.CacheFileName);

        /// <summary>
        /// Defaults: Mine scope, -1 as the selected row index (below any valid index), empty arrays
        /// rather than null, empty bounds and zero billable time.
        /// </summary>
        private ViewSettings()
        {
            this.Scope = Scope.Mine;
            this.SelectedRowIndex = -1;
            this.Rows = new ITarget[0];
            this.Metadata = new MetaDataViewRow[0];
            this.WorkTypes = new ComboBoxRow[0];
            this.Employees = new ComboBoxRow[0];
            this.FormBounds = Rectangle.Empty;
            this.BillableTime = TimeSpan.Zero;
        }

        public ViewSettings(
            Scope scope,
            int selectedRowIndex,
            ITarget[] rows,
            MetaDataViewRow[] metadata,
            Rectangle formBounds,
            TimeSpan billableTime,
            ComboBoxRow[] worktypes,
            ComboBoxRow[] employees
            )
        {
            this.Scope = scope;
            this.SelectedRowIndex = selectedRowIndex;
            this.Rows = rows;
            this.Metadata = new MetaDataViewRow[0];
            this.FormBounds = formBounds;
            this.BillableTime = billableTime;
            this.Employees = employees;
            this.WorkTypes = worktypes;
        }

        /// <summary>
        /// Callers must handle null, since every exception from opening or deserializing the file
        /// is swallowed here.
        /// </summary>
        public static ViewSettings Load()
        {
            try
            {
                using (FileStream reader = File.OpenRead(CacheFilePath))
                {
                    var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    formatter.Binder = new CacheBinder();
                    return (ViewSettings)formatter.Deserialize(reader);
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns this so a newly built snapshot can be saved and used in one expression.
        /// </summary>
        public ViewSettings Save()
        {
            using (FileStream cache = File.OpenWrite(CacheFilePath))
            {
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(cache, this);
            }
            return this;
        }

        /// <summary>
        /// Restricts which types the formatter may create while reading the cache.
        /// </summary>
        private sealed class CacheBinder : SerializationBinder
        {
            private static readonly string[] AllowedAssemblies = { "mscorlib", "System", "System.Drawing", "System.Runtime.Serialization", "Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient" };

            /// <summary>
            /// Names from this assembly are looked up directly in it; others are resolved by
            /// assembly-qualified name. An unresolved or refused type throws
            /// SerializationException, which ends deserialization and makes Load return null.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Assembly own = typeof(ViewSettings).Assembly;
                Type type = new AssemblyName(assemblyName).Name == own.GetName().Name
                    ? own.GetType(typeName, false)
                    : Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Type not allowed in cache: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Arrays are judged by their element type and generic types by every type argument, so
            /// Rectangle[] passes through System.Drawing while a List&lt;T&gt; fails if T fails.
            /// Delegates and the security, remoting and identity-model namespaces are refused
            /// outright; any other type must come from this assembly or one named in
            /// AllowedAssemblies.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder")
                {
                    return false;
                }
                string ns = type.Namespace ?? string.Empty;
                if (ns.StartsWith("System.Security") || ns.StartsWith("System.Runtime.Remoting") || ns.StartsWith("System.IdentityModel"))
                {
                    return false;
                }
                if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed))
                {
                    return false;
                }
                return type.Assembly == typeof(ViewSettings).Assembly || AllowedAssemblies.Contains(type.Assembly.GetName().Name);
            }
        }
    }
}
