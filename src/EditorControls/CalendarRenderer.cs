/*
 * Renders a month calendar control as one HTML table. RenderContents sets up per-render state and
 * then emits an optional header row with previous and next buttons and the month and year title, a
 * row of day names, six rows of seven day cells, and an optional footer row. Several elements get
 * a client marker attribute through AddXAttribute. The fields _needsInput and _needsList are
 * shared by the row methods and cleared after first use, so the hidden focus input and the
 * container marker each go into the first eligible cell rendered. RB.Calculate is called first,
 * before any row method reads RB's fields.
 */
using System;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.EditorControls
{
	/// <summary>
	/// WebMonthCalendar renderer
	/// </summary>
	public class CalendarRenderer : RendererBase
	{
        #region ClientMarkers

        /// <summary>
        /// Marker values written through AddXAttribute with ClientAttributeMarker onto the buttons,
        /// title spans, footer, first day row, container cell and hidden input.
        /// </summary>
        private const string Client_MarkerPrevButton = "0";
        private const string Client_MarkerNextButton = "1";
        private const string Client_MarkerMonth = "2";
        private const string Client_MarkerYear = "3";
        private const string Client_MarkerFooter = "4";
        private const string Client_MarkerFirst = "5";
        private const string Client_MarkerContainer = "6";
        private const string Client_MarkerInput = "7";

        #endregion //ClientMarkers

        #region Private Members

        /// <summary>
        /// Casts the base RunBot on each access, so a RunBot of any other type makes this throw
        /// InvalidCastException.
        /// </summary>
        private CalendarRunBot RB { get { return (CalendarRunBot)this.RunBot; } }
        /// <summary>
        /// Set at the start of RenderContents and read by every other render method, so those
        /// methods are only valid during a RenderContents call.
        /// </summary>
        private WebMonthCalendar _calendar;
        /// <summary>
        /// _needsInput and _needsList start each render as true outside design mode, and each turns
        /// false once the first cell that consumes it has been emitted.
        /// </summary>
        private bool _weekNumbers, _needsInput, _needsList;

        #endregion //Private Members

        #region Methods

        #region Protected

        /// <summary>
		/// Renders the calendar table.
		/// </summary>
		/// <param name="writer"></param>
		protected internal override void RenderContents(HtmlTextWriter writer)
		{
            // Caches the control for the helper methods, then runs RB.Calculate before any row
            // reads RB's month data.
            WebMonthCalendar c = _calendar = this.Control as WebMonthCalendar;
            RB.Calculate();

            bool d = this.DesignMode;
            _needsInput = !d && c.Focusable;
			_weekNumbers = c.EnableWeekNumbers;
            _needsList = !d;

			string s;
			// The client state field, tooltip and id are emitted only at run time, so design-time
			// markup has none of them.
			if (!d )
			{
				RenderClientStateField( writer );
				if (( s = c.ToolTip ).Length > 0 )
					writer.AddAttribute( HtmlTextWriterAttribute.Title, s );
				writer.AddAttribute( HtmlTextWriterAttribute.Id, c.ClientID );				
			}
			AddStandardAttributesToRender( writer );
			AddCssClassAttribute( writer, c.CssClass, 0 );
			AddStyleAttributeToRender( writer);
			// Attributes added to the writer go onto the next RenderBeginTag, so everything added
			// above lands on this outer table.
			writer.AddAttribute( HtmlTextWriterAttribute.Cellspacing, c.CellSpacing.ToString( CultureInfo.InvariantCulture ));
			writer.AddAttribute( HtmlTextWriterAttribute.Cellpadding, "0" );
			writer.AddAttribute( HtmlTextWriterAttribute.Border, "0" );
			writer.RenderBeginTag( HtmlTextWriterTag.Table );
			if ( c.ShowHeader ) 	
				RenderHeader(writer);
			RenderCalendar(writer);
			if ( c.ShowFooter) 		
				RenderFooter(writer);
			writer.RenderEndTag( ); // table
		}

		/// <summary>
		/// Header"tr" tag and all enclosed content.
		/// </summary>
		/// <param name="writer"></param>
		private void RenderHeader(HtmlTextWriter writer)
		{
			WebMonthCalendar c = _calendar;
			bool d = this.DesignMode;
			writer.RenderBeginTag( HtmlTextWriterTag.Tr );
			// One extra column is spanned when week numbers are shown: 8 instead of 7.
			writer.AddAttribute( HtmlTextWriterAttribute.Colspan, _weekNumbers ? "8" : "7" );
			AddCssClassAttribute( writer, c.CssClasses.HeaderCssClass, 1 );
			if ( this._needsList )
				AddXAttribute(writer, ClientAttributeMarker, Client_MarkerContainer );
			// Cleared even when no marker was added, so the day-name row never receives the
			// container marker after a header has been rendered.
			this._needsList = false;
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			// The hidden input is written right after the td opens, ahead of the inner button
			// table, so the cellspacing attributes below stay for that table.
			if ( this._needsInput )
				RenderInput( writer );
			writer.AddAttribute( HtmlTextWriterAttribute.Cellspacing, "0" );
			writer.AddAttribute( HtmlTextWriterAttribute.Cellpadding, "0" );
			writer.AddAttribute( HtmlTextWriterAttribute.Border, "0" );
			writer.AddStyleAttribute( HtmlTextWriterStyle.Width, "100%" ); 
			writer.AddStyleAttribute( HtmlTextWriterStyle.Height, "100%" ); 
			writer.RenderBeginTag( HtmlTextWriterTag.Table );
			writer.RenderBeginTag( HtmlTextWriterTag.Tr );
			string cssButton = GetCssClassAttribute( c.CssClasses.NextPrevButtonCssClass, 6 );

			// The previous button, title cell and next button share one inner row, with the title
			// cell taking the remaining width.
			if ( c.ShowNextPrevMonth ) 
				this.RenderButton( writer, true, cssButton );
			RenderMonthYear( writer );
			if ( c.ShowNextPrevMonth )
				this.RenderButton( writer , false, cssButton );

			writer.RenderEndTag(); // tr
			writer.RenderEndTag(); // table
			writer.RenderEndTag(); // td
			writer.RenderEndTag(); // tr
		}

		private void RenderButton(HtmlTextWriter writer, bool prev, string css)
		{
            WebMonthCalendar c = _calendar;
			bool d = this.DesignMode;

			// Added before the td opens, as is the class below, so both attach to this button's
			// cell.
			AddXAttribute(writer, ClientAttributeMarker, prev ? Client_MarkerPrevButton : Client_MarkerNextButton );
			TextImageButton button = prev ? c.PreviousMonthButton : c.NextMonthButton;
			string alt = GetAlt(button, prev);
			string text = button.Text, title = button.ToolTip;
			if ( !d )
			{
				// A text button without a tooltip borrows the alt text as its title. A single
				// space counts as no title.
				if ( title.Length == 0 && text.Length > 0 )
					title = alt;
				if ( title.Length > 0 && !title.Equals(" ") )
					writer.AddAttribute( HtmlTextWriterAttribute.Title, title );
			}
			writer.AddAttribute( HtmlTextWriterAttribute.Class, css );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			// With no button text, NextPrevFormat can supply the adjacent month's name. Month is 1
			// based, so for example monthAfter in March reads index 2.
			if ( text.Length == 0 )
				switch ( c.NextPrevFormat )
				{
					case System.Web.UI.WebControls.NextPrevFormat.ShortMonth: 
						text = RB.monthsShort[(prev ? RB.monthBefore.Month : RB.monthAfter.Month) - 1];
						break;
					case System.Web.UI.WebControls.NextPrevFormat.FullMonth:   
						text = RB.months[(prev ? RB.monthBefore.Month : RB.monthAfter.Month) - 1];
						break;
					default: 
						break;
				}
			// When neither the button nor the format supplies text, an image is drawn instead,
			// with a title only if it differs from the alt text.
			if ( text.Length > 0 )
				writer.Write( text );
			else
			{
				string url = RB.GetUrl(prev, 0);
				writer.AddAttribute( HtmlTextWriterAttribute.Src, url );
				if ( alt.Length > 0 && !alt.Equals(" ") )
					writer.AddAttribute( HtmlTextWriterAttribute.Alt, alt );
				if ( title.Length > 0 && !title.Equals(" ") && !title.Equals(alt) )
					writer.AddAttribute( HtmlTextWriterAttribute.Title, title );
				writer.RenderBeginTag( HtmlTextWriterTag.Img );
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
		}

		private void RenderMonthYear(HtmlTextWriter writer) 
		{
            WebMonthCalendar c = _calendar;
            bool d = this.DesignMode;
            
			writer.AddAttribute( HtmlTextWriterAttribute.Align, "center" );
			writer.AddAttribute( HtmlTextWriterAttribute.Valign, "middle" );
			writer.AddStyleAttribute( HtmlTextWriterStyle.WhiteSpace, "nowrap" );
			writer.AddStyleAttribute( HtmlTextWriterStyle.Width, "100%" );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			string css = GetCssClassAttribute( c.CssClasses.MonthYearCssClass, 9 );
			// c.monthFirst decides which of the two spans comes first when both are shown.
			bool showMonth = c.monthFirst;
			string spanMonth = RB.months[RB.date.Month - 1];
			string spanYear;
			spanYear = RB.date.Year.ToString(CultureInfo.InvariantCulture);
            // Any title format other than MonthAndYear renders a single span, which is marked as
            // the month.
            if (c.TitleFormat != CalendarTitleFormat.MonthAndYear)
            {
                showMonth = true;
                spanYear = null;
            }
            // Replacement order matters: "##" is replaced before "#" so the double marker is not
            // eaten as two single ones. The pattern "## %" gives the month name, a space and the
            // year.
            if (c.TitleFormat == CalendarTitleFormat.MonthYear)
			{
				spanMonth = RB.monthYearPattern.Replace("%", RB.date.Year.ToString(CultureInfo.InvariantCulture)).Replace("##", spanMonth).Replace("#", RB.date.Month.ToString(CultureInfo.InvariantCulture));
			}
           
            writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
			AddXAttribute( writer, ClientAttributeMarker, showMonth ? Client_MarkerMonth : Client_MarkerYear );
			writer.RenderBeginTag( HtmlTextWriterTag.Span );
			writer.Write(showMonth ? spanMonth : spanYear );
			writer.RenderEndTag();
			// The second span holds whichever of month or year the first span did not show.
			if ( spanYear != null) 
			{
				writer.AddAttribute( HtmlTextWriterAttribute.Class, css );
				AddXAttribute( writer, ClientAttributeMarker, showMonth ? Client_MarkerYear : Client_MarkerMonth );
				writer.RenderBeginTag( HtmlTextWriterTag.Span );
				writer.Write(!showMonth ? spanMonth : spanYear );
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
		}

		private void RenderCalendar(HtmlTextWriter writer)
		{
            WebMonthCalendar c = _calendar;
            bool d = this.DesignMode;
            
            // render day names...
			writer.RenderBeginTag( HtmlTextWriterTag.Tr );
			string css = GetCssClassAttribute( c.CssClasses.DayOfTheWeekCssClass, 5 );
			// The loop pre-increments w, so it starts at 0, or at -1 when a week-number column
			// comes first: 7 or 8 header cells.
			int w = _weekNumbers ? -2 : -1;
			bool hideDayNames = c.VisibleDayNames == VisibleDays.None;
			if ( !hideDayNames )
				for ( ; ++w < 7; )
				{
					writer.AddStyleAttribute( HtmlTextWriterStyle.Width, _weekNumbers ? "12.5%" : "14.286%" ); 
					writer.AddAttribute( HtmlTextWriterAttribute.Class, css);
					if ( this._needsList )
						AddXAttribute(writer, ClientAttributeMarker, Client_MarkerContainer );
					this._needsList = false;
					if ( !d ) writer.AddAttribute( HtmlTextWriterAttribute.Scope, "col" );
					writer.RenderBeginTag( HtmlTextWriterTag.Td );
					if ( this._needsInput )
						RenderInput( writer );
					string text = string.Empty;
					// The cell at w = -1 is the heading of the week-number column.
					if ( w == -1 && _weekNumbers )
						text = c.WeekNumberLabel;
					if ( w >= 0 ) 
					{
						// The name for column w comes from the day date0 plus w days, so the
						// columns follow RB's first displayed day, not Sunday.
						DateTime now = RB.date0;
						if ( w > 0 ) now = now.AddDays(w);
						text = RB.dows[(int)now.DayOfWeek];
					}
					writer.Write( text.Length == 0 ? "&nbsp;" : text );
					writer.RenderEndTag();
				}
			writer.RenderEndTag();

			// render the days...
			string dayHeight = null;
			// On IE each day row gets a percentage height. With cell spacing and a footer that is
			// 10.7 - 0.5 + 1 = 11.2%.
			if ( RunBot.UserAgent.IsIE )
				dayHeight = String.Format(CultureInfo.InvariantCulture, "{0}%", 10.7 - (c.CellSpacing > 0 ? 0.5 : 0d) + (c.ShowFooter ? 1 : 0));
			
			bool hideDaysOutsideCurrentMonth = c.HideOtherMonthDays;

			string cssDay = this.GetCssClassAttribute( c.CssClasses.DayCssClass,12 );
			string cssWeekNumber = _weekNumbers ? cssDay + " " + GetCssClassAttribute( c.CssClasses.WeekNumberCssClass, 13 ) : null;
			string cssWeekend   = GetCssClassAttribute( c.CssClasses.WeekendDayCssClass, 14 );
			string cssOtherDay  = GetCssClassAttribute( c.CssClasses.OtherMonthDayCssClass, 15 );
			string cssSelected  = GetCssClassAttribute( c.CssClasses.SelectedDayCssClass,18 );
			string cssDisabled  = GetCssClassAttribute( c.CssClasses.DisabledDayCssClass, 20 );
			
			// Applies to the first day row's tr tag, which opens next after any height style.
			AddXAttribute( writer, ClientAttributeMarker, Client_MarkerFirst );
			for ( w = 0; w < 6; w++ )
			{
				if ( dayHeight != null )
					writer.AddStyleAttribute( HtmlTextWriterStyle.Height, dayHeight );
				writer.RenderBeginTag( HtmlTextWriterTag.Tr );
				if ( _weekNumbers )
				{
					// With day names hidden, the widths otherwise set in the name row move to the
					// first row's week-number and day cells.
					if ( hideDayNames )
						writer.AddStyleAttribute( HtmlTextWriterStyle.Width, _weekNumbers ? "12.5%" : "14.286%" ); 
					if ( !d ) writer.AddAttribute( HtmlTextWriterAttribute.Scope, "row" );
					RenderWeekNumber( writer, cssWeekNumber, w );
				}
				
				for ( int d1 = 0;  d1 < 7; d1++ )
				{
					if ( w == 0  && hideDayNames )
						writer.AddStyleAttribute( HtmlTextWriterStyle.Width, _weekNumbers ? "12.5%" : "14.286%" ); 
					// i is the cell index from 0 to 41, and j is the day offset within the month.
					// With firstDay 3 and 30 days, cell 0 gives j = -3 and day -2, which becomes
					// 29 when monthBefore.Day is 31. Cell 33 gives j = 30 and day 31, which wraps
					// to 1.
					int i = d1 + w * 7;
					int j = i - RB.firstDay;
					int day = j + 1;
					if ( day > RB.numOfDays ) 
						day -= RB.numOfDays;
					else if ( day <= 0 ) 
						day = RB.monthBefore.Day + day;
					bool out_of_month = j < 0 || j >= RB.numOfDays;
					css = cssDay;
					// Weekend columns are chosen by column position d1, not by date.
					if ( d1 == RB.weekEnd1 || d1 == RB.weekEnd2 ) 
						if ( day > 0 )
							css += " " + cssWeekend;
					if ( out_of_month )
						css += " " + cssOtherDay;
					// With HideOtherMonthDays, other-month cells keep their class but show a
					// blank, and they get no today, disabled or selected class.
					if ( out_of_month && hideDaysOutsideCurrentMonth != false )
						day = -1;
					else
					{
						// Today is matched on the month offset j, while the range and selection
						// checks use the cell index i.
						if ( RB.toDay == j )
							css += " " + GetCssClassAttribute( c.CssClasses.TodayDayCssClass, 16 );
						
						// A cell outside the allowed range is marked disabled and never gets the
						// selected class, even if its index is selected.
						if ( i < RB.minDate || i > RB.maxDate )
							css += " " + cssDisabled;
						else if ( RB.selectedIndexes != null && RB.selectedIndexes[i] )
							css += " " + cssSelected;
					}
					RenderDay( writer, css, i, day );
				}
				writer.RenderEndTag();
			}
		}

		private void RenderWeekNumber(HtmlTextWriter writer, String css, int i)
		{
			writer.AddAttribute( HtmlTextWriterAttribute.Class, css );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			// Indexed by row, so weekNumbers needs at least six entries.
			writer.Write( RB.weekNumbers[i].ToString( CultureInfo.InvariantCulture ));
			writer.RenderEndTag();
		}

		private void RenderDay(HtmlTextWriter writer, string css, int i, int day)
		{
			writer.AddAttribute( HtmlTextWriterAttribute.Class, css );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			// A negative day stands for a hidden other-month cell and is written as a non-breaking
			// space.
			writer.Write( day < 0 ? "&nbsp;" : day.ToString( CultureInfo.InvariantCulture )); 
			writer.RenderEndTag();
		}

		private void RenderFooter(HtmlTextWriter writer)
		{
            WebMonthCalendar c = _calendar;
            bool d = this.DesignMode;

            writer.RenderBeginTag( HtmlTextWriterTag.Tr );
			writer.AddAttribute( HtmlTextWriterAttribute.Colspan, _weekNumbers ? "8" : "7" );
			AddXAttribute( writer, ClientAttributeMarker, Client_MarkerFooter );
			AddCssClassAttribute( writer, c.CssClasses.FooterCssClass, 2 );
			writer.RenderBeginTag( HtmlTextWriterTag.Td );
			if ( this._needsInput )
				RenderInput( writer );
			string footer = c.FooterContent;
			// Footer text holding a "{0" placeholder is formatted with today's date in Culture0.
			// For example "{0:d}" shows the short date.
			if ( footer.IndexOf("{0") >= 0 )
				footer = String.Format( c.Culture0, footer, DateTime.Today );
			writer.Write( footer );
			writer.RenderEndTag();
			writer.RenderEndTag();
		}

		private void RenderInput(HtmlTextWriter writer)
		{
			// Cleared first, so the input is emitted once, in the first header, day-name or footer
			// cell that is rendered.
			this._needsInput = false;
			AddXAttribute( writer, ClientAttributeMarker, Client_MarkerInput );
			// Positioned absolutely at 1px with z-index -1, so the button takes focus without
			// affecting the table layout.
			writer.AddStyleAttribute( HtmlTextWriterStyle.Position, "absolute" );
			writer.AddStyleAttribute( HtmlTextWriterStyle.ZIndex, "-1" );
			writer.AddStyleAttribute( "outline", "0" );

			writer.AddStyleAttribute( HtmlTextWriterStyle.Width, "1px" ); 	
			writer.AddStyleAttribute( HtmlTextWriterStyle.Height, "1px" ); 
			writer.AddStyleAttribute( HtmlTextWriterStyle.FontSize, "1px" );  		
			writer.AddStyleAttribute( HtmlTextWriterStyle.Padding, "0px" ); 		
			writer.AddStyleAttribute( "border", "0px" ); 
			int i = _calendar.TabIndex;
			// A tab index of 0 is left off the input.
			if ( i != 0 )
				writer.AddAttribute( HtmlTextWriterAttribute.Tabindex, i.ToString( CultureInfo.InvariantCulture ) );
			string s = _calendar.AccessKey;
			// The access key is written only for Windows IE user agents.
			if ( s.Length > 0 && RunBot.UserAgent.IsWinIE )
			{
				writer.AddAttribute( HtmlTextWriterAttribute.Accesskey, s );
				s = string.Empty;
			}
			writer.AddAttribute( HtmlTextWriterAttribute.Type, "button" );
			writer.AddAttribute( HtmlTextWriterAttribute.Alt, string.Empty );
			writer.RenderBeginTag( HtmlTextWriterTag.Input ); 
			writer.RenderEndTag();
		}

		private string GetAlt(TextImageButton button, bool prev)
		{
			string s = button.AltText;
			// The value "[Default]" selects the resource string, and an empty or missing resource
			// falls back to the English text.
			if ( !"[Default]".Equals(s) )
				return s;
			s = prev ? "LS_WebMonthCalendar_PrevMonth_AltText" : "LS_WebMonthCalendar_NextMonth_AltText";
			s = SR.GetString( s );
			if ( s == null || s.Length == 0 )
				s = prev ? "Previous Month" : "Next Month";
			return s;
		}

        private void AddCssClassAttribute(HtmlTextWriter writer, String cssClass, int appStylingIndex)
        {
            cssClass = GetCssClassAttribute(cssClass, appStylingIndex);
            // An empty resolved class writes no class attribute at all.
            if (cssClass.Length > 0)
                writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
        }

        private string GetCssClassAttribute( string cssClass, int appStylingIndex)
        {
			// Every class name in this renderer is resolved through StyleBot together with its
			// app-styling index.
			return StyleBot.GetCssClassAttribute(cssClass, appStylingIndex);
        }

        private bool IsAppStyling
        {
            get { return this.StyleBot.EnableAppStylingResolved || this.StyleBot.CompatibilityMode; }
        }

        #endregion //Private
        #endregion //Methods
    }
}
