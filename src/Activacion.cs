/*
 * Extracts the challenge from a verification link whose entire text must match the scheme, the
 * path and exactly 64 hex digits.
 */
using System;
using System.Text.RegularExpressions;

namespace PrideDor { internal static class Activacion {
    public static bool TryParse(string enlace, out string reto) {
        var coincidencia = Regex.Match(enlace, @"\Asolrevex-token://verificar/([0-9a-fA-F]{64})\z", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        // Mixed-case hex is lowercased, and on failure reto is set to null.
        reto = coincidencia.Success ? coincidencia.Groups[1].Value.ToLowerInvariant() : null;
        return coincidencia.Success;
    }
}}
