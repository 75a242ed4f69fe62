/*
 * Groups constant calibration settings: a default value, channel count and tolerance percentage.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.MagFlux.MagFluxConfig.Const
{
	public static class MeterConfig
	{
		public const ushort CalibrationDefault = 15625;

		public const int CalibChannels = 3;

		public const double DefaultMaxCalibFactorTolerancePercent = 100.0;
	}
}
