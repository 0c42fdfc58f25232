/*
 * Runs one configuration command chosen by args[0] and reports the outcome only through the
 * process exit code. Main checks the argument count for each command, then toggles Dragon UI
 * tracking, updates the dictation XML, writes a string under HKEY_LOCAL_MACHINE, or shows a
 * progress form whose SecondPaint handler performs the roaming update. The roaming location
 * reaches that handler through the static roamingLocation field. Exit code 1 marks a wrong
 * argument count, 2 an unknown command, 3 a failed operation, and 500 or 502 a failed roaming
 * update.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Zentevik.GALNENIA.SpeechExec.Common.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;
using System.Threading;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.SpeechExecConfigurationTool.Tracing;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Microsoft.Win32;

namespace Zentevik.GALNENIA.SpeechExec.SpeechExecConfigurationTool
{
    public static class Program
    {
        public readonly static string AppName = Path.GetFileName(Assembly.GetAssembly(typeof(Program)).Location);
        public readonly static string AppPath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(Program)).Location);

        public const string SetLocalMachineRegistryValue = "SetLocalMachineRegistryValue";

        private static void Main(string[] args)
        {
            // Environment.Exit ends the process, so the switch below never reads args[0] from an
            // empty array.
            if (args == null || args.Length == 0)
            {
                Trace.LogError("Arguments is null or number of arguments are invalid. Need more than one argument.");
                Environment.Exit(1);
            }

            try
            {
                string argFormat = "";
                // Builds one placeholder per argument; two arguments give "args[0] : {0}, args[1]
                // : {1}, " and Substring drops the trailing comma and space. The string array is
                // passed as the params array, so each element fills its placeholder.
                for (int i = 0; i < args.Length; i++) { argFormat = argFormat + "args[" + i + "] : {" + i + "}, "; }
                argFormat = argFormat.Substring(0, argFormat.Length - 2);
                Trace.LogDebug("SpeechExecConfigurationTool.Main " + argFormat, args);
            }
            catch
            {
            }
            

            switch (args[0])
            {
                case "TurnOnDragonUITracking":
                case "TurnOffDragonUITracking":
                    // The flag passed below is true only for the turn-on command, because
                    // CompareTo returns 0 on equal strings.
                    if (args.Length != 2)
                    {
                        Trace.LogError("Number of arguments(" + args.Length.ToString() + ") are invalid. Need exactly 2 arguments.");
                        Environment.Exit(1);
                    }

                    try
                    {
                        DragonUITrackingManager.SetUITrackingForAllInstalledDragonEnvironments(args[1], args[0].CompareTo("TurnOnDragonUITracking") == 0);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogError(ex);
                        Environment.Exit(3);
                    }
                    break;
                // No argument count check here, and an exception from this call is not caught.
                case "TURN_OFF_DRAGON_UITRACKING_FOR_ALL_INSTALLED_DRAGON":
                    DragonUITrackingManager.SetUITrackingForAllInstalledDragonEnvironmentsInAllSeApplications(false);
                    break;
                case "UpdateDictPropConfXml":
                    string filePath = null;
                    string langID = null;
                    // Exit(1) in the else branch ends the process, so the update below never runs
                    // with a null path or language.
                    if (args.Length == 3)
                    {
                        filePath = args[1];
                        langID = args[2];
                    }
                    else
                    {
                        Trace.LogError("Number of arguments(" + args.Length.ToString() + ") are invaid. Need exactly 3 arguments.");
                        Environment.Exit(1);
                    }
                    XmlUpdater.UpdateDictationPropertyConfigXml(filePath, langID);
                    break;
                case "ChangeRoamingSettings":
                    if (args.Length != 3)
                    {
                        Trace.LogError("Number of arguments(" + args.Length.ToString() + ") are invaid. Need exactly 3 arguments.");
                        Environment.Exit(1);
                    }
                    // args[1] is the roaming location and args[2] the UI culture; a culture
                    // failure is only logged and the update still goes ahead.
                    try
                    {
                        // THis will be used for localized string in the progress bar
                        Thread.CurrentThread.CurrentUICulture = CultureInfoManager.getCultureInfo(args[2]);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogError(ex);
                    }

                    // Must be stored before Application.Run, since dlg_SecondPaint reads this
                    // field instead of taking a parameter.
                    roamingLocation = args[1];

                    FrmProgressForm dlg = new FrmProgressForm();
                    dlg.StartPosition = FormStartPosition.CenterScreen;
                    dlg.SecondPaint += new EventHandler(dlg_SecondPaint);

                    // Blocks in the form's message loop; once the handler runs it ends the
                    // process, so the break below is reached only if it never runs.
                    Application.Run(dlg);
                    break;
                case SetLocalMachineRegistryValue:
                    if (args.Length != 4)
                    {
                        Trace.LogError("Number of arguments(" + args.Length.ToString() + ") are invaid. Need exactly 4 arguments.");
                        Environment.Exit(1);
                    }

                    string subKey = args[1];
                    string name = args[2];
                    string value = args[3];

                    try
                    {
                        // CreateSubKey opens the subkey or creates it, then the value is stored as
                        // a string; any failure, such as lacking write rights on
                        // HKEY_LOCAL_MACHINE, exits with code 3.
                        RegistryKey rkey = Registry.LocalMachine.CreateSubKey(subKey);
                        rkey.SetValue(name, value);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogError(ex);
                        Environment.Exit(3);
                    }
                    break;
                default:
                    {
                        // An unknown command uses exit code 2, distinct from the count errors that
                        // use 1.
                        Trace.LogError("Arguments[0] is invalid. (" + args[0] + ")");
                        Environment.Exit(2);

                    }
                    break;
            }
        }

        /// <summary>
        /// Empty until the ChangeRoamingSettings branch sets it.
        /// </summary>
        private static string roamingLocation = "";

        // The method runing inside modal dialog
        private static void dlg_SecondPaint(object sender, EventArgs e)
        {
            // Every path through this handler calls Environment.Exit, whether the update succeeds
            // or throws.
            try
            {
                //This is needed to update the UI, otherwise the progress dialog may freeze
                Application.DoEvents();

                DragonWrapper.DenyCompatibilityModuleReparation = true; //we do not want to change these settings in the Silent Dragon Install      
                // The wrapper's result becomes the exit code directly, so its numeric values are
                // what the caller of this tool sees.
                int nReturnCode = (int)SingletonManager.DragonWrapper.UpdateRoamingSettings(roamingLocation);
                Environment.Exit(nReturnCode);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);

                // Denied access exits with 502; any other failure, including one without an inner
                // exception, exits with 500.
                if (ex.InnerException != null && ex.InnerException is UnauthorizedAccessException)
                    Environment.Exit(502);
                else
                    Environment.Exit(500);
            }
        }
    }
}
