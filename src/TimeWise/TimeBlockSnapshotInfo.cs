using System;

namespace TimeWise
{
	/// <summary>
	/// One unexpired local block with time left, as it was when the snapshot was taken.
	/// </summary>
	public sealed class TimeBlockSnapshotInfo
	{
		public int IdBlock { get; set; }

		/// <summary>
		/// Full hours only.
		/// </summary>
		public int Hours { get; set; }

		public DateTime EndDate { get; set; }
	}
}
