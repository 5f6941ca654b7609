/*
 * Drives Inputs.aspx, and small pages written for single cases, through a real browser: it clicks,
 * drags, hovers over and types into WebSlider, WebRating and the captcha, then reads the DOM and
 * the result posted back by the server. Most cases write their own .aspx page with Browser.Write
 * and PageSite.Page before opening it. Cases that must pass the captcha also write
 * input_code.aspx, which reads the code kept in the session so the case can type it. At turns a
 * fraction of an element's width into a screen point, so each fraction maps to a slider value or a
 * star count. Handlers builds script that logs client events into window.log, which cases compare
 * against or wait on.
 */
using System;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>The slider, the rating and the captcha in the browser, used as a person uses them.</summary>
    [Collection("Browser")]
    public class InputBrowserTests
    {
        /// <summary>
        /// Supplied by xUnit through the constructor to the tests of the Browser collection.
        /// </summary>
        private readonly Browser _browser;

        public InputBrowserTests(Browser browser)
        {
            _browser = browser;
        }

        /// <summary>
        /// Selectors for parts of Inputs.aspx's Volume slider and Stars rating, matched on the end
        /// of their data-ig attribute; the cases read the thumb's style.left, the track's width and
        /// the value label's text.
        /// </summary>
        private const string Thumb = "#Volume [data-ig$=':mkr:2']";
        private const string Track = "#Volume [data-ig$=':mkr:4']";
        private const string ValueLabel = "#Volume [data-ig$=':mkr:11']";
        /// <summary>
        /// The selected layer's width grows by 20 pixels per star on these pages: 3.5 stars give
        /// 70, 4 give 80 and 5 give 100.
        /// </summary>
        private const string Selected = "#Stars [data-ig$=':mkr:selectedDiv']";
        private const string Image = "#Captcha img.igc_CaptchaImage";

        /// <summary>
        /// A page of the tests' own that shows the code the server keeps in the session for a captcha image's guid
        /// (CaptchaRenderer stores the image settings, whose Text is the captcha's value, under the guid of the image's URL).
        /// </summary>
        private void WriteCodePage()
        {
            // The page looks up the session under the guid query value, using an empty key when
            // the value is absent. It writes the stored settings' Text into the Code label, or
            // nothing when no settings are found.
            _browser.Write("input_code.aspx", PageSite.Page(
                "protected void Page_Load(object s, EventArgs e) { CaptchaImageSettings c = Session[Request.QueryString[\"guid\"] ?? \"\"] as CaptchaImageSettings; Code.Text = c == null ? \"\" : c.Text; }",
                "<asp:Label ID=\"Code\" runat=\"server\" />", new[] { "Infragistics.Web.UI.EditorControls" }));
        }

        /// <summary>The guid in the URL of the captcha's image.</summary>
        private static string ImageGuid(BrowserPage p)
        {
            // The regex captures the hex digits and dashes that follow guid= in the image's src
            // attribute.
            return p.Eval<string>("/guid=([0-9a-f-]+)/.exec(" + p.Find(Image) + ".getAttribute('src'))[1]");
        }

        /// <summary>The code of the captcha's current image, as the server shows it on the code page (in this browser's session).</summary>
        private string Code(BrowserPage p)
        {
            // The fetch runs inside the page, so it carries this browser's session cookie and
            // reaches the same session that holds the captcha. The HTML reply is parsed and the
            // Code label's text is returned. It asks for the guid of the image on the page at that
            // moment, so it has to be called again after each postback.
            string code = p.Eval<string>("fetch('input_code.aspx?guid=" + ImageGuid(p) + "').then(function (r) { return r.text(); })" +
                ".then(function (t) { return new DOMParser().parseFromString(t, 'text/html').getElementById('Code').textContent; })");
            // An empty label means nothing was stored under the guid, and the later captcha check
            // would then fail for a reason unrelated to the slider or rating.
            Assert.False(string.IsNullOrEmpty(code), "the server keeps a code for the image");
            return code;
        }

        /// <summary>
        /// Clicking the editor first moves the focus there, because Type sends its keys to the
        /// focused element.
        /// </summary>
        private static void TypeInCaptcha(BrowserPage p, string text)
        {
            p.Click("#Captcha__editor");
            p.Type(text);
        }

        private static void Send(BrowserPage p)
        {
            // Waiting for the navigation keeps the next read from landing on the page that was
            // just left.
            p.Click("#Send");
            p.WaitForNavigation();
        }

        private static string Text(BrowserPage p, string selector)
        {
            return p.Eval<string>(p.Find(selector) + ".textContent.trim()");
        }

        private static double Width(BrowserPage p, string selector)
        {
            // A CSS pixel width from the bounding box; the rating asserts compare it with whole
            // numbers such as 80.
            return p.Eval<double>(p.Find(selector) + ".getBoundingClientRect().width");
        }

        /// <summary>The point of the element at a fraction of its width (and the middle of its height).</summary>
        private static double[] At(BrowserPage p, string selector, double fraction)
        {
            object[] r = p.Eval<object[]>("(function (e) { var r = e.getBoundingClientRect(); return [r.left, r.top, r.width, r.height]; })(" + p.Find(selector) + ")");
            return new[] { Convert.ToDouble(r[0]) + Convert.ToDouble(r[2]) * fraction, Convert.ToDouble(r[1]) + Convert.ToDouble(r[3]) / 2 };
        }

        /// <summary>Clicks the element at a fraction of its width (and the middle of its height), with the mouse.</summary>
        private static void ClickAt(BrowserPage p, string selector, double fraction)
        {
            double[] at = At(p, selector, fraction);
            // The click goes to a viewport point, so it reaches whatever element is topmost there.
            p.ClickAt(at[0], at[1]);
        }

        /// <summary>
        /// Starts from the page's 40 and 3.5. The second send leaves both controls untouched, which
        /// checks that the values survive another postback.
        /// </summary>
        [Fact]
        public void SliderDraggedAndStarClickedReachTheServerWithTheRightCode()
        {
            WriteCodePage();
            BrowserPage p = _browser.Open("Inputs.aspx");
            Assert.Equal("40", Text(p, ValueLabel));
            // from 40 to about 76: snapped to the small change, 75
            p.Drag(Thumb, Width(p, Track) * 0.36, 0);
            Assert.Equal("75", Text(p, ValueLabel));
            // The thumb's offset is the value's share of the 0 to 100 range.
            Assert.Equal("75%", p.Eval<string>(p.Find(Thumb) + ".style.left"));
            // the right half of the fourth star: 4 with half precision
            ClickAt(p, "#Stars", 3.8 / 5);
            Assert.Equal(80, Width(p, Selected));

            TypeInCaptcha(p, Code(p));
            Send(p);
            // The server writes the posted slider and rating values into the result line.
            Assert.Equal("Volume 75, rated 4 of 5.", Text(p, "#Result"));
            Assert.Equal("75", Text(p, ValueLabel));
            Assert.Equal(80, Width(p, Selected));

            TypeInCaptcha(p, Code(p));
            Send(p);
            Assert.Equal("Volume 75, rated 4 of 5.", Text(p, "#Result"));
            Assert.Equal("75%", p.Eval<string>(p.Find(Thumb) + ".style.left"));
            p.AssertNoErrors();
        }

        [Fact]
        public void SliderButtonsAndTrackClickStepWithinTheRange()
        {
            BrowserPage p = _browser.Open("Inputs.aspx");
            // Button mkr:0 lowers the value by the small change: 40 to 35.
            p.Click("#Volume [data-ig$=':mkr:0']");
            Assert.Equal("35", Text(p, ValueLabel));
            // near the end of the track: snapped to 95
            ClickAt(p, Track, 0.96);
            Assert.Equal("95", Text(p, ValueLabel));
            // The first click raises 95 to 100; the second is held at the maximum, as the 100%
            // offset and the value after the postback confirm.
            p.Click("#Volume [data-ig$=':mkr:1']");
            p.Click("#Volume [data-ig$=':mkr:1']");
            Assert.Equal("100", Text(p, ValueLabel));
            Assert.Equal("100%", p.Eval<string>(p.Find(Thumb) + ".style.left"));
            p.PostBack();
            Assert.Equal("100", Text(p, ValueLabel));
            p.AssertNoErrors();
        }

        [Fact]
        public void SliderWithTwoThumbsMovesTheNearerOneAndPostsBackAtOnce()
        {
            // Values 20 and 80 with a small change of 10. AutoPostBackFlags ValueChanged On posts
            // the page as soon as a thumb moves, and the handler writes which thumb moved with its
            // old and new values.
            _browser.Write("input_range.aspx", PageSite.Page(
                "protected void Changed(object s, SliderValueChangedEventArgs e) { Result.Text = (e.IsSecondaryThumb ? \"second \" : \"first \") + e.OldValue + \" to \" + e.NewValue; }",
                "<ig:WebSlider ID=\"Range\" runat=\"server\" MinValueAsString=\"0\" MaxValueAsString=\"100\" SmallChangeAsString=\"10\" SnapToSmallChange=\"true\"" +
                " ValueAsString=\"20\" SecondaryValueAsString=\"80\" EnableSecondaryValue=\"true\" OnValueChanged=\"Changed\">\n" +
                "  <AutoPostBackFlags ValueChanged=\"On\" />\n</ig:WebSlider>\n<p><asp:Label ID=\"Result\" runat=\"server\" /></p>",
                new[] { "Infragistics.Web.UI.EditorControls" }));
            BrowserPage p = _browser.Open("input_range.aspx");
            // 0.58 of the track is 58, which snaps to 60; that is 22 from the second thumb at 80
            // and 38 from the first at 20, so the second thumb moves.
            ClickAt(p, "#Range [data-ig$=':mkr:4']", 0.58);
            p.WaitForNavigation();
            Assert.Equal("second 80 to 60", Text(p, "#Result"));
            // After the postback the thumbs stand at 20 and 60; 0.32 is 32, which snaps to 30, 12
            // from the first and 28 from the second, so the first thumb moves.
            ClickAt(p, "#Range [data-ig$=':mkr:4']", 0.32);
            p.WaitForNavigation();
            Assert.Equal("first 20 to 30", Text(p, "#Result"));
            // mkr:2 follows the first value and mkr:3 the second, as the 30% and 60% offsets show.
            Assert.Equal("30%", p.Eval<string>(p.Find("#Range [data-ig$=':mkr:2']") + ".style.left"));
            Assert.Equal("60%", p.Eval<string>(p.Find("#Range [data-ig$=':mkr:3']") + ".style.left"));
            p.AssertNoErrors();
        }

        [Fact]
        public void SliderTakesKeysOnceClickedAndSendKeepsTheValue()
        {
            WriteCodePage();
            BrowserPage p = _browser.Open("Inputs.aspx");
            // Clicking the thumb gives the slider focus, so the following key presses reach it.
            p.Click(Thumb);
            // ArrowRight adds the small change of 5, PageUp adds 10 and End jumps to the maximum.
            p.Press("ArrowRight");
            Assert.Equal("45", Text(p, ValueLabel));
            p.Press("PageUp");
            Assert.Equal("55", Text(p, ValueLabel));
            p.Press("End");
            Assert.Equal("100", Text(p, ValueLabel));
            TypeInCaptcha(p, Code(p));
            Send(p);
            // The rating was never touched, so it keeps its starting 3.5.
            Assert.Equal("Volume 100, rated 3.5 of 5.", Text(p, "#Result"));
            p.AssertNoErrors();
        }

        [Fact]
        public void LockedThumbsThatMetAreDraggedApartToTheRight()
        {
            // Both thumbs start together at 50, with ThumbsInteractionMode set to Lock.
            _browser.Write("input_met.aspx", PageSite.Page(null,
                "<ig:WebSlider ID=\"Range\" runat=\"server\" MinValueAsString=\"0\" MaxValueAsString=\"100\" SmallChangeAsString=\"10\" SnapToSmallChange=\"true\"" +
                " ValueAsString=\"50\" SecondaryValueAsString=\"50\" EnableSecondaryValue=\"true\" ThumbsInteractionMode=\"Lock\" />"));
            BrowserPage p = _browser.Open("input_met.aspx");
            // The drag covers 0.3 of the track, 30 units. The asserts show mkr:2 staying at 50%
            // while mkr:3 reaches 80%, so the thumb that moves right is the second one.
            p.Drag("#Range [data-ig$=':mkr:2']", Width(p, "#Range [data-ig$=':mkr:4']") * 0.3, 0);
            Assert.Equal("50%", p.Eval<string>(p.Find("#Range [data-ig$=':mkr:2']") + ".style.left"));
            Assert.Equal("80%", p.Eval<string>(p.Find("#Range [data-ig$=':mkr:3']") + ".style.left"));
            p.AssertNoErrors();
        }

        [Fact]
        public void SliderTrackKeepsItsWidthWhileTheValueLabelGrows()
        {
            // A 0 to 10 slider of doubles, starting at 2, with its value label to the right of the
            // track.
            _browser.Write("input_label.aspx", PageSite.Page(null,
                "<ig:WebSlider ID=\"Num\" runat=\"server\" MinValueAsString=\"0\" MaxValueAsString=\"10\" ValueAsString=\"2\" ValueType=\"Double\">" +
                "<ValueLabel Location=\"RightOrBottom\" /></ig:WebSlider>"));
            BrowserPage p = _browser.Open("input_label.aspx");
            double track = Width(p, "#Num [data-ig$=':mkr:4']");
            // 0.47 of the track adds about 4.7, giving a value such as 6.7 whose label has at
            // least three characters.
            p.Drag("#Num [data-ig$=':mkr:2']", track * 0.47, 0);
            Assert.True(Text(p, "#Num [data-ig$=':mkr:11']").Length >= 3, "the label grew");
            // Exact equality: the track must not shrink to make room for the longer label.
            Assert.Equal(track, Width(p, "#Num [data-ig$=':mkr:4']"));
            p.AssertNoErrors();
        }

        /// <summary>The head of a page whose client event handlers (named on&lt;event&gt;) log each event once in a row into window.log.</summary>
        private static string Handlers(params string[] events)
        {
            // A name is pushed only when it differs from the log's last entry. A run of the same
            // event, such as many MouseMove calls, is therefore logged once, while alternating
            // events are all kept. The names are placed unescaped into a JavaScript array literal.
            return "<script>window.log = [];\n['" + string.Join("','", events) + "'].forEach(function (n) { window['on' + n] = function () { " +
                "if (log[log.length - 1] != n) log.push(n); }; });</script>";
        }

        [Fact]
        public void SliderMouseClientEventsReachTheirHandlersAndFormatValueLabelWritesTheLabel()
        {
            // The log must equal this list in this exact order, so each gesture below must raise
            // exactly the next events in it.
            string[] events = { "ButtonMouseOver", "ButtonMouseDown", "ButtonMouseOut", "ThumbMouseOver", "ThumbMouseDown", "ThumbMouseOut",
                "TrackMouseDown", "TrackDoubleClick", "MarginMouseDown", "MarginDoubleClick", "TickmarkMouseDown", "TickmarkDoubleClick",
                "TickmarkLabelMouseDown", "TickmarkLabelDoubleClick" };
            // The margin, track, tickmark and label actions are all None. Each listed event is
            // bound to the on<Name> function that Handlers defines, and decibels rewrites the
            // value label through set_label.
            _browser.Write("input_events.aspx", PageSite.Page(null,
                "<ig:WebSlider ID=\"S\" runat=\"server\" MinValueAsString=\"0\" MaxValueAsString=\"100\" SmallChangeAsString=\"5\" ValueAsString=\"40\"" +
                " MarginClickAction=\"None\" MarginDoubleClickAction=\"None\">\n" +
                "<Tickmarks NumberOfMajorTickmarks=\"5\" NumberOfLabels=\"5\" TickmarkDoubleClickAction=\"None\" LabelDoubleClickAction=\"None\" />" +
                "<Track ClickAction=\"None\" /><ValueLabel Location=\"RightOrBottom\" />\n<ClientEvents FormatValueLabel=\"decibels\"" +
                string.Concat(Array.ConvertAll(events, n => " " + n + "=\"on" + n + "\"")) + " />\n</ig:WebSlider>", null,
                Handlers(events) + "<script>function decibels(s, a) { a.set_label(a.get_value() + ' dB'); }</script>"));
            BrowserPage p = _browser.Open("input_events.aspx");
            // The formatter also runs on the first render, turning 40 into "40 dB".
            Assert.Equal("40 dB", Text(p, "#S [data-ig$=':mkr:11']"));
            p.Hover("#S [data-ig$=':mkr:0']");
            // The button lowers the value by 5, and decibels rewrites the label to match.
            p.Click("#S [data-ig$=':mkr:0']");
            Assert.Equal("35 dB", Text(p, "#S [data-ig$=':mkr:11']"));
            // Moving from the button to the thumb raises ButtonMouseOut before ThumbMouseOver,
            // matching the list's order.
            p.Hover("#S [data-ig$=':mkr:2']");
            p.Click("#S [data-ig$=':mkr:2']");
            // Each double-click brings two mouse-downs, but the log keeps a single MouseDown
            // before the DoubleClick event.
            p.DoubleClick("#S [data-ig$=':mkr:4']");
            p.DoubleClick("#S [data-ig$=':mkr:8']");
            // The major tickmark at 25% and the label reading 75 are picked so that the
            // double-clicks land on a tickmark and on a label, not on the track.
            p.DoubleClick("#S .igsli_TickMajorB[style*='left:25%']");
            p.DoubleClick("#S .igsli_LabelB", "75");
            Assert.Equal(string.Join(" ", events), p.Eval<string>("log.join(' ')"));
            p.AssertNoErrors();
        }

        [Fact]
        public void RatingHoverShowsTheValueUnderTheMouseUntilItLeaves()
        {
            // Half precision starting at 3.5, drawn as 70 pixels of the selected layer.
            _browser.Write("input_hover.aspx", PageSite.Page(null,
                "<ig:WebRating ID=\"Stars\" runat=\"server\" ItemCount=\"5\" Precision=\"Half\" Value=\"3.5\">" +
                "<ClientEvents MouseOver=\"onMouseOver\" MouseMove=\"onMouseMove\" MouseOut=\"onMouseOut\" /></ig:WebRating>", null,
                Handlers("MouseOver", "MouseMove", "MouseOut")));
            BrowserPage p = _browser.Open("input_hover.aspx");
            const string hovered = "#Stars [data-ig$=':mkr:hoveredDiv']";
            // the right half of the fifth star
            double[] fifth = At(p, "#Stars", 0.95);
            // Only the mouse moves, so no value is set, yet the hovered layer shows 5 stars as 100
            // pixels.
            p.MoveTo(fifth[0], fifth[1]);
            Assert.True(p.Shown(hovered) && !p.Shown(Selected), "the hovered layer shows in place of the selected one");
            Assert.Equal(100, Width(p, hovered));
            // Moving 100 pixels right and down leaves the rating, which raises MouseOut and brings
            // back the unchanged 3.5.
            p.MoveTo(fifth[0] + 100, fifth[1] + 100);
            Assert.True(!p.Shown(hovered) && p.Shown(Selected), "the selected layer shows again");
            Assert.Equal(70, Width(p, Selected));
            Assert.Equal("MouseOver MouseMove MouseOut", p.Eval<string>("log.join(' ')"));
            p.AssertNoErrors();
        }

        private const string RatingsPage =
            "<ig:WebRating ID=\"Whole\" runat=\"server\" ItemCount=\"5\" Value=\"1\" />\n" +
            "<ig:WebRating ID=\"Exact\" runat=\"server\" ItemCount=\"5\" Precision=\"Exact\" Value=\"1\" />\n" +
            "<ig:WebRating ID=\"Locked\" runat=\"server\" ItemCount=\"5\" ReadOnly=\"true\" Value=\"2\" />\n" +
            "<ig:WebRating ID=\"Off\" runat=\"server\" ItemCount=\"5\" Enabled=\"false\" Value=\"2\" />\n" +
            "<p><asp:Label ID=\"Result\" runat=\"server\" /></p>";

        private BrowserPage OpenRatings()
        {
            // PreRender runs after the postback data and events are handled, so the label shows
            // the values of Whole, Exact, Locked and Off, in that order, after the post.
            _browser.Write("input_ratings.aspx", PageSite.Page(
                "protected void Page_PreRender(object s, EventArgs e) { Result.Text = Whole.Value + \" \" + Exact.Value + \" \" + Locked.Value + \" \" + Off.Value; }",
                RatingsPage));
            return _browser.Open("input_ratings.aspx");
        }

        [Fact]
        public void RatingClickedSetsTheValueWithItsPrecision()
        {
            BrowserPage p = OpenRatings();
            // At 2.3 stars, the default precision becomes 3 (60 pixels) while Exact keeps 2.3 (46
            // pixels).
            ClickAt(p, "#Whole", 2.3 / 5);
            ClickAt(p, "#Exact", 2.3 / 5);
            Assert.Equal(60, Width(p, "#Whole [data-ig$=':mkr:selectedDiv']"));
            Assert.Equal(46, Width(p, "#Exact [data-ig$=':mkr:selectedDiv']"));
            p.PostBack();
            // Locked and Off were not clicked, so they keep their 2.
            Assert.Equal("3 2.3 2 2", Text(p, "#Result"));
            // Exact's fractional value survives the postback in its drawing as well.
            Assert.Equal(46, Width(p, "#Exact [data-ig$=':mkr:selectedDiv']"));
            p.AssertNoErrors();
        }

        [Fact]
        public void ReadOnlyAndDisabledRatingsIgnoreAClick()
        {
            BrowserPage p = OpenRatings();
            ClickAt(p, "#Locked", 4.5 / 5);
            ClickAt(p, "#Off", 4.5 / 5);
            // Both layers stay at 40, their starting 2, so neither control took the click at 4.5
            // stars.
            Assert.Equal(40, Width(p, "#Locked [data-ig$=':mkr:selectedDiv']"));
            Assert.Equal(40, Width(p, "#Off [data-ig$=':mkr:selectedDiv']"));
            p.PostBack();
            // Whole and Exact are not clicked here, so they stay at 1.
            Assert.Equal("1 1 2 2", Text(p, "#Result"));
            p.AssertNoErrors();
        }

        /// <summary>
        /// Shared slider attributes: a 0 to 100 range, a small change of 10 with snapping, and a
        /// start at 40.
        /// </summary>
        private const string Settings = " MinValueAsString=\"0\" MaxValueAsString=\"100\" SmallChangeAsString=\"10\" SnapToSmallChange=\"true\" ValueAsString=\"40\"";

        [Fact]
        public void RatingVoteFollowedByAnotherControlsCallbackAndAPostStaysOnTheServer()
        {
            // The slider's ValueChanged Async sends a callback, and its response is logged through
            // AJAXResponse.
            _browser.Write("input_vote.aspx", PageSite.Page(
                "protected void Page_PreRender(object s, EventArgs e) { Result.Text = \"rated \" + Stars.Value; }",
                "<ig:WebRating ID=\"Stars\" runat=\"server\" ItemCount=\"5\" Precision=\"Half\" Value=\"2\" />\n" +
                "<ig:WebSlider ID=\"Other\" runat=\"server\"" + Settings + "><AutoPostBackFlags ValueChanged=\"Async\" />" +
                "<ClientEvents AJAXResponse=\"onAJAXResponse\" /></ig:WebSlider>\n<p><asp:Label ID=\"Result\" runat=\"server\" /></p>",
                null, Handlers("AJAXResponse")));
            BrowserPage p = _browser.Open("input_vote.aspx");
            // 3.3 stars at half precision becomes 3.5.
            ClickAt(p, "#Stars", 3.3 / 5);
            p.Click("#Other [data-ig$=':mkr:1']");
            // Waiting for the single logged response makes sure the callback has finished before
            // the full postback.
            p.WaitFor("log.length == 1");
            p.PostBack();
            // The vote cast before the other control's callback still reaches the server on the
            // full post and is still drawn as 70 pixels.
            Assert.Equal("rated 3.5", Text(p, "#Result"));
            Assert.Equal(70, Width(p, Selected));
            p.AssertNoErrors();
        }

        [Fact]
        public void RatingMadeReadOnlyByItsAsyncVoteShowsTheVoteOnceTheMouseLeaves()
        {
            // The Rated handler runs during the async callback and makes the rating read-only.
            _browser.Write("input_lock.aspx", PageSite.Page(
                "protected void Rated(object s, RatingRatedEventArgs e) { Stars.ReadOnly = true; }",
                "<ig:WebRating ID=\"Stars\" runat=\"server\" ItemCount=\"5\" Precision=\"Half\" Value=\"2\" OnRated=\"Rated\">" +
                "<AutoPostBackFlags Rated=\"Async\" /><ClientEvents AJAXResponse=\"onAJAXResponse\" /></ig:WebRating>",
                new[] { "Infragistics.Web.UI.EditorControls" }, Handlers("AJAXResponse")));
            BrowserPage p = _browser.Open("input_lock.aspx");
            // 3.3 stars is a 3.5 vote, sent at once because of AutoPostBackFlags Rated Async.
            ClickAt(p, "#Stars", 3.3 / 5);
            p.WaitFor("log.length == 1");
            // Moving to the point (400, 300) takes the mouse off the rating, which should swap the
            // hovered layer back for the selected one.
            p.MoveTo(400, 300);
            Assert.True(!p.Shown("#Stars [data-ig$=':mkr:hoveredDiv']") && p.Shown(Selected), "the selected layer shows again");
            Assert.Equal(70, Width(p, Selected));
            p.AssertNoErrors();
        }

        /// <summary>A slider whose track click is the default (MoveToPoint), whose TrackDoubleClick is logged, and one that takes no focus.</summary>
        private BrowserPage OpenTwoSliders()
        {
            // Both sliders share Settings, so each starts at 40 on a 0 to 100 range with a small
            // change of 10.
            _browser.Write("input_two.aspx", PageSite.Page(null,
                "<ig:WebSlider ID=\"A\" runat=\"server\"" + Settings + "><ClientEvents TrackDoubleClick=\"onTrackDoubleClick\" /></ig:WebSlider>\n" +
                "<ig:WebSlider ID=\"B\" runat=\"server\"" + Settings + " Focusable=\"false\" />", null, Handlers("TrackDoubleClick")));
            return _browser.Open("input_two.aspx");
        }

        [Fact]
        public void DoubleClickOnATrackThatMovesTheThumbThereRaisesTrackDoubleClick()
        {
            BrowserPage p = OpenTwoSliders();
            // A double-click on the middle of the track moves A's thumb to 50 and logs
            // TrackDoubleClick once.
            p.DoubleClick("#A [data-ig$=':mkr:4']");
            Assert.Equal("TrackDoubleClick", p.Eval<string>("log.join(' ')"));
            Assert.Equal("50%", p.Eval<string>(p.Find("#A [data-ig$=':mkr:2']") + ".style.left"));
            p.AssertNoErrors();
        }

        [Fact]
        public void KeysAfterAClickOnASliderThatTakesNoFocusMoveNeitherSlider()
        {
            BrowserPage p = OpenTwoSliders();
            // Clicking A's thumb gives A focus; the click at 0.8 of B's track then moves B to 80.
            p.Click("#A [data-ig$=':mkr:2']");
            ClickAt(p, "#B [data-ig$=':mkr:4']", 0.8);
            p.Press("ArrowRight");
            p.Press("End");
            // A stays at 40 and B at 80: the keys reached neither slider, so focus had left A and
            // B did not take it.
            Assert.Equal("40%", p.Eval<string>(p.Find("#A [data-ig$=':mkr:2']") + ".style.left"));
            Assert.Equal("80%", p.Eval<string>(p.Find("#B [data-ig$=':mkr:2']") + ".style.left"));
            p.AssertNoErrors();
        }

        [Fact]
        public void CaptchaWrongCodeShowsTheMismatchAndANewImage()
        {
            BrowserPage p = _browser.Open("Inputs.aspx");
            // The src property holds the resolved URL, kept for comparison with the image after
            // the post.
            string image = p.Eval<string>(p.Find(Image) + ".src");
            TypeInCaptcha(p, "wrong");
            Send(p);
            Assert.Equal("The code does not match; try the new one.", Text(p, "#Result"));
            // A different src means a new image was issued; complete with a nonzero naturalWidth
            // means it has loaded.
            Assert.NotEqual(image, p.Eval<string>(p.Find(Image) + ".src"));
            Assert.True(p.Eval<bool>(p.Find(Image) + ".complete && " + p.Find(Image) + ".naturalWidth > 0"), "the new image is shown");
            p.AssertNoErrors();
        }

        [Fact]
        public void CaptchaRefreshButtonShowsANewImageWhoseCodeValidates()
        {
            WriteCodePage();
            BrowserPage p = _browser.Open("Inputs.aspx");
            string image = p.Eval<string>(p.Find(Image) + ".src");
            // The text typed before the refresh has to be cleared, as the editor's empty value
            // shows.
            TypeInCaptcha(p, "abc");
            p.Click("#Captcha [data-ig$=':mkr:RefreshButton']");
            // The first wait is for the new URL, the second for that image to finish loading.
            p.WaitFor(p.Find(Image) + ".src != '" + image + "'");
            p.WaitFor(p.Find(Image) + ".complete && " + p.Find(Image) + ".naturalWidth > 0");
            Assert.Equal("", p.Eval<string>("$find('Captcha__editor').get_value()"));

            TypeInCaptcha(p, Code(p));
            Send(p);
            // Nothing else was changed, so the page's starting 40 and 3.5 come back.
            Assert.Equal("Volume 40, rated 3.5 of 5.", Text(p, "#Result"));
            p.AssertNoErrors();
        }

        [Fact]
        public void CaptchaAudioButtonPlaysTheWavClipOfTheCurrentCode()
        {
            BrowserPage p = _browser.Open("Inputs.aspx");
            string image = p.Eval<string>(p.Find(Image) + ".src");
            // The audio is requested only after the refresh has changed the image.
            p.Click("#Captcha [data-ig$=':mkr:RefreshButton']");
            p.WaitFor(p.Find(Image) + ".src != '" + image + "'");
            // the clips that the page plays, kept to be looked at
            p.Eval("(function (A) { window.clips = []; window.Audio = function (url) { var a = new A(url); clips.push(a); return a; }; })(window.Audio)");
            p.Click("#Captcha [data-ig$=':mkr:AudioButton']");
            // A readyState of 1 or more means the metadata, including the duration, is known; an
            // error also ends the wait, so the asserts below can report it.
            p.WaitFor("clips.length == 1 && (clips[0].readyState >= 1 || clips[0].error)");
            // The clip's URL is the image handler's URL for the same guid, with audio=true added.
            Assert.Equal(_browser.BaseUrl + "WebCaptchaImage.axd?guid=" + ImageGuid(p) + "&audio=true", p.Eval<string>("clips[0].src"));
            Assert.Null(p.Eval("clips[0].error && clips[0].error.message"));
            // More than half a second rules out an empty clip.
            Assert.True(p.Eval<double>("clips[0].duration") > 0.5, "the clip holds the code's sounds");
            // The page has not navigated: the audio plays in place.
            Assert.Equal(_browser.BaseUrl + "Inputs.aspx", p.Eval<string>("location.href"));
            p.AssertNoErrors();
        }
    }
}
