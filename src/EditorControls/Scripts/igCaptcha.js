// Client type of the captcha control (WebCaptcha), named by its script descriptor.
// The refresh button calls the captcha back: the server makes a new code in its PreRender and
// answers with the captcha rendered again (WebCaptcha.CallbackRender: client state, markup), whose
// image and sound URLs carry the new code's guid and whose input is empty; the answer's view state
// keeps the new code for the next postback. The audio button plays the handler's WAV clip of the
// current code. The typed code is posted by the captcha's input editor.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebCaptcha = function (element)
{
	Infragistics.Web.UI.WebCaptcha.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebCaptcha.prototype =
{
	_initializeControl: function ()
	{
		var me = this;
		// the buttons are found at click time: a refresh renders them again
		this.get_element().addEventListener("click", function (e) { me._click(e); }, false);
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
	}
};

Infragistics.Web.UI.WebCaptcha.registerClass("Infragistics.Web.UI.WebCaptcha", Infragistics.Web.UI.ControlMain);
