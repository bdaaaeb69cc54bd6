// Stand-in: the shipped build hid the strings that ejmAsiCMZ returns from a reader. None is decoded
// here; every index gives an empty string, so a resource key is the digest alone.
using System.Security.Cryptography;

namespace ResourceKeys {
    internal class ResourceKeyCodec {
        internal static string ejmAsiCMZ(int index) {
            return string.Empty;
        }

        /// <summary>
        /// The digest that a bundled library's resource key is made from: the MD5 hash of data.
        /// </summary>
        internal static byte[] eOIhJZwaj(byte[] data) {
            return MD5.HashData(data);
        }
    }
}
