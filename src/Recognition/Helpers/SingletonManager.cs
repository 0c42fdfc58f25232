using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Helpers
{
    /// <summary>
    /// Holds the single instances of the tool's services.
    /// </summary>
    public static class SingletonManager
    {
        private static DragonWrapper dragonWrapper = null;

        /// <summary>
        /// The one DragonWrapper, created on first use.
        /// </summary>
        public static DragonWrapper DragonWrapper
        {
            get
            {
                if (dragonWrapper == null)
                    dragonWrapper = new DragonWrapper();
                return dragonWrapper;
            }
        }
    }
}
