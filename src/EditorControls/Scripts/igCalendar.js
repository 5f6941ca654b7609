// Client type of the month calendar control (WebMonthCalendar), named by its script descriptor.
// It reads the client-only values that CalendarRunBot.SaveClientProperties wrote ("dates",
// "prop", "str", "tday", "cd", "myp"), lays out the days of the visible month as the renderer
// does, takes day clicks, the previous / next month buttons, the month and year lists and the
// footer's today, and posts "<changed><flags>,<year>,<month>,<selected y,m,d...>" as
// CalendarRunBot.LoadAdditionalClientState reads it.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebMonthCalendar = function (element)
{
	Infragistics.Web.UI.WebMonthCalendar.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebMonthCalendar.prototype =
{
	_initializeControl: function ()
	{
		var element = this.get_element(), mark = Infragistics.Web.UI.ControlMain._marker;
		var dates = (this._get_clientOnlyValue("dates") || "").split(",");
		var number = function (i) { return parseInt(dates[i], 10); };
		this._year = number(0);
		this._month = number(1);
		this._min = this._day(number(2), number(3), number(4));
		this._max = this._day(number(5), number(6), number(7));
		this._selected = [];
		for (var d = 8; d + 2 < dates.length; d += 3)
			this._selected.push(this._day(number(d), number(d + 1), number(d + 2)));
		var prop = (this._get_clientOnlyValue("prop") || "").split(",");
		this._prop = prop;
		var flags = parseInt(prop[0], 10) || 0;
		this._enabled = (flags & 1) == 1;
		this._hideOther = (flags & 16) == 16;
		this._changeMonthOnClick = (flags & 8) == 8;
		this._selectionType = (flags >> 5) & 3;
		this._readOnly = (flags & 256) == 256;
		this._postOnSelection = (flags & 1024) == 1024;
		this._causesValidation = (flags & 2048) == 2048;
		this._yearColumns = parseInt(prop[1], 10) || 0;
		this._yearRows = parseInt(prop[2], 10) || 0;
		this._monthColumns = parseInt(prop[3], 10) || 0;
		this._weekRule = parseInt(prop[4], 10) || 0;
		this._firstDay = parseInt(prop[5], 10) || 0;
		this._nextPrevFormat = parseInt(prop[6], 10) || 0;
		this._validationGroup = prop[17] || "";
		this._weekend1 = parseInt(prop[18], 10);
		this._weekend2 = parseInt(prop[19], 10);
		this._css = { day: prop[20], weekend: prop[21], other: prop[22], today: prop[23], selected: prop[24],
			disabled: prop[28], list: prop[35], item: prop[36], hoverItem: prop[37], selectedItem: prop[38] };
		var str = (this._get_clientOnlyValue("str") || "").split(",");
		for (var s = 0; s < str.length; s++)
			str[s] = str[s].replace(/&coma;/g, ",").replace(/&quot;/g, "\"");
		this._monthNames = str.slice(0, 12);
		this._shortMonthNames = str.slice(12, 24);
		this._titlePattern = this._get_clientOnlyValue("myp");
		this._customDays = this._parseCustomDays(this._get_clientOnlyValue("cd") || "");
		this._today = this._serverToday((this._get_clientOnlyValue("tday") || "").split("=")[0]);
		this._changed = 0;
		// the cells: six week rows from the one the renderer marked first
		this._dayCells = [];
		this._weekCells = [];
		var row = mark(element, 5);
		while (row && this._dayCells.length < 42)
		{
			var cells = row.cells;
			for (var c = 0; c < cells.length; c++)
			{
				if (cells[c].getAttribute("scope") == "row")
					this._weekCells.push(cells[c]);
				else
					this._dayCells.push(cells[c]);
			}
			row = row.nextElementSibling;
		}
		for (var i = 0; i < this._dayCells.length; i++)
			$addHandler(this._dayCells[i], "click", Function.createDelegate(this, this._dayHandler(i)));
		this._prevButton = mark(element, 0);
		this._nextButton = mark(element, 1);
		this._monthSpan = mark(element, 2);
		this._yearSpan = mark(element, 3);
		this._footer = mark(element, 4);
		this._header = mark(element, 6);
		var self = this;
		if (this._prevButton)
			$addHandler(this._prevButton, "click", function () { self._closeList(); self._changeMonth(-1); });
		if (this._nextButton)
			$addHandler(this._nextButton, "click", function () { self._closeList(); self._changeMonth(1); });
		if (this._footer)
			$addHandler(this._footer, "click", function () { self._closeList(); self._pick(self._today, {}); });
		if (this._monthSpan && this._monthColumns > 0)
		{
			this._monthSpan.style.cursor = "pointer";
			$addHandler(this._monthSpan, "click", function () { self._openList(false); });
		}
		if (this._yearSpan && this._yearColumns > 0 && this._yearRows > 0)
		{
			this._yearSpan.style.cursor = "pointer";
			$addHandler(this._yearSpan, "click", function () { self._openList(true); });
		}
		this._render();
	},

	dispose: function ()
	{
		var parts = [this._prevButton, this._nextButton, this._footer, this._monthSpan, this._yearSpan].concat(this._dayCells || []);
		for (var i = 0; i < parts.length; i++)
			if (parts[i])
				$clearHandlers(parts[i]);
		Infragistics.Web.UI.WebMonthCalendar.callBaseMethod(this, "dispose");
	},

	_day: function (year, month, day)
	{
		// a day or month past its range moves on into the next month or year
		var date = new Date(year, month - 1, day);
		if (year < 100)
			date.setFullYear(date.getFullYear() - 1900);
		return date;
	},

	_same: function (a, b)
	{
		return a.getFullYear() == b.getFullYear() && a.getMonth() == b.getMonth() && a.getDate() == b.getDate();
	},

	// The server's today, from the day number of its tomorrow.
	_serverToday: function (tomorrow)
	{
		var now = new Date();
		for (var shift = 0; shift < 3; shift++)
		{
			var day = new Date(now.getFullYear(), now.getMonth(), now.getDate() + [0, -1, 1][shift]);
			if (new Date(day.getFullYear(), day.getMonth(), day.getDate() + 1).getDate() == parseInt(tomorrow, 10))
				return day;
		}
		return new Date(now.getFullYear(), now.getMonth(), now.getDate());
	},

	// "year,month,day,dow,css,text,disabled" per custom day (CalendarCustomDays.GetValue).
	_parseCustomDays: function (text)
	{
		var days = [], f = text.split(",");
		for (var i = 0; i + 6 < f.length; i += 7)
			days.push({ year: parseInt(f[i], 10) || 0, month: parseInt(f[i + 1], 10) || 0, day: parseInt(f[i + 2], 10) || 0,
				dow: f[i + 3] === "" ? -1 : parseInt(f[i + 3], 10), css: f[i + 4], text: f[i + 5], disabled: f[i + 6] == "1" });
		return days;
	},

	_isSelected: function (date)
	{
		for (var i = 0; i < this._selected.length; i++)
			if (this._same(this._selected[i], date))
				return true;
		return false;
	},

	// The week number of a date as Calendar.GetWeekOfYear gives it for the calendar's week rule
	// (1 first day, 4 first four-day week, 7 first full week) and first day of the week.
	_weekOfYear: function (date)
	{
		var start = new Date(date.getFullYear(), 0, 1);
		start.setFullYear(date.getFullYear());
		var dayOfYear = Math.round((date - start) / 86400000);
		var jan1 = date.getDay() - (dayOfYear % 7);
		var offset = (this._firstDay - jan1 + 14) % 7;
		if (offset != 0 && offset >= this._weekRule)
			offset -= 7;
		var day = dayOfYear - offset;
		if (day >= 0)
			return Math.floor(day / 7) + 1;
		return this._weekOfYear(new Date(date.getFullYear(), date.getMonth(), date.getDate() - dayOfYear - 1));
	},

	// Lays out the visible month as CalendarRenderer.RenderCalendar does.
	_render: function ()
	{
		var year = this._year, month = this._month, css = this._css;
		var first = this._day(year, month, 1);
		var firstDay = (first.getDay() - this._firstDay + 7) % 7;
		var numOfDays = new Date(year, month, 0).getDate();
		this._dates = [];
		for (var i = 0; i < this._dayCells.length; i++)
		{
			var date = this._day(year, month, 1 - firstDay + i), j = i - firstDay, col = i % 7;
			var out = j < 0 || j >= numOfDays, text = String(date.getDate()), names = [css.day];
			if (col == this._weekend1 || col == this._weekend2)
				names.push(css.weekend);
			if (out)
				names.push(css.other);
			var disabled = date < this._min || date > this._max;
			if (out && this._hideOther)
			{
				text = "\u00a0";
				disabled = true;
			}
			else
			{
				if (this._same(date, this._today))
					names.push(css.today);
				for (var c = 0; c < this._customDays.length; c++)
				{
					var custom = this._customDays[c];
					if ((!custom.year || custom.year == date.getFullYear()) && (!custom.month || custom.month == date.getMonth() + 1) &&
						(!custom.day || custom.day == date.getDate()) && (custom.dow < 0 || custom.dow == date.getDay()))
					{
						if (custom.css)
							names.push(custom.css);
						if (custom.text)
							text = custom.text;
						disabled = disabled || custom.disabled;
					}
				}
				if (disabled)
					names.push(css.disabled);
				else if (this._isSelected(date))
					names.push(css.selected);
			}
			this._dates.push(disabled ? null : date);
			this._dayCells[i].className = names.join(" ");
			this._dayCells[i].innerHTML = "";
			this._dayCells[i].appendChild(document.createTextNode(text));
		}
		if (this._weekCells.length == 6 && this._weekRule > 0)
		{
			var w = [this._weekOfYear(first)];
			w[1] = month == 1 && w[0] > 20 ? this._weekOfYear(this._day(year, 1, 7)) : w[0] + 1;
			w[5] = month == 12 && year < 9999 ? this._weekOfYear(this._day(year, 12, 36)) : w[1] + 4;
			w[4] = w[5] - 1 < 1 ? w[1] + 3 : w[5] - 1;
			w[2] = w[1] + 1;
			w[3] = w[1] + 2;
			for (var k = 0; k < 6; k++)
				this._weekCells[k].innerHTML = w[k];
		}
		var name = this._monthNames[month - 1];
		if (this._monthSpan)
			this._monthSpan.innerHTML = this._titlePattern ? this._titlePattern.replace("%", year).replace("##", name).replace("#", month) : name;
		if (this._yearSpan)
			this._yearSpan.innerHTML = year;
		if (this._nextPrevFormat > 0)
		{
			var names2 = this._nextPrevFormat == 1 ? this._shortMonthNames : this._monthNames;
			if (this._prevButton && !this._prevButton.getElementsByTagName("img").length)
				this._prevButton.innerHTML = names2[(month + 10) % 12];
			if (this._nextButton && !this._nextButton.getElementsByTagName("img").length)
				this._nextButton.innerHTML = names2[month % 12];
		}
	},

	_dayHandler: function (index)
	{
		return function (e)
		{
			var date = this._dates[index];
			if (date)
				this._pick(date, e);
		};
	},

	// A day clicked (or today from the footer): the selection as the selection type allows, Ctrl
	// adding or removing a day and Shift taking a range where it is Multi.
	_pick: function (date, e)
	{
		if (!this._enabled || this._readOnly || date < this._min || date > this._max)
			return;
		var selection;
		if (this._selectionType == 1)
		{
			selection = [];
			var start = (date.getDay() - this._firstDay + 7) % 7;
			for (var d = 0; d < 7; d++)
				selection.push(this._day(date.getFullYear(), date.getMonth() + 1, date.getDate() - start + d));
		}
		else if (this._selectionType == 2 && e.ctrlKey)
		{
			selection = [];
			for (var i = 0; i < this._selected.length; i++)
				if (!this._same(this._selected[i], date))
					selection.push(this._selected[i]);
			if (selection.length == this._selected.length)
				selection.push(date);
		}
		else if (this._selectionType == 2 && e.shiftKey && this._anchor)
		{
			selection = [];
			var from = this._anchor < date ? this._anchor : date, to = this._anchor < date ? date : this._anchor;
			for (var day = new Date(from.getTime()); day <= to; day.setDate(day.getDate() + 1))
				selection.push(new Date(day.getTime()));
		}
		else
			selection = [date];
		var args = this._raiseClientEvent("SelectionChanging", { dates: selection, date: date });
		if (args.get_cancel())
			return;
		if (!e.shiftKey)
			this._anchor = date;
		// the clicked day goes last: the server takes the last posted date as the clicked one
		var posted = [];
		for (var p = 0; p < selection.length; p++)
			if (!this._same(selection[p], date))
				posted.push(selection[p]);
		if (posted.length < selection.length)
			posted.push(date);
		this._selected = posted;
		this._changed = 3;
		if (this._changeMonthOnClick && (date.getFullYear() != this._year || date.getMonth() + 1 != this._month))
			this._setMonth(date.getFullYear(), date.getMonth() + 1, false);
		this._render();
		this._raiseClientEvent("SelectionChanged", { dates: selection, date: date });
		if (this._dropDownOwner)
			this._dropDownOwner._calendarPicked(date);
		else if (this._getPostBackFlag("SelectionChanged") > 0 || this._postOnSelection)
			this._post("SelectionChanged");
	},

	// Moves the visible month by delta months.
	_changeMonth: function (delta)
	{
		var month = this._month - 1 + delta;
		this._setMonth(this._year + Math.floor(month / 12), (month % 12 + 12) % 12 + 1, true);
	},

	// Shows another month: VisibleMonthChanging (a handler may cancel) and VisibleMonthChanged.
	_setMonth: function (year, month, render)
	{
		var last = new Date(year, month, 0), first = this._day(year, month, 1);
		if (!this._enabled || last < this._min || first > this._max || (year == this._year && month == this._month))
			return;
		var old = this._day(this._year, this._month, 1);
		if (this._raiseClientEvent("VisibleMonthChanging", { visibleMonth: first, oldVisibleMonth: old }).get_cancel())
			return;
		this._year = year;
		this._month = month;
		this._moved = true;
		if (render)
			this._render();
		this._raiseClientEvent("VisibleMonthChanged", { visibleMonth: first, oldVisibleMonth: old });
		if (render && this._getPostBackFlag("VisibleMonthChanged") > 0 && !this._dropDownOwner)
			this._post("VisibleMonthChanged");
	},

	// The month or year list of the header: a click on an item shows that month or year.
	_openList: function (years)
	{
		this._closeList();
		if (!this._enabled)
			return;
		if (this._raiseClientEvent("ListOpening", { years: years }).get_cancel())
			return;
		var columns = years ? this._yearColumns : this._monthColumns;
		var count = years ? this._yearColumns * this._yearRows : 12;
		var first = years ? this._year - Math.floor(count / 2) : 0;
		var list = document.createElement("div"), table = document.createElement("table"), row = null;
		list.className = this._css.list || "";
		list.style.position = "absolute";
		list.style.zIndex = 10001;
		for (var i = 0; i < count; i++)
		{
			if (i % columns == 0)
				row = table.insertRow(-1);
			var cell = row.insertCell(-1), value = first + i;
			var current = years ? value == this._year : value == this._month - 1;
			cell.className = (this._css.item || "") + (current ? " " + (this._css.selectedItem || "") : "");
			cell.style.cursor = "pointer";
			cell.appendChild(document.createTextNode(years ? value : this._monthNames[value]));
			$addHandler(cell, "click", Function.createDelegate(this, this._listHandler(years, value)));
		}
		list.appendChild(table);
		var header = this._header || this.get_element();
		header.style.position = "relative";
		list.style.left = "0px";
		list.style.top = header.offsetHeight + "px";
		header.appendChild(list);
		this._list = list;
		this._raiseClientEvent("ListOpened", { years: years });
	},

	_listHandler: function (years, value)
	{
		return function (e)
		{
			e.stopPropagation();
			this._closeList();
			if (years)
				this._setMonth(value, this._month, true);
			else
				this._setMonth(this._year, value + 1, true);
		};
	},

	_closeList: function ()
	{
		if (!this._list)
			return;
		this._raiseClientEvent("ListClosing", {});
		this._list.parentNode.removeChild(this._list);
		this._list = null;
		this._raiseClientEvent("ListClosed", {});
	},

	// Shown by a date picker: the month of its date (or today) with that date selected.
	_show: function (date)
	{
		this._closeList();
		this._selected = date ? [this._day(date.getFullYear(), date.getMonth() + 1, date.getDate())] : [];
		var shown = date || this._today;
		this._year = shown.getFullYear();
		this._month = shown.getMonth() + 1;
		this._render();
	},

	_post: function (name)
	{
		if (this._causesValidation && typeof Page_ClientValidate == "function" && !Page_ClientValidate(this._validationGroup))
			return;
		this._postByFlag(this._getPostBackFlag(name) || 1);
	},

	get_selectedDate: function ()
	{
		return this._selected.length ? this._selected[this._selected.length - 1] : null;
	},

	get_selectedDates: function ()
	{
		return this._selected.slice(0);
	},

	get_visibleMonth: function ()
	{
		return this._day(this._year, this._month, 1);
	},

	// "<changed: 1 selection changed + 2 a day clicked><flags: 1 enabled + 2 read-only>,
	// <visible year>,<visible month>,<selected dates as y,m,d,...>"; nothing while the user has
	// changed neither, so that the server keeps what it rendered.
	_getAdditionalState: function ()
	{
		var dates = [];
		for (var i = 0; i < this._selected.length; i++)
		{
			var d = this._selected[i];
			dates.push(d.getFullYear() + "," + (d.getMonth() + 1) + "," + d.getDate());
		}
		if (!this._changed && !this._moved)
			return null;
		var flags = (this._enabled ? 1 : 0) + (this._readOnly ? 2 : 0);
		return "" + this._changed + flags + "," + this._year + "," + this._month + "," + dates.join(",");
	}
};

Infragistics.Web.UI.WebMonthCalendar.registerClass("Infragistics.Web.UI.WebMonthCalendar", Infragistics.Web.UI.ControlMain);

