using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BELVOVIA
{
    class NetworkManager
    {
        /// <summary>
        /// The callback gets "Success" only when the body parses as a JSON array; the HTTP status
        /// code is not examined. Any exception, including one thrown inside the callback, is logged
        /// and reported to the callback as "Failure".
        /// </summary>
        public async static void GetRequestSendAsync(string url, Action<string, string, JArray> methodName)
        {
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    using (HttpResponseMessage httpResponse = await httpClient.GetAsync(url))
                    {
                        using (HttpContent httpContent = httpResponse.Content)
                        {
                            string httpResult = await httpContent.ReadAsStringAsync();
                            JArray objResponse = JArray.Parse(httpResult);

                            methodName?.Invoke("Success", "ok", objResponse);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
                methodName?.Invoke("Failure", e.Message, null);
            }
        }

        /// <summary>
        /// data is sent as its ToString() text; for a JObject that is its JSON. Success means the
        /// body contains "true" anywhere, e.g. {"result":true}. An exception is reported as
        /// "Failure".
        /// </summary>
        public async static void PostRequestSendAsync(string url, object data, Action<string, string, string> methodName)
        {
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    string encodingtype = "application/json";
                    var uri = new Uri(url);

                    using (HttpResponseMessage httpResponse = await httpClient.PostAsync(uri.ToString(), new StringContent(data.ToString(), Encoding.UTF8, encodingtype)))
                    {
                        using (HttpContent httpContent = httpResponse.Content)
                        {
                            string httpResult = await httpContent.ReadAsStringAsync();

                            if (httpResult.Contains("true"))
                            {
                                methodName?.Invoke("Success", "ok", httpResult);
                            }
                            else
                            {
                                methodName?.Invoke("Failure", "not ok", httpResult);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
                methodName?.Invoke("Failure", e.Message, null);
            }
        }
    }
}
