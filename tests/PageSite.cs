using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Fensarix.Web.ExampleHost;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// A site in a temporary folder, with the example's web.config, served in-process by the
    /// example's host code: tests write a page, request it, and post its form back as a browser does.
    /// </summary>
    public static class PageSite
    {
        private static readonly Lazy<string> _directory = new Lazy<string>(CreateDirectory);
        private static readonly Lazy<PageHost> _host = new Lazy<PageHost>(() => PageHost.Create(_directory.Value));

        private static string CreateDirectory()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fensarix-site-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string example = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(example, "example", "web.config")))
                example = Path.GetDirectoryName(example.TrimEnd('/', '\\'));
            File.Copy(Path.Combine(example, "example", "web.config"), Path.Combine(dir, "web.config"));
            return dir;
        }

        /// <summary>Writes a page (markup with inline server script) into the site.</summary>
        public static void Write(string name, string markup)
        {
            File.WriteAllText(Path.Combine(_directory.Value, name), markup);
        }

        public static PageResponse Get(string pathAndQuery, IDictionary<string, string> headers = null)
        {
            return _host.Value.Process("GET", "/" + pathAndQuery, new List<KeyValuePair<string, string>>(headers ?? new Dictionary<string, string>()).ToArray(), null);
        }

        /// <summary>
        /// Posts the form of <paramref name="previous"/> back to its page: every input that it rendered,
        /// with <paramref name="fields"/> set over them.
        /// </summary>
        public static PageResponse Post(string pathAndQuery, PageResponse previous, IDictionary<string, string> fields, IDictionary<string, string> headers = null)
        {
            Dictionary<string, string> form = Inputs(previous.Text);
            foreach (KeyValuePair<string, string> f in fields)
                form[f.Key] = f.Value;
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> f in form)
                body.Append(body.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(f.Key)).Append('=').Append(HttpUtility.UrlEncode(f.Value));
            List<KeyValuePair<string, string>> all = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Content-Type", "application/x-www-form-urlencoded")
            };
            if (headers != null)
                all.AddRange(headers);
            return _host.Value.Process("POST", "/" + pathAndQuery, all.ToArray(), Encoding.UTF8.GetBytes(body.ToString()));
        }

        /// <summary>The named inputs of a page with their values (text and hidden inputs).</summary>
        public static Dictionary<string, string> Inputs(string html)
        {
            Dictionary<string, string> inputs = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input[^>]*>", RegexOptions.IgnoreCase))
            {
                Match name = Regex.Match(m.Value, "name=\"([^\"]*)\"");
                Match type = Regex.Match(m.Value, "type=\"([^\"]*)\"");
                if (!name.Success || (type.Success && (type.Groups[1].Value == "submit" || type.Groups[1].Value == "checkbox" || type.Groups[1].Value == "image")))
                    continue;
                Match value = Regex.Match(m.Value, "value=\"([^\"]*)\"");
                inputs[HttpUtility.HtmlDecode(name.Groups[1].Value)] = value.Success ? HttpUtility.HtmlDecode(value.Groups[1].Value) : "";
            }
            return inputs;
        }
    }
}
