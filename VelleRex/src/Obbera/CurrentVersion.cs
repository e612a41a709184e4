/*
 * Version strings as compile-time constants, inlined wherever other code references them.
 */
namespace Obbera
{
    public static class CurrentVersion
    {
        // ReSharper disable InconsistentNaming
        public const string VELLEREX      = "2.0";
        public const string VELLEREXBUILD = "2.0.40513.27732";
        // ReSharper restore InconsistentNaming
    }
}
