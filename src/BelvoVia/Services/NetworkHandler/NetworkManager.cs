/*
 * Wraps RestSharp HTTP calls to the backend as static helpers that either hand a result back in a
 * Task or report through a callback as (status, message, payload), with status "Success" or
 * "Failure". The GET helpers run synchronously and wrap their result in an already completed Task,
 * so awaiting them adds no concurrency. The POST and PUT helpers await RestSharp's async calls and
 * judge success only by a boolean response body. No state is kept between calls.
 */
using BelvoVia.Helper;
using BelvoVia.Model;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace BelvoVia.Services.NetworkHandler
{
	/// <summary>
	/// Every call builds its own RestClient with a 5000 ms timeout and swallows exceptions,
	/// returning a fallback or reporting "Failure" to the callback.
	/// </summary>
	class NetworkManager
	{
		/// <summary>
		/// On HTTP 200 the callback receives ("Success", "ok", response.Data), passing on whatever
		/// RestSharp deserialized; any other status gives ("Failure", "not ok", null).
		/// </summary>
		public static void GetRequestSendAsync(string url, Action<string, string, IEnumerable<OrderDomain>> methodName)
		{
			try
			{
				var client = new RestClient(url);
				client.Timeout = 5000;
				var request = new RestRequest(Method.GET);
				// Blocking call despite the Async name; anything but HTTP 200 is reported as
				// "Failure".
				var response = client.Get<IEnumerable<OrderDomain>>(request);

				if (response.StatusCode == HttpStatusCode.OK)
				{
					methodName?.Invoke("Success", "ok", response.Data);
				}
				else
				{
					methodName?.Invoke("Failure", "not ok", null);
				}
			}
			catch { methodName?.Invoke("Failure", "not ok", null); }
		}

		/// <summary>
		/// Returns the body only when the status is 200 and the body is not null; every other case,
		/// exceptions included, yields the fallback "00:00:00", so callers never get null here.
		/// </summary>
		public static Task<string> GetAverageTimeAsync(string url)
		{
			try
			{
				var client = new RestClient(url);
				client.Timeout = 5000;
				var request = new RestRequest(Method.GET);
				var response = client.Get<string>(request);

				if (response.StatusCode == HttpStatusCode.OK && response.Data != null)
				{
					return Task.FromResult(response.Data);
				}

				return Task.FromResult("00:00:00");
			}
			catch { return Task.FromResult("00:00:00"); }
		}

		/// <summary>
		/// Unlike GetAverageTimeAsync, a 200 response is returned even when Data is null, so a null
		/// result can mean either failure or no data.
		/// </summary>
		public static Task<IEnumerable<PrinterModel>> GetRemotePrintersAsync(string url)
		{
			try
			{
				var client = new RestClient(url);
				client.Timeout = 5000;
				var request = new RestRequest(Method.GET);
				var response = client.Get<IEnumerable<PrinterModel>>(request);

				if (response.StatusCode == HttpStatusCode.OK)
				{
					return Task.FromResult(response.Data);
				}

				return Task.FromResult<IEnumerable<PrinterModel>>(null);
			}
			catch { return Task.FromResult<IEnumerable<PrinterModel>>(null); }
		}

		/// <summary>
		/// Returns null on any non-200 status or exception, with no fallback value.
		/// </summary>
		public static Task<string> GetServerDateTimeAsync(string url)
		{
			try
			{
				var client = new RestClient(url);
				client.Timeout = 5000;
				var request = new RestRequest(Method.GET);
				var response = client.Get<string>(request);

				if (response.StatusCode == HttpStatusCode.OK)
				{
					return Task.FromResult(response.Data);
				}

				return Task.FromResult<string>(null);
			}
			catch { return Task.FromResult<string>(null); }
		}

		/// <summary>
		/// Being async void, this method cannot be awaited and its completion cannot be observed,
		/// so the outcome reaches the caller only through methodName; the third argument is an
		/// empty string in both outcomes.
		/// </summary>
		public async static void PostRequestSendAsync(string url, object data, Action<string, string, string> methodName)
		{
			try
			{
				var client = new RestClient(url);
				client.Timeout = 5000;
				var request = new RestRequest(Method.POST);
				request.AddJsonBody(data);
				var response = await client.PostAsync<bool>(request);

				// Any false, missing or unparseable boolean body, or a thrown exception, is
				// reported as "Failure".
				if (response == true)
				{
					methodName?.Invoke("Success", "ok", "");
				}
				else
				{
					methodName?.Invoke("Failure", "not ok", "");
				}
			}
			catch { methodName?.Invoke("Failure", "not ok", ""); }
		}

		/// <summary>
		/// Follows the same flow as PostRequestSendAsync but takes a RemotePrinterApiModel; the
		/// request is built without a method because PostAsync supplies the verb.
		/// </summary>
		public async static void PostRequestSendRemotePrinterAsync(string url, RemotePrinterApiModel data, Action<string, string, string> methodName)
		{
			try
			{
				var client = new RestClient(url);
				client.Timeout = 5000;
				var request = new RestRequest();
				request.AddJsonBody(data);
				var response = await client.PostAsync<bool>(request);

				if (response == true)
				{
					methodName?.Invoke("Success", "ok", "");
				}
				else
				{
					methodName?.Invoke("Failure", "not ok", "");
				}
			}
			catch { methodName?.Invoke("Failure", "not ok", ""); }
		}

		/// <summary>
		/// Returns a Task, unlike the POST helpers, so a caller can await it until methodName has
		/// been invoked.
		/// </summary>
		public async static Task PutRequestSendAsync(string url, object data, Action<string, string, string> methodName)
		{
			try
			{
				var client = new RestClient(url);
				client.Timeout = 5000;
				var request = new RestRequest(Method.PUT);
				request.AddJsonBody(data);
				var response = await client.PutAsync<bool>(request);

				if (response == true)
				{
					methodName?.Invoke("Success", "ok", "");
				}
				else
				{
					methodName?.Invoke("Failure", "not ok", "");
				}
			}
			catch { methodName?.Invoke("Failure", "not ok", ""); }
		}

		public static Task<bool> TestRequestSendAsync(string url)
		{
			url = url + "/api/test/Test";
			try
			{
				var client = new RestClient(url);
				client.Timeout = 5000;
				var request = new RestRequest(Method.GET);
				var response = client.Get<string>(request);

				// Only the status code decides the result; the response body is ignored.
				if (response.StatusCode == HttpStatusCode.OK)
				{
					return Task.FromResult(true);
				}

				return Task.FromResult(false);
			}
			catch
			{
				return Task.FromResult(false);
			}
		}
	}
}
