using Xunit;

namespace PrideDor.Tests { public class ActivacionPruebas {
    private const string Reto = "0123456789abcdef0123456789abcdef0123456789abcdef0123456789abcdef";
    [Fact]
    public void SinEnlaceValidoTerminaEnUno() {
        Assert.Equal(1, Ejecucion.Correr(null).codigo);
        Assert.Equal(1, Ejecucion.Correr(null, "solrevex-token://verificar/" + Reto, "otro").codigo);
        Assert.Equal(1, Ejecucion.Correr(null, "http://verificar/" + Reto).codigo);
        Assert.Equal(1, Ejecucion.Correr(null, "solrevex-token://verificar/" + Reto.Substring(1)).codigo);
        Assert.Equal(1, Ejecucion.Correr(null, "solrevex-token://verificar/" + Reto + "/x").codigo);
        Assert.True(Activacion.TryParse("SOLREVEX-TOKEN://VERIFICAR/" + Reto.ToUpperInvariant(), out string reto));
        Assert.Equal(Reto, reto);
    }
}}
