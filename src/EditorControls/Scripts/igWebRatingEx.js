// Registered beside igWebRating.js when the rating renders as HTML5: the server then writes an
// empty canvas and leaves the items to the client. They are built here as the layers that
// RatingRenderer writes otherwise (the empty items, the selected ones that WebRating sizes for the
// value and, on an enabled rating, the hovered ones that it shows under the mouse), with the item classes of the rating image ("igr_EmptyImg" and the like unless
// the page set others) or of the custom images.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebRating.prototype._buildLayers = function ()
{
	var c = this._state.clientOnly, element = this.get_element();
	var canvas = element.getElementsByTagName("canvas")[0];
	if (!canvas)
		return;
	element.removeChild(canvas);
	var prefix = String(c.wrf || "igr_Control").replace(/Control$/, "");
	var enabled = c.wree !== false;
	var image = this._state.objects[0];
	// the rating image's class slots (RatingBaseImage): 0 empty, 1 selected, 2 hovered, 3 and 4 disabled
	var layers = [
		{ css: "EmptyContainer", slot: enabled ? 0 : 3, item: enabled ? "EmptyImg" : "DisabledEmptyImg", custom: c.wriic },
		{ css: "SelectedContainer", slot: enabled ? 1 : 4, item: enabled ? "SelectedImg" : "DisabledSelectedImg", custom: c.wrisc, marker: "selectedDiv" }];
	if (enabled)
		layers.push({ css: "HoveredContainer", slot: 2, item: "HoveredImg", custom: c.wrihc, marker: "hoveredDiv" });
	for (var l = 0; l < layers.length; l++)
	{
		var div = document.createElement("div");
		div.className = prefix + layers[l].css;
		if (layers[l].marker)
			div.setAttribute("data-ig", "x:" + this._id + ".0:mkr:" + layers[l].marker);
		else
			div.style[this._hor ? "width" : "height"] = this._count * this._crit + "px";
		div.style[this._hor ? "height" : "width"] = (this._hor ? this._height : this._width) + "px";
		if (layers[l].slot == 2)
			div.style.display = "none";
		var custom = layers[l].custom ? String(layers[l].custom).split("|") : null;
		var own = image ? image.get_value(layers[l].slot) : null;
		for (var i = 0; i < this._count; i++)
		{
			var address = this._reverse ? this._count - 1 - i : i;
			var span = document.createElement("span");
			span.className = (c.wrsc || prefix + "ImageSpan") + " " + (custom && custom[address] || own || prefix + layers[l].item);
			span.style.width = this._width + "px";
			span.style.height = this._height + "px";
			div.appendChild(span);
		}
		element.appendChild(div);
	}
};
