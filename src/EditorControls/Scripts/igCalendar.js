// Client type of the month calendar control (WebMonthCalendar), named by its script descriptor.
// It reads the client-only values that CalendarRunBot.SaveClientProperties wrote ("dates",
// "prop", "str", "img", "tday", "tdyDateTimeFormat", "cd", "myp"), lays out the days of the
// visible month as the renderer does, takes day clicks, the previous / next month buttons, the
// month, year and year group lists, the footer's today and, while its focus input has the focus,
// the arrow keys and HotKeys, and posts "<changed><flags>,<year>,<month>,<selected y,m,d...>" as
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
		// Enabled, and (2) no parent control disabled: the calendar takes gestures only with both
		this._enabledFlag = (flags & 1) == 1;
		this._enabled = (flags & 3) == 3;
		this._allowNull = (flags & 4) == 4;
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
		// HotKeys: key codes with 1000 for Shift, 2000 for Ctrl and 4000 for Alt, ":" between the
		// keys of one action; a list's keys are empty where its drop-down is off ("1": on, no key)
		this._keys = { months: prop[8], years: prop[9], groups: prop[10], nextList: prop[11], previousList: prop[12],
			nextRange: prop[13], previousRange: prop[14], selectToday: prop[15], showToday: prop[16] };
		this._validationGroup = prop[17] || "";
		this._weekend1 = parseInt(prop[18], 10);
		this._weekend2 = parseInt(prop[19], 10);
		this._css = { day: prop[20], weekend: prop[21], other: prop[22], today: prop[23], selected: prop[24],
			hover: prop[26], focus: prop[27], disabled: prop[28], list: prop[35], item: prop[36], hoverItem: prop[37], selectedItem: prop[38] };
		var str = (this._get_clientOnlyValue("str") || "").split(",");
		for (var s = 0; s < str.length; s++)
			str[s] = str[s].replace(/&coma;/g, ",").replace(/&quot;/g, "\"");
		this._monthNames = str.slice(0, 12);
		this._shortMonthNames = str.slice(12, 24);
		this._titlePattern = this._get_clientOnlyValue("myp");
		this._customDays = this._parseCustomDays(this._get_clientOnlyValue("cd") || "");
		// "tday": the day number of the server's tomorrow, then footer texts and the footer content
		var tday = (this._get_clientOnlyValue("tday") || "").split("=");
		this._today = this._serverToday(tday[0]);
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
			$addHandlers(this._dayCells[i], { click: this._dayHandler(i), mouseover: this._dayHandler(i), mouseout: this._dayHandler(i) }, this);
		this._prevButton = mark(element, 0);
		this._nextButton = mark(element, 1);
		this._monthSpan = mark(element, 2);
		this._yearSpan = mark(element, 3);
		this._footer = mark(element, 4);
		this._header = mark(element, 6);
		this._input = mark(element, 7);
		// the hover and pressed classes of the header's parts and the footer, and the hover and
		// pressed images of the month buttons ("img": previous hover, pressed, next hover, pressed)
		var css = $IG.WebMonthCalendar._states, img = (this._get_clientOnlyValue("img") || "").split(",");
		css(this._prevButton, prop[29], prop[30], img.slice(0, 2));
		css(this._nextButton, prop[29], prop[30], img.slice(2, 4));
		css(this._monthSpan, prop[31], prop[32]);
		css(this._yearSpan, prop[31], prop[32]);
		css(this._footer, prop[33], prop[34]);
		// the footer's text for today: its content by the culture's date format ("tdyDateTimeFormat")
		var format = this._get_clientOnlyValue("tdyDateTimeFormat");
		if (this._footer && tday.length > 3 && format && !mark(this._footer, 7))
			this._footer.innerHTML = this._todayText(tday.slice(3).join("="), format);
		$addHandler(element, "mousedown", Function.createDelegate(this, this._onMouseDown));
		if (this._input)
			$addHandlers(this._input, { focus: this._onFocus, blur: this._onBlur, keydown: this._onKeyDown }, this);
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
			$addHandler(this._monthSpan, "click", function () { self._openList(0); });
		}
		if (this._yearSpan && this._yearColumns > 0 && this._yearRows > 0)
		{
			this._yearSpan.style.cursor = "pointer";
			$addHandler(this._yearSpan, "click", function () { self._openList(1); });
		}
		this._render();
		if ((flags & 128) && this._input)
			this._input.focus();
	},

	dispose: function ()
	{
		var parts = [this.get_element(), this._input, this._prevButton, this._nextButton, this._footer, this._monthSpan, this._yearSpan].concat(this._dayCells || []);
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

	// The footer content with "{0...}" formatted for today, as String.Format does on the server.
	_todayText: function (footer, format)
	{
		var culture = new Sys.CultureInfo("", Sys.CultureInfo.InvariantCulture.numberFormat, format), today = this._today;
		return footer.replace(/\{0(?::([^}]*))?\}/g, function (all, pattern)
		{
			return today._toFormattedString(pattern || format.ShortDatePattern + " " + format.LongTimePattern, culture);
		});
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
		this._cellDates = [];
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
				// the day that the arrow keys move while the calendar has the focus
				if (this._focused && this._focusDate && this._same(date, this._focusDate))
					names.push(css.focus);
			}
			this._dates.push(disabled ? null : date);
			this._cellDates.push(date);
			var cell = this._dayCells[i];
			cell.className = names.join(" ");
			cell.innerHTML = "";
			cell.appendChild(document.createTextNode(text));
			this._raiseClientEvent("RenderDay", { element: cell, date: date, text: text, disabled: disabled });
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

	// A day cell clicked, or the mouse moving over it or out of it: MouseOver and MouseOut, and
	// the hover class on a day that can be picked.
	_dayHandler: function (index)
	{
		return function (e)
		{
			var date = this._dates[index], cell = this._dayCells[index];
			if (e.type == "click")
			{
				if (date && !this._refused)
				{
					this._focusDate = date;
					this._pick(date, e);
				}
				return;
			}
			var over = e.type == "mouseover";
			$IG.ControlMain._css(cell, this._css.hover, over && !!date);
			this._raiseClientEvent(over ? "MouseOver" : "MouseOut", { date: this._cellDates[index], element: cell });
		};
	},

	// MouseDown (a handler may cancel the click); the calendar takes the focus (its focus input),
	// but not as a date picker's drop-down.
	_onMouseDown: function (e)
	{
		var index = this._dayCells.indexOf(e.target);
		var args = this._raiseClientEvent("MouseDown", { date: index >= 0 ? this._cellDates[index] : null, element: e.target });
		this._refused = args.get_cancel();
		if (this._refused)
			e.preventDefault();
		else if (this._input && this._enabled && !this._dropDownOwner && e.target != this._input)
		{
			e.preventDefault();
			this._input.focus();
		}
	},

	// The focus shows on a day of the visible month: the one focused before, the selected day,
	// today or the first day.
	_onFocus: function (e)
	{
		this._focused = true;
		var shown = function (date) { return date && date.getFullYear() == this._year && date.getMonth() + 1 == this._month; };
		if (!shown.call(this, this._focusDate))
			this._focusDate = shown.call(this, this.get_selectedDate()) ? this.get_selectedDate() :
				shown.call(this, this._today) ? this._today : this._day(this._year, this._month, 1);
		this._render();
		this._raiseClientEvent("Focus", {});
	},

	_onBlur: function (e)
	{
		this._focused = false;
		this._render();
		this._raiseClientEvent("Blur", {});
	},

	// KeyDown (a handler may cancel), then the HotKeys; the arrow keys move the focused day (a
	// week up and down), Enter and Space select it.
	_onKeyDown: function (e)
	{
		var key = e.keyCode;
		if (this._raiseClientEvent("KeyDown", { keyCode: key }).get_cancel())
		{
			e.preventDefault();
			return;
		}
		if (!this._enabled)
			return;
		var code = String(key + (e.shiftKey ? 1000 : 0) + (e.ctrlKey ? 2000 : 0) + (e.altKey ? 4000 : 0)), keys = this._keys;
		var hot = function (list) { return (list || "").split(":").indexOf(code) >= 0; };
		var arrows = { 37: -1, 38: -7, 39: 1, 40: 7 }, today = this._today;
		if (hot(keys.months) && this._monthColumns > 0)
			this._openList(0);
		else if (hot(keys.years) && this._yearColumns > 0 && this._yearRows > 0)
			this._openList(1);
		else if (hot(keys.groups))
			this._openList(2);
		else if (hot(keys.nextList) || hot(keys.previousList))
			this._nextList(hot(keys.nextList) ? 1 : -1);
		else if (hot(keys.nextRange) || hot(keys.previousRange))
			this._range(hot(keys.nextRange) ? 1 : -1);
		else if (hot(keys.selectToday) || hot(keys.showToday))
		{
			this._closeList();
			this._focusDate = today;
			if (hot(keys.selectToday))
				this._pick(today, {});
			else
				this._setMonth(today.getFullYear(), today.getMonth() + 1, true);
			this._render();
		}
		else if (arrows[key] && code == key)
			this._moveFocus(arrows[key]);
		else if ((key == 13 || key == 32) && !this._list)
		{
			for (var i = 0; i < this._dates.length; i++)
				if (this._dates[i] && this._same(this._dates[i], this._focusDate))
				{
					this._pick(this._dates[i], e);
					break;
				}
		}
		else
			return;
		e.preventDefault();
	},

	// Moves the focused day by days, onto another month where it leaves the visible one.
	_moveFocus: function (days)
	{
		var old = this._focusDate, date = this._day(old.getFullYear(), old.getMonth() + 1, old.getDate() + days);
		if (date < this._min || date > this._max)
			return;
		this._closeList();
		this._focusDate = date;
		if (date.getFullYear() == this._year && date.getMonth() + 1 == this._month)
			this._render();
		else
		{
			this._setMonth(date.getFullYear(), date.getMonth() + 1, true);
			if (date.getFullYear() != this._year || date.getMonth() + 1 != this._month)
				this._focusDate = old;
		}
	},

	// OpenNextList (1) opens the list above the one open (days, months, years, year groups),
	// OpenPreviousList (-1) the one below it, or closes the list.
	_nextList: function (dir)
	{
		var kinds = [];
		if (this._monthColumns > 0)
			kinds.push(0);
		if (this._yearColumns > 0 && this._yearRows > 0)
			kinds.push(1);
		if (this._keys.groups)
			kinds.push(2);
		var at = (this._list ? kinds.indexOf(this._listKind) : -1) + dir;
		if (at < 0)
			this._closeList();
		else if (at < kinds.length)
			this._openList(kinds[at]);
	},

	// NextRange (1) and PreviousRange (-1): the next or previous page of an open year or year
	// group list, else the next or previous month.
	_range: function (dir)
	{
		var count = this._yearColumns * this._yearRows;
		if (this._list && this._listKind > 0)
			this._openList(this._listKind, this._listFirst + dir * (this._listKind == 1 ? count : count * count));
		else
		{
			this._closeList();
			this._changeMonth(dir);
		}
	},

	// A day clicked (or today from the footer): the selection as the selection type allows, Ctrl
	// adding or removing a day and Shift taking a range where it is Multi; Ctrl on the selected
	// day of a single selection clears it where AllowNull says so.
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
		else if (this._selectionType == 0 && e.ctrlKey && this._allowNull && this._isSelected(date))
			selection = [];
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

	// The list of months (kind 0), years (1) or year groups (2) under the header, from the year
	// or group first (by default the one of the visible year in the middle): a click on a month
	// or year shows it, on a group opens the list of its years.
	_openList: function (kind, first)
	{
		this._closeList();
		if (!this._enabled)
			return;
		if (this._raiseClientEvent("ListOpening", { type: kind }).get_cancel())
			return;
		var columns = kind ? this._yearColumns : this._monthColumns;
		var count = kind ? this._yearColumns * this._yearRows : 12, step = kind == 2 ? count : 1;
		if (first == null)
		{
			// the visible year in the middle of the year list, its group in the middle of the group list
			first = kind ? this._year - Math.floor(count / 2) : 0;
			if (kind == 2)
				first -= Math.floor(count / 2) * count;
		}
		var list = document.createElement("div"), table = document.createElement("table"), row = null;
		list.className = this._css.list || "";
		list.style.position = "absolute";
		list.style.zIndex = 10001;
		for (var i = 0; i < count; i++)
		{
			if (i % columns == 0)
				row = table.insertRow(-1);
			var cell = row.insertCell(-1), value = first + i * step;
			var current = kind ? this._year >= value && this._year < value + step : value == this._month - 1;
			cell.className = (this._css.item || "") + (current ? " " + (this._css.selectedItem || "") : "");
			cell.style.cursor = "pointer";
			cell.appendChild(document.createTextNode(kind == 2 ? value + "-" + (value + step - 1) : kind ? value : this._monthNames[value]));
			$addHandler(cell, "click", Function.createDelegate(this, this._listHandler(kind, value)));
			$IG.WebMonthCalendar._states(cell, this._css.hoverItem);
		}
		list.appendChild(table);
		var header = this._header || this.get_element();
		header.style.position = "relative";
		list.style.left = "0px";
		list.style.top = header.offsetHeight + "px";
		header.appendChild(list);
		this._list = list;
		this._listKind = kind;
		this._listFirst = first;
		this._raiseClientEvent("ListOpened", { type: kind });
		// the list shows at once: its animation has stopped
		this._raiseClientEvent("ListAnimationStopped", { type: kind });
	},

	_listHandler: function (kind, value)
	{
		return function (e)
		{
			e.stopPropagation();
			if (kind == 2)
			{
				this._openList(1, value);
				return;
			}
			this._closeList();
			if (kind)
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
		var cells = this._list.getElementsByTagName("td");
		for (var i = 0; i < cells.length; i++)
			$clearHandlers(cells[i]);
		this._list.parentNode.removeChild(this._list);
		this._list = null;
		this._raiseClientEvent("ListClosed", {});
		this._raiseClientEvent("ListAnimationStopped", {});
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

	// "<changed: 1 selection changed + 2 a day clicked><flags: 1 enabled + 2 read-only + 4 focus>,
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
		var flags = (this._enabledFlag ? 1 : 0) + (this._readOnly ? 2 : 0) + (this._focused ? 4 : 0);
		return "" + this._changed + flags + "," + this._year + "," + this._month + "," + dates.join(",");
	}
};

Infragistics.Web.UI.WebMonthCalendar.registerClass("Infragistics.Web.UI.WebMonthCalendar", Infragistics.Web.UI.ControlMain);

// The hover class (and image, images[0]) of an element while the mouse is over it, the pressed
// class (and image, images[1]) while the mouse button is down on it.
Infragistics.Web.UI.WebMonthCalendar._states = function (element, hover, pressed, images)
{
	if (!element)
		return;
	var css = Infragistics.Web.UI.ControlMain._css, img = images ? element.getElementsByTagName("img")[0] : null;
	var normal = img ? img.getAttribute("src") : null;
	var show = function (state)
	{
		css(element, hover, state == 1);
		css(element, pressed, state == 2);
		if (img && (state == 0 || images[state - 1]))
			img.setAttribute("src", state ? images[state - 1] : normal);
	};
	$addHandlers(element, {
		mouseover: function () { show(1); },
		mouseout: function (e) { if (!element.contains(e.rawEvent.relatedTarget)) show(0); },
		mousedown: function (e) { if (e.button == 0) show(2); },
		mouseup: function () { show(1); }
	});
};

