/*
 * Takes exactly one verification link and sends its challenge with the machine fingerprint. It
 * exits 0 on approval, 1 on bad arguments, 2 on any exception and 3 on any other response.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrideDor { internal static class Program {
    [STAThread]
    private static int Main(string[] args) {
        string reto = null;
        // With no arguments reto stays null, so the last check rejects that case too.
        if (args.Length > 1 || (args.Length == 1 && !Activacion.TryParse(args[0], out reto)) || reto == null) return 1;
        try {
            return Verificar(reto).GetAwaiter().GetResult();
        } catch (Exception) { return 2; }
    }
    private static async Task<int> Verificar(string reto) {
        string huella = await LimiteEspera.LeerHuellaAsync(CancellationToken.None).ConfigureAwait(false);
        var resultado = await VerificadorApi.EnviarAsync(reto, huella, CancellationToken.None).ConfigureAwait(false);
        Console.WriteLine(resultado.mensaje);
        return resultado.estado == 204 ? 0 : 3;
    }
}}
