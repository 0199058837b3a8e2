/*
 * Runs the fingerprint read on a worker thread and waits at most twelve seconds. It returns the
 * result, rethrows the read's exception, or raises cancellation or a timeout.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrideDor { internal static class LimiteEspera {
    internal static async Task<string> LeerHuellaAsync(CancellationToken cancelar) {
        Task<string> lectura = Task.Run(HuellaEquipo.Leer, cancelar);
        using (var temporizador = CancellationTokenSource.CreateLinkedTokenSource(cancelar)) {
            Task espera = Task.Delay(TimeSpan.FromSeconds(12), temporizador.Token);
            // On timeout the read keeps running, so a continuation observes its later fault to
            // avoid an unobserved task exception.
            if (await Task.WhenAny(lectura, espera).ConfigureAwait(false) != lectura) { lectura.ContinueWith(t => { _ = t.Exception; }, CancellationToken.None, TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default); cancelar.ThrowIfCancellationRequested(); throw new TimeoutException("La lectura del identificador no terminó a tiempo."); }
            // Cancelling stops the pending delay.
            temporizador.Cancel(); return await lectura.ConfigureAwait(false);
        }
    }
}}
