namespace TimeWise
{
	/// <summary>
	/// Provides utility method that can suspend currently executed runs.
	/// </summary>
	internal interface ICanSuspendServer
	{
		#region Methoden

		/// <summary>
		/// Suspends an executed run.
		/// </summary>
		void SuspendServer();
		#endregion
	}
}
