namespace Ralberel.Zalsalor.Repository.SendTo.Properties
  {
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal class Resources
    {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources()
      {
      }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
      {
      get
        {
        if (object.ReferenceEquals(resourceMan, null))
          {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ralberel.Zalsalor.Repository.SendTo.Properties.Resources", typeof(Resources).Assembly);
          resourceMan = temp;
          }
        return resourceMan;
        }
      }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
      {
      get
        {
        return resourceCulture;
        }
      set
        {
        resourceCulture = value;
        }
      }

    internal static string IconFileName
      {
      get
        {
        return ResourceManager.GetString("IconFileName", resourceCulture);
        }
      }

    internal static string IconFileName2
      {
      get
        {
        return ResourceManager.GetString("IconFileName2", resourceCulture);
        }
      }

    internal static string SendToLinkFileName
      {
      get
        {
        return ResourceManager.GetString("SendToLinkFileName", resourceCulture);
        }
      }

    internal static string SendToLinkFileName2
      {
      get
        {
        return ResourceManager.GetString("SendToLinkFileName2", resourceCulture);
        }
      }

    internal static string SendToTarget
      {
      get
        {
        return ResourceManager.GetString("SendToTarget", resourceCulture);
        }
      }

    internal static string ShortcutDescription
      {
      get
        {
        return ResourceManager.GetString("ShortcutDescription", resourceCulture);
        }
      }

    internal static string ShortcutDescription2
      {
      get
        {
        return ResourceManager.GetString("ShortcutDescription2", resourceCulture);
        }
      }

    internal static string Using
      {
      get
        {
        return ResourceManager.GetString("Using", resourceCulture);
        }
      }
    }
  }
