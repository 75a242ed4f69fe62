/*
 * Holds fixed timing and retry constants for meter communication, plus one retry count that
 * callers can change and the whole process shares.
 */
namespace Jaltelio.Common.Hardware.WaterMeter.MagFlux.MagFluxConfig
{
	public static class CommunicationConfig
	{
		public const ushort SkipRetryErrorCode = 4;

		public const int DefaultRequestRetries = 2;

		private const int MaxRequestRetries = 6;

		private static int _requestRetries = DefaultRequestRetries;

		public const int InterRecordSendDelayMs = 5;

		public const int ResponseTimeoutMs = 250;

		public const int BusyTimeoutMs = 500;

		public const int KeepSessionTimeS = 180;

		public const int MeasurementUpdateTimeS = 10;

		public static int RequestRetries
		{
			get
			{
				return _requestRetries;
			}
			set
			{
				// Only the upper bound is clamped: 10 becomes 6, while 4 or a negative number is
				// kept as given.
				_requestRetries = value > MaxRequestRetries ? MaxRequestRetries : value;
			}
		}
	}
}
