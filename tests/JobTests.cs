#region Using Directives

using System;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;
using UT99RegFix.Src.Inc;
using Xunit;

#endregion

namespace UT99RegFix.Tests
{
    /// <summary>
    /// One test a job, through the program's own classes. Mono's registry is moved to a temporary
    /// folder; run under MONO_IOMAP=all and a display (xvfb-run), as the README says.
    /// </summary>
    public class JobTests
    {
        static JobTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", NewFolder());
        }

        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        static object Read(RegistryKey root, string key, string name)
        {
            using (RegistryKey k = root.OpenSubKey(key))
                return k == null ? null : k.GetValue(name);
        }

        [Fact]
        public void CreateSettings_WritesEveryEntryDerivedFromTheFolder()
        {
            new UT99Registry().CreateSettings(@"C:\UT");

            Assert.Equal(@"C:\UT", Read(Registry.LocalMachine, @"SOFTWARE\Unreal Technology\Installed Apps\UnrealTournament\", "Folder"));
            Assert.Equal(@"C:\UT\System\Setup.exe uninstall ""UnrealTournament""", Read(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\UnrealTournament\", "UninstallString"));
            Assert.Equal("", Read(Registry.ClassesRoot, @"unreal\", "URL Protocol"));
            Assert.Equal(@"C:\UT\System\UnrealTournament.exe ""%1""", Read(Registry.ClassesRoot, @"unreal\Shell\open\command\", ""));
            Assert.Equal(@"C:\UT\System\Setup.exe install ""%1""", Read(Registry.ClassesRoot, @"Unreal.Module\Shell\open\command\", ""));
            // Each extension names a class that has an open command.
            foreach (string extension in new[] { @".unr\", @".unreal\", @".umod\" })
            {
                string className = (string)Read(Registry.ClassesRoot, extension, "");
                Assert.NotNull(Read(Registry.ClassesRoot, className + @"\Shell\open\command\", ""));
            }
        }

        [Fact]
        public void SaveIsEnabledOnlyForAFolderHoldingTheGame()
        {
            string game = NewFolder();
            Directory.CreateDirectory(Path.Combine(game, "System"));
            File.WriteAllText(Path.Combine(game, "System", "UnrealTournament.exe"), "");

            using (frmMain form = new frmMain())
            {
                Control path = form.Controls["IDTxtPath"], save = form.Controls["IDBtnSave"];
                path.Text = game;
                Assert.True(save.Enabled);
                path.Text = NewFolder();
                Assert.False(save.Enabled);
            }
        }
    }
}
