using System.Collections.Generic;

namespace TimeWise
{
	/// <summary>
	/// The time used per computer, from the usage file.
	/// </summary>
	public sealed class AllComputersOverview
	{
		public List<SingleComputerOverview> CompleteComputerStats { get; } = new List<SingleComputerOverview>();
	}
}
