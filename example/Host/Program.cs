using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Fensarix.Web.ExampleHost
{
    /// <summary>
    /// Serves the example site on 127.0.0.1 through System.Web.Hosting:
    /// Fensarix.Web.ExampleHost.exe PORT [SITE_DIRECTORY]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string site = args.Length > 1 ? args[1]
                : Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "../../../..");
            PageHost host = PageHost.Create(site);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Serving " + Path.GetFullPath(site) + " on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    HttpListenerRequest request = context.Request;
                    List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
                    foreach (string name in request.Headers.AllKeys)
                        headers.Add(new KeyValuePair<string, string>(name, request.Headers[name]));
                    MemoryStream body = new MemoryStream();
                    if (request.HasEntityBody)
                        request.InputStream.CopyTo(body);

                    PageResponse answer = Process(host, request.HttpMethod, request.RawUrl, headers.ToArray(), body.ToArray());
                    if (answer == null)
                    {
                        // ASP.NET restarted the application (as after many page recompiles):
                        // create it again, as a web server does, and answer the request there.
                        Console.WriteLine("The application was unloaded; creating it again.");
                        host = PageHost.Create(site);
                        answer = Process(host, request.HttpMethod, request.RawUrl, headers.ToArray(), body.ToArray());
                    }
                    Answer(context, answer);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    try
                    {
                        context.Response.StatusCode = 500;
                    }
                    catch (InvalidOperationException)
                    {
                        // a browser that went away during the answer can be told nothing more
                    }
                }
                try
                {
                    context.Response.Close();
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
            }
        }

        // Runs the call in the application's domain on a thread of its own, which the domain's
        // unload may abort and end: this thread never enters that domain, so goes on serving.
        // Null when the application was unloaded during the call.
        private static PageResponse Process(PageHost host, string verb, string url, KeyValuePair<string, string>[] headers, byte[] body)
        {
            PageResponse answer = null;
            Exception error = null;
            System.Threading.Thread call = new System.Threading.Thread(() =>
            {
                try { answer = host.Process(verb, url, headers, body); }
                catch (Exception ex) { if (!(ex is AppDomainUnloadedException || ex is System.Threading.ThreadAbortException)) error = ex; }
            });
            call.Start();
            call.Join();
            if (error != null)
                throw error;
            return answer;
        }

        private static void Answer(HttpListenerContext context, PageResponse answer)
        {
            context.Response.StatusCode = answer.Status;
            foreach (KeyValuePair<string, string> h in answer.Headers)
            {
                if (string.Equals(h.Key, "Content-Length", StringComparison.OrdinalIgnoreCase))
                    continue;
                if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                    context.Response.ContentType = h.Value;
                else
                    // AppendHeader keeps an earlier header of the same name (two Set-Cookie headers)
                    context.Response.AppendHeader(h.Key, h.Value);
            }
            context.Response.OutputStream.Write(answer.Body, 0, answer.Body.Length);
        }
    }
}
