using System;
using System.IO;
using Microsoft.Win32;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using Zentevik.GALNENIA.SpeechExec.SpeechExecConfigurationTool;
using Zentevik.GALNENIA.SpeechExec.SpeechExecConfigurationTool.Tracing;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Helpers
{
    /// <summary>
    /// Turns Dragon's UI tracking of applications on or off: a value named after the
    /// application under each installed environment's subkey UITracking, "1" on, "0" off.
    /// </summary>
    public static class DragonUITrackingManager
    {
        /// <summary>
        /// Sets UI tracking of one application in every installed Dragon environment.
        /// </summary>
        public static void SetUITrackingForAllInstalledDragonEnvironments(string applicationName, bool on)
        {
            Trace.LogEnter("DragonUITrackingManager", "SetUITrackingForAllInstalledDragonEnvironments", "{0}, {1}", applicationName, on);
            SetUITracking(new string[] { applicationName }, on);
        }

        /// <summary>
        /// Sets UI tracking of every application beside the tool in every installed Dragon environment.
        /// </summary>
        public static void SetUITrackingForAllInstalledDragonEnvironmentsInAllSeApplications(bool on)
        {
            Trace.LogEnter("DragonUITrackingManager", "SetUITrackingForAllInstalledDragonEnvironmentsInAllSeApplications", "{0}", on);
            SetUITracking(Array.ConvertAll(Directory.GetFiles(Program.AppPath, "*.exe"), Path.GetFileName), on);
        }

        private static void SetUITracking(string[] applicationNames, bool on)
        {
            ToolLogger.ClearLog();
            foreach (string environment in DragonWrapper.GetInstalledEnvironments())
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(DragonWrapper.EnvironmentsKey + @"\" + environment + @"\UITracking"))
                {
                    foreach (string applicationName in applicationNames)
                    {
                        key.SetValue(applicationName, on ? "1" : "0");
                        ToolLogger.Log(environment + ": " + applicationName + " UI tracking " + (on ? "on" : "off"));
                    }
                }
            }
        }
    }
}
