// Stand-in for WMI (System.Management), which Mono does not implement: it answers only the query that
// HuellaEquipo makes, Win32_ComputerSystemProduct's UUID, with the SMBIOS UUID that Linux shows.
using System;
using System.Collections;
using System.IO;

namespace System.Management {
    public class EnumerationOptions { public TimeSpan Timeout { get; set; } }
    public class ManagementObjectSearcher : IDisposable {
        private readonly string consulta;
        public ManagementObjectSearcher(string scope, string query) { consulta = query; }
        public EnumerationOptions Options { get; } = new EnumerationOptions();
        /// <summary>
        /// Reads the UUID from PRODUCT_UUID_FILE where it is set, else from the file Linux fills from
        /// SMBIOS; yields no object where that file can't be read.
        /// </summary>
        public ManagementObjectCollection Get() {
            if (!string.Equals(consulta, "SELECT UUID FROM Win32_ComputerSystemProduct", StringComparison.OrdinalIgnoreCase)) throw new NotSupportedException(consulta);
            string archivo = Environment.GetEnvironmentVariable("PRODUCT_UUID_FILE") ?? "/sys/class/dmi/id/product_uuid";
            try { return new ManagementObjectCollection(new ManagementObject(File.ReadAllText(archivo).Trim())); }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { return new ManagementObjectCollection(); }
        }
        public void Dispose() { }
    }
    public class ManagementObjectCollection : IEnumerable, IDisposable {
        private readonly ManagementObject[] objetos;
        internal ManagementObjectCollection(params ManagementObject[] objetos) { this.objetos = objetos; }
        public IEnumerator GetEnumerator() => objetos.GetEnumerator();
        public void Dispose() { }
    }
    public class ManagementObject : IDisposable {
        private readonly string uuid;
        internal ManagementObject(string uuid) { this.uuid = uuid; }
        public object this[string propiedad] => propiedad == "UUID" ? uuid : throw new ArgumentOutOfRangeException(nameof(propiedad));
        public void Dispose() { }
    }
}
