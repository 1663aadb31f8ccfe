using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace TimeWise
{
	/// <summary>
	/// The local time account in the billing folder, and the session that serves it to the time
	/// clients over TCP. Every account file access holds AccountLock.
	/// </summary>
	public sealed class TimeServerWrapper
	{
		#region Member Variables

		private const string BlockFileName = @"\TimeWise BlockInformation.data";
		private const string UsageFileName = @"\TimeWise UsageInformation.data";
		private const string TransactionFileSuffix = ".new";
		private const string DateFormat = "yyyy-MM-dd";

		/// <summary>
		/// A code's end date counts its days from here.
		/// </summary>
		private static readonly DateTime CodeEpoch = new DateTime(2000, 1, 1);

		private static readonly object AccountLock = new object();

		private readonly List<TcpClient> _clients = new List<TcpClient>();
		private string _pathToBillingInformation;
		private TcpListener _listener;
		private bool _isSuspended;
		/// <summary>
		/// Counts the resumes, so an interval that spans a pause is not booked.
		/// </summary>
		private int _resumeCount;
		private int _seenProcesses;

		private sealed class TimeBlock
		{
			public int IdBlock;
			public long Seconds;
			public DateTime EndDate;

			public bool IsUsable => Seconds > 0 && EndDate >= DateTime.Today;
		}
		#endregion

		#region Session

		/// <summary>
		/// Listens for time clients on the configured port. False when the billing folder or the
		/// port can't be used.
		/// </summary>
		public bool TryBeginSession(IServerConfiguration serverConfiguration)
		{
			if (!Directory.Exists(serverConfiguration.PathToBillingInformation))
				return false;

			TcpListener listener;
			try
			{
				listener = new TcpListener(serverConfiguration.ListenOnEveryNic ? IPAddress.Any : IPAddress.Loopback, serverConfiguration.SocketPort);
				listener.Start();
			}
			catch (Exception)
			{
				return false;
			}

			lock (AccountLock)
			{
				_pathToBillingInformation = serverConfiguration.PathToBillingInformation;
				_listener = listener;
				_isSuspended = false;
				_seenProcesses = 0;
			}
			new Thread(() => AcceptClients(listener)) { IsBackground = true }.Start();
			return true;
		}

		/// <summary>
		/// Stops listening and closes the connections of the session.
		/// </summary>
		public void TerminateSession()
		{
			lock (AccountLock)
			{
				_listener?.Stop();
				_listener = null;
				foreach (var client in _clients)
				{
					client.Close();
				}
				_clients.Clear();
			}
		}

		public void SuspendServer()
		{
			lock (AccountLock)
			{
				_isSuspended = true;
			}
		}

		public void ResumeServer()
		{
			lock (AccountLock)
			{
				_isSuspended = false;
				_resumeCount += 1;
			}
		}

		private void AcceptClients(TcpListener listener)
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					// The listener was stopped.
					return;
				}

				lock (AccountLock)
				{
					_clients.Add(client);
					_seenProcesses += 1;
				}
				new Thread(() => ServeClient(client)) { IsBackground = true }.Start();
			}
		}

		/// <summary>
		/// Each line names the client's computer. The seconds since the connection's previous line
		/// are booked, and the answer is the seconds still available, 0 while suspended.
		/// </summary>
		private void ServeClient(TcpClient client)
		{
			DateTime? lastLine = null;
			var lastResumeCount = 0;
			try
			{
				using (client)
				{
					var stream = client.GetStream();
					var reader = new StreamReader(stream, new UTF8Encoding(false));
					var writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
					string computerName;
					while ((computerName = reader.ReadLine()) != null)
					{
						long secondsAvailable = 0;
						lock (AccountLock)
						{
							var now = DateTime.UtcNow;
							if (_isSuspended)
							{
								lastLine = null;
							}
							else
							{
								if (lastLine.HasValue && lastResumeCount == _resumeCount)
								{
									// Whole seconds are booked; the rest is carried into the next interval.
									var seconds = (long)(now - lastLine.Value).TotalSeconds;
									BookTime(computerName.Trim(), seconds);
									now = lastLine.Value.AddSeconds(seconds);
								}
								lastLine = now;
								lastResumeCount = _resumeCount;
								secondsAvailable = GetSecondsAvailable();
							}
						}
						writer.WriteLine(secondsAvailable);
					}
				}
			}
			catch (Exception)
			{
				// The client went away or the session ended.
			}
			finally
			{
				lock (AccountLock)
				{
					_clients.Remove(client);
				}
			}
		}

		/// <summary>
		/// Draws the seconds from the usable blocks, earliest end date first, and records what was
		/// drawn in the usage file.
		/// </summary>
		private void BookTime(string computerName, long seconds)
		{
			var blocks = ReadBlocks(_pathToBillingInformation);
			long booked = 0;
			foreach (var block in blocks.Where(b => b.IsUsable).OrderBy(b => b.EndDate))
			{
				var drawn = Math.Min(block.Seconds, seconds - booked);
				block.Seconds -= drawn;
				booked += drawn;
			}
			if (booked == 0)
				return;

			WriteBlocks(_pathToBillingInformation, blocks);
			File.AppendAllText(_pathToBillingInformation + UsageFileName,
				string.Format(CultureInfo.InvariantCulture, "{0};{1:" + DateFormat + "};{2}", computerName, DateTime.Today, booked) + Environment.NewLine);
		}
		#endregion

		#region Account

		public int GetAvailableTime()
		{
			return (int)(GetSecondsAvailable() / 3600);
		}

		public TimeServerStatisticInfo GetStatistics()
		{
			lock (AccountLock)
			{
				var seconds = GetSecondsAvailable();
				return new TimeServerStatisticInfo { HoursAvailable = (int)(seconds / 3600), SecondsAvailable = seconds, SeenProcesses = _seenProcesses };
			}
		}

		public TimeBlockSnapshotInfo[] GetTimeBlockSnapshots()
		{
			lock (AccountLock)
			{
				return ReadBlocks(_pathToBillingInformation)
					.Where(b => b.IsUsable)
					.Select(b => new TimeBlockSnapshotInfo { IdBlock = b.IdBlock, Hours = (int)(b.Seconds / 3600), EndDate = b.EndDate })
					.ToArray();
			}
		}

		/// <summary>
		/// Throws InvalidOperationException when the block is missing or holds too little.
		/// </summary>
		public void RemoveTimeFromBlock(int idBlock, int numHours)
		{
			lock (AccountLock)
			{
				var blocks = ReadBlocks(_pathToBillingInformation);
				var block = blocks.Find(b => b.IdBlock == idBlock);
				if (block == null || numHours < 0 || block.Seconds < numHours * 3600L)
					throw new InvalidOperationException("Der Zeitblock enthält weniger Stunden als entnommen werden sollen.");

				block.Seconds -= numHours * 3600L;
				WriteBlocks(_pathToBillingInformation, blocks);
			}
		}

		/// <summary>
		/// Adds a new block for a code whose checksum fits this computer: p1 holds the hours, p2
		/// the end date as days since 2000-01-01, both hexadecimal.
		/// </summary>
		public void AddTime(string p1, string p2, string p3, string p4, string p5, string p6)
		{
			if (!IsChecksumOk(p1, p2, p3, p4, p5, p6))
				throw new ArgumentException("Der Code ist ungültig: Die Checksumme ist nicht richtig.");

			lock (AccountLock)
			{
				var blocks = ReadBlocks(_pathToBillingInformation);
				blocks.Add(new TimeBlock
				{
					IdBlock = blocks.Count == 0 ? 1 : blocks.Max(b => b.IdBlock) + 1,
					Seconds = Convert.ToInt32(p1, 16) * 3600L,
					EndDate = CodeEpoch.AddDays(Convert.ToInt32(p2, 16))
				});
				WriteBlocks(_pathToBillingInformation, blocks);
			}
		}

		/// <summary>
		/// A transaction file left by an interrupted write is moved over the account file. False
		/// when that fails.
		/// </summary>
		public static bool CompleteUncompletedTransactions(string pathToBillingInformation)
		{
			var blockFile = pathToBillingInformation + BlockFileName;
			lock (AccountLock)
			{
				if (!File.Exists(blockFile + TransactionFileSuffix))
					return true;

				try
				{
					File.Delete(blockFile);
					File.Move(blockFile + TransactionFileSuffix, blockFile);
					return true;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		private long GetSecondsAvailable()
		{
			lock (AccountLock)
			{
				return ReadBlocks(_pathToBillingInformation).Where(b => b.IsUsable).Sum(b => b.Seconds);
			}
		}

		/// <summary>
		/// One line a block: IdBlock;Seconds;EndDate. A missing or empty file is an empty account.
		/// </summary>
		private static List<TimeBlock> ReadBlocks(string pathToBillingInformation)
		{
			var blockFile = pathToBillingInformation + BlockFileName;
			var blocks = new List<TimeBlock>();
			if (!File.Exists(blockFile))
				return blocks;

			foreach (var line in File.ReadAllLines(blockFile).Where(l => l.Trim().Length > 0))
			{
				var fields = line.Split(';');
				blocks.Add(new TimeBlock
				{
					IdBlock = int.Parse(fields[0], CultureInfo.InvariantCulture),
					Seconds = long.Parse(fields[1], CultureInfo.InvariantCulture),
					EndDate = DateTime.ParseExact(fields[2].Trim(), DateFormat, CultureInfo.InvariantCulture)
				});
			}
			return blocks;
		}

		/// <summary>
		/// The whole account goes to the transaction file first, which then replaces the account
		/// file.
		/// </summary>
		private static void WriteBlocks(string pathToBillingInformation, IEnumerable<TimeBlock> blocks)
		{
			var blockFile = pathToBillingInformation + BlockFileName;
			File.WriteAllLines(blockFile + TransactionFileSuffix,
				blocks.Select(b => string.Format(CultureInfo.InvariantCulture, "{0};{1};{2:" + DateFormat + "}", b.IdBlock, b.Seconds, b.EndDate)));
			if (!CompleteUncompletedTransactions(pathToBillingInformation))
				throw new IOException("Die Transaktion konnte nicht abgeschlossen werden.");
		}
		#endregion

		#region Codes

		/// <summary>
		/// The first 12 hex digits of SHA-1 over the computer name, as XXXX-XXXX-XXXX.
		/// </summary>
		public static string GetClientNumberDisplayString()
		{
			var number = Sha1Hex(Environment.MachineName).Substring(0, 12);
			return number.Substring(0, 4) + "-" + number.Substring(4, 4) + "-" + number.Substring(8, 4);
		}

		/// <summary>
		/// The code is 24 hex digits; the last 4 are the first 4 of SHA-1 over the first 20 and
		/// this computer's client number.
		/// </summary>
		public static bool IsChecksumOk(string p1, string p2, string p3, string p4, string p5, string p6)
		{
			var code = p1 + p2 + p3 + p4 + p5 + p6;
			if (code.Length != 24 || !code.All(Uri.IsHexDigit))
				return false;

			var check = Sha1Hex(code.Substring(0, 20) + GetClientNumberDisplayString().Replace("-", string.Empty)).Substring(0, 4);
			return string.Equals(check, code.Substring(20), StringComparison.OrdinalIgnoreCase);
		}

		private static string Sha1Hex(string text)
		{
			using (var sha1 = SHA1.Create())
			{
				return BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", string.Empty);
			}
		}
		#endregion

		#region Statistics

		/// <summary>
		/// The usage file holds one line a booking: Computername;yyyy-MM-dd;Seconds.
		/// </summary>
		public static AllComputersOverview GetAllComputersOverview(string pathToBillingInformation)
		{
			var overview = new AllComputersOverview();
			foreach (var computer in ReadUsage(pathToBillingInformation).GroupBy(u => u.Computername))
			{
				var seconds = computer.Sum(u => u.Seconds);
				overview.CompleteComputerStats.Add(new SingleComputerOverview { Computername = computer.Key, Hours = seconds / 3600, Minutes = seconds / 60 % 60, Seconds = seconds % 60 });
			}
			return overview;
		}

		/// <summary>
		/// The time one computer used per day, from startDate's day up to, not including,
		/// endDate's day.
		/// </summary>
		public static List<DateBasedStats> GetDateBasedStatistics(string pathToBillingInformation, string computername, DateTime startDate, DateTime endDate)
		{
			return ReadUsage(pathToBillingInformation)
				.Where(u => u.Computername == computername && u.Date >= startDate.Date && u.Date < endDate.Date)
				.GroupBy(u => u.Date)
				.OrderBy(day => day.Key)
				.Select(day =>
				{
					var seconds = day.Sum(u => u.Seconds);
					return new DateBasedStats { Date = day.Key, Hours = seconds / 3600, Minutes = seconds / 60 % 60, Seconds = seconds % 60 };
				})
				.ToList();
		}

		private static List<(string Computername, DateTime Date, long Seconds)> ReadUsage(string pathToBillingInformation)
		{
			var usageFile = pathToBillingInformation + UsageFileName;
			lock (AccountLock)
			{
				if (!File.Exists(usageFile))
					return new List<(string, DateTime, long)>();

				return File.ReadAllLines(usageFile)
					.Where(l => l.Trim().Length > 0)
					.Select(l => l.Split(';'))
					.Select(f => (f[0], DateTime.ParseExact(f[1], DateFormat, CultureInfo.InvariantCulture), long.Parse(f[2], CultureInfo.InvariantCulture)))
					.ToList();
			}
		}
		#endregion
	}
}
