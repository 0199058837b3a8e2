/*
 * Checks the three outcomes of verification against a local server: 204 ends in 0 with the
 * approval message, 410 ends in 3 with the expired message, and no listener ends in 2.
 */
using Xunit;

namespace PrideDor.Tests { public class VerificacionPruebas {
    [Fact]
    public void AprobacionRechazoYSinServidor() {
        var aprobada = Ejecucion.Verificar(204, null, Ejecucion.MachineGuid);
        Assert.Equal((0, "Verificación aprobada. Regresa al navegador para iniciar sesión.\n"), (aprobada.codigo, aprobada.salida));
        // The challenge goes out in lower case, though the link carried it in upper case.
        Assert.Contains("\"reto\":\"" + Ejecucion.Reto + "\"", aprobada.cuerpo);
        Assert.Contains("\"identificador\":\"43510bbebf58a1c7eeac872a745e7c3e744a85f7434e8d7d326c5ae50bca6b29\"", aprobada.cuerpo);
        Assert.Contains("\"version\":\"uuid-v1\"", aprobada.cuerpo);
        var rechazada = Ejecucion.Verificar(410, null, Ejecucion.MachineGuid);
        Assert.Equal((3, "El intento venció o ya se usó. Inicia una nueva verificación desde la web.\n"), (rechazada.codigo, rechazada.salida));
        Assert.Equal(2, Ejecucion.Verificar(null, null, Ejecucion.MachineGuid).codigo);
    }
}}
