using System;
using Microsoft.Win32;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Dragon
{
    /// <summary>
    /// Reads and writes the settings of the installed Dragon environments, each a subkey of
    /// HKLM\SOFTWARE\Dragon\Environments.
    /// </summary>
    public class DragonWrapper
    {
        /// <summary>
        /// Result of UpdateRoamingSettings; the value is the tool's exit code.
        /// </summary>
        public enum RoamingResult
        {
            Success = 0,
            NoDragonEnvironment = 1
        }

        internal const string EnvironmentsKey = @"SOFTWARE\Dragon\Environments";

        /// <summary>
        /// When set, UpdateRoamingSettings leaves CompatibilityModule as it is.
        /// </summary>
        public static bool DenyCompatibilityModuleReparation = false;

        /// <summary>
        /// The names of the installed Dragon environments; none when Dragon is not installed.
        /// </summary>
        internal static string[] GetInstalledEnvironments()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(EnvironmentsKey))
            {
                return key == null ? new string[0] : key.GetSubKeyNames();
            }
        }

        /// <summary>
        /// Sets the roaming location of every installed Dragon environment.
        /// </summary>
        public RoamingResult UpdateRoamingSettings(string roamingLocation)
        {
            Trace.LogEnter("DragonWrapper", "UpdateRoamingSettings", "{0}", roamingLocation);
            string[] environments = GetInstalledEnvironments();
            try
            {
                foreach (string environment in environments)
                {
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(EnvironmentsKey + @"\" + environment))
                    {
                        key.SetValue("RoamingLocation", roamingLocation);
                        if (!DenyCompatibilityModuleReparation)
                            key.SetValue("CompatibilityModule", "1");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Updating the Dragon roaming settings failed.", ex);
            }
            return environments.Length > 0 ? RoamingResult.Success : RoamingResult.NoDragonEnvironment;
        }
    }
}
