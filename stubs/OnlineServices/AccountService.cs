// Stand-in for the online account service, a billing service: the five routes that
// TimeWise.OnlineServices calls. Accounts start empty; withdraw-hours always refuses, so it
// never makes a code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OnlineServicesStub
{
	public sealed class AccountService
	{
		private const string AccountRoutes = "/auth-api/timewisewithauth/";

		private readonly HttpListener _listener = new HttpListener();
		private readonly Dictionary<string, Account> _accounts;
		private readonly string _uploadFolder;

		private sealed class Account
		{
			public readonly Dictionary<DateTime, int> Blocks = new Dictionary<DateTime, int>();
			public readonly List<Transaction> Transactions = new List<Transaction>();
		}

		private sealed class Transaction
		{
			public int HoursRemoved { get; set; }
			public int HoursAdded { get; set; }
			public int TransactionType { get; set; }
			public DateTime EndDate { get; set; }
			public DateTime Date { get; set; }
		}

		/// <param name="credentials">The accounts, each as USER:PASSWORD.</param>
		public AccountService(int port, IEnumerable<string> credentials, string uploadFolder)
		{
			_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			_accounts = credentials.ToDictionary(c => c, c => new Account());
			_uploadFolder = uploadFolder;
		}

		public void Start()
		{
			_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			_listener.Close();
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = _listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}

				try
				{
					Handle(context);
				}
				catch (Exception ex)
				{
					Respond(context, 400, ex.Message);
				}
			}
		}

		private void Handle(HttpListenerContext context)
		{
			var authorization = context.Request.Headers["Authorization"];
			if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.Ordinal))
			{
				Respond(context, 401, "Basic authentication required.");
				return;
			}

			JObject request;
			using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
			{
				request = JObject.Parse(reader.ReadToEnd());
			}

			var route = context.Request.Url.AbsolutePath;
			if (route == "/auth-api/telemetry/upload-file")
			{
				Directory.CreateDirectory(_uploadFolder);
				var fileName = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + " " + Path.GetFileName((string)request["OriginalFileName"]);
				File.WriteAllText(Path.Combine(_uploadFolder, fileName), Encoding.Unicode.GetString(request["Binary"].ToObject<byte[]>()));
				Respond(context, 200, string.Empty);
				return;
			}
			if (!route.StartsWith(AccountRoutes, StringComparison.Ordinal))
			{
				Respond(context, 400, "Unknown route.");
				return;
			}

			Account account;
			if (!_accounts.TryGetValue((string)request["Username"] + ":" + (string)request["Password"], out account))
			{
				Respond(context, 404, "Unknown account.");
				return;
			}

			switch (route.Substring(AccountRoutes.Length))
			{
				case "get-block-infos":
					Respond(context, 200, JsonConvert.SerializeObject(account.Blocks.Select(b => new { NumHours = b.Value, EndDate = b.Key })));
					break;
				case "get-transactions":
					var startDate = request["StartDate"].ToObject<DateTime>();
					Respond(context, 200, JsonConvert.SerializeObject(account.Transactions.Where(t => t.Date >= startDate)));
					break;
				case "deposit-hours":
					var numHours = (int)request["NumHours"];
					var endDate = request["EndDate"].ToObject<DateTime>().Date;
					if (numHours <= 0)
					{
						Respond(context, 400, "NumHours must be positive.");
						break;
					}
					int hours;
					account.Blocks.TryGetValue(endDate, out hours);
					account.Blocks[endDate] = hours + numHours;
					account.Transactions.Add(new Transaction { HoursAdded = numHours, EndDate = endDate, Date = DateTime.Now });
					Respond(context, 200, string.Empty);
					break;
				case "withdraw-hours":
					Respond(context, 402, "Dieser Dienst stellt keine Codes aus: Es kann keine Zeit abgehoben werden.");
					break;
				default:
					Respond(context, 400, "Unknown route.");
					break;
			}
		}

		private static void Respond(HttpListenerContext context, int statusCode, string body)
		{
			var bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = statusCode;
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
