// Stand-in for the COM+ catalog (COMAdmin.COMAdminCatalog), which Linux lacks.
namespace COMAdmin
{
	/// <summary>
	/// Hands out catalog collections. Only subscriptions to the SENS logon events are delivered,
	/// from the X screen saver.
	/// </summary>
	public class COMAdminCatalog
	{
		public object GetCollection(string bstrCollName)
		{
			return new CatalogCollection();
		}
	}
}
