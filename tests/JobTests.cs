/*
 * Runs the program's main form and registry class against a Mono registry redirected to a fresh
 * temporary folder. The static constructor sets that folder before any test body runs. The helpers
 * make empty folders or fake game folders and read single registry values. One test first blocks
 * the LocalMachine store to check that Save shows an error box instead of crashing, then frees it
 * and checks every entry written for a fixed folder. The other checks that Save follows whether
 * the typed folder holds the game.
 */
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
            // Set once per test run, so every registry access in these tests uses this fresh,
            // empty store.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", NewFolder());
        }

        static string NewFolder()
        {
            // The "N" format gives 32 hex digits without hyphens, so each call yields a new folder
            // name.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        static string GameFolder()
        {
            string game = NewFolder();
            Directory.CreateDirectory(Path.Combine(game, "System"));
            // Only the file's presence matters here; it is left empty.
            File.WriteAllText(Path.Combine(game, "System", "UnrealTournament.exe"), "");
            return game;
        }

        static object Read(RegistryKey root, string key, string name)
        {
            // OpenSubKey returns null for a missing key, so Read yields null instead of throwing,
            // and the key is disposed afterwards.
            using (RegistryKey k = root.OpenSubKey(key))
                return k == null ? null : k.GetValue(name);
        }

        [Fact]
        public void CreateSettings_WritesEveryEntryDerivedFromTheFolder()
        {
            // A store that can't be written (as without administrator rights) makes Save show an
            // error, not crash; this runs before anything else here opens the registry.
            string blocked = Path.Combine(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"), "LocalMachine");
            // A plain file where the LocalMachine store would go keeps that store from being
            // created as a folder.
            File.WriteAllText(blocked, "");
            using (frmMain form = new frmMain())
            using (Timer timer = new Timer())
            {
                string caption = null;
                timer.Tick += delegate
                {
                    // Each tick takes the newest open form; if it isn't the main form it is the
                    // message box, so its caption is kept and it is closed, letting PerformClick
                    // return.
                    Form box = Application.OpenForms[Application.OpenForms.Count - 1];
                    if (box != form) { caption = box.Text; box.Close(); }
                };
                timer.Start();
                form.Show();
                form.Controls["IDTxtPath"].Text = GameFolder();
                ((Button)form.Controls["IDBtnSave"]).PerformClick();
                Assert.Equal("Error", caption);
            }
            // Freed so that CreateSettings below can write to LocalMachine.
            File.Delete(blocked);

            new UT99Registry().CreateSettings(@"C:\Unreal Tournament");

            Assert.Equal(@"C:\Unreal Tournament", Read(Registry.LocalMachine, @"SOFTWARE\Unreal Technology\Installed Apps\UnrealTournament\", "Folder"));
            // The paths are quoted because the folder contains a space.
            Assert.Equal(@"""C:\Unreal Tournament\System\Setup.exe"" uninstall ""UnrealTournament""", Read(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\UnrealTournament\", "UninstallString"));
            Assert.Equal("", Read(Registry.ClassesRoot, @"unreal\", "URL Protocol"));
            Assert.Equal(@"""C:\Unreal Tournament\System\UnrealTournament.exe"" ""%1""", Read(Registry.ClassesRoot, @"unreal\Shell\open\command\", ""));
            Assert.Equal(@"""C:\Unreal Tournament\System\Setup.exe"" install ""%1""", Read(Registry.ClassesRoot, @"Unreal.Module\Shell\open\command\", ""));
            // Each extension names a class that has an open command.
            foreach (string extension in new[] { @".unr\", @".unreal\", @".umod\" })
            {
                string className = (string)Read(Registry.ClassesRoot, extension, "");
                // A missing class leaves className null, which concatenates to just the suffix, so
                // Read returns null and the assertion fails.
                Assert.NotNull(Read(Registry.ClassesRoot, className + @"\Shell\open\command\", ""));
            }
        }

        [Fact]
        public void SaveIsEnabledOnlyForAFolderHoldingTheGame()
        {
            using (frmMain form = new frmMain())
            {
                Control path = form.Controls["IDTxtPath"], save = form.Controls["IDBtnSave"];
                path.Text = GameFolder();
                Assert.True(save.Enabled);
                // A new empty folder has no System\UnrealTournament.exe, so Save must turn off
                // again.
                path.Text = NewFolder();
                Assert.False(save.Enabled);
            }
        }
    }
}
