/*
 * Stores a form's name, bounds and version in a file under the application data directory and
 * reads them back with DataContractSerializer. The file path is a static field that whichever
 * constructor ran last sets. Load reads from that path, so a settings object has to be constructed
 * before Load can find a file.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.IO;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Models
{
    [Serializable()]
    class FormViewSettings
    {
        public string Name;
        public Rectangle FormBounds;
        public string Version;

        /// <summary>
        /// Shared by every instance; each constructor overwrites it, so Load and Save use the most
        /// recently set path.
        /// </summary>
        private static String CacheFilePath = "";

        private FormViewSettings()
        {
            Name = "";
            CacheFilePath = Path.Combine(AppData.Directory, Properties.Settings.Default.CacheFileName);
            FormBounds = Rectangle.Empty;
            Version = string.Empty;
        }

        public FormViewSettings(string name, Rectangle formBounds, string version)
        {
            Name = name;
            //Add .bin if missing
            if (!name.EndsWith(".bin")) name = name + @".bin";
            //Fullpath for .bin file
            CacheFilePath = Path.Combine(AppData.Directory, name);
            FormBounds = formBounds;
            Version = version;
        }

        public static FormViewSettings Load()
        {
            FormViewSettings settings = null;
            try
            {
                if (File.Exists(CacheFilePath))
                {
                    using (FileStream stream = File.OpenRead(CacheFilePath))
                    {
                        DataContractSerializer serializer = new DataContractSerializer(typeof(FormViewSettings));
                        settings = (FormViewSettings)serializer.ReadObject(stream);
                    }
                }
                return settings;
            }
            catch
            {
                return settings;
            }
        }


        public FormViewSettings Save()
        {
            // File.Create truncates an existing file, so each save replaces the previous contents.
            using (FileStream stream = File.Create(CacheFilePath))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(FormViewSettings));
                serializer.WriteObject(stream, this);
            }
            return this;
        }

    }
}
