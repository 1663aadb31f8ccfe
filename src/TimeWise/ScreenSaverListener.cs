/*
 * Takes SENS logon notifications through ISensLogon and asks the ICanSuspendServer given to Start
 * to suspend the server when the display locks or the screen saver starts. Every other
 * notification is ignored. Start and Stop use _isStarted so the listener subscribes and
 * unsubscribes only once each, and Unsubscribe removes the catalog subscription whose ID matches
 * _subscriptionId.
 */
using System;
using System.Runtime.CompilerServices;
using COMAdmin;
using SensEvents;

namespace TimeWise
{
	internal sealed partial class ScreenSaverListener : ISensLogon
	{
		/// <summary>
		/// The suspender is replaced on every call, even when already started. If subscribing
		/// throws, the method returns false and _isStarted stays false.
		/// </summary>
		internal bool Start(ICanSuspendServer canSuspendServer)
		{
			_canSuspendServer = canSuspendServer;

			try
			{
				if (_isStarted == false)
				{
					Subscribe();
					_isStarted = true;
				}
			}
			catch(Exception)
			{
				return false;
			}

			return true;
		}

		internal void Stop()
		{
			try
			{
				if (_isStarted == true)
				{
					// The flag is cleared before unsubscribing, so a throwing Unsubscribe still
					// leaves the listener marked stopped; the exception is swallowed.
					_isStarted = false;
					Unsubscribe();
				}
			}
			catch(Exception)
			{
			}
		}

		void Unsubscribe()
		{
			for(var count = 0; count < _subscriptions.Count; count += 1)
			{
				var subscription = (ICatalogObject)_subscriptions[count];
				// Only the first matching entry is removed, and the collection is saved right
				// away.
				if(subscription["ID"].ToString() == _subscriptionId)
				{
					_subscriptions.Remove(count);
					_subscriptions.SaveChanges();
					break;
				}
			}
		}

		public void Logon(string bstrUserName)
		{
		}

		public void Logoff(string bstrUserName)
		{
		}

		public void StartShell(string bstrUserName)
		{
		}

		public void DisplayLock(string bstrUserName)
		{
			_canSuspendServer.SuspendServer();
		}

		public void DisplayUnlock(string bstrUserName)
		{
		}

		public void StartScreenSaver(string bstrUserName)
		{
			_canSuspendServer.SuspendServer();
		}

		public void StopScreenSaver(string bstrUserName)
		{
		}

		readonly COMAdminCatalog _comAdmin = new COMAdminCatalog();
		private COMAdmin.ICatalogCollection _subscriptions;
		private string _subscriptionId;
		private ICanSuspendServer _canSuspendServer;
		private bool _isStarted;
	}
}
