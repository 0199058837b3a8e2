/*
 * Posts the challenge, fingerprint and program version as JSON. It maps the HTTP status to a
 * Spanish user message and returns both. Redirects are not followed, so a 3xx gets the generic
 * message. TLS 1.2 is set process-wide on first use of the type.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace PrideDor { internal static class VerificadorApi {
    // VERIFICACION_URL, where it is set, points the request at another server.
    private static readonly Uri Endpoint = new Uri(Environment.GetEnvironmentVariable("VERIFICACION_URL") ?? "https://verificacion.example/EquipoVerificar.ashx");
    /// <summary>
    /// A single shared client is reused. Exceeding its twelve-second timeout throws, which Main
    /// turns into exit code 2.
    /// </summary>
    private static readonly HttpClient Cliente = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(12) };
    static VerificadorApi() { ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12; }
    public static async Task<(int estado, string mensaje)> EnviarAsync(string reto, string huella, CancellationToken cancelar) {
        // Drops build metadata after '+', so "1.4.2+abc" gives "1.4.2". Without the attribute, it
        // falls back to "0.1.0".
        string version = typeof(VerificadorApi).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion.Split('+')[0] ?? "0.1.0";
        // The version field names the fingerprint scheme, while pcversion carries the program
        // version.
        var json = new JavaScriptSerializer().Serialize(new { reto, identificador = huella, version = "uuid-v1", pcversion = version });
        using (var solicitud = new HttpRequestMessage(HttpMethod.Post, Endpoint) { Content = new StringContent(json, Encoding.UTF8, "application/json") })
        using (var respuesta = await Cliente.SendAsync(solicitud, HttpCompletionOption.ResponseHeadersRead, cancelar)) {
            string mensaje = respuesta.StatusCode == HttpStatusCode.NoContent ? "Verificación aprobada. Regresa al navegador para iniciar sesión." :
                respuesta.StatusCode == HttpStatusCode.Forbidden ? "El equipo no está autorizado. Regresa al navegador." :
                respuesta.StatusCode == HttpStatusCode.Gone ? "El intento venció o ya se usó. Inicia una nueva verificación desde la web." :
                respuesta.StatusCode == HttpStatusCode.UpgradeRequired ? "Actualiza PrideDor desde la página de acceso." :
                respuesta.StatusCode == (HttpStatusCode)429 ? "Demasiados intentos. Espera antes de volver a verificar." :
                respuesta.StatusCode == HttpStatusCode.NotFound ? "La ruta de verificación aún no está disponible en el servidor." :
                "El servidor no pudo verificar el equipo. Regresa al navegador.";
            // The caller treats only 204 as approval.
            return ((int)respuesta.StatusCode, mensaje);
        }
    }
}}
