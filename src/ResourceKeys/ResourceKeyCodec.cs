// Stand-in: the shipped build hid the strings that GetString returns from a reader. None is decoded
// here; every index gives an empty string, so a resource key is the MD5 digest alone.
namespace ResourceKeys {
    internal class ResourceKeyCodec {
        internal static string GetString(int index) {
            return string.Empty;
        }
    }
}
