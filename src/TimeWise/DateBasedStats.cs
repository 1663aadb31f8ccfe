using System;

namespace TimeWise
{
	/// <summary>
	/// The time one computer used on one day, split into hours, minutes and seconds.
	/// </summary>
	public sealed class DateBasedStats
	{
		public DateTime Date { get; set; }

		public long Hours { get; set; }

		public long Minutes { get; set; }

		public long Seconds { get; set; }
	}
}
