/*
 * Checks that PrideDor ends in 1 for a missing link, an extra argument, another scheme, a
 * 63-character challenge or a trailing segment.
 */
using Xunit;

namespace PrideDor.Tests { public class ActivacionPruebas {
    [Fact]
    public void SinEnlaceValidoTerminaEnUno() {
        Assert.Equal(1, Ejecucion.Correr(null).codigo);
        Assert.Equal(1, Ejecucion.Correr(null, "solrevex-token://verificar/" + Ejecucion.Reto, "otro").codigo);
        Assert.Equal(1, Ejecucion.Correr(null, "http://verificar/" + Ejecucion.Reto).codigo);
        Assert.Equal(1, Ejecucion.Correr(null, "solrevex-token://verificar/" + Ejecucion.Reto.Substring(1)).codigo);
        Assert.Equal(1, Ejecucion.Correr(null, "solrevex-token://verificar/" + Ejecucion.Reto + "/x").codigo);
        // Scheme and host match in any case, and the challenge comes back lower-cased.
        Assert.True(Activacion.TryParse("SOLREVEX-TOKEN://VERIFICAR/" + Ejecucion.Reto.ToUpperInvariant(), out string reto));
        Assert.Equal(Ejecucion.Reto, reto);
    }
}}
