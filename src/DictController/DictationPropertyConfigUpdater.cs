using System.Collections.Specialized;
using System.IO;
using System.Xml;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.SpeechExecConfigurationTool;

namespace Zentevik.GALNENIA.SpeechExec.DictController
{
    /// <summary>
    /// Merges the default dictation property configs of a language, shipped as
    /// DictPropConf\&lt;langID&gt;.xml beside the tool, into a dictation property config file.
    /// </summary>
    public class DictationPropertyConfigUpdater
    {
        /// <summary>
        /// Appends the default entries the file lacks and sets the default attributes its entries
        /// lack or hold with another value; saves the file only when something changed. Does nothing
        /// when there are no defaults for langID.
        /// </summary>
        public void Update(string filePath, string langID, out StringCollection addedPropertyConfigCollection, out StringCollection updatedPropertyConfigCollection)
        {
            Trace.LogEnter("DictationPropertyConfigUpdater", "Update", "{0}, {1}", filePath, langID);
            addedPropertyConfigCollection = new StringCollection();
            updatedPropertyConfigCollection = new StringCollection();

            string defaultsPath = Path.Combine(Program.AppPath, "DictPropConf", langID + ".xml");
            if (!DirectoryHelper.CommonFastFileExists(defaultsPath))
                return;
            XmlDocument defaults = new XmlDocument();
            defaults.Load(defaultsPath);
            XmlDocument document = new XmlDocument();
            document.Load(filePath);

            foreach (XmlElement defaultConfig in defaults.DocumentElement.SelectNodes("PropertyConfig"))
            {
                string name = defaultConfig.GetAttribute("Name");
                XmlElement config = (XmlElement)document.DocumentElement.SelectSingleNode("PropertyConfig[@Name='" + name + "']");

                if (config == null)
                {
                    document.DocumentElement.AppendChild(document.ImportNode(defaultConfig, true));
                    addedPropertyConfigCollection.Add(name);
                    continue;
                }

                foreach (XmlAttribute attribute in defaultConfig.Attributes)
                {
                    if (!config.HasAttribute(attribute.Name) || config.GetAttribute(attribute.Name) != attribute.Value)
                    {
                        config.SetAttribute(attribute.Name, attribute.Value);
                        if (!updatedPropertyConfigCollection.Contains(name))
                            updatedPropertyConfigCollection.Add(name);
                    }
                }
            }

            if (addedPropertyConfigCollection.Count > 0 || updatedPropertyConfigCollection.Count > 0)
                document.Save(filePath);
        }
    }
}
