/*
 * Provides a type that the tests call after loading this library from a resource.
 */
namespace Bundled
{
    public class Greeter
    {
        public static string Hello() => "hello from Bundled";
    }
}
