/*
 * Loads process settings from the path in the first argument, prints them as JSON, sets the static
 * retry count from the second, prints the static settings, then saves them back with Update.
 */
using System;
using Jaltelio.Common.Hardware.WaterMeter.MagFlux.MagFluxConfig;
using Jaltelio.Common.Hardware.WaterMeter.MagFlux.MagFluxConfig.Const;
using Newtonsoft.Json;

namespace MagFluxConfigExample
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			ProcessConfig config = new ProcessConfig(args[0]);
			Console.WriteLine(JsonConvert.SerializeObject(config, Formatting.Indented));
			CommunicationConfig.RequestRetries = int.Parse(args[1]);
			Console.WriteLine($"RequestRetries: {CommunicationConfig.RequestRetries}, ResponseTimeoutMs: {CommunicationConfig.ResponseTimeoutMs}, CalibrationDefault: {MeterConfig.CalibrationDefault}");
			config.Update(args[0]);
		}
	}
}
