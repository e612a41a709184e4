/*
 * Assembly identity of VelleRex: its version is the build number from Obbera/CurrentVersion.cs.
 * log4net reads its configuration (App.config) when the first logger is made.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Obbera;

[assembly: AssemblyTitle("VelleRex")]
[assembly: AssemblyDescription("Driver program between the PC software and the analyser")]
[assembly: AssemblyProduct("VelleRex")]
[assembly: AssemblyVersion(CurrentVersion.VELLEREXBUILD)]
[assembly: AssemblyFileVersion(CurrentVersion.VELLEREXBUILD)]
[assembly: AssemblyInformationalVersion(CurrentVersion.VELLEREX)]
[assembly: ComVisible(false)]
[assembly: InternalsVisibleTo("VelleRex.Tests")]
[assembly: log4net.Config.XmlConfigurator(Watch = false)]
