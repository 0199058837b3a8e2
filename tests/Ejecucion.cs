using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace PrideDor.Tests { internal static class Ejecucion {
    public const string Reto = "0123456789abcdef0123456789abcdef0123456789abcdef0123456789abcdef";
    public const string MachineGuid = "6f1c1d2e-3a4b-4c5d-8e9f-0a1b2c3d4e5f";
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
    /// <summary>
    /// Runs the program with the challenge's link in upper case against a server on 127.0.0.1 that answers
    /// with this status (null: nothing listens), the SMBIOS UUID and Mono's MachineGuid given where not null;
    /// returns the exit code, what the program wrote and the body the server got.
    /// </summary>
    public static (int codigo, string salida, string cuerpo) Verificar(int? estado, string uuid, string machineGuid) {
        string carpeta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), registro = Path.Combine(carpeta, "LocalMachine", "software", "microsoft", "cryptography");
        Directory.CreateDirectory(registro);
        if (machineGuid != null) File.WriteAllText(Path.Combine(registro, "values.xml"), $"<values><value name=\"MachineGuid\" type=\"string\">{machineGuid}</value></values>");
        if (uuid != null) File.WriteAllText(Path.Combine(carpeta, "uuid"), uuid + "\n");
        var libre = new TcpListener(IPAddress.Loopback, 0); libre.Start();
        int puerto = ((IPEndPoint)libre.LocalEndpoint).Port; libre.Stop();
        string cuerpo = null;
        try {
            using (var oyente = new HttpListener()) {
                oyente.Prefixes.Add($"http://127.0.0.1:{puerto}/");
                if (estado != null) { oyente.Start(); Task.Run(() => { var contexto = oyente.GetContext(); cuerpo = new StreamReader(contexto.Request.InputStream).ReadToEnd(); contexto.Response.StatusCode = estado.Value; contexto.Response.Close(); }); }
                var resultado = Correr(new Dictionary<string, string> { ["MONO_REGISTRY_PATH"] = carpeta, ["PRODUCT_UUID_FILE"] = Path.Combine(carpeta, "uuid"), ["VERIFICACION_URL"] = $"http://127.0.0.1:{puerto}/EquipoVerificar.ashx" }, "solrevex-token://verificar/" + Reto.ToUpperInvariant());
                return (resultado.codigo, resultado.salida, cuerpo);
            }
        } finally { Directory.Delete(carpeta, true); }
    }
}}
