using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository.Hierarchy;
using Xunit;

namespace VelleRex.Tests
{
    public class LogConfigurationTests
    {
        [Fact]
        public void RootsFirstAppenderIsARollingFileInTheTempFolder()
        {
            // Windows always sets TEMP; the configuration names it.
            if (Environment.GetEnvironmentVariable("TEMP") == null)
            {
                Environment.SetEnvironmentVariable("TEMP", Path.GetTempPath());
            }

            var repository = LogManager.CreateRepository(Guid.NewGuid().ToString());
            XmlConfigurator.Configure(repository, new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VelleRex.exe.config")));

            // App.CreateExtendedLog casts the root's first appender to RollingFileAppender and copies its file and
            // its last backup into the crash log.
            var appender = Assert.IsType<RollingFileAppender>(((Hierarchy)repository).Root.Appenders[0]);
            Assert.Equal(Path.GetFullPath(Path.Combine(Path.GetTempPath(), "ObberaVelleRex.txt")), Path.GetFullPath(appender.File));
            Assert.True(appender.MaxSizeRollBackups > 0);
            repository.Shutdown();
        }
    }
}
