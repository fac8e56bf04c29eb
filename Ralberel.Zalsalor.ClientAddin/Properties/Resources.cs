namespace Ralberel.Zalsalor.ClientAddin.Properties
{
    /// <summary>
    /// The feed browser's resources: the page shown while a feed downloads, and the stylesheet that
    /// turns a feed into a page.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Ralberel.Zalsalor.ClientAddin.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string Loading
        {
            get { return ResourceManager.GetString("Loading"); }
        }

        internal static byte[] Feed
        {
            get { return ((byte[])(ResourceManager.GetObject("Feed"))); }
        }
    }
}
