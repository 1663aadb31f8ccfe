/*
 * Sends JSON requests to a remote account service and turns the replies into typed results or
 * exceptions. Each call builds an anonymous payload, serializes it through MakeContent, posts it
 * to Host plus a fixed path on the shared HttpClient, and blocks on .Result. One Basic header
 * authenticates every request, while the end user's name and password go inside each JSON body. A
 * failed reply raises InvalidOperationException, and some calls map a 404 to
 * UserNameOrPasswordInvalidException.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace TimeWise
{
    public static class OnlineServices
    {
        /// <summary>
        /// Used when the registry value is missing or is not a string: a DWORD value, for example,
        /// makes the as-string cast yield null. Host rereads the registry on every request, and
        /// each path is appended to it with no separator added.
        /// </summary>
        private const string DefaultHost = "https://services.nordwerk.example";

        /// <summary>
        /// The registry value szOnlineServicesHost under the TimeServer key, else DefaultHost.
        /// </summary>
        private static string Host =>
            Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + ServerConfiguration.TimeServerRegistryKeyString, "szOnlineServicesHost", null) as string ?? DefaultHost;

        private const string UserName = "user";
        private const string Password = "<service-password>";

        /// <summary>
        /// Built once from the ASCII bytes of "UserName:Password", Base64-encoded under the Basic
        /// scheme.
        /// </summary>
        private static readonly AuthenticationHeaderValue AuthHeaderValue =
            new AuthenticationHeaderValue(
                AuthenticationSchemes.Basic.ToString(),
                Convert.ToBase64String(Encoding.ASCII.GetBytes($"{UserName}:{Password}")));

        /// <summary>
        /// One instance is shared by every call, so the Authorization default header goes on each
        /// request without per-call setup.
        /// </summary>
        private static readonly HttpClient HttpClient =
            new HttpClient
            {
                DefaultRequestHeaders =
                {
                    Authorization = AuthHeaderValue
                }
            };

        /// <summary>
        /// Uses Json.NET default settings, so DateTime members are sent in ISO 8601 form.
        /// </summary>
        private static StringContent MakeContent(object obj)
        {
            return new StringContent(
                JsonConvert.SerializeObject(obj),
                Encoding.UTF8,
                "application/json");
        }

        public static void UploadFile(string beleg)
        {
            // The text becomes UTF-16 little-endian bytes, which Json.NET writes as Base64: "AB"
            // gives 4 bytes, then 8 Base64 characters.
            var fileData = new {Binary = Encoding.Unicode.GetBytes(beleg), Metadata = new Dictionary<string, string>{{"Subject", "TimeWise Beleg vom Kunden"}}, OriginalFileName = "TimeWiseBeleg.txt", Email = "support@nordwerk.example"};
            var response = HttpClient.PostAsync(Host + "/auth-api/telemetry/upload-file", MakeContent(fileData)).Result;

            // Reports only the reason phrase; the reply body is not read here.
            if (!response.IsSuccessStatusCode)
            {
                throw new InvalidOperationException(response.ReasonPhrase);
            }
        }

        /// <summary>
        /// Because this is an iterator, the request is sent and any exception thrown only at the
        /// first MoveNext, not at the call; enumerating twice sends two requests.
        /// </summary>
        public static IEnumerable<TimeBlock> GetAvailableBlocks(string username, string password)
        {
            var userNamePassword = new { Username = username, Password = password };
            var response = HttpClient.PostAsync(Host + "/auth-api/timewisewithauth/get-block-infos", MakeContent(userNamePassword)).Result;

            if (response.IsSuccessStatusCode)
            {
                var timeBlockStr = response.Content.ReadAsStringAsync().Result;
                // A JSON null body deserializes to null, so the fallback yields an empty sequence.
                var timeBlocks = (JsonConvert.DeserializeObject<List<TimeBlock>>(timeBlockStr) ?? new List<TimeBlock>());

                foreach (var timeBlock in timeBlocks)
                {
                    yield return timeBlock;
                }
            }
            else if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new UserNameOrPasswordInvalidException();
            }
            else
            {
                throw new InvalidOperationException(response.ReasonPhrase + " - " + response.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Returns the raw reply body. A 404 is not mapped to UserNameOrPasswordInvalidException
        /// here and surfaces as InvalidOperationException.
        /// </summary>
        public static string WithdrawHours(string username, string password, string thisMachinesCode, int numHours, DateTime selectedBlockEndDate)
        {
            var data = new { Username = username, Password = password, Code = thisMachinesCode, NumHours = numHours, SelectedBlockEndDate = selectedBlockEndDate };
            var response = HttpClient.PostAsync(Host + "/auth-api/timewisewithauth/withdraw-hours", MakeContent(data)).Result;

            if (response.IsSuccessStatusCode)
            {
                return response.Content.ReadAsStringAsync().Result;
            }
            else
            {
                throw new InvalidOperationException(response.ReasonPhrase + " - " + response.Content.ReadAsStringAsync().Result);
            }
        }

        public static void DepositHours(string username, string password, int numHours, DateTime endDate)
        {
            var data = new {Username = username, Password = password, NumHours = numHours, EndDate = endDate};
            var response = HttpClient.PostAsync(Host + "/auth-api/timewisewithauth/deposit-hours", MakeContent(data)).Result;


            // Must come before the success test, since 404 is also non-success; reversing the
            // order would report bad credentials as InvalidOperationException.
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new UserNameOrPasswordInvalidException();
            }
            else if (!response.IsSuccessStatusCode)
            {
                throw new InvalidOperationException(response.ReasonPhrase + " - " + response.Content.ReadAsStringAsync().Result);
            }
        }

        public static IEnumerable<Transaction> GetTransactions(string username, string password, DateTime startDate)
        {
            var usePw = new { Username = username, Password = password, StartDate = startDate };
            var response = HttpClient.PostAsync(Host + "/auth-api/timewisewithauth/get-transactions", MakeContent(usePw)).Result;

            if (response.IsSuccessStatusCode)
            {
                var transactionStr = response.Content.ReadAsStringAsync().Result;
                var transactions = (JsonConvert.DeserializeObject<List<Transaction>>(transactionStr) ?? new List<Transaction>());

                foreach (var transaction in transactions)
                {
                    yield return transaction;
                }
            }
            else if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new UserNameOrPasswordInvalidException();
            }
            else
            {
                throw new InvalidOperationException(response.ReasonPhrase + " - " + response.Content.ReadAsStringAsync().Result);
            }
        }

        public sealed class TimeBlock
        {
            /// <summary>
            /// Json.NET deserializes through this single public constructor, matching the numHours
            /// and endDate parameters to JSON properties by name.
            /// </summary>
            public TimeBlock(int numHours, DateTime endDate)
            {
                NumHours = numHours;
                EndDate = endDate;
            }

            public int NumHours { get; set; }
            public DateTime EndDate { get; set; }
        }

        public sealed class Transaction
        {
            public int HoursRemoved { get; set; }
            public int HoursAdded { get; set; }
            public TransactionTypes TransactionType { get; set; }
            public DateTime EndDate { get; set; }
            public DateTime Date { get; set; }
        }

        /// <summary>
        /// Values are 0, 1 and 2 in declaration order; Json.NET accepts numbers, so reordering
        /// changes what a numeric reply means.
        /// </summary>
        public enum TransactionTypes
        {
            CustomerOnlineTransaction,
            DieOnlineTransaction,
            CustomerPhoneTransaction
        }
    }
}
