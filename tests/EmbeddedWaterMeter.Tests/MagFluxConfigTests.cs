/*
 * Tests ProcessConfig loading and saving, and the limit on CommunicationConfig.RequestRetries.
 * Each test gets two fresh temporary folders. XDG_CONFIG_HOME points at one, which holds the
 * application-data copy under MagFlux. The other becomes the current directory, so a bare
 * "process.json" names a local file there. Dispose puts back the old directory and variable and
 * deletes both folders.
 */
using System;
using System.IO;
using Jaltelio.Common.Hardware.WaterMeter.MagFlux.MagFluxConfig;
using Xunit;

namespace EmbeddedWaterMeter.Tests
{
	// One class, so that the tests that change the process's folders and settings never run side by side.
	public class MagFluxConfigTests : IDisposable
	{
		private readonly string _appData = Directory.CreateTempSubdirectory().FullName;

		private readonly string _work = Directory.CreateTempSubdirectory().FullName;

		private readonly string _oldCurrent = Directory.GetCurrentDirectory();

		/// <summary>
		/// May be null; setting the variable back to null removes it again.
		/// </summary>
		private readonly string _oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

		public MagFluxConfigTests()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
			Directory.SetCurrentDirectory(_work);
		}

		public void Dispose()
		{
			Directory.SetCurrentDirectory(_oldCurrent);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfigHome);
			Directory.Delete(_appData, true);
			Directory.Delete(_work, true);
		}

		[Fact]
		public void RequestRetriesAreHeldToSix()
		{
			try
			{
				CommunicationConfig.RequestRetries = 3;
				Assert.Equal(3, CommunicationConfig.RequestRetries);
				// 3 is kept as given, but 7 reads back as 6.
				CommunicationConfig.RequestRetries = 7;
				Assert.Equal(6, CommunicationConfig.RequestRetries);
			}
			finally
			{
				// RequestRetries is static and shared by the whole process, so it is reset even
				// when an assertion fails.
				CommunicationConfig.RequestRetries = CommunicationConfig.DefaultRequestRetries;
			}
		}

		[Fact]
		public void LoadsFromApplicationDataElseLocalFileElseDefaults()
		{
			// With no file in either place, defaults apply: ProductionMode is true and the two
			// services are off.
			ProcessConfig config = new ProcessConfig("process.json");
			Assert.True(config.ProductionMode);
			Assert.False(config.UseRegisterWatchService);
			Assert.False(config.UseErrorLogger);

			File.WriteAllText("process.json", "{\"UseErrorLogger\":true,\"ErrorLoggerServiceUrl\":\"http://localhost/log\"}");
			config = new ProcessConfig("process.json");
			Assert.True(config.UseErrorLogger);
			Assert.Equal("http://localhost/log", config.ErrorLoggerServiceUrl);
			// Keys missing from the file keep their defaults.
			Assert.True(config.ProductionMode);

			Directory.CreateDirectory(Path.Combine(_appData, "MagFlux"));
			// The application-data copy takes over completely. UseErrorLogger reads false though
			// the local file says true, so the two files are not merged.
			File.WriteAllText(Path.Combine(_appData, "MagFlux", "process.json"), "{\"ProductionMode\":false}");
			config = new ProcessConfig("process.json");
			Assert.False(config.ProductionMode);
			Assert.False(config.UseErrorLogger);
		}

		[Fact]
		public void UpdateWritesBothCopiesThatLoadBack()
		{
			new ProcessConfig { UseRegisterWatchService = true, RegisterWatchServiceUrl = "http://localhost/watch", ProductionMode = false }.Update("process.json");

			ProcessConfig fromAppData = new ProcessConfig("process.json");
			// With the application-data copy gone, the next load must read the local copy.
			File.Delete(Path.Combine(_appData, "MagFlux", "process.json"));
			ProcessConfig fromLocal = new ProcessConfig("process.json");
			foreach (ProcessConfig config in new[] { fromAppData, fromLocal })
			{
				Assert.True(config.UseRegisterWatchService);
				Assert.Equal("http://localhost/watch", config.RegisterWatchServiceUrl);
				Assert.False(config.ProductionMode);
			}
		}
	}
}
