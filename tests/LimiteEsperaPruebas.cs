/*
 * Checks that a UUID read that never returns is cut off, ending the program in 2 rather than
 * leaving it hanging.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace PrideDor.Tests { public class LimiteEsperaPruebas {
    [Fact]
    public void LecturaQueNoTerminaAcabaEnDosALosDoceSegundos() {
        // Opening a FIFO that nobody writes blocks, as a stalled WMI read does.
        string fifo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Process.Start("mkfifo", fifo).WaitForExit();
        try {
            var reloj = Stopwatch.StartNew();
            Assert.Equal(2, Ejecucion.Correr(new Dictionary<string, string> { ["PRODUCT_UUID_FILE"] = fifo }, "solrevex-token://verificar/" + Ejecucion.Reto).codigo);
            // Under 11.5 s would mean the program did not wait, and over 20 s would mean the read
            // was not cut off.
            Assert.InRange(reloj.Elapsed.TotalSeconds, 11.5, 20);
        } finally { File.Delete(fifo); }
    }
}}
