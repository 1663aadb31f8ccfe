using COMAdmin;

namespace TimeWise
{
	internal sealed partial class ScreenSaverListener
	{
		/// <summary>
		/// The class ID of the SENS logon events, which include the screen saver events.
		/// </summary>
		private const string SensLogonEventClassId = "{D5978630-5B9F-11D1-8DD2-00AA004ABD5E}";

		/// <summary>
		/// Adds a transient subscription with this object as the subscriber to the SENS logon
		/// events, and keeps its ID for Unsubscribe.
		/// </summary>
		void Subscribe()
		{
			_subscriptions = (ICatalogCollection)_comAdmin.GetCollection("TransientSubscriptions");

			var subscription = (ICatalogObject)_subscriptions.Add();
			subscription["EventCLSID"] = SensLogonEventClassId;
			subscription["Name"] = "TimeServer ScreenSaverListener";
			subscription["SubscriberInterface"] = this;
			_subscriptionId = subscription["ID"].ToString();

			_subscriptions.SaveChanges();
		}
	}
}
