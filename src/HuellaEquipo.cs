/*
 * Derives a stable machine fingerprint from the SMBIOS product UUID read through WMI. If no
 * product yields a usable UUID, it falls back to the registry MachineGuid. The chosen value is
 * hashed with SHA-256 under a source-specific prefix, giving 64 lowercase hex characters.
 */
using System;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace PrideDor { internal static class HuellaEquipo {
    public static string Leer() {
        using (var busqueda = new ManagementObjectSearcher("root\\CIMV2", "SELECT UUID FROM Win32_ComputerSystemProduct")) {
            // Bounds the WMI query to eight seconds.
            busqueda.Options.Timeout = TimeSpan.FromSeconds(8);
            using (var respuesta = busqueda.Get()) {
                foreach (ManagementObject producto in respuesta)
                using (producto) {
                    // Skips unparsable, empty, all-ones and the two listed UUIDs, so only the
                    // first product passing every check is hashed.
                    if (!Guid.TryParse(producto["UUID"] as string, out var uuid) || uuid == Guid.Empty || uuid == Guid.Parse("ffffffff-ffff-ffff-ffff-ffffffffffff") || uuid == Guid.Parse("03000200-0400-0500-0006-000700080009") || uuid == Guid.Parse("00020003-0004-0005-0006-000700080009"))
                        continue;
                    // The prefix keeps a UUID-based hash distinct from a MachineGuid-based one,
                    // even for identical GUID text.
                    return Hash("solrevex/uuid/v1:" + uuid.ToString("D"));
                }
                // Choosing the view from OS bitness makes a 32-bit process on 64-bit Windows read
                // the native hive, not the WOW64-redirected one.
                var vista = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
                using (var baseMaquina = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, vista))
                using (var criptografia = baseMaquina.OpenSubKey("SOFTWARE\\Microsoft\\Cryptography")) {
                    // A missing key or value gives null, which fails TryParse and throws instead
                    // of returning an empty fingerprint.
                    if (!Guid.TryParse(criptografia?.GetValue("MachineGuid") as string, out var guid) || guid == Guid.Empty || guid == Guid.Parse("ffffffff-ffff-ffff-ffff-ffffffffffff"))
                        throw new InvalidOperationException("No se encontró un identificador válido.");
                    return Hash("solrevex/machineguid/v1:" + guid.ToString("D"));
                }
            }
        }
    }
    /// <summary>
    /// For example, bytes 0A FF become "0aff".
    /// </summary>
    private static string Hash(string valor) {
        using (var hash = SHA256.Create())
            return BitConverter.ToString(hash.ComputeHash(Encoding.UTF8.GetBytes(valor))).Replace("-", "").ToLowerInvariant();
    }
}}
