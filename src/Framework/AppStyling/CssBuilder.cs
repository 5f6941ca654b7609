/*
 * Collects stylesheet links and generated styles for the controls of one page and emits them once,
 * in a chosen order, into the page head or the rendered output. GetCssBuilder hands out one
 * builder per page, kept in HttpContext.Items for the request or, without a context, in a static
 * array. Controls call OnInit, OnPreRender and OnRender in page-lifecycle order. OnInit registers
 * the control and hooks PreRenderComplete, the first OnPreRender initializes styles and places the
 * gathered links, and OnRender writes links added later. A pipe-separated link history,
 * per-request lists and a hidden form field keep links from being emitted twice, including across
 * async postbacks. In design mode, per-control style lists live in ControlDesignWrapper entries,
 * and DesignTimeHtmlTextWriter routes URL attributes through a separate base overload.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Infragistics.Web.UI;



namespace Infragistics.Web.UI.Framework.AppStyling
{
	internal class CssBuilder
	{
		#region Member Variables

		/// <summary>
		/// Used both as the HttpContext.Items key for the request's builder array and as the client
		/// script key for the fallback style block.
		/// </summary>
		internal const string RegistrationKey = "IG_APP_CSS_OUT_AIKIDO";

		private const string CssValueRunFormat = "ig_{0}";

		private const string CssValueDesignFormat = "ig_{0}_{1}";

		private const string SharedCssLinks = "IG_SHARED_CSS_LINKS";

		private const string UserCssLinks = "IG_USER_CSS_LINKS";

		/// <summary>
		/// ID of the hidden field that carries already-emitted links from one response to the next
		/// postback.
		/// </summary>
		private const string CssLinksHiddenFieldID = "_IG_CSS_LINKS_";

		private System.Web.UI.Page page;

		/// <summary>
		/// Holds the registered Control objects at runtime but ControlDesignWrapper objects in
		/// design mode; GetControlDesignWrapper and Asm depend on that split.
		/// </summary>
		private ArrayList controls;

		private ArrayList cssLinks;

		/// <summary>
		/// Receives only links added after useRender is set, so OnRender emits just what the head
		/// insertion in OnPreRender missed.
		/// </summary>
		private ArrayList cssLinksOnRender;

		/// <summary>
		/// Set once the head insertion has run or an async postback is detected; from then on,
		/// links are written at render time.
		/// </summary>
		private bool useRender;

		/// <summary>
		/// Guards OnRender so the link block is written at most once per builder.
		/// </summary>
		private bool finished;

		private bool design;

		/// <summary>
		/// Only used when there is no HttpContext; GetCssBuilder sets it to null on every call that
		/// has a context.
		/// </summary>
		private static CssBuilder[] staticArray;

        private AppStylingManager asm;

		/// <summary>
		/// Ensures the PreRenderComplete handler is attached only once per builder.
		/// </summary>
		private bool HasPreRenderComplete;

        /// <summary>
        /// Pipe-separated record of links already on the page or already sent; substring searches
        /// against it decide whether a link is skipped.
        /// </summary>
        private string persistantLinks;

        /// <summary>
        /// Stays NotSet until the first OnPreRender, which fixes it to True or False for the
        /// builder's lifetime.
        /// </summary>
        private DefaultableBoolean asyncPostBack;

		private bool creatIgStyle;

		#endregion // Member Variables

        #region Internal Constructors

		private CssBuilder(System.Web.UI.Page page, bool design, bool creatIgStyle)
		{

			this.page = page;

			this.design = design;

			this.creatIgStyle = creatIgStyle;

		}

		internal CssBuilder() { }

		#endregion  // Internal Constructors

		#region Internal Methods

		/// <summary>
		/// Can only switch the flag on; passing false never clears an earlier true.
		/// </summary>
		internal void ForceIgStyleCreation(bool creatIgStyle){
			if (creatIgStyle)
				this.creatIgStyle = creatIgStyle;
		}

		internal bool IsPageCorrect(System.Web.UI.Page page)
		{
			return this.page == page;
		}

		internal static CssBuilder GetRuntimeCssBuilder()
		{
			// With a null control this only looks up the last builder registered in the current
			// request and never creates one, so it returns null before any control has asked for
			// one.
			return CssBuilder.GetCssBuilder( null, false );
		}

		internal static CssBuilder GetCssBuilder( System.Web.UI.Control control, bool design )
		{
			HttpContext context = HttpContext.Current;
			CssBuilder builder = null;
			CssBuilder[] builders = null;
			System.Web.UI.Page page = null;
			
			// A Page passed as the control is used as its own page.
			if ( control != null )
				page = control is System.Web.UI.Page ? (System.Web.UI.Page)control : control.Page;

			bool hasItems = context != null && context.Items != null;
			if ( hasItems )
			{
				staticArray = null;
				builders = context.Items[ RegistrationKey ] as CssBuilder[];
				if ( builders != null )
				{
					int loop = builders.Length;
					// Scans from the newest builder backwards and skips nulls. With no control,
					// the newest builder wins; otherwise the first one whose page matches is
					// returned.
					while ( loop-- > 0 )
					{
						builder = builders[ loop ];
						if ( builder == null )
							continue;
						if ( control == null || builder.page == page )
							return builder;
					}
				}
			}

            // Don't try to create a CssBuilder unless we have a parent control or a page.
            if ( control == null || page == null )
            {
                return null;
            }

			// now get from statics
			int i = -1;
			int count = staticArray == null ? 0 : staticArray.Length;
			while ( ( i = i + 1 ) < count )
			{
				builder = staticArray[ i ];
				if ( builder.page == page )
					return builder;
			}

			// Only a control implementing IIgStyling makes the new builder create the ig style
			// block.
			builder = new CssBuilder( page, design, control is Infragistics.Web.UI.IIgStyling );
			if ( hasItems )
			{
				if ( builders == null )
				{
					builders = new CssBuilder[] { builder };
				}
				else
				{
					// Grows the array by one, copying old entries in front; e.g. three builders
					// become four, with the new one last.
					i = builders.Length;
					CssBuilder[] temp = new CssBuilder[ i + 1 ];
					temp[ i ] = builder;
					while ( i-- > 0 )
						temp[ i ] = builders[ i ];
					builders = temp;
				}
				
				context.Items[ RegistrationKey ] = builders;

				return builder;
			}

			// now for statics...

			// first clean-up staticArray for memory leaks...

			int orginalLength = count;

			i = -1;
			while ( ( i = i + 1 ) < count )
			{
				// Static path: drops builders whose page has no Site, and builders on a DummySite
				// whose Site string equals the current page's. Each removal shifts later entries
				// left and revisits the same index.
				bool remove = staticArray[i].page.Site == null;
				if ( !remove && page.Site != null)
				{
					string pageString = staticArray[i].page.Site.ToString();
					if ( pageString.IndexOf( "DummySite" ) > 0 )
						remove = pageString.Equals( page.Site.ToString() );
				}

				if ( remove )
				{
					int remaining = i--;
					count--;

					while ( ( remaining = remaining + 1 ) <= count )
						staticArray[ remaining - 1 ] = staticArray[ remaining ];
				}
			}

			// When exactly one entry was removed, its freed last slot is reused and the array
			// keeps its length.
			if ( orginalLength - count == 1 )
			{
				staticArray[ count ] = builder;
				return builder;
			}

			// The static list is discarded when it is empty, longer than 20, or older than five
			// hours; now holds the current time minus five hours, so it exceeds staticTime only in
			// that last case.
			DateTime now = DateTime.Now - new TimeSpan( 5, 0, 0 );
			if ( count < 1 || count > 20 || now > CssBuilder.staticTime )
			{
				count = 0;
				CssBuilder.staticTime = DateTime.Now;
			}

			CssBuilder[] values;
			if ( count == 0 )
			{
				values = new CssBuilder[] { builder };
			}
			else
			{
				// Copies the first count surviving entries and appends the new builder; entries
				// freed by two or more removals are left out.
				values = new CssBuilder[ count + 1 ];
				values[ count ] = builder;

				while ( count-- > 0 )
					values[ count ] = staticArray[ count ];
			}

			staticArray = values;
			return builder;
		}

		internal void OnInit( Control control )
		{
			// Design mode only creates or finds the wrapper and resets its CssIndex; none of the
			// runtime hooks below are set up.
			if ( this.design )
			{
				CssBuilder.ControlDesignWrapper wrapper = this.GetControlDesignWrapper( control, true );
				wrapper.CssIndex = 0;
				return;
			}

			if ( this.page == null )
				this.page = control.Page;

			if ( !this.HasPreRenderComplete && control.Page != null )
			{
				this.HasPreRenderComplete = true;
				this.page.PreRenderComplete += new EventHandler( this.OnPreRenderComplete );
			}

			if ( this.controls == null )
				this.controls = new ArrayList();

			// A control is registered only once, even if OnInit runs for it again.
			if ( this.controls.IndexOf( control ) < 0 )
				this.controls.Add( control );
		}

		/// <summary>
		/// Runs once per builder, on the page's PreRenderComplete. Generated styles go out as
		/// client script. The link list is persisted only when OnPreRender has set asyncPostBack to
		/// False, so NotSet skips it as well.
		/// </summary>
		private void OnPreRenderComplete( object sender, EventArgs e )
		{
			// Falls back to the sender's page when the builder was never tied to one.
			System.Web.UI.Page page = this.page;
            if (page == null)
                page = ((Control)sender).Page;

			if ( page == null || page.Form == null )
				return;

			if ( ! AppSettings.IsAjaxPostBack )
			{
				if ( this.Asm.HasCssRegistry || this.creatIgStyle ) 
				{
					ScriptManager sm = ScriptManager.GetCurrent( page );

					// During an async postback or without a head, styles are passed to the client
					// helper __appendStyles; CRLFs are removed because the block is placed inside
					// a quoted script string.
					if ( ( sm != null && sm.IsInAsyncPostBack ) || page.Header == null )
					{
						ScriptManager.RegisterClientScriptBlock(
							(Control)sender,
							typeof(ControlMain),
							Guid.NewGuid().ToString(),
							string.Format("$IG.ControlMain.prototype.__appendStyles('{0}');", this.Asm.CssRegistry.GetStyleBlock( page, false )).Replace("\r\n", String.Empty),
							true);
					}
					else
					{
						string igStyle = this.Asm.CssRegistry.GetStyleBlock((Page)sender, false, this.creatIgStyle).Replace("\r\n", String.Empty);
						StringBuilder ret = new StringBuilder();
						// Builds a script that adds a style element with the registry's id to the
						// head, using styleSheet.cssText where the browser offers it and a text
						// node otherwise.
						ret.AppendLine("if (document.head || (document.getElementsByTagName && document.getElementsByTagName('head') && document.getElementsByTagName('head').length > 0)) { ");
						ret.AppendLine("var docHead = (document.head ? document.head : document.getElementsByTagName('head')[0]); "); 
						ret.AppendLine("var style = document.createElement('style'); ");
						ret.AppendLine("style.id =\"" + this.Asm.CssRegistry.igStyleId + "\";");
						ret.AppendLine("style.type = 'text/css';");
						ret.AppendLine("var __ig_css = \"" + igStyle + "\";");
						ret.AppendLine("if (style.styleSheet) { style.styleSheet.cssText =__ig_css;}");
						ret.AppendLine("else { style.appendChild(document.createTextNode(__ig_css));}");
						ret.AppendLine("docHead.appendChild(style);");
						ret.AppendLine("} ");

						ScriptManager.RegisterClientScriptBlock(
							(Control)sender,
							typeof(ControlMain),
							Guid.NewGuid().ToString(),
							ret.ToString(),
							true);
					}
				}
			}

			// The link list is persisted only on full postbacks; NotSet also returns here.
			if ( this.asyncPostBack != DefaultableBoolean.False )
				return;

			try
			{
				Control control = page.Form.FindControl( CssBuilder.CssLinksHiddenFieldID );
				// A control with that ID that is not a HiddenField is left alone. An existing
				// field gets this builder's links appended after a pipe, so several builders share
				// one field. Any exception is swallowed.
				if ( control == null || control is HiddenField )
				{
					HiddenField hidden = control == null ? new HiddenField() : (HiddenField)control;

					if ( control == null )
					{
						hidden.Value = this.persistantLinks;
						hidden.ID = CssBuilder.CssLinksHiddenFieldID;
						page.Form.Controls.Add( hidden );
					}
					else
					{
						hidden.Value = hidden.Value + "|" + this.persistantLinks;
					}
				}
			}
			catch ( Exception )
			{
			}
		}

		internal void OnPreRender( Control control )
		{
			if ( this.design )
				return;

			if ( this.page == null )
				this.page = control.Page;

			// Runs once per builder: fixes asyncPostBack, makes persistantLinks non-null, and on
			// async postbacks reads back the links sent earlier.
			if ( this.asyncPostBack == DefaultableBoolean.NotSet )
			{
				ScriptManager sm = this.page == null ? null : ScriptManager.GetCurrent( this.page );
				this.asyncPostBack = sm != null && sm.IsInAsyncPostBack ? DefaultableBoolean.True : DefaultableBoolean.False;
				
				if ( this.persistantLinks == null )
					this.persistantLinks = String.Empty;

				if ( this.asyncPostBack == DefaultableBoolean.True && this.page != null )
				{
					try
					{
						this.useRender = true;

						System.Collections.Specialized.NameValueCollection collection = this.page.Request.Form;

						// If no form key matches exactly, any key ending with the ID is accepted,
						// which covers IDs prefixed by a naming container.
						string links = collection[ CssBuilder.CssLinksHiddenFieldID ];
						if ( links == null )
						{
							foreach ( string key in collection.Keys )
							{
								if ( key != null && key.EndsWith( CssBuilder.CssLinksHiddenFieldID ) )
								{
									links = collection[ key ];
									break;
								}
							}
						}

						if ( links != null )
							this.persistantLinks = links;
					}
					catch ( Exception ) { }
				}
			}

			if ( this.controls != null )
			{
				foreach ( Control ctrl in this.controls )
				{
					Control temp = ctrl; 
					int loop = -1;
					// Checks the control and at most four ancestors; any one that is not Visible
					// sets loop to 100, so that control's styles are not initialized.
					while ( ( loop = loop + 1 ) < 5 )
					{
						if ( temp == null )
							break;
						if ( !temp.Visible )
						{
							loop = 100;
							break;
						}
						temp = temp.Parent;
					}
					
					if (loop < 100 && !this.useRender)
					{
						IControlMain controlMainCtrl = ctrl as IControlMain;
                        if (controlMainCtrl != null)
                        {
                            RunBot runBot = controlMainCtrl.RunBot;

                            IProvideAppStyling provideAppStyling = runBot as IProvideAppStyling;
                            if ( provideAppStyling != null )                            
                            {
                                provideAppStyling.InitializeStyles();
                            }
                        }
					}
				}

				// On the first full-postback call, every control is handled and the list dropped,
				// so later OnPreRender calls find nothing to do.
				if ( !this.useRender )
					this.controls = null;
			}

			// Once useRender is set, only the calling control is initialized, and only if it was
			// registered; links are left for OnRender.
			if ( this.useRender )
			{
				if ( this.controls != null && this.controls.IndexOf( control ) >= 0 )
				{
					IControlMain controlMainCtrl = control as IControlMain;
                    if (controlMainCtrl != null)
                    {
                        RunBot runBot = controlMainCtrl.RunBot;

                        IProvideAppStyling provideAppStyling = runBot as IProvideAppStyling;
                        if ( provideAppStyling != null )
                        {
                            provideAppStyling.InitializeStyles();
                        }
                    }
				}

				return;
			}

			{
				StringBuilder content = new StringBuilder();
				content = this.InsertLinks( content );
                
				// useRender is set before writing so that later AddCssLink calls go to
				// cssLinksOnRender for OnRender to emit.
				this.useRender = true;
				this.WriteStyleBlock( control, content, null );
			}
		}

		internal void OnRender( System.Web.UI.Control control, System.Web.UI.HtmlTextWriter writer )
		{
			if ( this.design )
			{
				// Design mode clears the control's style list before InitializeStyles rebuilds it;
				// a control that is not IControlMain falls through to the runtime path.
				this.ResetControlDesignStyles(control);
				IControlMain controlMainCtrl = control as IControlMain;
                if (controlMainCtrl != null)
                {
                    RunBot runBot = controlMainCtrl.RunBot;

                    IProvideAppStyling provideAppStyling = runBot as IProvideAppStyling;
                    if ( provideAppStyling != null )
                    {
                        provideAppStyling.InitializeStyles();
                    }
                    return;
                }
			}

			if ( !this.useRender || this.finished )
				return;

			this.finished = true;

			StringBuilder html = new StringBuilder();
			// Writes straight into the output through the writer, so WriteStyleBlock takes its
			// writer path, not the head insertion.
			html = this.InsertLinks( html );
			this.WriteStyleBlock( control, html, writer );

		}

		#endregion  // Internal Methods

		#region Private Properties

        internal AppStylingManager Asm
        {
            get
            {
                if (null == this.asm)
                {
                    // The manager is built once, for the first registered control, whether that
                    // entry is a wrapper or the control itself.
                    CssBuilder.ControlDesignWrapper controlWrapper = null;
                    WebControl webControl = null;
                    if (null != this.controls && this.controls.Count > 0)
                    {
                        controlWrapper = this.controls[0] as CssBuilder.ControlDesignWrapper;
                        if (null != controlWrapper)
                            webControl = controlWrapper.Control as WebControl;
                        else
                            webControl = this.controls[0] as WebControl;
                    }

                    // If there is no Current HttpContext, we want to get the AppStylingManagerDesign if possible
                    if (null == HttpContext.Current)
                    {
                        System.Reflection.Assembly assembly = System.Reflection.Assembly.Load(
												"Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb");

                        // Without an HttpContext a design-time subclass is loaded by reflection;
                        // when its type is not found, a plain AppStylingManager is made instead.
                        Type type = ( null == assembly ) ? null : assembly.GetType("Infragistics.Web.UI.AppStylingManagerDesign");

                        // We want to make sure that if we fail to create the AppStylingManagerDesign class, we go on to create a control of type AppStylingManager
                        if (null != type)
                            this.asm = (AppStylingManager)System.Activator.CreateInstance(type, new object[] { webControl });
                        else
                            this.asm = new AppStylingManager( webControl );
                    }
                    else
                    {
                        this.asm = new AppStylingManager( webControl );
                    }

                    // Force the control to pickup its style name value
                    this.asm.EnsureInitialized(webControl);
                }

                return this.asm;
            }
        }

		internal ArrayList CssLinks
		{
			get
			{
				if ( this.cssLinks == null )
					this.cssLinks = new ArrayList();
                
				return this.cssLinks;
			}
		}

		#endregion  // Private Properties

		#region Private Methods

		internal void AddCssLink( string href, bool highPriority )
		{
			if ( href == null || href.Length == 0 )
				return;

			if ( this.IsCssLinkExists( href ) )
				return;

			// Also skips exact duplicates already queued in CssLinks.
			foreach ( string link in this.CssLinks )
			{
				if ( link.Equals( href ) )
					return;
			}

			if ( this.useRender && this.cssLinksOnRender == null )
				this.cssLinksOnRender = new ArrayList();

			// High-priority links go to the end and ordinary ones to the front; since InsertLinks
			// keeps list order, high-priority links come later on the page and win in the cascade.
			if ( highPriority )
			{
				this.CssLinks.Add( href );
				if ( this.useRender )
					this.cssLinksOnRender.Add( href );
				return;
			}

			this.CssLinks.Insert( 0, href );
			if ( this.useRender )
				this.cssLinksOnRender.Insert( 0, href );
		}


		private bool IsCssLinkExists( string link )
		{
			string linkName = link;
			// Removes a trailing t= query parameter along with its separator; a preceding ';'
			// means an encoded "&amp;", so five characters are cut. Links where t= starts within
			// the first 16 characters are left whole.
			int index = linkName.LastIndexOf( "t=" );
			if ( index > 15 )
			{
				if ( linkName[ index - 1 ] == '&' )
					index--;
				else if ( linkName[ index - 1 ] == ';' )
					index -= 5;

				linkName = linkName.Substring( 0, index );
			}


			index = linkName.LastIndexOf( '/' );
			if ( index > 1 )
				index = linkName.LastIndexOf( '/', index - 1 );
			if ( index > 0 )
				linkName = linkName.Substring( index + 1 );

			linkName = linkName.TrimStart('/', '.', '~');

			// Check against the non-query part of the link.
			if (this.persistantLinks != null && this.persistantLinks.IndexOf(linkName) >= 0)
				return true;



			// try finding the link in shared css links
			try
			{
				HttpContext context = HttpContext.Current;

				if ( context == null || context.Items == null )
					return false;

				string userLinks = context.Items[ CssBuilder.UserCssLinks ] as string;
				// Built once per request from the HtmlLink hrefs in the head, cached in
				// context.Items, and also merged into persistantLinks so those sheets count as
				// present.
				if ( userLinks == null && this.page != null && this.page.Header != null )
				{
					try
					{
						ControlCollection controls = this.page.Header.HasControls() ? this.page.Header.Controls : null;
						if ( controls != null )
						{
							foreach ( Control control in controls )
							{
								if ( control is HtmlLink )
								{
									string ss = ( (HtmlLink)control ).Href;
									if ( this.persistantLinks != null && this.persistantLinks.IndexOf( ss ) < 0 )
									{
										if ( this.persistantLinks.Length < 2 )
											this.persistantLinks = ss;
										else
											this.persistantLinks = String.Format( System.Globalization.CultureInfo.InvariantCulture,
												"{0}|{1}", this.persistantLinks, ss );
									}

									if ( userLinks != null )
										userLinks = String.Format( System.Globalization.CultureInfo.InvariantCulture,
											"{0}|{1}", userLinks, ss );
									else
										userLinks = ss;
								}
							}
						}

						context.Items[ CssBuilder.UserCssLinks ] = userLinks;
					}
					catch ( Exception ) { }
				}

				if ( userLinks != null && userLinks.IndexOf( linkName ) >= 0 )
					return true;

				// Apart from ig_shared.css links, anything not found so far counts as new.
				if ( link.IndexOf( "ig_shared.css" ) < 0 )
					return false;

				// try finding the link in shared css links
				string sharedLinks = context.Items[ CssBuilder.SharedCssLinks ] as string;
				// An ig_shared.css link not yet listed is recorded in the shared list and reported
				// as existing, so BuildSharedCssLinks emits it instead of the caller.
				if ( sharedLinks == null )
				{
					context.Items[ CssBuilder.SharedCssLinks ] = link;
					return true;
				}

				if ( sharedLinks.IndexOf( linkName ) >= 0 )
					return true;

				context.Items[ CssBuilder.SharedCssLinks ] = String.Format( System.Globalization.CultureInfo.InvariantCulture,
					"{0}|{1}", sharedLinks, link );
				return true;
			}
			catch ( Exception ) { }

			return false;
		}

		private string BuildSharedCssLinks()
		{
			try
			{
				HttpContext context = HttpContext.Current;
				if ( context == null || context.Items == null )
					return null;

				string sharedCssLinks = context.Items[ CssBuilder.SharedCssLinks ] as string;

				int length = sharedCssLinks == null ? 0 : sharedCssLinks.Length;
				// A value ending in '|' means nothing was added since the last build, and short
				// values are treated as empty.
				if ( length < 8 || sharedCssLinks[ length - 1 ] == '|' )
					return null;

				// only take the links added after the last build
				int index = sharedCssLinks.IndexOf( "||" );
				if ( index > 0 )
					sharedCssLinks = sharedCssLinks.Substring( index + 2 );

				length = sharedCssLinks.Length;
				if ( length < 8 )
					return null;


				if ( this.asyncPostBack == DefaultableBoolean.False && this.persistantLinks != null )
				{
					if ( this.persistantLinks.Length == 0 )
						this.persistantLinks = sharedCssLinks;
					else if ( this.persistantLinks.IndexOf( sharedCssLinks ) < 0 )
						this.persistantLinks = this.persistantLinks + "|" + sharedCssLinks;
				}

				ArrayList links = new ArrayList( sharedCssLinks.Split( '|' ) );


				length = links.Count;

				//In CDN mode we need to reset the file extensions of all the .css files
				links = this.CleanLinksForCDN( links );

				StringBuilder sb = new StringBuilder();

				// Emits the links from last to first.
				while ( length-- > 0 )
					sb.Append( "\r\n<link href=\"" ).Append( links[ length ] as string ).Append( "\" type=\"text/css\" rel=\"stylesheet\" />" );

				// Stores only the links just emitted, marked as built by the trailing pipe.
				context.Items[ CssBuilder.SharedCssLinks ] = String.Format( System.Globalization.CultureInfo.InvariantCulture, "{0}|", sharedCssLinks );
				return sb.ToString();
			}
			catch ( Exception ) { }

			return null;
		}

		private CssBuilder.ControlDesignWrapper GetControlDesignWrapper( Control control, bool create )
		{
			if ( this.controls != null )
			{
				// Casts each entry to ControlDesignWrapper, so this relies on controls holding
				// wrappers, as it does in design mode.
				foreach ( CssBuilder.ControlDesignWrapper wrapper in this.controls )
				{
					if ( wrapper.Control == control )
						return wrapper;
				}
			}

			if ( !create )
				return null;

			if ( this.controls == null )
				this.controls = new ArrayList();

			// The wrapper's Index is its position in the list at creation.
			CssBuilder.ControlDesignWrapper newChild = new CssBuilder.ControlDesignWrapper( control, this.controls.Count );
			this.controls.Add( newChild );
			return newChild;
		}

		internal ArrayList GetControlDesignStyles( Control control )
		{
			if ( !this.design || control == null )
				return null;

			CssBuilder.ControlDesignWrapper wrapper = this.GetControlDesignWrapper( control, false );
			if ( wrapper != null )
				return wrapper.Styles;

			return null;
		}

		internal void ResetControlDesignStyles( Control control )
		{
			if ( !this.design || control == null )
				return;

			CssBuilder.ControlDesignWrapper wrapper = this.GetControlDesignWrapper( control, false );
			if ( wrapper != null && wrapper.Styles != null )
				wrapper.Styles.Clear();
		}

        private StringBuilder InsertLinks(StringBuilder html)
		{
			// always display links in the appropriate order
			ArrayList links = CleanLinksForCDN( this.useRender ? this.cssLinksOnRender : this.cssLinks );

			int loop = links == null ? 0 : links.Count;
            // Walks backwards and inserts each link at the front, so the result keeps list order.
            while (loop-- > 0)
			{
				string link = links[ loop ] as string;
				if ( link != null && !this.IsCssLinkExists( link ) )
				{
					if ( this.asyncPostBack == DefaultableBoolean.False && this.persistantLinks != null )
					{
						if ( this.persistantLinks.Length == 0 )
							this.persistantLinks = link;
						else if ( this.persistantLinks.IndexOf( link ) < 0 )
							this.persistantLinks = this.persistantLinks + "|" + link;
					}

					if ( html == null )
						html = new StringBuilder();
					html.Insert( 0, "\r\n<link href=\"\" type=\"text/css\" rel=\"stylesheet\" />" );
					// Offset 14 is just past the opening quote of href in the template just
					// inserted, so the link lands between the quotes.
					html.Insert( 14, link );
				}
			}

			return html;
		}

		private ArrayList CleanLinksForCDN( ArrayList links )
		{
            if (links != null && AppSettings.IsCdnEnabled(this.page))
			{
                // The gzipped .cssz extension is used unless the browser is IE6 or the gzip
                // setting is off.
                string cssExtension = AppSettings.IsIE6 || !AppSettings._debugCdnStylesUseGZip ? ".css" : ".cssz";

				if ( AppSettings.IsCdnStyleCombiningEnabled() )
                {
                    // collect the styles used on the page, keyed by the folder of each style file
                    Hashtable usedStyles;

                    if (HttpContext.Current != null && HttpContext.Current.Items["IG_USED_STYLES"] != null)
                        usedStyles = HttpContext.Current.Items["IG_USED_STYLES"] as Hashtable;
                    else
                        usedStyles = new Hashtable();

                    // Keys each link by its folder, the second-to-last path segment, in a table
                    // that persists for the request. Each path is then rebuilt with the file name
                    // replaced by folder plus extension; e.g. .../Default/ig_shared.css becomes
                    // .../Default/Default.css. The list is refilled with one link for every folder
                    // used so far in the request.
                    for (int i = 0; i < links.Count; i++)
                    {
                        string link = links[i] as string;
                        string[] parts = link.Split('/');
                        usedStyles[parts[parts.Length - 2]] = parts;
                    }

                    links.Clear();

                    foreach (string key in usedStyles.Keys)
                    {
                        string[] parts = usedStyles[key] as string[];
                        parts[parts.Length - 1] = key + cssExtension;
                        links.Add(String.Join("/", parts));
                    }

                    HttpContext.Current.Items["IG_USED_STYLES"] = usedStyles;
                }
				else // Combined CSS files option is disabled
                { 
					// Make sure the links point to the zipped versions of the .css if using that.
					for ( int i = 0; i < links.Count; i++ )
					{
						string link = links[ i ] as string;
						// Replaces everything after the last '.' with the chosen extension.
						if ( !link.EndsWith( cssExtension ) )
							links[ i ] = link.Substring( 0, link.LastIndexOf( '.' ) ) + cssExtension;
                    }
				}
			}
			
            return links;
		}

        private void WriteStyleBlock(Control control, StringBuilder html, HtmlTextWriter writer)
        {
            string sharedCssLinks = this.BuildSharedCssLinks();

            // Text under 10 characters is treated as empty; with no shared links either, nothing
            // is written.
            string content = html == null || html.Length < 10 ? null : html.ToString();
            if ( content == null && sharedCssLinks == null )
                return;

            System.Web.UI.Page page = control.Page;
            HtmlHead head = page == null ? null : page.Header;

            // see if we can try and reorder the css
            if ( head != null && writer == null && this.asyncPostBack == DefaultableBoolean.False )
            {
                try
                {
                    ControlCollection controls = head.Controls;
                    Control value = content != null ? new LiteralControl( content ) : null;

                    int count = controls.Count;
                    int index = count - 1;

                    int i = index;
                    int firstLink = -1;
                    // Scans head controls from the end. count ends at the lowest index of a link,
                    // or of a literal holding a link, style or script tag; firstLink is the
                    // highest link index. An ig_shared.css entry stops the scan, and when it is
                    // the last control the content is appended right after it.
                    while ( i >= 0 )
                    {
                        //before we insert the css links we need to make sure we find
                        //the last occurence before an instance of ig_shared.css
                        if ( controls[ i ] is HtmlLink )
                        {
                            count = i;

                            if ( firstLink < 0 )
                                firstLink = i;

                            if ( ( (HtmlLink)controls[ i ]).Href.ToLower( System.Globalization.CultureInfo.InvariantCulture ).IndexOf( "ig_shared.css" ) >= 0 )
                            {
                                if ( i != index || value == null )
                                    break;

                                controls.Add( value );
                                value = null;
                                index++;
                                break;
                            }

                            i--;
                            continue;
                        }

                        #region Using LiteralControl
                        string text = string.Empty;
                        int sharedIndex = 0;
                        if ( controls[ i ] is LiteralControl )
                        {
                            text = ( (LiteralControl)controls[ i ] ).Text;
                            sharedIndex = text.IndexOf( "ig_shared.css" );

                            if (text.IndexOf("<link") >= 0 ||
                                text.IndexOf("<style") >= 0 ||
                                text.IndexOf("<script") >= 0 ||
                                text.IndexOf("<LINK") >= 0 ||
                                text.IndexOf("<STYLE") >= 0)
                            {
                                count = i;
                            }
                        }

                        if ( sharedIndex > 0 )
                        {
                            // Locates the tag around the ig_shared.css text; it only counts if it
                            // looks like a link tag with an href.
                            int tagEnd = text.IndexOf( '>', sharedIndex + 12 );
                            int tagStart = sharedIndex;

                            while ( tagStart-- > 0 )
                            {
                                if ( text[ tagStart ] == '<' )
                                    break;
                            }

                            if ( tagEnd > 0 && tagStart > 0 )
                            {
                                text = text.Substring( tagStart + 1, tagEnd - tagStart - 2 );
                                if ( text.IndexOf( '>' ) < 0 && text.IndexOf( '>' ) < 0 && text.IndexOf("link ") >= 0 && text.IndexOf("href=") > 0 )
                                {
                                    if ( i != index || value == null )
                                        break;

                                    controls.Add( value );
                                    value = null;
                                    index++;
                                    break;
                                }
                            }
                        }

                        i--;

                        #endregion  // Using LiteralControl

                    }

                    if ( value != null )
                    {
                        // Starts just after where the scan stopped, which is 0 if it ran off the
                        // front.
                        i = i + 1;

                        // We should check the in line styles as well.
                        if (content.IndexOf("<style ") >= 0 && firstLink >= 0)
                        {
                            if (i == 0 || content.IndexOf("<link ") < 0)
                            {
                                i = firstLink + 1;
                            }
                        }
                        
                        // Never inserts before the first link-bearing control. For example, with
                        // head [title, site.css link, literal] the scan ends with i 0 and count 1,
                        // so the content goes to index 1, ahead of site.css, letting the page's
                        // own sheet override it.
                        if ( i < count )
                            i = count;

                        if ( i <= index && count <= index )
                            controls.AddAt( i, value );
                        else
                        {
                            controls.Add( value );
                            index++;
                        }
                    }

                    // always put our links right before our css links
                    if ( sharedCssLinks != null && !AppSettings.IsCdnStyleCombiningEnabled() )
                    {
                        value = new LiteralControl( sharedCssLinks );
                        if ( count <= index )
                            controls.AddAt( count, value );
                        else
                            controls.Add( value );
                    }

                    return;
                }
                catch ( Exception ) { }
            }


            // otherwise do it the old school way

            if ( writer != null )
            {
                // Render-time path writes a hidden span, then the shared links, then the other
                // links, into the output.
                writer.Write( "\r\n<span style=\"display:none\">&nbsp;</span>" );

                if ( sharedCssLinks != null )
                    writer.Write( sharedCssLinks );

                if ( content != null )
                    writer.Write( content );
            }
            else if ( page != null )
            {
                // Without a writer or a usable head, the links are registered as client script
                // blocks under fixed keys.
                if ( sharedCssLinks != null )
                    page.ClientScript.RegisterClientScriptBlock( typeof( CssBuilder ), "IG_SHARED_CSS_LINKS_Bot", sharedCssLinks );

                if ( content != null )
                {
                    page.ClientScript.RegisterClientScriptBlock( typeof( CssBuilder ), RegistrationKey, content );
                }
            }
        }

        /// <summary>
        /// Time of the last reset of staticArray, used for the five-hour limit.
        /// </summary>
        private static System.DateTime staticTime = System.DateTime.Now;
		
		#endregion // Private Methods

		#region Private Classes
		
		/// <summary>
		/// Design-time record of one control: Index is its creation position, Styles is the list
		/// cleared on each design render, and CssIndex is reset by OnInit.
		/// </summary>
		private class ControlDesignWrapper
		{
			internal Control Control;

			internal ArrayList Styles;

			internal int Index;

			internal int CssIndex;

			internal ControlDesignWrapper( Control control, int index )
			{
				this.Control = control;
				this.Index = index;
				this.Styles = new ArrayList();
			}
		}


		#endregion // Private Classes
	}
}
namespace Infragistics.Web.UI.Framework.AppStyling
{
	internal class DesignTimeHtmlTextWriter : System.Web.UI.HtmlTextWriter
	{
		public DesignTimeHtmlTextWriter( System.IO.TextWriter writer ) : base( writer )
		{
		}

		public DesignTimeHtmlTextWriter( System.IO.TextWriter writer, string tabString ) : base( writer, tabString )
		{
		}

		public override void AddAttribute( System.Web.UI.HtmlTextWriterAttribute key, string value )
		{
			// Src, Href and Background go through the base overload that takes a name and a key,
			// with the name taken from the enum; e.g. Href becomes "Href". All other attributes
			// use the standard overload.
			if ( key == System.Web.UI.HtmlTextWriterAttribute.Src 
				|| key == System.Web.UI.HtmlTextWriterAttribute.Href 
				|| key == System.Web.UI.HtmlTextWriterAttribute.Background )
			{
				base.AddAttribute( key.ToString(), value, key );
			}
			else
			{
				base.AddAttribute( key, value );
			}
		}
	}
}
