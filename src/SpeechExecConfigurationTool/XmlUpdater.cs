using System;
using System.Collections.Specialized;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

namespace Zentevik.GALNENIA.SpeechExec.SpeechExecConfigurationTool
{
    /// <summary>
    /// updating configuration files for config tool
    /// </summary>
    internal static class XmlUpdater
    {
        /// <summary>
        /// update the dictation property config xml file
        /// </summary>
        /// <param name="filePath">path of the file</param>
        /// <param name="langID">language id</param>
        internal static void UpdateDictationPropertyConfigXml(string filePath, string langID)
        {
            // Does nothing when the file is missing; a failed update is logged and ends the process
            // with exit code 3.
            Trace.LogEnter("XmlUpdater", "UpdateDictationPropertyConfigXml", "{0}, {1}", filePath, langID);

            try
            {
                if (!DirectoryHelper.CommonFastFileExists(filePath))
                    return;

                StringCollection addedPropertyConfigCollection, updatedPropertyConfigCollection;
                DictationPropertyConfigUpdater dictationPropertyConfigUpdater = new DictationPropertyConfigUpdater();
                // The lists of added and updated entries are filled in but not used here.
                dictationPropertyConfigUpdater.Update(filePath, langID, out addedPropertyConfigCollection, out updatedPropertyConfigCollection);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
                Environment.Exit(3);
            }
        } 
    }
}
