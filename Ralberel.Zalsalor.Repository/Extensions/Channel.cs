/*
 * Builds one WCF REST channel factory per service contract type and runs calls on short-lived
 * channels made from it. Settings come from the registry, machine hive first and then user hive,
 * each trying the Wow6432Node path before the plain one, and fall back to built-in defaults or
 * application settings. Static fields are initialized in declaration order when Channel<T> is
 * initialized, so m_map and the registry-derived values exist before m_instance calls
 * CreateChannelFactory. Callers hand a delegate to Use, which creates a channel, runs the delegate
 * inside an operation context, and then closes or aborts the channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading;
using Ralberel.Zalsalor.Repository.Diagnostics;
using Ralberel.Zalsalor.Repository.Properties;
using Microsoft.Win32;

namespace Ralberel.Zalsalor.Repository.Extensions
{
    internal sealed class ChannelInitializer
    {}

    internal static class Channel<T>
    {
        /// <summary>
        /// Pairs a service contract type with the relative path that is appended to the base
        /// address to form its endpoint URI.
        /// </summary>
        private sealed class ServiceMap
        {
            public readonly Type Type;
            public readonly string Address;

            public ServiceMap (Type type, string address)
            {
                Type = type;
                Address = address;
            }
        }

        private const string RegKey = @"Software\Ralberel\Zalsalor\Repository";
        private const string Reg64Key = @"Software\Wow6432Node\Ralberel\Zalsalor\Repository";
        private const string RegKeyBaseAddressName = "BaseAddress";
        private const string DefaultBaseAddress = "http://localhost:32042/RepositoryDev/";
        private const string RegKeySPNName = "SPN";
        private const string RegKeyUPNName = "UPN";
        private const string RegKeyNTLMName = "NTLM";
        private const string DefaultSPN = "";
        private const string DefaultUPN = @"sp_apppool@ralberel.home";

        private static readonly ChannelInitializer m_initializer = new ChannelInitializer();
        /// <summary>
        /// Each setting takes the first non-null source: machine hive, then user hive, then the
        /// default. GetBaseAddress turns an empty value into null, so an empty registry entry also
        /// falls through.
        /// </summary>
        private static readonly string m_baseAddress = GetBaseAddress (Registry.LocalMachine) ?? GetBaseAddress (Registry.CurrentUser) ?? DefaultBaseAddress;
        private static readonly string m_spn = GetSpn (Registry.LocalMachine) ?? GetSpn (Registry.CurrentUser) ?? DefaultSPN;
        private static readonly string m_upn = GetUpn (Registry.LocalMachine) ?? GetUpn (Registry.CurrentUser) ?? DefaultUPN;
        /// <summary>
        /// A registry DWORD takes precedence over the AllowNtlm application setting; 0 means false
        /// and any other number means true.
        /// </summary>
        private static readonly bool m_ntlm = GetNTLM (Registry.LocalMachine) ?? GetNTLM (Registry.CurrentUser) ?? Settings.Default.AllowNtlm;
        /// <summary>
        /// Every contract used as T must appear here. Otherwise First in CreateChannelFactory
        /// throws, and that surfaces as a type initialization failure of Channel&lt;T&gt;.
        /// </summary>
        private static readonly IEnumerable<ServiceMap> m_map = new[] {
            new ServiceMap (typeof (IAuthorizations), "authorizations"),
            new ServiceMap (typeof (IClientCases), "clientcases"),
            new ServiceMap (typeof (IClients), "clients"),
            new ServiceMap (typeof (IDocuments), "documents"),
            new ServiceMap (typeof (IFileProperties), "fileproperties"),
            new ServiceMap (typeof (IPropertyValues), "propertyvalues"),
            new ServiceMap (typeof (ITests), "tests"),
            new ServiceMap (typeof (IVersions), "versions"),
            new ServiceMap(typeof(IArchiveFeed), "archivefeed")
        };
        /// <summary>
        /// Must stay below the fields it reads; placed above m_map or m_baseAddress,
        /// CreateChannelFactory would see them still null.
        /// </summary>
        private static readonly ChannelFactory<T> m_instance = CreateChannelFactory();
        /// <summary>
        /// Like every static here it exists once per closed generic type, so the settings message
        /// is written once for each contract T.
        /// </summary>
        private static int m_logged;

        /// <summary>
        /// Adapts a void command to the returning overload, so both share one channel lifetime
        /// path.
        /// </summary>
        public static void Use (Action<T> command)
        {
            Use(channel =>
            {
                command(channel);
                return (object)null;
            });
        }

        /// <summary>
        /// Creates a new channel for each call from the shared factory that was built once for T.
        /// </summary>
        public static TReturn Use<TReturn> (Func<T, TReturn> func)
        {
            var channel = m_instance.CreateChannel();
            try
            {
                // The scope makes this channel's context current while func runs, so
                // OperationContext.Current inside func refers to this channel.
                using (new OperationContextScope ((IContextChannel)channel))
                    return func (channel);
            }
            finally
            {
                // Dispose closes the channel. If closing fails with a communication or timeout
                // error, the channel is aborted instead and that error is not rethrown. Any other
                // exception from Dispose propagates and, because it is thrown in a finally block,
                // replaces an exception already thrown by func.
                try
                {
                    ((IDisposable)channel).Dispose();
                }
                catch (CommunicationException)
                {
                    ((IChannel)channel).Abort();
                }
                catch (TimeoutException)
                {
                    ((IChannel)channel).Abort();
                }
            }
        }

        /// <summary>
        /// Looks up the relative address for T in m_map and builds the factory. The first call for
        /// this T also logs its URI, identity, impersonation level, NTLM flag and binding name.
        /// </summary>
        private static ChannelFactory<T> CreateChannelFactory()
        {
            var endpoint = m_map.First (x => x.Type == typeof(T)).Address;
            var factory = CreateChannelFactory (endpoint);
            // CompareExchange moves m_logged from 0 to 1 and returns the old value, so only the
            // caller that sees 0 writes the log entry.
            if (Interlocked.CompareExchange (ref m_logged, 1, 0) == 0)
            {
                var message = "ChannelFactory settings:\r\n" + "Uri: " + factory.Endpoint.Address.Uri +
                    "\r\nIdentity type: " + factory.Endpoint.Address.Identity.IdentityClaim.ClaimType +
                    "\r\nIdentity resource: " + factory.Endpoint.Address.Identity.IdentityClaim.Resource +
                    "\r\nImpersonation: " + factory.Credentials.Windows.AllowedImpersonationLevel +
                    "\r\nNTLM:" + factory.Credentials.Windows.AllowNtlm +
                    "\r\nBinding: " + factory.Endpoint.Binding.Name;
                Log.Info (message);
            }
            return factory;
        }

        private static ChannelFactory<T> CreateChannelFactory (String endpoint)
        {
            // TransportCredentialOnly authenticates the client at transport level without
            // requiring HTTPS.
            var binding = new WebHttpBinding (WebHttpSecurityMode.TransportCredentialOnly);
            binding.Security.Transport.ClientCredentialType = Settings.Default.ClientCredentialType;
            binding.Security.Transport.ProxyCredentialType = Settings.Default.ProxyCredentialType;
            // All four timeouts are fixed at five minutes and do not come from settings.
            binding.OpenTimeout = binding.CloseTimeout = binding.ReceiveTimeout = binding.SendTimeout = TimeSpan.FromMinutes (5);
            binding.MaxReceivedMessageSize = Settings.Default.MaxReceivedMessageSize;
            binding.MaxBufferPoolSize = Settings.Default.MaxBufferPoolSize;
            binding.MaxBufferSize = Settings.Default.MaxBufferSize;
            var readerQuotas = binding.ReaderQuotas;
            // The reader quotas follow the message size limit and are cast to int because those
            // quota properties are int.
            readerQuotas.MaxArrayLength = readerQuotas.MaxBytesPerRead = readerQuotas.MaxStringContentLength = (int)Settings.Default.MaxReceivedMessageSize;
            // A registry base address always ends in '/', so a base of x/repo stored in the
            // registry becomes x/repo/, and adding clients gives x/repo/clients.
            var uri = new Uri (m_baseAddress + endpoint);
            var endpointIdentity = CreateIdentity();
            var channelFactory = new ChannelFactory<T> (binding, new EndpointAddress (uri, endpointIdentity));
            // WebHttpBehavior sends the contract's operations as REST-style HTTP requests.
            channelFactory.Endpoint.Behaviors.Add (new WebHttpBehavior());
            channelFactory.Credentials.Windows.AllowedImpersonationLevel = Settings.Default.AllowedImpersonationLevel;
            channelFactory.Credentials.Windows.AllowNtlm = m_ntlm;
            return channelFactory;
        }

        /// <summary>
        /// An SPN that is null or empty selects a UPN identity built from m_upn; any other SPN is
        /// used as a service principal name identity.
        /// </summary>
        private static EndpointIdentity CreateIdentity()
        {
            return string.IsNullOrEmpty (m_spn) ? EndpointIdentity.CreateUpnIdentity (m_upn) :
                EndpointIdentity.CreateSpnIdentity (m_spn);
        }

        /// <summary>
        /// Returns null for a missing or empty value, so the caller's ?? chain moves on to the next
        /// source. Otherwise it makes sure the value ends in '/': x/repo becomes x/repo/, and
        /// x/repo/ is kept as it is.
        /// </summary>
        private static String GetBaseAddress (RegistryKey key)
        {
            var baseAddress = GetRegKeyValue<string> (key, RegKeyBaseAddressName);
            if (!String.IsNullOrEmpty (baseAddress))
            {
                if (baseAddress.Last() != '/')
                    baseAddress += '/';
            }
            else
                baseAddress = null;
            return baseAddress;
        }

        private static string GetSpn (RegistryKey key)
        {
            return GetRegKeyValue<string> (key, RegKeySPNName);
        }

        private static string GetUpn (RegistryKey key)
        {
            return GetRegKeyValue<string> (key, RegKeyUPNName);
        }

        /// <summary>
        /// Reads a DWORD and returns null when it is absent, false for 0, and true for anything
        /// else, for example 1.
        /// </summary>
        private static Boolean? GetNTLM (RegistryKey key)
        {
            var ntlm = GetRegKeyValue<int?> (key, RegKeyNTLMName);
            return ntlm == null ? null : new Boolean?(ntlm.Value != 0);
        }

        /// <summary>
        /// Opens the Wow6432Node path first and the plain path second under the given hive. It
        /// returns null for the string and int? types used here when neither key exists or when
        /// GetValue finds no value by that name. A stored value must already box as U, for example
        /// a DWORD for int?, or the cast throws.
        /// </summary>
        private static U GetRegKeyValue<U> (RegistryKey key, String name)
        {
            var rk = key.OpenSubKey (Reg64Key) ?? key.OpenSubKey (RegKey);
            if (rk == null)
                return default(U);
            try
            {
                return (U)rk.GetValue (name);
            }
            finally
            {
                // The opened key is closed even when the cast throws.
                rk.Close();
            }
        }
    }
}
