/*
 * Runs the built configuration tool as a child mono process, one command per run, and checks its
 * exit codes, registry writes and log files. Each test instance gets a random temp root that holds
 * a private HOME and mono registry, and Run points the child process at them. RegistryValue and
 * Log read what mono and the tool leave under that root, and Dispose removes it. Commands that act
 * on every Dragon environment need those environments seeded through the tool first.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using Xunit;

namespace Zentevik.GALNENIA.SpeechExec.Tests
{
    /// <summary>
    /// Runs the built tool with mono, as an installer does, with its own HOME and machine registry.
    /// </summary>
    public class ToolTests : IDisposable
    {
        /// <summary>
        /// Goes five levels up from the test output folder, then into the tool's Debug net48 build,
        /// so the tool must be built before these tests run.
        /// </summary>
        private static readonly string ToolPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
            "../../../../../src/SpeechExecConfigurationTool/bin/Debug/net48/SpeechExecConfigurationTool.exe"));
        private const string Environments = @"SOFTWARE\Dragon\Environments\";
        /// <summary>
        /// xUnit creates one instance per test, so each test gets a fresh random root and never
        /// sees another test's registry or logs.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        private int Run(params string[] args)
        {
            // Each argument is wrapped in single quotes so that a path such as \\server\roaming
            // reaches the tool as one argument. No argument may itself contain a single quote.
            ProcessStartInfo start = new ProcessStartInfo("mono", "'" + ToolPath + "' " + string.Join(" ", args.Select(a => "'" + a + "'")));
            start.UseShellExecute = false;
            start.EnvironmentVariables["HOME"] = Path.Combine(root, "home");
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(root, "reg");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // With XDG_CONFIG_HOME removed, the tool's config folder falls under the private HOME
            // at .config, which is where Log reads.
            start.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            Directory.CreateDirectory(Path.Combine(root, "home"));
            using (Process process = Process.Start(start))
            {
                // A tool still running after 60 seconds fails the test instead of hanging it.
                Assert.True(process.WaitForExit(60000));
                return process.ExitCode;
            }
        }

        private string RegistryValue(string subKey, string name)
        {
            // Mono stores each registry key as a folder of lowercased names holding a values.xml
            // file. For example, SOFTWARE\Test maps to reg/LocalMachine/software/test/values.xml.
            // An unwritten key or a missing value name yields null.
            string file = Path.Combine(root, "reg", "LocalMachine", subKey.ToLowerInvariant().Replace('\\', '/'), "values.xml");
            if (!File.Exists(file))
                return null;
            return XDocument.Load(file).Root.Elements("value").Where(v => (string)v.Attribute("name") == name).Select(v => v.Value).FirstOrDefault();
        }

        private string Log(string fileName)
        {
            return File.ReadAllText(Path.Combine(root, "home", ".config", "Zentevik Speech", "SpeechExec", "Logging", fileName));
        }

        /// <summary>
        /// Writing a Version value under 15 and 16 creates the two environment keys that the Dragon
        /// commands act on.
        /// </summary>
        private void AddDragonEnvironments()
        {
            Assert.Equal(0, Run("SetLocalMachineRegistryValue", Environments + "15", "Version", "15"));
            Assert.Equal(0, Run("SetLocalMachineRegistryValue", Environments + "16", "Version", "16"));
        }

        [Fact]
        public void ArgumentErrorsExitWithOneOrTwo()
        {
            // No arguments, or too few for a known command, give exit code 1. An unknown command
            // gives 2 and is traced as an invalid first argument.
            Assert.Equal(1, Run());
            Assert.Equal(1, Run("TurnOnDragonUITracking"));
            Assert.Equal(1, Run("UpdateDictPropConfXml", "file.xml"));
            Assert.Equal(2, Run("Unknown"));
            Assert.Contains("Arguments[0] is invalid. (Unknown)", Log("SpeechExecConfigurationTool.trace.log"));
        }

        [Fact]
        public void SetLocalMachineRegistryValueWritesString()
        {
            Assert.Equal(0, Run("SetLocalMachineRegistryValue", @"SOFTWARE\Test", "Name", "Value"));
            Assert.Equal("Value", RegistryValue(@"SOFTWARE\Test", "Name"));
        }

        [Fact]
        public void UITrackingTurnsOnThenOffInEveryEnvironment()
        {
            Assert.Equal(0, Run("TurnOnDragonUITracking", "Editor.exe"));
            // Before any environment exists, the command still succeeds but must not create the
            // Dragon key.
            Assert.False(Directory.Exists(Path.Combine(root, "reg", "LocalMachine", "software", "dragon")));

            AddDragonEnvironments();
            Assert.Equal(0, Run("TurnOnDragonUITracking", "Editor.exe"));
            Assert.Equal("1", RegistryValue(Environments + @"15\UITracking", "Editor.exe"));
            Assert.Equal("1", RegistryValue(Environments + @"16\UITracking", "Editor.exe"));
            Assert.Equal(0, Run("TurnOffDragonUITracking", "Editor.exe"));
            Assert.Equal("0", RegistryValue(Environments + @"15\UITracking", "Editor.exe"));
            Assert.Equal("0", RegistryValue(Environments + @"16\UITracking", "Editor.exe"));

            // After turning tracking on and then off, the log holds off lines for both
            // environments and no "UI tracking on" text.
            string log = Log("SpeechExecConfigurationTool.log");
            Assert.Contains("15: Editor.exe UI tracking off", log);
            Assert.Contains("16: Editor.exe UI tracking off", log);
            Assert.DoesNotContain("UI tracking on", log);
        }

        [Fact]
        public void TurnOffForAllInstalledDragonCoversEveryExeBesideTheTool()
        {
            AddDragonEnvironments();
            Assert.Equal(0, Run("TURN_OFF_DRAGON_UITRACKING_FOR_ALL_INSTALLED_DRAGON"));
            // The tool's own exe is among the files found, so its name must be set to 0 as well.
            foreach (string exe in Directory.GetFiles(Path.GetDirectoryName(ToolPath), "*.exe"))
            {
                Assert.Equal("0", RegistryValue(Environments + @"15\UITracking", Path.GetFileName(exe)));
                Assert.Equal("0", RegistryValue(Environments + @"16\UITracking", Path.GetFileName(exe)));
            }
        }

        [Fact]
        public void UpdateDictPropConfXmlMergesTheLanguageDefaults()
        {
            string file = Path.Combine(root, "conf.xml");
            Directory.CreateDirectory(root);
            File.WriteAllText(file, "<DictationPropertyConfigs><PropertyConfig Name=\"Author\" DisplayName=\"Author\" />"
                + "<PropertyConfig Name=\"Own\" DisplayName=\"Mine\" /></DictationPropertyConfigs>");

            Assert.Equal(0, Run("UpdateDictPropConfXml", file, "1031"));
            string[] entries = XDocument.Load(file).Root.Elements("PropertyConfig")
                .Select(e => (string)e.Attribute("Name") + "=" + (string)e.Attribute("DisplayName")).ToArray();
            // The merge for 1031 gives the known Author entry its localized DisplayName and leaves
            // the custom Own entry alone. It then appends the missing WorkType and Comment entries
            // in that order.
            Assert.Equal(new[] { "Author=Autor", "Own=Mine", "WorkType=Arbeitstyp", "Comment=Kommentar" }, entries);

            string merged = File.ReadAllText(file);
            // An unknown language leaves the file byte-for-byte unchanged, and a missing file is
            // not created. Malformed XML gives exit code 3, with the exception in the trace log.
            Assert.Equal(0, Run("UpdateDictPropConfXml", file, "9999"));
            Assert.Equal(merged, File.ReadAllText(file));
            Assert.Equal(0, Run("UpdateDictPropConfXml", Path.Combine(root, "missing.xml"), "1031"));
            Assert.False(File.Exists(Path.Combine(root, "missing.xml")));

            File.WriteAllText(file, "<DictationPropertyConfigs>");
            Assert.Equal(3, Run("UpdateDictPropConfXml", file, "1031"));
            Assert.Contains("XmlException", Log("SpeechExecConfigurationTool.trace.log"));
        }

        [Fact]
        public void ChangeRoamingSettingsWritesEveryEnvironment()
        {
            // Without any Dragon environment, the command fails with exit code 1.
            Assert.Equal(1, Run("ChangeRoamingSettings", @"\\server\roaming", "1031"));

            AddDragonEnvironments();
            Assert.Equal(0, Run("ChangeRoamingSettings", @"\\server\roaming", "1031"));
            Assert.Equal(@"\\server\roaming", RegistryValue(Environments + "15", "RoamingLocation"));
            Assert.Equal(@"\\server\roaming", RegistryValue(Environments + "16", "RoamingLocation"));
            Assert.Null(RegistryValue(Environments + "15", "CompatibilityModule"));
            // Loads the tool assembly to confirm it carries the German PleaseWait resource that
            // the progress form displays.
            ResourceManager resources = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Common.Resources.Strings", Assembly.LoadFrom(ToolPath));
            Assert.Equal("Bitte warten...", resources.GetString("PleaseWait", new CultureInfo(1031)));

            // An unparsable language is traced but not fatal, and the roaming location is still
            // written.
            Assert.Equal(0, Run("ChangeRoamingSettings", @"\\server\other", "xx-bad"));
            Assert.Contains("xx-bad", Log("SpeechExecConfigurationTool.trace.log"));
            Assert.Equal(@"\\server\other", RegistryValue(Environments + "16", "RoamingLocation"));
        }
    }
}
