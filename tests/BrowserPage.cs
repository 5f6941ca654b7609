using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>The tests that drive the example site in the browser: [Collection("Browser")] on the class, Browser in its constructor.</summary>
    [CollectionDefinition("Browser")]
    public class BrowserCollection : ICollectionFixture<Browser> { }

    [Flags]
    public enum Modifiers { None = 0, Alt = 1, Ctrl = 2, Shift = 8 }

    /// <summary>
    /// One headless Chromium and one site for the whole run: a copy of example/ (pages, web.config, ig_res, images)
    /// served on 127.0.0.1 by the example host's own code (Program.Main, linked). Tests may add pages with <see cref="Write"/>.
    /// </summary>
    public sealed class Browser : IDisposable
    {
        public readonly string Site = Path.Combine(Path.GetTempPath(), "fensarix-browser-" + Guid.NewGuid().ToString("N"));
        public readonly string BaseUrl;
        private readonly string _profile;
        private readonly Process _chromium;
        private readonly string _devTools;
        private BrowserPage _page;

        public Browser()
        {
            string example = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(example, "example", "web.config")))
                example = Path.GetDirectoryName(example.TrimEnd('/', '\\'));
            Copy(Path.Combine(example, "example"), Site);

            int port = FreePort();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            new Thread(() => ExampleHost.Program.Main(new[] { port.ToString(), Site })) { IsBackground = true }.Start();
            Until(60, "the site to listen on " + BaseUrl, () => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } });

            if (!File.Exists("/usr/bin/chromium"))
                throw new InvalidOperationException("The browser tests need /usr/bin/chromium (.ci/run installs it).");
            _profile = Path.Combine(Path.GetTempPath(), "fensarix-chromium-" + Guid.NewGuid().ToString("N"));
            _chromium = Process.Start(new ProcessStartInfo("/usr/bin/chromium",
                "--headless --no-sandbox --disable-gpu --disable-background-networking --disable-component-update --disable-sync " +
                "--no-first-run --window-size=1000,700 --remote-debugging-port=0 --user-data-dir=" + _profile + " about:blank")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            _chromium.OutputDataReceived += delegate { };
            _chromium.ErrorDataReceived += delegate { };
            _chromium.BeginOutputReadLine();
            _chromium.BeginErrorReadLine();
            AppDomain.CurrentDomain.DomainUnload += delegate { Dispose(); };
            AppDomain.CurrentDomain.ProcessExit += delegate { Dispose(); };
            // Chromium writes the port it chose into its profile.
            string portFile = Path.Combine(_profile, "DevToolsActivePort");
            Until(30, "Chromium's DevTools port", () => File.Exists(portFile) && File.ReadAllText(portFile).Contains("\n"));
            _devTools = "http://127.0.0.1:" + File.ReadAllText(portFile).Split('\n')[0].Trim() + "/json/";
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                if (Path.GetFileName(dir) != "Host" && Path.GetFileName(dir) != "bin")
                    Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        internal static void Until(double seconds, string what, Func<bool> done)
        {
            Stopwatch w = Stopwatch.StartNew();
            while (!done())
            {
                if (w.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException("Waited " + seconds + " s for " + what + ".");
                Thread.Sleep(20);
            }
        }

        /// <summary>Writes a page of a test's own into the site (e.g. <see cref="PageSite.Page"/>'s markup).</summary>
        public void Write(string name, string markup)
        {
            File.WriteAllText(Path.Combine(Site, name), markup);
        }

        /// <summary>Opens the page (a path under the site, e.g. "Layout.aspx") in a new tab, closing the last one, and waits for it to load.</summary>
        public BrowserPage Open(string path)
        {
            if (_page != null)
                _page.Dispose();
            Dictionary<string, object> target;
            using (WebClient c = new WebClient())
                target = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(c.UploadString(_devTools + "new", "PUT", ""));
            _page = new BrowserPage((string)target["webSocketDebuggerUrl"], () => new WebClient().DownloadString(_devTools + "close/" + target["id"]));
            _page.Navigate(BaseUrl + path);
            return _page;
        }

        public void Dispose()
        {
            try
            {
                if (_page != null)
                    _page.Dispose();
                if (!_chromium.HasExited)
                {
                    _chromium.Kill();
                    _chromium.WaitForExit(5000);
                }
                Directory.Delete(_profile, true);
                Directory.Delete(Site, true);
            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// A tab of the browser, driven through the DevTools protocol. Gestures (Click, Drag, Type, Press) are real input events;
    /// <see cref="WaitForNavigation"/> waits for the page load (a postback) that the last gesture caused.
    /// Page errors and failed requests (status 400 and over) are gathered in <see cref="Errors"/>.
    /// </summary>
    public sealed class BrowserPage : IDisposable
    {
        private readonly ClientWebSocket _socket = new ClientWebSocket();
        private readonly Action _close;
        private readonly JavaScriptSerializer _json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
        private readonly Dictionary<int, Dictionary<string, object>> _answers = new Dictionary<int, Dictionary<string, object>>();
        private readonly Dictionary<string, string> _urls = new Dictionary<string, string>();
        private readonly HashSet<string> _pending = new HashSet<string>();
        private int _lastId, _loads, _loadsBefore;

        /// <summary>The page errors (uncaught exceptions) and failed requests seen since the page was opened.</summary>
        public readonly List<string> Errors = new List<string>();

        internal BrowserPage(string webSocketUrl, Action close)
        {
            _close = close;
            _socket.ConnectAsync(new Uri(webSocketUrl), CancellationToken.None).Wait(10000);
            new Thread(Receive) { IsBackground = true }.Start();
            Send("Page.enable");
            Send("Runtime.enable");
            Send("Network.enable");
        }

        private void Receive()
        {
            byte[] buffer = new byte[1 << 16];
            try
            {
                while (_socket.State == WebSocketState.Open)
                {
                    MemoryStream message = new MemoryStream();
                    WebSocketReceiveResult r;
                    do
                    {
                        r = _socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).Result;
                        message.Write(buffer, 0, r.Count);
                    } while (!r.EndOfMessage);
                    Dictionary<string, object> m = _json.Deserialize<Dictionary<string, object>>(Encoding.UTF8.GetString(message.ToArray()));
                    lock (_answers)
                    {
                        if (m.ContainsKey("id"))
                            _answers[(int)m["id"]] = m;
                        else
                            OnEvent((string)m["method"], (Dictionary<string, object>)m["params"]);
                        Monitor.PulseAll(_answers);
                    }
                }
            }
            catch (Exception) { }
        }

        private void OnEvent(string method, Dictionary<string, object> p)
        {
            if (method == "Page.loadEventFired")
                _loads++;
            else if (method == "Runtime.exceptionThrown")
            {
                Dictionary<string, object> d = (Dictionary<string, object>)p["exceptionDetails"];
                object e;
                Errors.Add("page error: " + (d.TryGetValue("exception", out e) && ((Dictionary<string, object>)e).ContainsKey("description")
                    ? ((Dictionary<string, object>)e)["description"] : d["text"]));
            }
            else if (method == "Network.requestWillBeSent")
            {
                _urls[(string)p["requestId"]] = (string)((Dictionary<string, object>)p["request"])["url"];
                _pending.Add((string)p["requestId"]);
            }
            if (method == "Network.loadingFinished" || method == "Network.loadingFailed")
                _pending.Remove((string)p["requestId"]);
            else if (method == "Network.loadingFailed" && !(p.ContainsKey("canceled") && (bool)p["canceled"]))
                Errors.Add("failed request: " + p["errorText"] + " " + (_urls.ContainsKey((string)p["requestId"]) ? _urls[(string)p["requestId"]] : ""));
            else if (method == "Network.responseReceived")
            {
                Dictionary<string, object> r = (Dictionary<string, object>)p["response"];
                if (Convert.ToInt32(r["status"]) >= 400 && !((string)r["url"]).EndsWith("/favicon.ico"))
                    Errors.Add("failed request: " + r["status"] + " " + r["url"]);
            }
        }

        /// <summary>Sends a DevTools command and returns its result (fails after 30 s or on a protocol error).</summary>
        public Dictionary<string, object> Send(string method, object parameters = null)
        {
            int id;
            lock (_answers)
                id = ++_lastId;
            byte[] bytes = Encoding.UTF8.GetBytes(_json.Serialize(new Dictionary<string, object> { { "id", id }, { "method", method }, { "params", parameters ?? new object() } }));
            lock (_socket)
                _socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).Wait(10000);
            Dictionary<string, object> answer;
            lock (_answers)
            {
                DateTime end = DateTime.UtcNow.AddSeconds(30);
                while (!_answers.TryGetValue(id, out answer))
                    if (DateTime.UtcNow > end || !Monitor.Wait(_answers, end - DateTime.UtcNow))
                        throw new TimeoutException("No answer from the browser to " + method + " in 30 s.");
                _answers.Remove(id);
            }
            if (answer.ContainsKey("error"))
                throw new InvalidOperationException(method + ": " + _json.Serialize(answer["error"]));
            return (Dictionary<string, object>)answer["result"];
        }

        internal void Navigate(string url)
        {
            _loadsBefore = _loads;
            Send("Page.navigate", new { url });
            WaitForNavigation();
        }

        /// <summary>Waits (up to 30 s) for the page load that the last gesture started (a postback) and for its controls to be created.</summary>
        public void WaitForNavigation()
        {
            int before = _loadsBefore;
            Browser.Until(30, "a page load" + Describe(), () => { lock (_answers) return _loads > before; });
            WaitFor("!window.Sys || !Sys.Application || Sys.Application.get_isInitialized()");
            _loadsBefore = _loads;
            WaitForIdleNetwork();
        }

        /// <summary>
        /// Waits (up to 5 s, without failing) until no request is under way: the example host's loop does not outlive
        /// a connection that the browser closes in the middle of an answer (a tab closed, a page left while loading).
        /// </summary>
        private void WaitForIdleNetwork()
        {
            try { Browser.Until(5, "idle network", () => { lock (_answers) return _pending.Count == 0; }); }
            catch (TimeoutException) { }
        }

        /// <summary>Posts the form back as a control's __doPostBack('', '') does, and waits for the page.</summary>
        public void PostBack()
        {
            _loadsBefore = _loads;
            Eval("setTimeout(function () { __doPostBack('', ''); }, 0)");
            WaitForNavigation();
        }

        /// <summary>The value of a JavaScript expression (awaited when a promise): string, int, decimal, bool, null, or JSON objects as dictionaries and arrays.</summary>
        public object Eval(string expression)
        {
            Dictionary<string, object> r = Send("Runtime.evaluate", new { expression, returnByValue = true, awaitPromise = true });
            if (r.ContainsKey("exceptionDetails"))
            {
                Dictionary<string, object> d = (Dictionary<string, object>)r["exceptionDetails"];
                throw new InvalidOperationException("Eval(" + expression + "): " + (d.ContainsKey("exception") ? ((Dictionary<string, object>)d["exception"])["description"] : d["text"]));
            }
            object value;
            return ((Dictionary<string, object>)r["result"]).TryGetValue("value", out value) ? value : null;
        }

        /// <summary>The value of a JavaScript expression converted to T (e.g. int, string, bool, double).</summary>
        public T Eval<T>(string expression)
        {
            return _json.ConvertToType<T>(Eval(expression));
        }

        /// <summary>Waits until the JavaScript condition is true; fails with the condition and the page's errors after <paramref name="seconds"/>.</summary>
        public void WaitFor(string condition, double seconds = 5)
        {
            Browser.Until(seconds, "(" + condition + ")" + Describe(), () => Eval<bool>("!!(" + condition + ")"));
        }

        private string Describe()
        {
            lock (_answers)
                return Errors.Count == 0 ? "" : "; errors: " + string.Join("; ", Errors);
        }

        /// <summary>Asserts that the page had no error and no request failed.</summary>
        public void AssertNoErrors()
        {
            lock (_answers)
                Assert.True(Errors.Count == 0, string.Join("\n", Errors));
        }

        private const string FindScript = "(function (s, t) { var all = document.querySelectorAll(s); for (var i = 0; i < all.length; i++) " +
            "if (t === null || (all[i].textContent || all[i].value || '').trim() === t) return all[i]; return null; })({0}, {1})";

        /// <summary>
        /// A JavaScript expression for the first element that matches the CSS selector (and, when given, whose trimmed text or value
        /// is <paramref name="text"/>), for use in <see cref="Eval"/> or <see cref="WaitFor"/>.
        /// </summary>
        public string Find(string selector, string text = null)
        {
            return FindScript.Replace("{0}", _json.Serialize(selector)).Replace("{1}", _json.Serialize(text));
        }

        /// <summary>Whether the element (as <see cref="Find"/> finds it) is there, laid out (not display:none) and not visibility:hidden.</summary>
        public bool Shown(string selector, string text = null)
        {
            return Eval<bool>("(function (e) { return !!e && e.getClientRects().length > 0 && getComputedStyle(e).visibility != 'hidden'; })(" + Find(selector, text) + ")");
        }

        /// <summary>The centre of the element in the viewport, scrolled into view; fails when there is none or it has no size.</summary>
        private double[] Centre(string selector, string text)
        {
            object[] box = Eval<object[]>("(function (e) { if (!e) return null; e.scrollIntoView({ block: 'center', inline: 'center' }); " +
                "var r = e.getBoundingClientRect(); return [r.left + r.width / 2, r.top + r.height / 2, r.width * r.height]; })(" + Find(selector, text) + ")");
            string name = selector + (text == null ? "" : " \"" + text + "\"");
            Assert.True(box != null, "No element " + name + Describe());
            Assert.True(Convert.ToDouble(box[2]) > 0, "The element " + name + " is not displayed");
            return new[] { Convert.ToDouble(box[0]), Convert.ToDouble(box[1]) };
        }

        private void Mouse(string type, double x, double y, Modifiers modifiers, int buttons)
        {
            Send("Input.dispatchMouseEvent", new { type, x, y, modifiers = (int)modifiers, button = type == "mouseMoved" && buttons == 0 ? "none" : "left", buttons, clickCount = 1 });
        }

        /// <summary>Clicks the element's centre with the mouse (the element as <see cref="Find"/> finds it), with the keys held.</summary>
        public void Click(string selector, string text = null, Modifiers modifiers = Modifiers.None)
        {
            double[] c = Centre(selector, text);
            ClickAt(c[0], c[1], modifiers);
        }

        /// <summary>Clicks the page at a point of the viewport, with the keys held.</summary>
        public void ClickAt(double x, double y, Modifiers modifiers = Modifiers.None)
        {
            _loadsBefore = _loads;
            Mouse("mouseMoved", x, y, modifiers, 0);
            Mouse("mousePressed", x, y, modifiers, 1);
            Mouse("mouseReleased", x, y, modifiers, 0);
        }

        /// <summary>Double-clicks the element's centre with the mouse (the element as <see cref="Find"/> finds it).</summary>
        public void DoubleClick(string selector, string text = null)
        {
            double[] c = Centre(selector, text);
            _loadsBefore = _loads;
            Mouse("mouseMoved", c[0], c[1], Modifiers.None, 0);
            for (int count = 1; count <= 2; count++)
            {
                Send("Input.dispatchMouseEvent", new { type = "mousePressed", x = c[0], y = c[1], button = "left", buttons = 1, clickCount = count });
                Send("Input.dispatchMouseEvent", new { type = "mouseReleased", x = c[0], y = c[1], button = "left", buttons = 0, clickCount = count });
            }
        }

        /// <summary>Turns the mouse wheel at a point of the viewport by deltaY pixels (down for positive).</summary>
        public void WheelAt(double x, double y, double deltaY)
        {
            Send("Input.dispatchMouseEvent", new { type = "mouseWheel", x, y, deltaX = 0, deltaY });
        }

        /// <summary>Moves the mouse, no button held, onto the element's centre (a hover).</summary>
        public void Hover(string selector, string text = null)
        {
            double[] c = Centre(selector, text);
            MoveTo(c[0], c[1]);
        }

        /// <summary>Moves the mouse, no button held, to a point of the viewport.</summary>
        public void MoveTo(double x, double y)
        {
            Mouse("mouseMoved", x, y, Modifiers.None, 0);
        }

        /// <summary>Presses the mouse on the element's centre, moves it by dx, dy in a few steps and releases it, with the keys held.</summary>
        public void Drag(string selector, double dx, double dy, string text = null, Modifiers modifiers = Modifiers.None)
        {
            double[] c = Centre(selector, text);
            DragFrom(c[0], c[1], dx, dy, modifiers);
        }

        /// <summary>Presses the mouse at a point of the viewport, moves it by dx, dy in a few steps and releases it, with the keys held.</summary>
        public void DragFrom(double x, double y, double dx, double dy, Modifiers modifiers = Modifiers.None)
        {
            _loadsBefore = _loads;
            Mouse("mouseMoved", x, y, modifiers, 0);
            Mouse("mousePressed", x, y, modifiers, 1);
            for (int i = 1; i <= 5; i++)
                Mouse("mouseMoved", x + dx * i / 5, y + dy * i / 5, modifiers, 1);
            Mouse("mouseReleased", x + dx, y + dy, modifiers, 0);
        }

        /// <summary>Types the text into the focused element, one key event per character.</summary>
        public void Type(string text)
        {
            _loadsBefore = _loads;
            foreach (char ch in text)
            {
                Send("Input.dispatchKeyEvent", new { type = "keyDown", text = ch.ToString(), key = ch.ToString() });
                Send("Input.dispatchKeyEvent", new { type = "keyUp", key = ch.ToString() });
            }
        }

        private static readonly Dictionary<string, int> KeyCodes = new Dictionary<string, int>
        {
            { "Backspace", 8 }, { "Tab", 9 }, { "Enter", 13 }, { "Escape", 27 }, { "Space", 32 }, { "PageUp", 33 }, { "PageDown", 34 },
            { "End", 35 }, { "Home", 36 }, { "ArrowLeft", 37 }, { "ArrowUp", 38 }, { "ArrowRight", 39 }, { "ArrowDown", 40 }, { "Delete", 46 }, { "F2", 113 }
        };

        /// <summary>Presses and releases a named key (Enter, Escape, Delete, Backspace, Tab, Space, ArrowUp/Down/Left/Right, Home, End, PageUp, PageDown, F2) on the focused element.</summary>
        public void Press(string key, Modifiers modifiers = Modifiers.None)
        {
            int code = KeyCodes[key];
            string text = key == "Enter" ? "\r" : key == "Space" ? " " : "";
            _loadsBefore = _loads;
            Send("Input.dispatchKeyEvent", new { type = text == "" ? "rawKeyDown" : "keyDown", key = key == "Space" ? " " : key, code = key == "Space" ? "Space" : key, windowsVirtualKeyCode = code, text, modifiers = (int)modifiers });
            Send("Input.dispatchKeyEvent", new { type = "keyUp", key = key == "Space" ? " " : key, code = key == "Space" ? "Space" : key, windowsVirtualKeyCode = code, modifiers = (int)modifiers });
        }

        public void Dispose()
        {
            try
            {
                WaitForIdleNetwork();
                _close();
                _socket.Dispose();
            }
            catch (Exception) { }
        }
    }
}
