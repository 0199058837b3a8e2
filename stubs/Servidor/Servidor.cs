// Stand-in for the verification server's EquipoVerificar.ashx, for trying PrideDor on this machine:
// Servidor.exe <prefijo> <identificador> <reto>... answers 204 once for each pending challenge sent
// with the authorized identifier.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;

namespace Servidor { internal static class Programa {
    private static void Main(string[] args) {
        string autorizado = args[1];
        var pendientes = new HashSet<string>(args.Skip(2).Select(r => r.ToLowerInvariant()));
        string ruta = new Uri(new Uri(args[0]), "EquipoVerificar.ashx").AbsolutePath;
        var oyente = new HttpListener();
        oyente.Prefixes.Add(args[0]);
        oyente.Start();
        while (true) {
            var contexto = oyente.GetContext();
            string reto = null, identificador = null;
            int estado = 404;
            if (contexto.Request.HttpMethod == "POST" && contexto.Request.Url.AbsolutePath == ruta) {
                try {
                    using (var lector = new StreamReader(contexto.Request.InputStream)) {
                        var cuerpo = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(lector.ReadToEnd());
                        reto = cuerpo["reto"] as string; identificador = cuerpo["identificador"] as string;
                    }
                    // An unknown or used challenge is 410 before the identifier is looked at.
                    estado = !pendientes.Contains(reto ?? "") ? 410 : identificador != autorizado ? 403 : 204;
                    if (estado == 204) pendientes.Remove(reto);
                } catch (Exception) {
                    // A body that is not the JSON object the program sends.
                    estado = 400;
                }
            }
            Console.WriteLine($"{reto} {identificador} {estado}");
            contexto.Response.StatusCode = estado;
            contexto.Response.Close();
        }
    }
}}
