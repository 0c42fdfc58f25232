using System.Globalization;

namespace Zentevik.GALNENIA.SpeechExec.Common.Resources
{
    /// <summary>
    /// Gives the culture of a language id.
    /// </summary>
    public static class CultureInfoManager
    {
        /// <summary>
        /// A decimal Windows language id (1031) or a culture name (de-DE) gives its culture;
        /// anything else throws.
        /// </summary>
        public static CultureInfo getCultureInfo(string langID)
        {
            Trace.LogEnter("CultureInfoManager", "getCultureInfo", "{0}", langID);
            int lcid;
            if (int.TryParse(langID, out lcid))
                return new CultureInfo(lcid);
            return new CultureInfo(langID);
        }
    }
}
