/*
 * Assembly identity of the configuration tool: its version is VelleRex's build number from
 * Obbera/CurrentVersion.cs. log4net reads its configuration (App.config) when the first logger is made.
 */
using System.Reflection;
using System.Runtime.InteropServices;

using Obbera;

[assembly: AssemblyTitle("VelleRexConfiguration")]
[assembly: AssemblyDescription("Configuration tool of VelleRex")]
[assembly: AssemblyProduct("VelleRex")]
[assembly: AssemblyVersion(CurrentVersion.VELLEREXBUILD)]
[assembly: AssemblyFileVersion(CurrentVersion.VELLEREXBUILD)]
[assembly: ComVisible(false)]
[assembly: log4net.Config.XmlConfigurator(Watch = false)]
