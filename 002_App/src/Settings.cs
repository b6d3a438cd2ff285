/*
 * Keeps user settings as XML in a file under the Personal (Documents) folder, read and written
 * with DataContractSerializer. Load starts from a default instance, replaces it with the stored
 * one when the file reads successfully, and then resets out-of-range or invalid values. Save
 * overwrites the whole file. Both methods swallow every exception, so a failed read yields
 * defaults and a failed write is silent.
 */
using System;
using System.IO;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml;
using System.Security;
using System.ComponentModel;
using App.Text;

namespace App
{
    [DataContract(Name = "Settings", Namespace = "")]
    public class Settings
    {
        [DataMember(Name = "WindowMaximized")]
        public bool WindowMaximized;

        [DataMember(Name = "WindowVersionPercent")]
        public double WindowVersionPercent;

        [DataMember(Name = "WindowTreePercent")]
        public double WindowTreePercent;

        [DataMember(Name = "checkUpdates")]
        public bool CheckUpdates = true;

        [DataMember(Name = "FontName")]
        public string FontName = StringTable.GetText29();

        [DataMember(Name = "FontPoints")]
        public int FontPoints = 9;

        [DataMember(Name = "WindowPosition")]
        public Rectangle WindowPosition = new Rectangle(0, 0, -1, -1);

        [DataMember(Name = "DataDirectory")]
        public string DataDirectory = string.Empty;

        [DataMember(Name = "License")]
        public string License = string.Empty;

        [DataMember(Name = "NewUserBox")]
        public int NewUserBox = 0;

        [DataMember(Name = "TextComparisonPath")]
        public string TextComparisonPath = string.Empty;

        [DataMember(Name = "CodeCommentStart")]
        public string CodeCommentStart = string.Empty;

        [DataMember(Name = "CodeCommentEnd")]
        public string CodeCommentEnd = string.Empty;

        [DataMember(Name = "disableFinsqlDetection")]
        public bool DisableFinsqlDetection;

        /// <summary>
        /// The data contract reader skips field initializers. These two defaults can't be told
        /// from stored values afterwards, so they are set before a file is read.
        /// </summary>
        [OnDeserializing]
        private void SetDefaults(StreamingContext context)
        {
            CheckUpdates = true;
            WindowPosition = new Rectangle(0, 0, -1, -1);
        }

        public static Settings Load()
        {
            Settings settings = new Settings();
            string text = configurationPath();
            // The reader rejects DTDs and has no resolver, so it loads no external resources while
            // parsing.
            var config = new XmlReaderSettings()
            {
                IgnoreWhitespace = true,
                ValidationType = ValidationType.None,
                XmlResolver = null,
                ProhibitDtd = true
            };

            // With no file, the defaults from the field initializers are returned unchanged.
            if (File.Exists(text))
            {
                try
                {
                    using (FileStream fileStream = File.Open(text, FileMode.Open, FileAccess.ReadWrite, FileShare.Read | FileShare.Write | FileShare.Delete))
                    using (XmlReader xmlReader = XmlReader.Create(fileStream, config))
                    {
                        // The data contract reader skips field initializers, so other members
                        // absent from the file come back as zero or null, which the checks below
                        // repair.
                        settings = (Settings)new DataContractSerializer(typeof(Settings)).ReadObject(xmlReader);
                    }
                }
                catch { }

                if (string.IsNullOrWhiteSpace(settings.FontName))
                {
                    settings.FontName = StringTable.GetText29();
                }

                if (settings.FontPoints == 0)
                {
                    settings.FontPoints = 9;
                }

                // A stored folder is kept only if it still exists on disk.
                if (string.IsNullOrWhiteSpace(settings.DataDirectory) || !Directory.Exists(settings.DataDirectory))
                {
                    settings.DataDirectory = string.Empty;
                }

                // Null or whitespace-only values become an empty string, as with the two checks
                // further below.
                if (string.IsNullOrWhiteSpace(settings.License))
                {
                    settings.License = string.Empty;
                }

                // A stored comparison tool path is kept only if the file still exists.
                if (string.IsNullOrWhiteSpace(settings.TextComparisonPath) || !File.Exists(settings.TextComparisonPath))
                {
                    settings.TextComparisonPath = string.Empty;
                }

                if (string.IsNullOrWhiteSpace(settings.CodeCommentStart))
                {
                    settings.CodeCommentStart = string.Empty;
                }

                if (string.IsNullOrWhiteSpace(settings.CodeCommentEnd))
                {
                    settings.CodeCommentEnd = string.Empty;
                }

                // Only values 0 to 2 are kept; anything else goes back to 0.
                if (settings.NewUserBox < 0 || settings.NewUserBox > 2)
                {
                    settings.NewUserBox = 0;
                }
            }
            return settings;
        }

        public void Save()
        {
            try
            {
                // FileMode.Create truncates any existing file. If the folder is missing, File.Open
                // throws and the settings are not saved.
                using (FileStream fileStream = File.Open(configurationPath(), FileMode.Create, FileAccess.ReadWrite, FileShare.Read | FileShare.Write | FileShare.Delete))
                using (var xmlWriter = new XmlTextWriter(fileStream, null)
                {
                    Formatting = Formatting.None
                })
                {
                    var serializer = new DataContractSerializer(typeof(Settings));
                    serializer.WriteObject(xmlWriter, this);
                    xmlWriter.Flush();
                }
            }
            catch { }
        }

        private static string configurationPath()
        {
            // The path is the Personal folder, then a subfolder name, then a file name, both taken
            // from StringTable.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), StringTable.GetText488(), StringTable.GetText629());
        }
    }
}
