// Client type of the captcha control (WebCaptcha), named by its script descriptor.
// The refresh button calls the captcha back: the server makes a new code in its PreRender and
// answers with the captcha rendered again (WebCaptcha.CallbackRender: client state, markup), whose
// image and sound URLs carry the new code's guid and whose input is empty; the answer's view state
// keeps the new code for the next postback. The audio button plays the handler's WAV clip of the
// current code. The typed code is posted by the captcha's input editor.
// The client-only settings: in FormSubmissionTimeout protection ("pmd" 1) the seconds from the
// page's display to its submission are posted as the positional property 1 that WebCaptcha.Validate
// compares; EnableCaptchaImageRegeneration ("cir") asks for a new code after
// CaptchaImageRegenerationTimeout seconds ("cirt"); after a failed validation ("cvf") the input
// takes the focus for the new code.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebCaptcha = function (element)
{
	Infragistics.Web.UI.WebCaptcha.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebCaptcha.prototype =
{
	_initializeControl: function ()
	{
		var me = this, c = this._state.clientOnly;
		// the buttons are found at click time: a refresh renders them again
		this.get_element().addEventListener("click", function (e) { me._click(e); }, false);
		this._shown = new Date();
		this._regenerate();
		var input = c.cvf ? this.get_element().querySelector("input[type=text]") : null;
		if (input)
			input.focus();
	},

	_saveClientState: function ()
	{
		if (this._state.clientOnly.pmd == 1)
			this._set_value(1, Math.floor((new Date() - this._shown) / 1000));
		Infragistics.Web.UI.WebCaptcha.callBaseMethod(this, "_saveClientState");
	},

	// A callback rendered the page again: the server counts the seconds from then on.
	_clearTransactions: function ()
	{
		Infragistics.Web.UI.WebCaptcha.callBaseMethod(this, "_clearTransactions");
		this._shown = new Date();
	},

	// A new code once the current one has been shown for CaptchaImageRegenerationTimeout seconds.
	_regenerate: function ()
	{
		var me = this, c = this._state.clientOnly;
		window.clearTimeout(this._timer);
		if (c.cir)
			this._timer = window.setTimeout(function () { me._refresh(); }, c.cirt * 1000);
	},

	dispose: function ()
	{
		window.clearTimeout(this._timer);
		Infragistics.Web.UI.WebCaptcha.callBaseMethod(this, "dispose");
	},

	_click: function (e)
	{
		var element = this.get_element();
		for (var node = e.target; node && node != element; node = node.parentNode)
		{
			if (node.tagName != "A")
				continue;
			if (/:mkr:RefreshButtonLink$/.test(node.getAttribute("data-ig") || ""))
			{
				e.preventDefault();
				this._refresh();
			}
			else if (/[?&]audio=true/.test(node.href))
			{
				e.preventDefault();
				this._play(node.href);
			}
			return;
		}
	},

	// Asks the server for a new code.
	_refresh: function ()
	{
		if (this._refreshing)
			return;
		this._refreshing = true;
		this._callback({ refresh: true });
	},

	// A failed refresh: the next one may be asked.
	_onCallbackFailed: function ()
	{
		this._refreshing = false;
	},

	_play: function (url)
	{
		var audio = new Audio(url);
		var playing = audio.play();
		if (playing && playing.catch)
			playing.catch(function () { });
	},

	// The answer's markup is the whole captcha (after its state field): its content replaces this one's, and the input
	// editor that it holds is created again.
	_onCallbackAnswer: function (answer)
	{
		this._refreshing = false;
		var list = answer.returnList || [];
		var html = list[list.length - 1];
		var holder = document.createElement("div");
		holder.innerHTML = html || "";
		var fresh = null;
		for (var node = holder.firstChild; node && !fresh; node = node.nextSibling)
			if (node.id == this._id)
				fresh = node;
		if (!fresh)
			return;
		this.get_element().innerHTML = fresh.innerHTML;
		Infragistics.Web.UI.CallbackManager.runScripts(answer.scripts);
		this._regenerate();
	}
};

Infragistics.Web.UI.WebCaptcha.registerClass("Infragistics.Web.UI.WebCaptcha", Infragistics.Web.UI.ControlMain);
