/*
 * Runs the program's entry point in-process through reflection, recording and closing each window
 * from an idle handler so Main returns, then checks exit codes and windows for each argument. One
 * test instead runs a lone copy of the exe under mono and sends Return through xdotool.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class ProgramTests
{
    static readonly Assembly Exe = Assembly.Load("Program");

    // Runs Main as the runtime does and returns its exit code; each window that opens is noted and closed.
    static int Run(List<string> seen, params string[] args)
    {
        EventHandler close = (s, e) =>
        {
            // Idle fires when the message loop is waiting, so closing the first open form ends
            // Application.Run and lets Main return.
            if (Application.OpenForms.Count > 0)
            {
                Form form = Application.OpenForms[0];
                seen.Add(form.Text);
                form.Close();
            }
        };
        Application.Idle += close;
        try
        {
            return (int)Exe.EntryPoint.Invoke(null, new object[] { args });
        }
        finally
        {
            // Unhooking keeps later runs from recording or closing windows through this list.
            Application.Idle -= close;
        }
    }

    [Fact]
    public void ExitCodes()
    {
        var seen = new List<string>();
        Assert.Equal(1, Run(seen));
        Assert.Equal(0, Run(seen, "other"));
        Assert.Empty(seen);
    }

    [Fact]
    public void LicenseRunsWizard()
    {
        var seen = new List<string>();
        Assert.Equal(0, Run(seen, "license"));
        Assert.Equal(new[] { "Registration wizard (stand-in)" }, seen);
        // Main left the resolve handler on: a name that probing misses loads the dll beside the exe.
        Assert.NotNull(Assembly.Load("ITHit.WebDAV.Server.Wizard.Localized"));
    }

    [Fact]
    public void MissingWizardShowsError()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        string exe = Path.Combine(dir, "Program.exe");
        // Only the exe is copied, so no wizard dll lies beside it.
        File.Copy(Exe.Location, exe);
        using (Process p = Process.Start("mono", "\"" + exe + "\" license"))
        {
            // Still running after five seconds means it is waiting on input; Return then lets it
            // exit with code 0.
            Assert.False(p.WaitForExit(5000));
            Process.Start("xdotool", "key Return").WaitForExit();
            Assert.True(p.WaitForExit(10000));
            Assert.Equal(0, p.ExitCode);
        }
    }
}
