using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Fensarix.Web.ExampleHost
{
    /// <summary>
    /// One request's answer, carried back across the application domain.
    /// </summary>
    [Serializable]
    public class PageResponse
    {
        public int Status;
        public List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
        public byte[] Body;

        public string Text { get { return Body == null ? string.Empty : System.Text.Encoding.UTF8.GetString(Body); } }
    }

    /// <summary>
    /// Lives in the ASP.NET application's domain and hands each request to HttpRuntime.
    /// </summary>
    public class PageHost : MarshalByRefObject
    {
        // Set when ASP.NET shuts the application down (after many page recompiles, a web.config
        // change...) and unloads its domain: a request that has not ended is given up and new ones
        // are refused, so that the caller creates the application again.
        private volatile bool _stopping;

        public PageHost()
        {
            AppDomain.CurrentDomain.DomainUnload += delegate { _stopping = true; };
        }

        /// <summary>
        /// Creates the ASP.NET application over <paramref name="siteDirectory"/>; the host's and the
        /// library's assemblies are copied into its bin folder first.
        /// </summary>
        public static PageHost Create(string siteDirectory)
        {
            siteDirectory = Path.GetFullPath(siteDirectory);
            string bin = Path.Combine(siteDirectory, "bin");
            Directory.CreateDirectory(bin);
            // CodeBase, not Location: a test runner may load this assembly from a shadow copy.
            string self = new Uri(typeof(PageHost).Assembly.CodeBase).LocalPath;
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(self), "*.dll"))
                CopyIfNewer(file, Path.Combine(bin, Path.GetFileName(file)));
            CopyIfNewer(self, Path.Combine(bin, Path.GetFileName(self)));
            return (PageHost)ApplicationHost.CreateApplicationHost(typeof(PageHost), "/", siteDirectory);
        }

        private static void CopyIfNewer(string from, string to)
        {
            if (!File.Exists(to) || File.GetLastWriteTimeUtc(to) < File.GetLastWriteTimeUtc(from))
                File.Copy(from, to, true);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Runs one request through ASP.NET, with the verb, headers and body as the client sent them.
        /// </summary>
        public PageResponse Process(string verb, string pathAndQuery, KeyValuePair<string, string>[] headers, byte[] body)
        {
            if (_stopping)
                throw new AppDomainUnloadedException("The application is shutting down.");
            WorkerRequest request = new WorkerRequest(verb, pathAndQuery, headers, body ?? new byte[0]);
            HttpRuntime.ProcessRequest(request);
            while (!request.Done.WaitOne(100))
                if (_stopping)
                    break;
            // A request during which the application began to shut down may have been answered
            // by a half-stopped application ("No handler for the current request"): the caller
            // asks the new application.
            if (_stopping)
                throw new AppDomainUnloadedException("The application shut down during the request.");
            return request.Response;
        }

        private class WorkerRequest : SimpleWorkerRequest
        {
            private readonly string _verb;
            private readonly string _path;
            private readonly string _filePath;
            private readonly string _rawPath;
            private readonly string _query;
            private readonly KeyValuePair<string, string>[] _headers;
            private readonly byte[] _body;
            private readonly MemoryStream _output = new MemoryStream();
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public readonly PageResponse Response = new PageResponse { Status = 200 };

            public WorkerRequest(string verb, string pathAndQuery, KeyValuePair<string, string>[] headers, byte[] body)
                : base(Uri.UnescapeDataString(PagePart(pathAndQuery)).TrimStart('/'), QueryPart(pathAndQuery), new StringWriter())
            {
                _verb = verb;
                // the path as ASP.NET reads it: decoded, as a web server hands it on (the raw URL
                // keeps what the browser sent)
                _path = Uri.UnescapeDataString(PagePart(pathAndQuery));
                // the file is the path up to its first segment that ends in .aspx, .ashx or .asmx;
                // what follows is the path info (GridData.ashx/Products), as ASP.NET splits it
                Match file = Regex.Match(_path, @"\.as[hmp]x(?=/)", RegexOptions.IgnoreCase);
                _filePath = file.Success ? _path.Substring(0, file.Index + file.Length) : _path;
                _rawPath = PagePart(pathAndQuery);
                _query = QueryPart(pathAndQuery);
                _headers = headers ?? new KeyValuePair<string, string>[0];
                _body = body;
            }

            private static string PagePart(string url)
            {
                int q = url.IndexOf('?');
                return q < 0 ? url : url.Substring(0, q);
            }

            private static string QueryPart(string url)
            {
                int q = url.IndexOf('?');
                return q < 0 ? string.Empty : url.Substring(q + 1);
            }

            public override string GetHttpVerbName() { return _verb; }
            public override string GetUriPath() { return _path; }
            // The base class resolves the page path it was given in its own way (a file in a
            // subfolder was not found): the file is the request's file path under the site's folder.
            public override string GetFilePath() { return _filePath; }
            public override string GetPathInfo() { return _path.Substring(_filePath.Length); }
            public override string GetFilePathTranslated()
            {
                return Path.Combine(HttpRuntime.AppDomainAppPath, _filePath.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
            }
            public override string GetQueryString() { return _query; }
            public override string GetRawUrl() { return _query.Length == 0 ? _rawPath : _rawPath + "?" + _query; }
            public override string GetLocalAddress() { return "127.0.0.1"; }
            public override string GetRemoteAddress() { return "127.0.0.1"; }

            public override string GetKnownRequestHeader(int index)
            {
                return Header(GetKnownRequestHeaderName(index));
            }

            public override string GetUnknownRequestHeader(string name)
            {
                return Header(name);
            }

            public override string[][] GetUnknownRequestHeaders()
            {
                List<string[]> list = new List<string[]>();
                foreach (KeyValuePair<string, string> h in _headers)
                    if (GetKnownRequestHeaderIndex(h.Key) < 0)
                        list.Add(new[] { h.Key, h.Value });
                return list.ToArray();
            }

            private string Header(string name)
            {
                if (string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase))
                    return _body.Length.ToString();
                foreach (KeyValuePair<string, string> h in _headers)
                    if (string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase))
                        return h.Value;
                return null;
            }

            public override byte[] GetPreloadedEntityBody() { return _body; }
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }
            public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

            public override void SendStatus(int statusCode, string statusDescription) { Response.Status = statusCode; }

            public override void SendKnownResponseHeader(int index, string value)
            {
                // Mono's HttpResponse names no charset unless a page touched Response.Charset: a
                // text answer is given the encoding that the response was written in.
                if (index == HeaderContentType && value.StartsWith("text/") && value.IndexOf("charset=", StringComparison.OrdinalIgnoreCase) < 0)
                    value += "; charset=" + HttpContext.Current.Response.ContentEncoding.WebName;
                Response.Headers.Add(new KeyValuePair<string, string>(GetKnownResponseHeaderName(index), value));
            }

            public override void SendUnknownResponseHeader(string name, string value)
            {
                Response.Headers.Add(new KeyValuePair<string, string>(name, value));
            }

            public override void SendResponseFromMemory(byte[] data, int length) { _output.Write(data, 0, length); }

            public override void SendResponseFromFile(string filename, long offset, long length)
            {
                using (FileStream f = File.OpenRead(filename))
                {
                    f.Seek(offset, SeekOrigin.Begin);
                    byte[] buffer = new byte[length < 0 ? f.Length - offset : length];
                    int read = f.Read(buffer, 0, buffer.Length);
                    _output.Write(buffer, 0, read);
                }
            }

            public override void FlushResponse(bool finalFlush) { }

            public override void EndOfRequest()
            {
                Response.Body = _output.ToArray();
                Done.Set();
            }
        }
    }
}
