using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace PrideDor.Tests { internal static class Ejecucion {
    /// <summary>
    /// Runs the built PrideDor.exe under mono as the browser does, with these environment
    /// variables added, and returns its exit code and what it wrote.
    /// </summary>
    public static (int codigo, string salida) Correr(IDictionary<string, string> entorno, params string[] argumentos) {
        var inicio = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrideDor.exe") + "\" " + string.Join(" ", argumentos)) { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
        foreach (var variable in entorno ?? new Dictionary<string, string>()) inicio.EnvironmentVariables[variable.Key] = variable.Value;
        using (var proceso = Process.Start(inicio)) {
            string salida = proceso.StandardOutput.ReadToEnd(); proceso.WaitForExit();
            return (proceso.ExitCode, salida);
        }
    }
}}
