// Stand-in for the online account service: OnlineServices.exe PORT USER:PASSWORD...
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace OnlineServicesStub
{
	internal static class Program
	{
		private static void Main(string[] args)
		{
			var service = new AccountService(int.Parse(args[0]), args.Skip(1), Path.Combine(Environment.CurrentDirectory, "uploads"));
			service.Start();
			Console.WriteLine("Online account stand-in on http://127.0.0.1:" + args[0] + "/");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
