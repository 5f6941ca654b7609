/*
 * Tests the slider, rating and captcha controls by writing small pages through PageSite, fetching
 * them, and posting back client state strings shaped like the ones the controls' scripts send.
 * Page builds each page and puts the shared SVC handler first, so slider value changes land in the
 * page's log. The assertions read that log and the page's state expression back out of each
 * response with LogComment and StateComment. Post turns one control's client state and optional
 * name/value pairs into form fields, and it sends the previous response's session cookie along.
 * That cookie also goes with the captcha's image and sound requests, whose PNG and WAV headers are
 * checked byte by byte against the standard layouts and the clips embedded in the control's
 * assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Fensarix.Web.ExampleHost;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The slider, the rating and the captcha, placed on pages with the WebScriptManager, rendered and
    /// posted back with the client state that their scripts send; the captcha's image and sound through
    /// the handler that the example's web.config registers.
    /// </summary>
    public class InputTests
    {
        /// <summary>
        /// The namespace handed to every generated page, so that the slider, rating and captcha
        /// types named in the markup and handlers resolve.
        /// </summary>
        private static readonly string[] Imports = { "Infragistics.Web.UI.EditorControls" };

        // The handler that every page has, writing into the page's log (see PageSite.LoggingPage).
        private const string Logging =
            "protected void SVC(object s, SliderValueChangedEventArgs e) { Log += ((Control)s).ID + \".VC[\" + e.OldValue + \">\" + e.NewValue + (e.IsSecondaryThumb ? \"/2\" : \"\") + \"]\"; }\n";

        /// <summary>
        /// Puts Logging in front of script, so every page has SVC; the rule tests pass a null
        /// script, and concatenating null adds nothing, so only Logging remains. state is an
        /// expression such as sl.ValueAsDouble, whose value the tests compare through StateComment.
        /// </summary>
        private static string Page(string script, string state, string body)
        {
            return PageSite.LoggingPage(Logging + script, state, body, Imports);
        }

        /// <summary>
        /// Posts the previous response's form with one control's client state under control +
        /// "_clientState". The extra fields come from more in name, value pairs. An unpaired last
        /// element is ignored, because the loop needs i + 1 &lt; more.Length. A later pair
        /// overwrites any earlier field of the same name, including the client state.
        /// </summary>
        private static PageResponse Post(string page, PageResponse previous, string control, string clientState, params string[] more)
        {
            var fields = new Dictionary<string, string> { { control + "_clientState", clientState } };
            for (int i = 0; i + 1 < more.Length; i += 2)
                fields[more[i]] = more[i + 1];
            return PageSite.Post(page, previous, fields, Cookie(previous));
        }

        /// <summary>The session cookie that a response set, as the header that sends it back.</summary>
        private static Dictionary<string, string> Cookie(PageResponse response)
        {
            // Only the first Set-Cookie header counts, and only its name=value part before the
            // first ';' is kept. With no such header, an empty set goes out and the request
            // carries no cookie.
            foreach (KeyValuePair<string, string> h in response.Headers)
                if (h.Key == "Set-Cookie")
                    return new Dictionary<string, string> { { "Cookie", h.Value.Split(';')[0] } };
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Wraps the slider's pipe-separated client value in the array shape of its client state,
        /// so "37|0|1|1|1|0" becomes [[null,null,null],null,"37|0|1|1|1|0"]. The first field is the
        /// value; as the range slider test shows, the second is the secondary value.
        /// </summary>
        private static string SliderState(string value)
        {
            return "[[null,null,null],null,\"" + value + "\"]";
        }

        #region Jobs

        /// <summary>
        /// The slider runs from 0 to 100 and starts at 20, so the track value and the thumb both
        /// sit at 20%. Five major tickmarks and five labels are drawn, and FormatTickmarkLabel
        /// appends "%" to each label, as the labels at 25% and 75% show.
        /// </summary>
        [Fact]
        public void SliderRendersTrackThumbTickmarksAndValueLabelAndAPostedValueFiresValueChanged()
        {
            PageSite.Write("input_slider.aspx", Page(
                "protected void FTL(object s, SliderFormatTickmarkLabelEventArgs e) { Log += \"FTL;\"; e.Label = e.Label + \"%\"; }",
                "sl.ValueAsDouble",
                "<ig:WebSlider ID=\"sl\" runat=\"server\" MinValueAsString=\"0\" MaxValueAsString=\"100\" SmallChangeAsString=\"5\" ValueAsString=\"20\" OnValueChanged=\"SVC\" OnFormatTickmarkLabel=\"FTL\">\n" +
                "  <Tickmarks NumberOfMajorTickmarks=\"5\" NumberOfMinorTickmarks=\"1\" NumberOfLabels=\"5\" />\n" +
                "  <ValueLabel Location=\"RightOrBottom\" />\n</ig:WebSlider>"));
            var first = PageSite.Get("input_slider.aspx");

            Assert.Contains("class=\"igsli_TrackH\"", first.Text);
            Assert.Contains("class=\"igsli_TrackValueH\" style=\"width:20%;\"", first.Text);
            Assert.Contains("class=\"igsli_ThumbH\" src=\"ig_res/Default/images/igsli_ThumbH.gif\" alt=\"Value Indicator\" style=\"left:20%;\"", first.Text);
            Assert.Equal(5, Regex.Matches(first.Text, "class=\"igsli_TickMajorT").Count);
            Assert.Matches("class=\"igsli_LabelB\" style=\"left:25%;\">\\s*25%\\s*</div>", first.Text);
            Assert.Matches("class=\"igsli_LabelB\" style=\"left:75%;\">\\s*75%\\s*</div>", first.Text);
            // FTL is logged once per label on every request, as the log after the postback below
            // also shows.
            Assert.Equal("FTL;FTL;FTL;FTL;FTL;", PageSite.LogComment(first.Text));
            Assert.Matches("class=\"igsli_ValueLabel\">\\s*20\\s*</div>", first.Text);
            // Min, max, small and large change as the client reads them.
            Assert.Contains("|20|20|0|100|5|10|", first.Text);

            // Posting 37 makes ValueChanged report old 20 and new 37, logged ahead of the tickmark
            // formatting. Because the range is 0 to 100, the thumb moves to 37%.
            string html = Post("input_slider.aspx", first, "sl", SliderState("37|0|1|1|1|0")).Text;
            Assert.Equal("sl.VC[20>37]FTL;FTL;FTL;FTL;FTL;", PageSite.LogComment(html));
            Assert.Equal("37", PageSite.StateComment(html));
            Assert.Contains("style=\"left:37%;\"", html);
        }

        /// <summary>
        /// rt has 5 items in a 100px control, so each item is 20px. At 2.5 with half precision, its
        /// selected container is 2.5 × 20 = 50px wide. big has 4 items of 30 × 25, so it is 120px
        /// wide, and at 3 its container is 90px. Each rt item is rendered in both the empty and the
        /// selected layer.
        /// </summary>
        [Fact]
        public void RatingRendersItsItemsForItsValueAndAPostedVoteFiresRated()
        {
            PageSite.Write("input_rating.aspx", Page(
                "protected void RR(object s, RatingRatedEventArgs e) { Log += \"RR[\" + e.PreviousValue + \">\" + e.NewValue + \"]\"; }",
                "rt.Value",
                "<ig:WebRating ID=\"rt\" runat=\"server\" ItemCount=\"5\" Precision=\"Half\" Value=\"2.5\" OnRated=\"RR\" />\n" +
                "<ig:WebRating ID=\"big\" runat=\"server\" ItemCount=\"4\" Value=\"3\" ImageWidth=\"30\" ImageHeight=\"25\" />"));
            var first = PageSite.Get("input_rating.aspx");

            Assert.Contains("<div id=\"rt\" class=\"igr_Control\" style=\"width:100px;height:20px;", first.Text);
            Assert.Equal(5, Regex.Matches(first.Text, "x:rt\\.\\d+:adr:\\d\" class=\"igr_ImageSpan igr_EmptyImg\"").Count);
            Assert.Equal(5, Regex.Matches(first.Text, "x:rt\\.\\d+:adr:\\d\" class=\"igr_ImageSpan igr_SelectedImg\"").Count);
            Assert.Equal(4, Regex.Matches(first.Text, "x:big\\.\\d+:adr:\\d\" class=\"igr_ImageSpan igr_SelectedImg\"").Count);
            Assert.Contains("class=\"igr_SelectedContainer\" style=\"width:50px;height:20px;top:-20px;\"", first.Text);
            Assert.Contains("<div id=\"big\" class=\"igr_Control\" style=\"width:120px;height:25px;", first.Text);
            Assert.Contains("class=\"igr_SelectedContainer\" style=\"width:90px;height:25px;top:-25px;\"", first.Text);

            // The client state "4|true" carries the vote 4 and a flag. Rated fires from 2.5 to 4,
            // and the selected container grows to 4 × 20 = 80px. With the flag false, as a later
            // test shows, nothing changes.
            string html = Post("input_rating.aspx", first, "rt", "[[null,null,null],null,\"4|true\"]").Text;
            Assert.Equal("RR[2.5>4]", PageSite.LogComment(html));
            Assert.Equal("4", PageSite.StateComment(html));
            Assert.Contains("class=\"igr_SelectedContainer\" style=\"width:80px;height:20px;top:-20px;\"", html);
        }

        [Fact]
        public void CaptchaServesItsCodeAsImageAndSoundAndOnlyTheRightAnswerValidatesThePage()
        {
            PageSite.Write("input_captcha.aspx", Page(
                "protected void Go(object s, EventArgs e) { Log += \"GO valid=\" + Page.IsValid + \";\"; }",
                "cap.Value",
                "<ig:WebCaptcha ID=\"cap\" runat=\"server\"><CaptchaImageSettings FontWarping=\"None\" Width=\"180\" Height=\"50\" /></ig:WebCaptcha>\n" +
                "<asp:Button ID=\"go\" runat=\"server\" Text=\"Go\" OnClick=\"Go\" />"));
            var first = PageSite.Get("input_captcha.aspx");
            // The page's state expression is cap.Value, so the state comment holds the code the
            // captcha expects. The image URL carries the guid that the handler looks the code up
            // by.
            string code = PageSite.StateComment(first.Text);
            string guid = Regex.Match(first.Text, "WebCaptchaImage\\.axd\\?guid=([0-9a-f-]+)\"").Groups[1].Value;
            Assert.NotEqual("", code);
            Assert.NotEqual("", guid);

            // The page's cookie goes along with the request. The body opens with the PNG
            // signature, and the IHDR chunk stores width and height as big-endian ints at bytes 16
            // and 20, which must match the 180 × 50 settings.
            var image = PageSite.Get("WebCaptchaImage.axd?guid=" + guid, Cookie(first));
            Assert.Contains(new KeyValuePair<string, string>("Content-Type", "image/png"), image.Headers);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, Slice(image.Body, 0, 4));
            Assert.Equal(180, BigEndian(image.Body, 16));
            Assert.Equal(50, BigEndian(image.Body, 20));

            // The sound is a WAV file: RIFF at byte 0 and WAVE at byte 8, with one channel at byte
            // 22, 8000 samples per second at byte 24 and 16 bits per sample at byte 34, read
            // little-endian as the format stores them.
            var sound = PageSite.Get("WebCaptchaImage.axd?guid=" + guid + "&audio=true", Cookie(first));
            Assert.Contains(new KeyValuePair<string, string>("Content-Type", "audio/wav"), sound.Headers);
            Assert.Equal("RIFF", Encoding.ASCII.GetString(sound.Body, 0, 4));
            Assert.Equal("WAVE", Encoding.ASCII.GetString(sound.Body, 8, 4));
            Assert.Equal(1, BitConverter.ToInt16(sound.Body, 22));
            Assert.Equal(8000, BitConverter.ToInt32(sound.Body, 24));
            Assert.Equal(16, BitConverter.ToInt16(sound.Body, 34));
            // The data is the clips of the code's characters joined together. Each embedded clip
            // is a whole WAV file, so its 44-byte header is subtracted. For example, five clips of
            // 10,044 bytes each give a data size of 50,000 at byte 40 and a body of 50,044 bytes.
            // The first 16 data bytes must be the first character's clip.
            int clips = 0;
            foreach (char c in code.ToLowerInvariant())
                clips += Clip(c).Length - 44;
            Assert.Equal(clips, BitConverter.ToInt32(sound.Body, 40));
            Assert.Equal(44 + clips, sound.Body.Length);
            Assert.Equal(Slice(Clip(char.ToLowerInvariant(code[0])), 44, 16), Slice(sound.Body, 44, 16));

            // The right answer passes when lowercased, unlike with the case-sensitive captcha
            // below. A wrong answer and an empty one, each posted on a freshly fetched page, fail
            // validation.
            Assert.Contains("GO valid=True;", PageSite.LogComment(Answer(first, code.ToLowerInvariant()).Text));
            Assert.Contains("GO valid=False;", PageSite.LogComment(Answer(PageSite.Get("input_captcha.aspx"), "zz").Text));
            Assert.Contains("GO valid=False;", PageSite.LogComment(Answer(PageSite.Get("input_captcha.aspx"), "").Text));
        }

        /// <summary>
        /// Posts an answer through the captcha's editor, whose client state carries the answer
        /// after the fixed "00" prefix. The extra pair go=Go makes the button's Click run, and that
        /// handler logs Page.IsValid.
        /// </summary>
        private static PageResponse Answer(PageResponse form, string answer)
        {
            return Post("input_captcha.aspx", form, "cap__editor", "[[null,null,null],null,\"00" + answer + "\"]", "go", "Go");
        }

        /// <summary>
        /// Copies length bytes from start. Array.Copy throws when the range runs past the end, so a
        /// body shorter than expected fails the test here.
        /// </summary>
        private static byte[] Slice(byte[] bytes, int start, int length)
        {
            byte[] part = new byte[length];
            Array.Copy(bytes, start, part, 0, length);
            return part;
        }

        /// <summary>
        /// Reads four bytes as a big-endian int, the way PNG stores its numbers: 0, 0, 0, 180 gives
        /// 180. A first byte of 0x80 or more would give a negative result.
        /// </summary>
        private static int BigEndian(byte[] bytes, int at)
        {
            return (bytes[at] << 24) | (bytes[at + 1] << 16) | (bytes[at + 2] << 8) | bytes[at + 3];
        }

        /// <summary>The clip of one character, as the library embeds it.</summary>
        private static byte[] Clip(char c)
        {
            // Clips are resources named after the character, as <character>.wav, which is why the
            // callers lowercase the code first. For a character without a clip,
            // GetManifestResourceStream returns null and CopyTo throws.
            using (Stream s = typeof(Infragistics.Web.UI.EditorControls.WebCaptcha).Assembly.GetManifestResourceStream("Infragistics.Web.UI.EditorControls.WebCaptcha.sounds." + c + ".wav"))
            using (MemoryStream m = new MemoryStream())
            {
                s.CopyTo(m);
                return m.ToArray();
            }
        }

        #endregion Jobs

        #region Rules

        /// <summary>
        /// The range is 10 to 60 and the value 35, so the thumb sits at (35 − 10) / 50 = 50%.
        /// ValueChanged reports the raw posted 500, but the value kept is 60, the nearer end. The
        /// thumb therefore goes to 100%, and the client data lists min 10 and max 60.
        /// </summary>
        [Fact]
        public void SliderKeepsAPostedValueOutsideItsRangeAtTheNearerEnd()
        {
            PageSite.Write("input_clamp.aspx", Page(null, "sl.ValueAsDouble",
                "<ig:WebSlider ID=\"sl\" runat=\"server\" MinValueAsString=\"10\" MaxValueAsString=\"60\" ValueAsString=\"35\" OnValueChanged=\"SVC\" />"));
            var first = PageSite.Get("input_clamp.aspx");
            Assert.Contains("style=\"left:50%;\"", first.Text);

            var over = Post("input_clamp.aspx", first, "sl", SliderState("500|0|1|1|1|0"));
            Assert.Equal("sl.VC[35>500]", PageSite.LogComment(over.Text));
            Assert.Contains("style=\"left:100%;\"", over.Text);
            Assert.Contains("|100|100|10|60|", over.Text);

            // The clamped value is what the page keeps: the next postback starts from 60.
            var next = Post("input_clamp.aspx", over, "sl", SliderState("-5|0|1|1|1|0"));
            // -5 is posted and logged as is, but it is kept as 10, so the thumb goes to 0%.
            Assert.Equal("sl.VC[60>-5]", PageSite.LogComment(next.Text));
            Assert.Contains("style=\"left:0%;\"", next.Text);
        }

        /// <summary>
        /// Posting the current value 40, or an empty value field, fires no ValueChanged and keeps
        /// 40. Both posts start from the first response, so neither depends on the other.
        /// </summary>
        [Fact]
        public void SliderIgnoresAnUnchangedOrEmptyPostedValue()
        {
            PageSite.Write("input_same.aspx", Page(null, "sl.ValueAsDouble",
                "<ig:WebSlider ID=\"sl\" runat=\"server\" MinValueAsString=\"0\" MaxValueAsString=\"100\" ValueAsString=\"40\" OnValueChanged=\"SVC\" />"));
            var first = PageSite.Get("input_same.aspx");

            var same = Post("input_same.aspx", first, "sl", SliderState("40|0|1|1|1|0"));
            Assert.Equal("", PageSite.LogComment(same.Text));
            Assert.Equal("40", PageSite.StateComment(same.Text));
            var empty = Post("input_same.aspx", first, "sl", SliderState("|0|1|1|1|0"));
            Assert.Equal("", PageSite.LogComment(empty.Text));
            Assert.Equal("40", PageSite.StateComment(empty.Text));
        }

        [Fact]
        public void RangeSliderRendersTwoThumbsAndReportsWhichThumbMoved()
        {
            PageSite.Write("input_range.aspx", Page(null, "rs.Value + \"/\" + rs.SecondaryValue",
                "<ig:WebSlider ID=\"rs\" runat=\"server\" MinValueAsString=\"0\" MaxValueAsString=\"100\" ValueAsString=\"20\" SecondaryValueAsString=\"80\" EnableSecondaryValue=\"true\" OnValueChanged=\"SVC\">\n" +
                "  <ValueLabel Location=\"RightOrBottom\" />\n</ig:WebSlider>"));
            var first = PageSite.Get("input_range.aspx");

            // Both thumbs render, the secondary one at 80%, and the value label joins the two
            // values with a colon.
            Assert.Contains("alt=\"Secondary Value Indicator\" style=\"left:80%;\"", first.Text);
            Assert.Contains("alt=\"Value Indicator\" style=\"left:20%;\"", first.Text);
            Assert.Matches("class=\"igsli_ValueLabel\">\\s*20:80\\s*</div>", first.Text);

            // Only the second field changes, from 80 to 70. One ValueChanged fires with
            // IsSecondaryThumb set, which SVC marks with "/2", and Value stays 20.
            var html = Post("input_range.aspx", first, "rs", SliderState("20|70|1|1|1|0"));
            Assert.Equal("rs.VC[80>70/2]", PageSite.LogComment(html.Text));
            Assert.Equal("20/70", PageSite.StateComment(html.Text));
        }

        [Fact]
        public void SliderOfIntegersOrDatesLabelsItsTickmarksInItsType()
        {
            // The date slider's bounds and value are set in code, and only on the first request.
            // It has no Tickmarks element, yet it labels its two ends in a short month/day/year
            // form.
            PageSite.Write("input_types.aspx", Page(
                "protected void Page_Load(object s, EventArgs e) { if (!IsPostBack) { ds.MinValue = new DateTime(2024, 1, 1); ds.MaxValue = new DateTime(2024, 12, 31); ds.Value = new DateTime(2024, 7, 1); } }",
                "isl.Value.GetType().Name + \"/\" + ds.Value.GetType().Name",
                "<ig:WebSlider ID=\"isl\" runat=\"server\" ValueType=\"Int\" MinValueAsString=\"0\" MaxValueAsString=\"10\" ValueAsString=\"3\">\n" +
                "  <Tickmarks NumberOfMajorTickmarks=\"3\" NumberOfLabels=\"3\" />\n</ig:WebSlider>\n" +
                "<ig:WebSlider ID=\"ds\" runat=\"server\" ValueType=\"DateTime\" />"));
            string html = PageSite.Get("input_types.aspx").Text;

            // Value's runtime type follows ValueType: Int32 for Int and DateTime for DateTime. The
            // int slider's three labels fall at 0, 5 and 10, so the one at 50% reads 5.
            Assert.Equal("Int32/DateTime", PageSite.StateComment(html));
            Assert.Matches("igsli_LabelB\" style=\"left:50%;\">\\s*5\\s*</div>", html);
            Assert.Matches("igsli_LabelB\" style=\"left:0%;\">\\s*1/1/24\\s*</div>", html);
            Assert.Matches("igsli_LabelB\" style=\"left:100%;\">\\s*12/31/24\\s*</div>", html);
            // The client builds its dates from the minimum, sent with a zero-based month.
            Assert.Contains("|2024-0-1-0-0-0-0\"", html);
        }

        /// <summary>
        /// Either bad setup fails the whole request with status 500 and puts the control's message
        /// in the body. The two setups are equal min and max, and, in Lock mode, a secondary value
        /// below the value.
        /// </summary>
        [Fact]
        public void SliderWithEqualBoundsOrCrossedLockedThumbsFailsTheRequest()
        {
            PageSite.Write("input_equal.aspx", Page(null, "\"\"",
                "<ig:WebSlider ID=\"sl\" runat=\"server\" MinValueAsString=\"5\" MaxValueAsString=\"5\" />"));
            var equal = PageSite.Get("input_equal.aspx");
            Assert.Equal(500, equal.Status);
            Assert.Contains("MinValue=5 of WebSlider should not have same values", equal.Text);

            PageSite.Write("input_crossed.aspx", Page(null, "\"\"",
                "<ig:WebSlider ID=\"sl\" runat=\"server\" EnableSecondaryValue=\"true\" ThumbsInteractionMode=\"Lock\" ValueAsString=\"70\" SecondaryValueAsString=\"30\" />"));
            var crossed = PageSite.Get("input_crossed.aspx");
            Assert.Equal(500, crossed.Status);
            Assert.Contains("SecondaryValue [30] should be larger than Value [70]", crossed.Text);
        }

        [Fact]
        public void RatingKeepsItsValueWhenThePostedVoteIsNotRated()
        {
            PageSite.Write("input_norate.aspx", Page(
                "protected void RR(object s, RatingRatedEventArgs e) { Log += \"RR;\"; }",
                "rt.Value",
                "<ig:WebRating ID=\"rt\" runat=\"server\" Value=\"2\" OnRated=\"RR\" />"));
            // With the flag false, Rated does not fire and the value stays 2, although the vote
            // says 4.
            var html = Post("input_norate.aspx", PageSite.Get("input_norate.aspx"), "rt", "[[null,null,null],null,\"4|false\"]");

            Assert.Equal("", PageSite.LogComment(html.Text));
            Assert.Equal("2", PageSite.StateComment(html.Text));
        }

        [Fact]
        public void CaptchaWithCaseSensitivityRefusesTheAnswerInTheOtherCase()
        {
            PageSite.Write("input_case.aspx", Page(
                "protected void Go(object s, EventArgs e) { Log += \"GO valid=\" + Page.IsValid + \";\"; }",
                "cap.Value",
                "<ig:WebCaptcha ID=\"cap\" runat=\"server\"><CaptchaImageSettings FontWarping=\"None\" CharacterSet=\"ABCDEFGH\" EnableCaseSensitivity=\"true\" /></ig:WebCaptcha>\n" +
                "<asp:Button ID=\"go\" runat=\"server\" Text=\"Go\" OnClick=\"Go\" />"));
            var first = PageSite.Get("input_case.aspx");
            // The character set has only uppercase letters, so lowercasing the code always changes
            // it, and the case-sensitive check refuses it. A freshly fetched page's code, posted
            // unchanged, passes.
            string code = PageSite.StateComment(first.Text);

            Assert.Contains("GO valid=False;", PageSite.LogComment(Post("input_case.aspx", first, "cap__editor", "[[null,null,null],null,\"00" + code.ToLowerInvariant() + "\"]", "go", "Go").Text));
            var other = PageSite.Get("input_case.aspx");
            Assert.Contains("GO valid=True;", PageSite.LogComment(Post("input_case.aspx", other, "cap__editor", "[[null,null,null],null,\"00" + PageSite.StateComment(other.Text) + "\"]", "go", "Go").Text));
        }

        [Fact]
        public void CaptchaHandlerAnswersEmptyForAnUnknownCode()
        {
            // Without a cookie and with a new guid, the handler finds no code and answers 200 with
            // no body; a null Body counts as empty.
            var none = PageSite.Get("WebCaptchaImage.axd?guid=" + Guid.NewGuid());
            Assert.Equal(200, none.Status);
            Assert.Empty(none.Body ?? new byte[0]);
        }

        [Fact]
        public void CaptchaInFormSubmissionTimeoutModeRefusesAPostBackWhoseSessionExpired()
        {
            PageSite.Write("input_timeout.aspx", Page(
                "protected void Go(object s, EventArgs e) { Log += \"GO valid=\" + Page.IsValid + \";\"; }",
                "\"\"",
                "<ig:WebCaptcha ID=\"cap\" runat=\"server\" ProtectionMode=\"FormSubmissionTimeout\" />\n" +
                "<asp:Button ID=\"go\" runat=\"server\" Text=\"Go\" OnClick=\"Go\" />"));
            var first = PageSite.Get("input_timeout.aspx");

            // posted without the session cookie, as after the session expired
            var html = PageSite.Post("input_timeout.aspx", first, new Dictionary<string, string> { { "go", "Go" } });
            // The request must still succeed, with the error text as the failure message, and the
            // button's handler then runs with the page invalid.
            Assert.True(html.Status == 200, PageSite.Error(html));
            Assert.Contains("GO valid=False;", PageSite.LogComment(html.Text));
        }

        #endregion Rules
    }
}
