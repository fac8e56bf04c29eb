// Stand-in for the Visual Studio Tools for Office runtime's add-in side: the AddIn base class that
// an add-in's ThisAddIn derives from, and the entry point through which the Office host starts it.
// The host hands in a service provider that gives the host's objects (Outlook's or Word's
// Application) by type; the entry point forwards to the add-in's generated virtuals, and
// CreateRibbons makes the add-in's ribbons for one window of the host.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; private set; }
    }

    /// <summary>
    /// How the host starts and stops an add-in: Initialize, InitializeDataBindings and
    /// FinishInitialization on load (the last raises Startup), OnShutdown on unload.
    /// </summary>
    public interface IEntryPoint
    {
        void Initialize(IServiceProvider hostContext);
        void InitializeDataBindings();
        void FinishInitialization();
        void OnShutdown();
    }

    public interface IHostItemProvider
    {
        object GetHostObject(Type primaryType, string primaryCookie);
    }

    /// <summary>
    /// The cache of a document's data islands; an add-in has none.
    /// </summary>
    public interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string memberName);
        void StopCaching(object hostItem, string memberName);
        bool IsCached(object hostItem, string memberName);
        bool NeedsFill(object hostItem, string memberName);
    }
}

namespace Microsoft.VisualStudio.Tools.Office
{
    /// <summary>
    /// What the Office host asks of an add-in beside starting it: the ribbons of a window.
    /// </summary>
    public interface IOfficeEntryPoint
    {
        IList<OfficeRibbon> CreateRibbons(object context);
    }
}

namespace Microsoft.Office.Tools
{
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using Microsoft.VisualStudio.Tools.Office;

    public abstract class AddIn : IEntryPoint, IOfficeEntryPoint
    {
        private readonly List<OfficeRibbon> m_ribbons = new List<OfficeRibbon>();

        protected AddIn(string primaryCookie, string identifier)
        {
            PrimaryCookie = primaryCookie;
            Identifier = identifier;
        }

        public string PrimaryCookie { get; private set; }
        public string Identifier { get; private set; }
        public IServiceProvider HostContext { get; private set; }
        public ICachedDataProvider DataHost { get { return null; } }

        /// <summary>The ribbons made so far, for every window.</summary>
        public IList<OfficeRibbon> Ribbons { get { return m_ribbons; } }

        public IHostItemProvider ItemProvider
        {
            get { return (IHostItemProvider)HostContext.GetService(typeof(IHostItemProvider)); }
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            return (T)HostContext.GetService(type);
        }

        protected virtual void Initialize() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual void FinishInitialization() { }

        /// <summary>
        /// The ribbons of a window: as VSTO 3.0 does without a factory, one of each ribbon class of
        /// the add-in's assembly.
        /// </summary>
        protected virtual OfficeRibbon[] CreateRibbonObjects()
        {
            return GetType().Assembly.GetTypes().Where(t => typeof(OfficeRibbon).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (OfficeRibbon)Activator.CreateInstance(t)).ToArray();
        }

        protected virtual void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        public void BeginInit() { }
        public void EndInit() { }

        void IEntryPoint.Initialize(IServiceProvider hostContext)
        {
            HostContext = hostContext;
            Initialize();
        }

        void IEntryPoint.InitializeDataBindings()
        {
            InitializeDataBindings();
        }

        void IEntryPoint.FinishInitialization()
        {
            FinishInitialization();
        }

        void IEntryPoint.OnShutdown()
        {
            OnShutdown();
        }

        /// <summary>
        /// The add-in's ribbons for a window (the context: an explorer, an inspector, a document),
        /// loaded as Office loads them when the window opens.
        /// </summary>
        IList<OfficeRibbon> IOfficeEntryPoint.CreateRibbons(object context)
        {
            var ribbons = CreateRibbonObjects();
            foreach (var ribbon in ribbons)
            {
                ribbon.Context = context;
                m_ribbons.Add(ribbon);
                ribbon.OnLoad();
            }
            return ribbons;
        }
    }

    /// <summary>
    /// The task panes of an add-in; this host shows none.
    /// </summary>
    public sealed class CustomTaskPaneCollection : IDisposable
    {
        public CustomTaskPaneCollection(IHostItemProvider hostItemProvider, IServiceProvider runtimeServiceProvider, string primaryCookie, object container, string identifier) { }

        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    public abstract class OutlookAddIn : AddIn
    {
        protected OutlookAddIn(string primaryCookie, string identifier) : base(primaryCookie, identifier) { }
    }
}
