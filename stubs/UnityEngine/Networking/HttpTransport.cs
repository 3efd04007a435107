// Part of the Unity engine stand-in: the HTTP under UnityWebRequest and WWW (System.Net.Http, no proxy,
// no cookies). A request runs on a background thread and its result is handed to the main thread, to
// be seen during a frame. A host that can't be reached ends with a network error, as on a device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    internal static class HttpTransport
    {
        private static readonly HttpClient Client = new HttpClient(new SocketsHttpHandler { UseProxy = false, UseCookies = false })
        {
            Timeout = Timeout.InfiniteTimeSpan
        };

        internal sealed class Result
        {
            public long code;
            public string reason = "";
            public byte[] data = new byte[0];
            public string networkError;

            public bool isHttpError { get { return code >= 400; } }
        }

        // The requests started and not yet handed to the main thread.
        private static int s_InFlight;

        // Starts the request now; done gets the result on the main thread, during a frame.
        internal static void Start(string method, string url, byte[] body, IEnumerable<KeyValuePair<string, string>> headers, int timeoutSeconds, Action<Result> done)
        {
            var pairs = headers == null ? new List<KeyValuePair<string, string>>() : headers.ToList();
            Interlocked.Increment(ref s_InFlight);
            Task.Run(() => Send(method, url, body, pairs, timeoutSeconds)).ContinueWith(t =>
            {
                MainThread.Post(() => done(t.Result));
                Interlocked.Decrement(ref s_InFlight);
            });
        }

        // Waits, in real time and for at most the given time, until every request in flight has its answer
        // handed to the main thread: a host that runs game time ahead of real time (EngineHost.RunFor) sees
        // this machine's servers answer within a frame, however loaded the machine is.
        internal static void WaitForAnswers(TimeSpan most)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (Volatile.Read(ref s_InFlight) > 0 && watch.Elapsed < most) Thread.Sleep(1);
        }

        private static async Task<Result> Send(string method, string url, byte[] body, List<KeyValuePair<string, string>> headers, int timeoutSeconds)
        {
            var result = new Result();
            var cts = timeoutSeconds > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds)) : new CancellationTokenSource();
            try
            {
                // A URL without a scheme is taken as http, as the engine does.
                var uri = new Uri(url.Contains("://") ? url : "http://" + url);
                if (uri.IsFile)
                {
                    result.data = await File.ReadAllBytesAsync(uri.LocalPath, cts.Token);
                    return result;
                }
                // Facebook's site answers, empty, where the sign-in stand-ins sign in (GAME_SIGNIN=ok), as the
                // Facebook stand-in's network; only this machine is reached besides: any other host answers
                // as it would on a device without network.
                if (uri.Host.EndsWith("facebook.com") && Environment.GetEnvironmentVariable("GAME_SIGNIN") == "ok") return result;
                if (!uri.IsLoopback) throw new HttpRequestException(HttpRequestError.NameResolutionError);
                var request = new HttpRequestMessage(new HttpMethod(method), uri);
                if (body != null)
                {
                    request.Content = new ByteArrayContent(body);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                foreach (var h in headers)
                {
                    if (request.Headers.TryAddWithoutValidation(h.Key, h.Value) || request.Content == null) continue;
                    request.Content.Headers.Remove(h.Key);
                    request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                using (var response = await Client.SendAsync(request, cts.Token))
                {
                    result.code = (long)response.StatusCode;
                    result.reason = response.ReasonPhrase ?? "";
                    result.data = await response.Content.ReadAsByteArrayAsync(cts.Token);
                }
            }
            catch (OperationCanceledException)
            {
                result.networkError = "Request timeout";
            }
            catch (HttpRequestException e)
            {
                result.networkError = e.HttpRequestError == HttpRequestError.NameResolutionError
                    ? "Cannot resolve destination host"
                    : "Cannot connect to destination host";
            }
            catch (Exception e)
            {
                result.networkError = e is UriFormatException ? "Invalid URL: " + url : "Cannot connect to destination host";
            }
            finally
            {
                cts.Dispose();
            }
            if (result.networkError != null)
            {
                result.code = 0;
                result.data = new byte[0];
            }
            return result;
        }
    }
}
