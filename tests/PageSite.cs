using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Fensarix.Web.ExampleHost;
using Xunit;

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

        private const string Form =
            "<html><head runat=\"server\"><title>t</title>{0}</head><body><form id=\"form1\" runat=\"server\">\n" +
            "<ig:WebScriptManager ID=\"sm\" runat=\"server\" />\n{1}\n</form></body></html>";

        /// <summary>
        /// The markup of a test page: the page directive with an Import directive for each of <paramref name="imports"/>,
        /// the server <paramref name="script"/> (no script block when null), and the form that holds the WebScriptManager
        /// and then <paramref name="body"/>; <paramref name="head"/> goes into the html head after the title.
        /// </summary>
        public static string Page(string script, string body, string[] imports = null, string head = "")
        {
            StringBuilder page = new StringBuilder("<%@ Page Language=\"C#\" %>\n");
            foreach (string import in imports ?? new string[0])
                page.Append("<%@ Import Namespace=\"").Append(import).Append("\" %>\n");
            if (script != null)
                page.Append("<script runat=\"server\">\n").Append(script).Append("\n</script>\n");
            return page.Append(string.Format(Form, head, body)).ToString();
        }

        /// <summary>A Log literal between LOG[ and ]END, for the body of a page whose handlers write into Log.Text; <see cref="LogOf"/> reads it.</summary>
        public const string LogLiteral = "<pre>LOG[<asp:Literal ID=\"Log\" runat=\"server\" EnableViewState=\"false\" />]END</pre>\n";

        /// <summary>The text of the <see cref="LogLiteral"/> of a page ("" when the page has none).</summary>
        public static string LogOf(PageResponse r)
        {
            Match m = Regex.Match(r.Text, @"LOG\[(.*?)\]END", RegexOptions.Singleline);
            return m.Success ? m.Groups[1].Value : "";
        }

        /// <summary>
        /// The body of a page with a Log label before <paramref name="body"/> and a Go button after it;
        /// <see cref="LogLabelText"/> reads the label.
        /// </summary>
        public static string WithLogLabelAndGoButton(string body)
        {
            return "<asp:Label ID=\"Log\" runat=\"server\" EnableViewState=\"false\" />\n" + body + "\n<asp:Button ID=\"Go\" runat=\"server\" Text=\"Go\" />";
        }

        /// <summary>The text of the Log label: the events that the handlers wrote.</summary>
        public static string LogLabelText(string html)
        {
            Match m = Regex.Match(html, "<span id=\"Log\">([^<]*)</span>");
            return m.Success ? m.Groups[1].Value : "";
        }

        /// <summary>
        /// A page that keeps a log of the events it saw: the handlers in <paramref name="script"/> add to its string field Log,
        /// and it writes the log, with the value of the C# expression <paramref name="state"/>, into a comment after the form,
        /// which <see cref="LogComment"/> and <see cref="StateComment"/> read back.
        /// </summary>
        public static string LoggingPage(string script, string state, string body, string[] imports)
        {
            return Page("public string Log = \"\";\n" + script + "\n" +
                "protected override void Render(HtmlTextWriter w) { base.Render(w); w.Write(\"<!--LOG:\" + Log + \"|STATE:\" + " + state + " + \"-->\"); }",
                body, imports);
        }

        /// <summary>The log that a <see cref="LoggingPage"/> wrote.</summary>
        public static string LogComment(string html)
        {
            return Regex.Match(html, "<!--LOG:(.*?)\\|STATE:").Groups[1].Value;
        }

        /// <summary>The state that a <see cref="LoggingPage"/> wrote.</summary>
        public static string StateComment(string html)
        {
            return Regex.Match(html, "\\|STATE:(.*?)-->", RegexOptions.Singleline).Groups[1].Value;
        }

        /// <summary>The message and stack of an error page.</summary>
        public static string Error(PageResponse r)
        {
            Match m = Regex.Match(r.Text, "exceptionMessage\">(.*?)Version Information", RegexOptions.Singleline);
            return m.Success ? HttpUtility.HtmlDecode(Regex.Replace(m.Groups[1].Value, "<[^>]*>", "")) : r.Text;
        }

        /// <summary>Requests the page and asserts that it answered 200 (with the error page's message when not).</summary>
        public static PageResponse GetOk(string pathAndQuery)
        {
            PageResponse r = Get(pathAndQuery);
            Assert.True(r.Status == 200, Error(r));
            return r;
        }

        /// <summary>Posts the form back as <see cref="Post"/> does and asserts that it answered 200 (with the error page's message when not).</summary>
        public static PageResponse PostOk(string pathAndQuery, PageResponse previous, IDictionary<string, string> fields)
        {
            PageResponse r = Post(pathAndQuery, previous, fields);
            Assert.True(r.Status == 200, Error(r));
            return r;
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
