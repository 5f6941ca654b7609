// Shared client script that several controls register with their own: the tabs, the splitter and
// the dialog window find their parts by the renderer's markers and drag their bars and headers
// with these helpers.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.LayoutPane =
{
	// The parts of a control: the elements inside element whose data-ig attribute names a value,
	// "x:<id>.<n>:mkr:c0" or "x:<id>.<n>:adr:0:mkr:c0" or "x:<id>.<n>:obj:body", as
	// {"c0": element} for the key given ("mkr" or "obj"). Other controls inside element (their
	// main class carries ":=CtlMain") keep their parts to themselves.
	parts: function (element, key)
	{
		var found = {};
		var walk = function (parent)
		{
			for (var child = parent.firstChild; child; child = child.nextSibling)
			{
				if (child.nodeType != 1)
					continue;
				if (typeof child.className == "string" && child.className.indexOf(":=CtlMain") >= 0)
					continue;
				var data = child.getAttribute("data-ig");
				if (data)
				{
					var bits = data.split(":");
					for (var i = 2; i + 1 < bits.length; i += 2)
						if (bits[i] == key)
							found[bits[i + 1]] = child;
				}
				walk(child);
			}
		};
		walk(element);
		return found;
	},

	// A boolean property as rendered (1 or 0, true or false) or changed; otherwise when unset.
	flag: function (value, otherwise)
	{
		return value === null || value === undefined ? otherwise : !!value;
	},

	// A pixel count from a style value such as "120px" (NaN for other units or none).
	pixels: function (value)
	{
		if (typeof value == "number")
			return value;
		if (!value || !/^-?[0-9.]+(px)?$/.test(value))
			return NaN;
		return parseFloat(value);
	},

	// Follows the mouse from a mousedown event until the button is let go: onMove(dx, dy) at each
	// move and onEnd(dx, dy) at the end, with the distances from where the drag began.
	drag: function (evt, onMove, onEnd)
	{
		var x = evt.clientX, y = evt.clientY;
		var move = function (e)
		{
			onMove(e.clientX - x, e.clientY - y);
			e.preventDefault();
		};
		var up = function (e)
		{
			document.removeEventListener("mousemove", move, true);
			document.removeEventListener("mouseup", up, true);
			if (onEnd)
				onEnd(e.clientX - x, e.clientY - y);
		};
		document.addEventListener("mousemove", move, true);
		document.addEventListener("mouseup", up, true);
		evt.preventDefault();
	},

	// Lays out again the controls inside element that have a layout to redo once it is shown
	// (a splitter on a tab that was hidden while the page loaded).
	showChildren: function (element)
	{
		var controls = Infragistics.Web.UI.ClientStateManager._controls;
		for (var i = 0; i < controls.length; i++)
		{
			var e = controls[i].get_element();
			if (e != element && element.contains(e) && typeof controls[i]._layout == "function")
				controls[i]._layout();
		}
	}
};
