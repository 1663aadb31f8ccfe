/*
 * Checks the local account kept in a billing folder. It covers whole-hour sums that skip expired
 * blocks, removing hours from one block, taking over a leftover .new block file, refusing wrong
 * codes, and summing the usage file per computer and per day. Each test starts from a fresh folder
 * whose block lines read id;seconds;date. Where a session is begun, it is terminated in finally so
 * its port is closed again.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace TimeWise.Tests
{
	public class AccountTests
	{
		[Fact]
		public void ExpiredBlocksCountForNothing()
		{
			// Worked example: 36000 s plus 1800 s (ending today) give 37800 s, and the block dated
			// 365 days back counts for nothing. Hours are whole per block, 36000/3600 = 10 and
			// 1800/3600 = 0, so the total is 10, not 10.5.
			var path = Billing.NewFolder("1;36000;" + Billing.Date(365), "2;7200;" + Billing.Date(-365), "3;1800;" + Billing.Date(0));
			var wrapper = Billing.Begin(path, Billing.FreePort());
			try
			{
				Assert.Equal(10, wrapper.GetAvailableTime());
				var statistics = wrapper.GetStatistics();
				Assert.Equal(37800, statistics.SecondsAvailable);
				Assert.Equal(10, statistics.HoursAvailable);
				// The expired block 2 is left out of the snapshots altogether, while block 3,
				// holding under an hour, is still listed with 0.
				Assert.Equal(new[] { "1:10", "3:0" }, wrapper.GetTimeBlockSnapshots().Select(b => b.IdBlock + ":" + b.Hours));
			}
			finally
			{
				wrapper.TerminateSession();
			}
		}

		[Fact]
		public void RemoveTimeFromBlockTakesWholeHoursAndRefusesMoreThanTheBlockHolds()
		{
			var path = Billing.NewFolder("1;36000;" + Billing.Date(365));
			var wrapper = Billing.Begin(path, Billing.FreePort());
			try
			{
				// 3 of the block's 10 hours: 36000 - 3*3600 = 25200 s, so 7 hours remain.
				wrapper.RemoveTimeFromBlock(1, 3);
				Assert.Equal(7, wrapper.GetAvailableTime());

				// 20 is more than the 7 hours held, -5 is negative and block 9 doesn't exist. Each
				// call throws, and the asserts after them show the file still reads 25200 s with
				// no .new file left behind.
				Assert.Throws<InvalidOperationException>(() => wrapper.RemoveTimeFromBlock(1, 20));
				Assert.Throws<InvalidOperationException>(() => wrapper.RemoveTimeFromBlock(1, -5));
				Assert.Throws<InvalidOperationException>(() => wrapper.RemoveTimeFromBlock(9, 1));
				Assert.Equal("1;25200;" + Billing.Date(365), Billing.Read(path, Billing.BlockFile).Trim());
				Assert.False(File.Exists(Path.Combine(path, Billing.BlockFile + ".new")));
			}
			finally
			{
				wrapper.TerminateSession();
			}
		}

		[Fact]
		public void LeftoverTransactionFileIsTakenOver()
		{
			var path = Billing.NewFolder("1;3600;" + Billing.Date(30));
			// With no .new file there is nothing to take over, and the call still reports success.
			Assert.True(TimeServerWrapper.CompleteUncompletedTransactions(path));

			// A leftover .new file replaces the block file and is then removed.
			File.WriteAllText(Path.Combine(path, Billing.BlockFile + ".new"), "1;7200;" + Billing.Date(30));
			Assert.True(TimeServerWrapper.CompleteUncompletedTransactions(path));
			Assert.Equal("1;7200;" + Billing.Date(30), Billing.Read(path, Billing.BlockFile));
			Assert.False(File.Exists(Path.Combine(path, Billing.BlockFile + ".new")));

			// An account file that can't be replaced leaves the transaction open.
			File.Delete(Path.Combine(path, Billing.BlockFile));
			Directory.CreateDirectory(Path.Combine(path, Billing.BlockFile));
			File.WriteAllText(Path.Combine(path, Billing.BlockFile + ".new"), "1;7200;" + Billing.Date(30));
			Assert.False(TimeServerWrapper.CompleteUncompletedTransactions(path));
		}

		[Fact]
		public void WrongCodesAreRefused()
		{
			// The client number is shown as three dash-separated groups of four upper-case hex
			// digits.
			Assert.Matches("^[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{4}$", TimeServerWrapper.GetClientNumberDisplayString());

			// The three codes differ only in the last group: one with a wrong checksum, one with
			// non-hex characters and one only three characters long; each fails the check.
			Assert.False(TimeServerWrapper.IsChecksumOk("000A", "1F40", "0000", "0000", "0000", "0000"));
			Assert.False(TimeServerWrapper.IsChecksumOk("000A", "1F40", "0000", "0000", "0000", "XYZ!"));
			Assert.False(TimeServerWrapper.IsChecksumOk("000A", "1F40", "0000", "0000", "0000", "000"));

			var path = Billing.NewFolder();
			var wrapper = Billing.Begin(path, Billing.FreePort());
			try
			{
				// AddTime refuses the same code with ArgumentException, and the empty account
				// keeps 0 hours.
				Assert.Throws<ArgumentException>(() => wrapper.AddTime("000A", "1F40", "0000", "0000", "0000", "0000"));
				Assert.Equal(0, wrapper.GetAvailableTime());
			}
			finally
			{
				wrapper.TerminateSession();
			}
		}

		[Fact]
		public void UsageIsSummedPerComputerAndPerDayUpToTheEndDay()
		{
			var path = Billing.NewFolder();
			// Lines read computer;date;seconds, and the same computer and day may appear on
			// several lines.
			File.WriteAllLines(Path.Combine(path, Billing.UsageFile), new[]
			{
				"PC1;2026-01-01;3000", "PC1;2026-01-01;700", "PC1;2026-01-02;5", "PC1;2026-01-03;7", "PC2;2026-01-01;59"
			});

			var overview = TimeServerWrapper.GetAllComputersOverview(path).CompleteComputerStats;
			// PC1: 3000+700+5+7 = 3712 s = 1 h 1 min 52 s; PC2: 59 s. The fields are not
			// zero-padded.
			Assert.Equal(new[] { "PC1 1:1:52", "PC2 0:0:59" }, overview.Select(c => c.Computername + " " + c.Hours + ":" + c.Minutes + ":" + c.Seconds));

			// Only the dates of the bounds count. Jan 1 is included in full despite the 18:00
			// start (3700 s = 1:1:40), Jan 2 gives 5 s, and Jan 3, the end day, is left out.
			var days = TimeServerWrapper.GetDateBasedStatistics(path, "PC1", new DateTime(2026, 1, 1, 18, 0, 0), new DateTime(2026, 1, 3, 8, 0, 0));
			Assert.Equal(new[] { "01 1:1:40", "02 0:0:5" }, days.Select(d => d.Date.ToString("dd") + " " + d.Hours + ":" + d.Minutes + ":" + d.Seconds));

			// A fresh folder gives an empty list rather than an error.
			Assert.Empty(TimeServerWrapper.GetAllComputersOverview(Billing.NewFolder()).CompleteComputerStats);
		}
	}
}
