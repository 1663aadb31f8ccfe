// Stand-in for a COM+ catalog collection. SaveChanges delivers the X screen saver's state
// (libXss, asked once a second) to the subscribed ISensLogon objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using SensEvents;

namespace COMAdmin
{
	internal sealed class CatalogCollection : ICatalogCollection
	{
		private readonly List<CatalogObject> _items = new List<CatalogObject>();
		private readonly object _lock = new object();
		private List<KeyValuePair<ISensLogon, SynchronizationContext>> _subscribers = new List<KeyValuePair<ISensLogon, SynchronizationContext>>();
		private IntPtr _display;
		private Thread _pollThread;

		public object this[int lIndex] => _items[lIndex];

		public int Count => _items.Count;

		public void Remove(int lIndex)
		{
			_items.RemoveAt(lIndex);
		}

		public object Add()
		{
			var item = new CatalogObject();
			_items.Add(item);
			return item;
		}

		/// <summary>
		/// The items here are the whole catalog, so there is nothing to read again.
		/// </summary>
		public void Populate()
		{
		}

		/// <summary>
		/// The saved subscribers get their calls through the SynchronizationContext current here.
		/// Throws when there is no X display.
		/// </summary>
		public int SaveChanges()
		{
			if (_display == IntPtr.Zero)
			{
				_display = XOpenDisplay(null);
				if (_display == IntPtr.Zero)
					throw new InvalidOperationException("Der Ereignis-Dienst ist nicht verfügbar: keine X-Anzeige.");
			}

			lock (_lock)
			{
				_subscribers = _items
					.Select(item => item["SubscriberInterface"] as ISensLogon)
					.Where(subscriber => subscriber != null)
					.Select(subscriber => new KeyValuePair<ISensLogon, SynchronizationContext>(subscriber, SynchronizationContext.Current))
					.ToList();
				if (_pollThread == null)
				{
					_pollThread = new Thread(PollScreenSaver) { IsBackground = true };
					_pollThread.Start();
				}
			}
			// In this stub the result is the count of all items, changed or not; the COM+
			// catalog's SaveChanges returns the number of changes it saved.
			return _items.Count;
		}

		public IEnumerator GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		private void PollScreenSaver()
		{
			var root = XDefaultRootWindow(_display);
			var wasOn = false;
			while (true)
			{
				var info = new XScreenSaverInfo();
				var isOn = XScreenSaverQueryInfo(_display, root, ref info) != 0 && info.state == ScreenSaverOn;
				if (isOn != wasOn)
				{
					wasOn = isOn;
					List<KeyValuePair<ISensLogon, SynchronizationContext>> subscribers;
					lock (_lock)
					{
						subscribers = _subscribers;
					}
					foreach (var subscriber in subscribers)
					{
						var sink = subscriber.Key;
						// Only StartScreenSaver and StopScreenSaver ever reach a subscriber in
						// this stub, while SENS through COM+ also delivers the other ISensLogon
						// events such as Logon, Logoff, DisplayLock and DisplayUnlock.
						SendOrPostCallback deliver = state =>
						{
							if (isOn)
								sink.StartScreenSaver(Environment.UserName);
							else
								sink.StopScreenSaver(Environment.UserName);
						};
						if (subscriber.Value != null)
							subscriber.Value.Post(deliver, null);
						else
							deliver(null);
					}
				}
				Thread.Sleep(1000);
			}
		}

		private const int ScreenSaverOn = 1;

		[StructLayout(LayoutKind.Sequential)]
		private struct XScreenSaverInfo
		{
			public IntPtr window;
			public int state;
			public int kind;
			public UIntPtr til_or_since;
			public UIntPtr idle;
			public UIntPtr eventMask;
		}

		[DllImport("libX11.so.6")]
		private static extern IntPtr XOpenDisplay(string displayName);

		[DllImport("libX11.so.6")]
		private static extern IntPtr XDefaultRootWindow(IntPtr display);

		[DllImport("libXss.so.1")]
		private static extern int XScreenSaverQueryInfo(IntPtr display, IntPtr drawable, ref XScreenSaverInfo info);
	}
}
