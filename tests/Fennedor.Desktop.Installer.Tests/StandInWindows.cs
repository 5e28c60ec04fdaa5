using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Fennedor.Desktop.Installer;
using Microsoft.Win32;

/// <summary>
/// Keeps this test process's registry (Mono's, under MONO_REGISTRY_PATH) and LocalApplicationData
/// in a fresh temp folder, registers products there, and drives the wizard's private steps.
/// </summary>
static class StandInWindows
{
    const string UninstallKey = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";

    public static readonly string Root = Path.Combine(Path.GetTempPath(), "fennedor-tests-" + Guid.NewGuid().ToString("N"));

    public static readonly string StandIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WindowsStandIn.exe");

    static StandInWindows()
    {
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
        Registry.LocalMachine.CreateSubKey(UninstallKey).Dispose();
    }

    /// <summary>
    /// Removes every registered product. Mono keeps the values of a key it has read, so each
    /// registration uses a new key name with the product's prefix.
    /// </summary>
    public static void Reset()
    {
        using (var key = Registry.LocalMachine.OpenSubKey(UninstallKey))
        {
            foreach (var name in key.GetSubKeyNames())
            {
                Directory.Delete(Path.Combine(Root, "registry", "LocalMachine", (UninstallKey + name).ToLowerInvariant().Replace('\\', '/')), true);
            }
        }
    }

    /// <summary>
    /// The uninstall string names the stand-in by its path, or, quoted, by a copy of it under a
    /// folder whose name holds a space, as under the program files folder.
    /// </summary>
    public static void Register(string guid, string version, string uninstallGuid = null, bool quoted = false)
    {
        string name = guid.Substring(0, 14) + Guid.NewGuid().ToString("B").Substring(14).ToUpperInvariant();
        string program = StandIn;
        if (quoted)
        {
            program = Path.Combine(Root, "Program Files", "FENNEDOR", "uninstall.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(program));
            File.Copy(StandIn, program, true);
            program = "\"" + program + "\"";
        }
        using (var key = Registry.LocalMachine.CreateSubKey(UninstallKey + name))
        {
            key.SetValue("DisplayVersion", version);
            key.SetValue("UninstallString", program + " /X" + (uninstallGuid ?? name));
        }
    }

    public static MainForm ShowWizard()
    {
        var form = new MainForm();
        form.Show();
        Pump(() => Field<InstallerSteps>(form, "_currentStep") != InstallerSteps.None);
        return form;
    }

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }

    public static object Call(object target, string name, Type type = null)
    {
        return (type ?? target.GetType()).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(target, null);
    }

    /// <summary>
    /// Runs the wizard's current step as its Next button does; gives the error it shows, or null.
    /// </summary>
    public static Exception ExecuteCurrentStep(MainForm form)
    {
        var task = (Task)Call(form, "ExecuteCurrentStep");
        Pump(() => task.IsCompleted);
        return task.Exception?.InnerException;
    }

    /// <summary>
    /// Runs the window's messages until done, so the controls' Invoke calls and awaits go on.
    /// </summary>
    public static void Pump(Func<bool> done)
    {
        var until = DateTime.UtcNow.AddSeconds(30);
        while (!done())
        {
            if (DateTime.UtcNow > until)
            {
                throw new TimeoutException();
            }
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }
}
