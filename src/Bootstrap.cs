using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

/// <summary>
/// Restarts the app after an update so that new code and resources take effect: starts the
/// same program with the same arguments and quits this one.
/// </summary>
public static class Bootstrap
{
    public static void reboot_app()
    {
        string[] args = Environment.GetCommandLineArgs();
        string host = Environment.ProcessPath;
        var psi = new ProcessStartInfo(host) { UseShellExecute = false };
        bool viaDotnet = Path.GetFileNameWithoutExtension(host).Equals("dotnet", StringComparison.OrdinalIgnoreCase);
        for (int i = viaDotnet ? 0 : 1; i < args.Length; i++)
        {
            psi.ArgumentList.Add(args[i]);
        }
        Process.Start(psi);
        Application.Quit();
    }
}
