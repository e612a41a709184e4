/*
 * Holds the driver version and full build number as constants, which are compiled into each
 * assembly that reads them.
 */
namespace Obbera
{
    public static class CurrentVersion
    {
        /// <summary>
        /// ZIV driver version
        /// </summary>
        public const string VELLEREX = "2.0";

        /// <summary>
        /// ZIV driver build version
        /// </summary>
        public const string VELLEREXBUILD = "2.0.40513.27732";
    }

}
