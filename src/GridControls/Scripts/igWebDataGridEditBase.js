// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// The editor of a cell that the editing behaviors open: the column's editor provider (its input,
// laid over the cell) or else a plain input in the cell. Enter or leaving it ends the edit,
// Escape cancels it.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.GridCellEditor = function (grid)
{
	this._grid = grid;
	this._input = null;
};

Infragistics.Web.UI.GridCellEditor.prototype =
{
	// Opens the editor on cell with text; onEnd(text, byEnter) or onCancel() ends it.
	open: function (cell, text, providerId, onEnd, onCancel)
	{
		this.close();
		var input = null;
		var provider = providerId ? $get(this._grid._id + "_" + providerId) : null;
		if (provider)
		{
			var inputs = provider.getElementsByTagName("INPUT");
			for (var i = 0; i < inputs.length && !input; i++)
				if (inputs[i].type != "hidden")
					input = inputs[i];
		}
		if (input)
		{
			var box = cell.getBoundingClientRect();
			this._provider = provider;
			this._providerPlace = [provider.parentNode, provider.nextSibling, provider.style.cssText];
			document.body.appendChild(provider);
			provider.style.cssText = "position:absolute;z-index:10000;display:block;visibility:visible;left:" + (box.left + window.pageXOffset) + "px;top:" +
				(box.top + window.pageYOffset) + "px;width:" + box.width + "px;height:" + box.height + "px;";
			input.style.width = "100%";
			input.readOnly = false;
		}
		else
		{
			input = document.createElement("input");
			input.type = "text";
			input.style.cssText = "width:100%;box-sizing:border-box;margin:0;";
			this._saved = [];
			while (cell.firstChild)
				this._saved.push(cell.removeChild(cell.firstChild));
			cell.appendChild(input);
		}
		this._cell = cell;
		this._input = input;
		this._onEnd = onEnd;
		this._onCancel = onCancel;
		input.value = text;
		var editor = this;
		this._keyHandler = function (e)
		{
			e.stopPropagation();
			if (e.keyCode == 13)
			{
				e.preventDefault();
				editor._end(true);
			}
			else if (e.keyCode == 27)
			{
				e.preventDefault();
				editor._cancel();
			}
		};
		this._blurHandler = function ()
		{
			editor._end(false);
		};
		this._clickHandler = function (e)
		{
			e.stopPropagation();
		};
		input.addEventListener("keydown", this._keyHandler, false);
		input.addEventListener("blur", this._blurHandler, false);
		input.addEventListener("click", this._clickHandler, false);
		input.addEventListener("dblclick", this._clickHandler, false);
		cell.className += " " + (this._editCss || "");
		input.focus();
		// a provider's editor shows its own value when focused: it takes the cell's text
		if (this._provider)
			input.value = text;
		input.select();
	},

	isOpen: function ()
	{
		return !!this._input;
	},

	_end: function (byEnter)
	{
		if (!this._input)
			return;
		var text = this._input.value;
		var onEnd = this._onEnd;
		this.close();
		onEnd(text, byEnter);
	},

	_cancel: function ()
	{
		var onCancel = this._onCancel;
		this.close();
		if (onCancel)
			onCancel();
	},

	// Puts back the cell and the provider as they were.
	close: function ()
	{
		var input = this._input;
		if (!input)
			return;
		this._input = null;
		input.removeEventListener("keydown", this._keyHandler, false);
		input.removeEventListener("blur", this._blurHandler, false);
		input.removeEventListener("click", this._clickHandler, false);
		input.removeEventListener("dblclick", this._clickHandler, false);
		if (this._provider)
		{
			var place = this._providerPlace;
			this._provider.style.cssText = place[2];
			if (place[0])
				place[0].insertBefore(this._provider, place[1]);
			this._provider = null;
		}
		else
		{
			if (input.parentNode)
				input.parentNode.removeChild(input);
			for (var i = 0; i < this._saved.length; i++)
				this._cell.appendChild(this._saved[i]);
		}
		if (this._editCss)
			this._cell.className = this._cell.className.replace(" " + this._editCss, "");
		this._grid.get_element().focus();
	}
};

Infragistics.Web.UI.GridCellEditor.registerClass("Infragistics.Web.UI.GridCellEditor");
