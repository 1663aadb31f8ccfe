using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using TimeWise;
using Xunit;

// The forms and the X display are used from one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TimeWise.Tests
{
	/// <summary>
	/// Billing folders, sessions and time clients for the tests.
	/// </summary>
	internal static class Billing
	{
		public const string BlockFile = "TimeWise BlockInformation.data";
		public const string UsageFile = "TimeWise UsageInformation.data";

		public static string Date(int daysFromToday) => DateTime.Today.AddDays(daysFromToday).ToString("yyyy-MM-dd");

		public static string NewFolder(params string[] blockLines)
		{
			var path = Path.Combine(Path.GetTempPath(), "timewise-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			File.WriteAllLines(Path.Combine(path, BlockFile), blockLines);
			return path;
		}

		public static string Read(string path, string file) => File.ReadAllText(Path.Combine(path, file));

		/// <summary>
		/// A free port within the range that ConfigureForm accepts.
		/// </summary>
		public static int FreePort()
		{
			var random = new Random();
			while (true)
			{
				var listener = new TcpListener(IPAddress.Loopback, random.Next(20000, 24000));
				try
				{
					listener.Start();
					return ((IPEndPoint)listener.LocalEndpoint).Port;
				}
				catch (SocketException)
				{
				}
				finally
				{
					listener.Stop();
				}
			}
		}

		public static IServerConfiguration Configuration(string path, int port) => new TestConfiguration { PathToBillingInformation = path, SocketPort = port };

		public static TimeServerWrapper Begin(string path, int port)
		{
			var wrapper = new TimeServerWrapper();
			Assert.True(wrapper.TryBeginSession(Configuration(path, port)));
			return wrapper;
		}

		public static object Call(object target, string method, params object[] arguments) =>
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, arguments);

		public static T Field<T>(object target, string field) =>
			(T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

		/// <summary>
		/// Until the timer is stopped, hands on each modal dialog that was open at the previous
		/// tick too, so its modal loop runs.
		/// </summary>
		public static Timer OnOpenDialogs(Action<Form> handle)
		{
			var timer = new Timer { Interval = 200 };
			var seen = new List<Form>();
			timer.Tick += (sender, e) =>
			{
				var open = Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.IsHandleCreated).ToList();
				foreach (var dialog in open.Where(seen.Contains))
				{
					handle(dialog);
				}
				seen = open;
			};
			timer.Start();
			return timer;
		}

		/// <summary>
		/// Runs the check on the modal dialog of type T once it is open, then closes the dialog.
		/// </summary>
		public static void WhenOpen<T>(Action<T> check) where T : Form
		{
			Timer timer = null;
			timer = OnOpenDialogs(dialog =>
			{
				if (dialog is T open && timer.Enabled)
				{
					timer.Stop();
					try
					{
						check(open);
					}
					finally
					{
						open.Close();
					}
				}
			});
		}

		private sealed class TestConfiguration : IServerConfiguration
		{
			public int SocketPort { get; set; }
			public bool ListenOnEveryNic { get; set; }
			public int HourToShutDown { get; set; }
			public int MinuteToShutDown { get; set; }
			public bool IsAutoShutdownEnabled { get; set; }
			public string PathToBillingInformation { get; set; }
			public bool StopOnScreenSaver { get; set; }
		}
	}

	/// <summary>
	/// A time client: sends the computer name, reads the seconds still available.
	/// </summary>
	internal sealed class TimeClient : IDisposable
	{
		private readonly TcpClient _client;
		private readonly StreamReader _reader;
		private readonly StreamWriter _writer;

		public TimeClient(int port)
		{
			_client = new TcpClient("127.0.0.1", port);
			_reader = new StreamReader(_client.GetStream());
			_writer = new StreamWriter(_client.GetStream()) { AutoFlush = true };
		}

		public long Send(string computerName)
		{
			_writer.WriteLine(computerName);
			return long.Parse(_reader.ReadLine());
		}

		public void Dispose() => _client.Close();
	}
}
