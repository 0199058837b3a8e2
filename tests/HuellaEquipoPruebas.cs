/*
 * Checks which source gives the identifier the program sends: the SMBIOS UUID when it is real, the
 * MachineGuid when the UUID is a placeholder, and neither when both are missing.
 */
using Xunit;

namespace PrideDor.Tests { public class HuellaEquipoPruebas {
    [Fact]
    public void UuidAntesQueMachineGuidYSinNingunoFalla() {
        // A real UUID wins over the MachineGuid, giving an identifier different from the
        // MachineGuid's.
        Assert.Contains("\"identificador\":\"c6e16c49f637c45e5986a6f3c3c2bcf55f694b3881796e078c23a5bc2a507fb7\"", Ejecucion.Verificar(204, "1b4e28ba-2fa1-11d2-883f-0016d3cca427", Ejecucion.MachineGuid).cuerpo);
        // Placeholder UUIDs fall back to the MachineGuid.
        foreach (var relleno in new[] { "ffffffff-ffff-ffff-ffff-ffffffffffff", "03000200-0400-0500-0006-000700080009", "00020003-0004-0005-0006-000700080009" })
            Assert.Contains("\"identificador\":\"43510bbebf58a1c7eeac872a745e7c3e744a85f7434e8d7d326c5ae50bca6b29\"", Ejecucion.Verificar(204, relleno, Ejecucion.MachineGuid).cuerpo);
        // Neither source: nothing is sent and the program ends in 2.
        var sinIdentificador = Ejecucion.Verificar(204, null, null);
        Assert.Equal((2, null), (sinIdentificador.codigo, sinIdentificador.cuerpo));
    }
}}
