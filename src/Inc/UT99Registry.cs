/*
 * Writes the Windows registry entries that link a game folder to the system. These are an install
 * record (folder and version) and an uninstall entry under LocalMachine, the unreal: URL protocol,
 * the Unreal.Link, Unreal.Map and Unreal.Module file types, and the .unr, .unreal and .umod
 * extensions under ClassesRoot. Each file or icon string is built by appending a fixed relative
 * path such as \System\UnrealTournament.exe to Path, so Path should name the folder without a
 * trailing backslash.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using Microsoft.Win32;

#endregion

namespace UT99RegFix.Src.Inc
{
    /// <summary>
    /// Holds no state, so each call rebuilds every entry from its argument alone.
    /// </summary>
    public class UT99Registry
    {
        /// <summary>
        /// Path is not checked here; the caller validates it. Any registry exception, such as a
        /// denied write, propagates to the caller, and values written before it stay in place.
        /// </summary>
        public void CreateSettings(string Path)
        {
            // Create UT99 key value
            RegistryKey KeyUT99 = null;
            // CreateSubKey opens the key if it exists and creates it otherwise, so running this
            // again overwrites values rather than failing.
            KeyUT99 = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Unreal Technology\Installed Apps\UnrealTournament\");
            KeyUT99.SetValue("Folder", Path);
            // Passing a string stores the version as text, not as a number.
            KeyUT99.SetValue("Version", "436");

            // Create Windows Unistall key value
            KeyUT99 = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\UnrealTournament\");
            KeyUT99.SetValue("DisplayName", "Unreal Tournament");
            // Example: with Path C:\UT this is "C:\UT\System\Setup.exe" uninstall
            // "UnrealTournament".
            KeyUT99.SetValue("UninstallString", "\"" + Path + "\\System\\Setup.exe\" uninstall \"UnrealTournament\"");
            // Example: with Path C:\UT the uninstaller icon is C:\UT\Help\Unreal.ico.
            KeyUT99.SetValue("DisplayIcon", Path + "\\Help\\Unreal.ico");

            // Create Unreal - protocol
            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"unreal\");
            // The empty value name writes the key's default value.
            KeyUT99.SetValue("", "URL:Unreal Tournament Protocol");
            // An empty "URL Protocol" value marks the key as a URL scheme, so unreal: links are
            // sent to the open command below.
            KeyUT99.SetValue("URL Protocol", "");
            KeyUT99.Close();
            KeyUT99 = null;

            // Same icon file as the uninstall entry.
            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"unreal\DefaultIcon\");
            KeyUT99.SetValue("", Path + "\\Help\\Unreal.ico");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"unreal\Shell\");
            KeyUT99.SetValue("", "open");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"unreal\Shell\open\");
            // The & marks the following letter as the menu access key.
            KeyUT99.SetValue("", "&Play this Unreal level");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"unreal\Shell\open\command\");
            // The executable is quoted, so a Path with spaces still names it and %1 stays its only
            // argument.
            KeyUT99.SetValue("", "\"" + Path + "\\System\\UnrealTournament.exe\" \"%1\"");

            // Create Unreal.Link
            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Link\");
            // The Link, Map and Module file types repeat the protocol's layout: a description, an
            // icon, open as the default verb, and a command.
            KeyUT99.SetValue("", "Unreal Link");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Link\DefaultIcon\");
            KeyUT99.SetValue("", Path + "\\Help\\Unreal.ico");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Link\Shell\");
            KeyUT99.SetValue("", "open");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Link\Shell\open\");
            KeyUT99.SetValue("", "&Play this Unreal level");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Link\Shell\open\command\");
            KeyUT99.SetValue("", "\"" + Path + "\\System\\UnrealTournament.exe\" \"%1\"");

            // Create Unreal.Map
            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Map\");
            KeyUT99.SetValue("", "Unreal Map");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Map\DefaultIcon\");
            KeyUT99.SetValue("", Path + "\\Help\\Unreal.ico");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Map\Shell\");
            KeyUT99.SetValue("", "open");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Map\Shell\open\");
            KeyUT99.SetValue("", "&Play this Unreal level");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Map\Shell\open\command\");
            KeyUT99.SetValue("", "\"" + Path + "\\System\\UnrealTournament.exe\" \"%1\"");

            // Create Unreal Module
            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Module\");
            KeyUT99.SetValue("", "Unreal Module");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Module\DefaultIcon\");
            KeyUT99.SetValue("", Path + "\\Help\\Unreal.ico");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Module\Shell\");
            KeyUT99.SetValue("", "open");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Module\Shell\open\");
            // Unlike the other types, modules open with Setup.exe install instead of starting the
            // game.
            KeyUT99.SetValue("", "&Install this Unreal module");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@"Unreal.Module\Shell\open\command\");
            KeyUT99.SetValue("", "\"" + Path + "\\System\\Setup.exe\" install \"%1\"");

            // Load ext. associatios
            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@".unr\");
            // Each extension's default value must match a file-type key name created above
            // exactly, or the extension is left without an icon or open command.
            KeyUT99.SetValue("", "Unreal.Map");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@".unreal\");
            KeyUT99.SetValue("", "Unreal.Link");

            KeyUT99 = Registry.ClassesRoot.CreateSubKey(@".umod\");
            KeyUT99.SetValue("", "Unreal.Module");
        }
    }
}
