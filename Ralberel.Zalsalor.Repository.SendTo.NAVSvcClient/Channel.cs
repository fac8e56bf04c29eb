using System;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using Microsoft.Win32;
using Ralberel.UserSettings;

namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient
{
    /// <summary>
    /// The Dynamics NAV address of the current company, read from the user settings (empty when
    /// missing), and the switch to another company.
    /// </summary>
    public static class Channel
    {
        private static string s_navBaseAddress;
        public static string m_NavSpn = UserSetting.Get(UserSetting.NavSpn) ?? string.Empty;
        public static bool m_Ntlm = UserSetting.Get(UserSetting.Ntlm) != "0";
        public static string m_MatterMask = UserSetting.Get(UserSetting.MatterMask) ?? string.Empty;

        /// <summary>
        /// While it is empty, the address is read again with the settings that go with it: the
        /// settings form may have saved them since.
        /// </summary>
        public static string m_NavBaseAddress
        {
            get
            {
                if (string.IsNullOrEmpty(s_navBaseAddress))
                {
                    s_navBaseAddress = UserSetting.Get(UserSetting.NavBaseAddress) ?? string.Empty;
                    m_NavSpn = UserSetting.Get(UserSetting.NavSpn) ?? string.Empty;
                    m_Ntlm = UserSetting.Get(UserSetting.Ntlm) != "0";
                    m_MatterMask = UserSetting.Get(UserSetting.MatterMask) ?? string.Empty;
                }
                return s_navBaseAddress;
            }
            set { s_navBaseAddress = value; }
        }

        /// <summary>
        /// Switches NAV at once and keeps the choice for the next start; the repository's address
        /// goes where its client reads it (HKCU\Software\Ralberel\Zalsalor\Repository) at start.
        /// </summary>
        public static void ChangeBaseAddress(string navBaseAddress, string baseAddress, string spn, string navSpn, bool ntlm, string matterMask)
        {
            m_NavBaseAddress = navBaseAddress ?? string.Empty;
            m_NavSpn = navSpn ?? string.Empty;
            m_Ntlm = ntlm;
            m_MatterMask = matterMask ?? string.Empty;
            UserSetting.Set(UserSetting.NavBaseAddress, m_NavBaseAddress);
            UserSetting.Set(UserSetting.NavSpn, m_NavSpn);
            UserSetting.Set(UserSetting.Ntlm, ntlm ? "1" : "0");
            UserSetting.Set(UserSetting.MatterMask, m_MatterMask);
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Ralberel\Zalsalor\Repository"))
            {
                key.SetValue("BaseAddress", baseAddress ?? string.Empty);
                key.SetValue("SPN", spn ?? string.Empty);
                key.SetValue("NTLM", ntlm ? 1 : 0, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// The service's path below the company's address, from the contract's namespace:
        /// urn:microsoft-dynamics-schemas/codeunit/SaveFile gives Codeunit/SaveFile.
        /// </summary>
        public static string ServicePath(Type port)
        {
            var parts = port.GetCustomAttribute<ServiceContractAttribute>().Namespace.Split('/');
            var kind = parts[parts.Length - 2];
            return char.ToUpperInvariant(kind[0]) + kind.Substring(1) + "/" + parts[parts.Length - 1];
        }
    }

    /// <summary>
    /// Calls one NAV web service over BasicHttpBinding; the factory is built again when the
    /// company's address has changed.
    /// </summary>
    public static class Channel<TPort>
    {
        private static readonly object m_lock = new object();
        private static ChannelFactory<TPort> m_factory;
        private static string m_address;

        public static void Use(Action<TPort> command)
        {
            Use(channel =>
            {
                command(channel);
                return (object)null;
            });
        }

        /// <summary>
        /// Every call gets its own channel, closed afterwards, or aborted when closing fails.
        /// </summary>
        public static TResult Use<TResult>(Func<TPort, TResult> func)
        {
            var channel = Factory().CreateChannel();
            // Called on a window's thread, Mono's client now and then left its reply to that
            // thread's context, which the waiting call blocks; the call runs without it.
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                return func(channel);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
                try
                {
                    ((IChannel)channel).Close();
                }
                catch (Exception)
                {
                    ((IChannel)channel).Abort();
                }
            }
        }

        private static ChannelFactory<TPort> Factory()
        {
            var baseAddress = Channel.m_NavBaseAddress;
            if (string.IsNullOrEmpty(baseAddress))
                throw new EndpointNotFoundException("Dynamics NAV Web Service Address Missing (NavBaseAddress)");
            if (!baseAddress.EndsWith("/"))
                baseAddress += "/";
            var address = baseAddress + Channel.ServicePath(typeof(TPort));
            lock (m_lock)
            {
                if (m_factory == null || m_address != address + Channel.m_NavSpn + Channel.m_Ntlm)
                {
                    // NAV asks for the Windows user; Mono off Windows has no Windows credentials to send.
                    var windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
                    var binding = new BasicHttpBinding(windows ? BasicHttpSecurityMode.TransportCredentialOnly : BasicHttpSecurityMode.None)
                    {
                        MaxReceivedMessageSize = int.MaxValue,
                        SendTimeout = TimeSpan.FromMinutes(5),
                        ReceiveTimeout = TimeSpan.FromMinutes(5)
                    };
                    binding.ReaderQuotas.MaxStringContentLength = binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                    binding.Security.Transport.ClientCredentialType = windows ? HttpClientCredentialType.Windows : HttpClientCredentialType.None;
                    var identity = string.IsNullOrEmpty(Channel.m_NavSpn) ? null : EndpointIdentity.CreateSpnIdentity(Channel.m_NavSpn);
                    m_factory = new ChannelFactory<TPort>(binding, new EndpointAddress(new Uri(address), identity));
                    m_factory.Credentials.Windows.AllowNtlm = Channel.m_Ntlm;
                    m_factory.Credentials.Windows.AllowedImpersonationLevel = System.Security.Principal.TokenImpersonationLevel.Impersonation;
                    m_address = address + Channel.m_NavSpn + Channel.m_Ntlm;
                }
                return m_factory;
            }
        }
    }
}
