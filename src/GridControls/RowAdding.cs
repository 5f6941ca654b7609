using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

namespace Infragistics.Web.UI.GridControls
{
	#region RowEditColumnSettings

	/// <summary>
	/// A collection of RowAddingColumnSetting instances.
	/// </summary>
	public class RowAddingColumnSettings : ColumnSettingCollection
	{
		#region Methods

			#region Public/Protected

				// <summary>
				// Adds the specified <see cref="RowAddingColumnSetting"/> to the collection.
				// </summary>
				// <param name="columnSetting">The <see cref="RowAddingColumnSetting"/> to add to the collection.</param>
				public void Add( RowAddingColumnSetting columnSetting )
				{
					base.InternalAdd( columnSetting );
					if ( ( ( IStateManager )this ).IsTrackingViewState )
						SetDirty();
				}

				// <summary>
				// Returns the zero-based index of a specific <see cref="RowAddingColumnSetting"/> within the collection.
				// </summary>
				// <param name="item">The <see cref="RowAddingColumnSetting"/> for which to return the index.</param>
				public int IndexOf( RowAddingColumnSetting item )
				{
					return base.IndexOf( item );
				}

				// <summary>
				// Inserts an item into the collection at the specified index.
				// </summary>
				// <param name="index">The zero-based index at which the item should be inserted.</param>
				// <param name="item">The <see cref="RowAddingColumnSetting"/> to insert into the collection.</param>
				public void Insert( int index, RowAddingColumnSetting item )
				{
					base.InternalInsert( index, item );
				}

				// <summary>
				// Returns whether a specific <see cref="RowAddingColumnSetting"/> is contained within the collection.
				// </summary> 
				// <param name="item">The <see cref="RowAddingColumnSetting"/> for which to return whether it is contained within the collection.</param>
				public bool Contains( RowAddingColumnSetting item )
				{
					return base.Contains( item );
				}

				// <summary>
				// Removes a specific <see cref="RowAddingColumnSetting"/> from the collection.
				// </summary>
				// <param name="item">The <see cref="RowAddingColumnSetting"/> to remove from the collection.</param>
				public void Remove( RowAddingColumnSetting item )
				{
					base.InternalRemove( item );
				}

			#endregion // Public/Protected

		#endregion // Methods


		#region Properties

			#region Public/Protected

				#region this[]

					// <summary>
					// Gets/sets the specified <see cref="RowAddingColumnSetting"/> based on index.
					// </summary>
					// <param name="index">An integer indicating the index of the <see cref="RowAddingColumnSetting"/> to return or change.</param> 
					public new RowAddingColumnSetting this[int index] 
					{ 
						get { return ( RowAddingColumnSetting )this.List[index]; }
						set { this.List[index] = value; }
					}
					// <summary>
					// Gets/sets the specified <see cref="RowAddingColumnSetting"/> based on columnkey.
					// </summary>
					// <param name="columnKey">A string representing the <see cref="RowAddingColumnSetting.ColumnKey"/> of the <see cref="RowAddingColumnSetting"/> to return.</param> 
					public new RowAddingColumnSetting this[string columnKey] 
					{ 
						get { return base[columnKey] as RowAddingColumnSetting; }
					}
				#endregion //this[]
			#endregion // Public/Protected

		#endregion // Properties

		#region Constructor
			/// <summary>
			/// Initializes a new instance of the RowAddingColumnSettings
			/// </summary>
			public RowAddingColumnSettings( WebDataGrid grid ) : base ( grid ) { }

			/// <summary>
			/// Initializes a new instance of the RowAddingColumnSettings
			/// </summary>
			public RowAddingColumnSettings() { }
		#endregion // Constructor
		#region Base Class Overrides

			#region CreateCollectionObject
			/// <summary>
			/// Creates the collection object.
			/// </summary>
			/// <param name="objectType">Type of the object.</param>
			protected internal override ICollectionObject CreateCollectionObject(string objectType)
			{
				return new RowAddingColumnSetting(this.Grid);
			}
			#endregion //CreateCollectionObject
		#endregion // Base Class Overrides
	}

	#endregion // RowEditColumnSettings

	#region RowAddingClientEvents
	/// <summary>
	/// An ClientEvent collection specifically for RowAdding Actions.
	/// </summary>
	public class RowAddingClientEvents : EditableClientEvents
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref=" RowAddingClientEvents"/> class.
		/// </summary>
		/// <param name="owner">The owner.</param>
		public RowAddingClientEvents( WebDataGrid owner, bool trackViewState ) : base( owner, trackViewState ) { }
		#endregion Constructor
	}
	#endregion // RowAddingClientEvents

	#region RowAdding
	/// <summary>
	/// A behavior that enables end users to add a row to the WebDataGrid.
	/// </summary>
	[Infragistics.Web.UI.Framework.LocalizedDisplayName("BHVR_RowAdding")]
	[ParentObjectType( typeof( EditingCore ) )]
	[LocalizedDescription( "BHVRD_RowAdding" )]
	public class RowAdding : EditableBehaviorBase, IScrollbarIntersection, IEmptyRowIslands
	{
		#region Base Class Overrides

		#region Name
		internal const string BehaviorName = "RowAdding";
		/// <summary>
		/// The name used to specify this behavior in the Behaviors property.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Because Behavior names are not case sensitive, you can access this Behavior by a variety of 
		/// capitalization formats such as <em>RowAdding, rowadding, RoWaDdInG,  rOWAdDiNg, </em> etc.
		/// </para>
		/// <para class="note"><b>Note:</b> If your Behavior only exposes a single property (such as simple enumeration behaviors like 
		/// AutoGenerateColumns or ColumnMoving), then you can opt to set the value of the property in-line with the declaration of this 
		/// property in the Behaviors elements.  For example, if the only property had a name of TestBehavior and it had a value of 1, 
		/// then you could set that behaviors propeetry as show below.</para>
		/// <para class="code">
		/// [Visual Basic]<br />
		/// &lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"&gt;<br />
		///	&lt;Behaviors&gt;<br />
		///		&lt;ig:Activation Enabled="true" /&gt;<br />
		///			&lt;ig:<strong>ColumnMoving</strong> Enabled="True" TestBehavior="1" <strong>/</strong>&gt;<br />
		///				&lt;ig:MovingColumnDisplayStyle ScrolledHeaderText="&lt;%# Container.Key %&gt;" UnscrolledHeaderText="&lt;%# Container.Key %&gt;"<br />
		///					RootDropDownImageUrl="~/ig_WebDataGridColumnMoving/tick.gif" XRootDropDownImageUrl="~/ig_WebDataGridColumnMoving/xtick.gif"<br />
		///					XSubDropDownImageUrl="~/ig_WebDataGridColumnMoving/xtick.gif" CannotDropCssClass="cannotDrop" MovingCssClass="moving" /&gt;<br />
		///	&lt;/Behaviors&gt;<br />
		///&lt;/ig:WebDataGrid&gt;<br /><br />
		/// </para>
		/// <para class="code">
		/// [C#]<br />
		/// &lt;ig:<strong>ColumnMoving</strong> Enabled="True" TestBehavior="1" /&gt;<br />
		/// </para>
		/// </remarks>
		public override string Name
		{
			get { return BehaviorName; }
		}
		#endregion // Name

		#region GetRoleCount
		private const string ADDNEWROWCSSCLASS = "RA0";
		private const string ADDNEWROWSELECTORIMAGECSSCLASS = "RA1";
		private const string ADDNEWROWSELECTORCSSCLASS = "RA2";
		private const int ROLEINFOINDEX_ADDNEWROW = 1;
		private const int ROLEINFOINDEX_ADDNEWROWTOP = 2;
		private const int ROLEINFOINDEX_ADDNEWROWBOTTOM = 3;
		private const int ROLEINFOINDEX_ADDNEWROWSELECTORIMAGE = 4;
		private const int ROLEINFOINDEX_ADDNEWROWSELECTOR = 5;
		private const int ROLEINFOINDEX_ADDNEWROWSCROLLBARINTERSECTION = 6;
		private const int ROLEINFOINDEX_ADDNEWROWEXPANSIONINDICATOR = 7;
		private const string XslNamespace = "http://www.w3.org/1999/XSL/Transform";
		private Infragistics.Web.UI.Framework.AppStyling.RoleInfo[] _roleInfos;

		/// <summary>
		/// The number of RoleInfo objects expected when this WebDataGrid is initialized.
		/// </summary>
		protected override int GetRoleCount()
		{
			// The total must equal the base role count plus the seven roles added in the
			// constructor. The constructor sizes _roleInfos from this value, so a mismatch either
			// leaves slots null or overruns the array.
			return 8;
		}
		#endregion // GetRoleCount

		#region GetRoleInfo
		/// <summary>
		/// Returns a reference to a RoleInfo object by its index.
		/// </summary>
		/// <param name="index">The index of the RoleInfo to get.</param>
		protected override Infragistics.Web.UI.Framework.AppStyling.RoleInfo GetRoleInfo(int index)
		{
			// Out-of-range indexes, including negatives, return null rather than throwing.
			if (index < 0 || index >= this.GetRoleCount())
			{
				return null;
			}

			return this._roleInfos[index];
		}
		#endregion // GetRoleInfo

		#endregion Base Class Overrides

		#region Member Variables

		#region Events

		private GridBehaviorEvents.AfterHeaderXslRenderHandler _gridAfterHeaderRender;
		private GridBehaviorEvents.BeforeFooterXslRenderHandler _gridBeforeFooterRender;
		private GridBehaviorEvents.CreateCustomTemplateHandler _gridCreateCustomTemplates;
		private GridBehaviorEvents.BeforeRenderingFooterSizeRowHandler _beforeRenderingFooterSizeRow;

		#endregion //Events

		private GridRecord _addNewRowTop;
		private GridRecord _addNewRowBottom;

		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="RowAdding"/> class.
		/// </summary>
		public RowAdding( )
		{
			// GetRoleCount is virtual and is called here before derived state exists. It returns a
			// constant, so calling it this early is fine; it must not depend on instance fields.
			this._roleInfos = new Infragistics.Web.UI.Framework.AppStyling.RoleInfo[ this.GetRoleCount() ];

			int roleInfosIndex = 0;
			// roleInfosIndex is declared outside the loop on purpose. After copying the base roles
			// it continues as the write position for the add-new-row roles below.
			for ( ; roleInfosIndex < base.GetRoleCount(); roleInfosIndex++ )
				this._roleInfos[ roleInfosIndex ] = base.GetRoleInfo( roleInfosIndex );

			// Base roles occupy the first slots, then the seven add-new-row roles follow. The
			// ROLEINFOINDEX_* constants (1 to 7) assume the base contributes exactly one role, so
			// a base GetRoleCount other than 1 would shift every slot and break those lookups.
			this._roleInfos[ roleInfosIndex++ ] = new Infragistics.Web.UI.Framework.AppStyling.RoleInfo( "AddNewRow", -1,		String.Format( "TR.{0}AddNewRow>TD", "igg_" + Infragistics.Web.UI.Framework.AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder ),	100 );
			this._roleInfos[ roleInfosIndex++ ] = new Infragistics.Web.UI.Framework.AppStyling.RoleInfo( "AddNewRowTop", -1,	String.Format( "TR.{0}AddNewRowTop>TD", "igg_" + Infragistics.Web.UI.Framework.AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder ),		200 );
			this._roleInfos[ roleInfosIndex++ ] = new Infragistics.Web.UI.Framework.AppStyling.RoleInfo( "AddNewRowBottom", -1, String.Format( "TR.{0}AddNewRowBottom>TD", "igg_" + Infragistics.Web.UI.Framework.AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder ),	200 );
			this._roleInfos[ roleInfosIndex++ ] = new Infragistics.Web.UI.Framework.AppStyling.RoleInfo( "AddNewRowSelectorImageCssClass", -1, null, 100 );
			this._roleInfos[ roleInfosIndex++ ] = new Infragistics.Web.UI.Framework.AppStyling.RoleInfo( "AddNewRowSelectorCssClass", -1, null, 100  );
			this._roleInfos[ roleInfosIndex++ ] = new Infragistics.Web.UI.Framework.AppStyling.RoleInfo( "AddNewRowScrollbarIntersection", -1, null, 300);
			this._roleInfos[ roleInfosIndex++ ] = new Infragistics.Web.UI.Framework.AppStyling.RoleInfo( "AddNewRowExpansionColumnCssClass", -1, null, 100  );
		}
		#endregion //Constructor 

		#region Overrides
	
			#region OnLoad

		/// <summary>
		/// Should create any of the child controls that might be needed by a RowAdding control.
		/// </summary>
		protected override void OnLoad()
		{
			base.OnLoad();
            
			// OnLoad can run more than once on the same instance. The += on RoleName appends the
			// suffix each time, so an IE6 agent would get "IE6IE6" on a second load; Selector is
			// reassigned outright and has no such buildup.
			string suffix = this.Grid.RunBot.UserAgent.IsIE6 ? "IE6" : string.Empty;

			string selectorFormatString = "TR.igg_" + Infragistics.Web.UI.Framework.AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder + "AddNewRow{0}TD";

			// AddNewRow
			this._roleInfos[ ROLEINFOINDEX_ADDNEWROW ].RoleName += suffix;
			// For IE6 the selector uses a descendant space in place of the child combinator ">".
			// Example: "TR.igg_<set>AddNewRowIE6 TD" versus "TR.igg_<set>AddNewRow>TD".
			this._roleInfos[ ROLEINFOINDEX_ADDNEWROW ].Selector = String.Format( selectorFormatString, this.Grid.RunBot.UserAgent.IsIE6 ? "IE6 " : ">" );

			// AddNewRowTop
			this._roleInfos[ ROLEINFOINDEX_ADDNEWROWTOP ].RoleName += suffix;
			this._roleInfos[ ROLEINFOINDEX_ADDNEWROWTOP ].Selector = String.Format( selectorFormatString, this.Grid.RunBot.UserAgent.IsIE6 ? "TopIE6 " : "Top>" );

			// AddNewRowBottom
			this._roleInfos[ ROLEINFOINDEX_ADDNEWROWBOTTOM ].RoleName += suffix;
			this._roleInfos[ ROLEINFOINDEX_ADDNEWROWBOTTOM ].Selector = String.Format( selectorFormatString, this.Grid.RunBot.UserAgent.IsIE6 ? "BottomIE6 " : "Bottom>" );

			// Remove all events before hooking them up
			if ( this._gridAfterHeaderRender != null )
				this.Grid.BehaviorEvents.AfterHeaderXslRender -= this._gridAfterHeaderRender;

			if ( this._gridBeforeFooterRender != null )
				this.Grid.BehaviorEvents.BeforeFooterXslRender -= this._gridBeforeFooterRender;

			if ( this._gridCreateCustomTemplates != null )
				this.Grid.BehaviorEvents.CreateCustomTemplates -= this._gridCreateCustomTemplates;

			// Each assignment keeps a reference to the delegate it subscribed, so that exact
			// delegate can be removed in OnUnload or on the next load.
			this.Grid.BehaviorEvents.AfterHeaderXslRender += this._gridAfterHeaderRender = new GridBehaviorEvents.AfterHeaderXslRenderHandler( this.RenderAddNewRowTopXsl ); 
			this.Grid.BehaviorEvents.BeforeFooterXslRender += this._gridBeforeFooterRender = new GridBehaviorEvents.BeforeFooterXslRenderHandler( this.RenderAddNewRowBottomXsl ); 
			this.Grid.BehaviorEvents.CreateCustomTemplates += this._gridCreateCustomTemplates = new GridBehaviorEvents.CreateCustomTemplateHandler( this.BehaviorEvents_CreateCustomTemplates ); 

			// This handler is guarded by a null check instead of being detached and re-added.
			// OnUnload clears the field, so it is attached once per load cycle.
			if ( this._beforeRenderingFooterSizeRow == null )
			{
				this._beforeRenderingFooterSizeRow = new GridBehaviorEvents.BeforeRenderingFooterSizeRowHandler( this.BehaviorEvents_BeforeRenderingFooterSizeRow );
				this.Grid.BehaviorEvents.BeforeRenderingFooterSizeRow += this._beforeRenderingFooterSizeRow;
			}


			// The top row is created when the header is shown even if alignment is Bottom. The
			// Alignment setter and PreRender then move rows between HeaderXml and FooterXml.
			if ( this._addNewRowTop == null )
			{
				if ( this.Grid.ShowHeader || Alignment == AddNewRowAlignment.Top )
				{
					this.CreateAddNewRowTop();
					this.Grid.HeaderXml.Add( _addNewRowTop );
				}
			}

			if ( this._addNewRowBottom == null ) 
			{				
				if ( this.Grid.ShowFooter || Alignment == AddNewRowAlignment.Bottom)
				{
					this.CreateAddNewRowBottom();
					// The bottom add-new row is inserted at index 0 of FooterXml so it comes
					// before any other footer records. The Alignment setter and PreRender use the
					// same position.
					this.Grid.FooterXml.Insert( 0, this._addNewRowBottom );
				}
			}
		
			// Child grids in a hierarchy ask the main grid to recompute empty-row-island support
			// for their band. This behavior reports EnablesEmptyRowIslands, so a band with no rows
			// can still show an add-new row.
			if ( this.Grid is ContainerGrid )
			{
				IBand band = ((ContainerGrid)this.Grid).Band;
				if ( band != null )
				{
					((ContainerGrid)this.Grid).MainGrid.ResolveEnableEmptyRowIslands( band );
				}
			}
		}

		/// <summary>
		/// Creation happens only once. Callers may invoke this repeatedly (from OnLoad and the
		/// Alignment setter) without replacing a record already placed in FooterXml.
		/// </summary>
		private void CreateAddNewRowBottom()
		{
			if ( this._addNewRowBottom == null )
			{
				this._addNewRowBottom = this.Grid.Records.CreateRecord() as GridRecord;
				// The "addNewRow" rowType is what the XSL templates test for (@rowType =
				// 'addNewRow'). Without it, the AddNewTop/AddNewBottom templates emit nothing for
				// this record.
				this._addNewRowBottom.XmlAttributes[ "rowType" ] = "addNewRow";
			}
		}

		private void CreateAddNewRowTop()
		{
			if ( this._addNewRowTop == null )
			{
				this._addNewRowTop = this.Grid.Records.CreateRecord() as GridRecord;
				this._addNewRowTop.XmlAttributes[ "rowType" ] = "addNewRow";
			}
		}

		/// <summary>
		/// Emits two XSL templates, modes AddNewTop and AddNewBottom. They are identical in shape,
		/// so a change to one usually belongs in both. RenderAddNewRowTopXsl and
		/// RenderAddNewRowBottomXsl select them by mode.
		/// </summary>
		private void BehaviorEvents_CreateCustomTemplates( object sender, RenderingXslEventArgs e )
		{
			CssClassBuilder classBuilder = new CssClassBuilder();
			classBuilder.Append( this.ResolveCssClass( this.AddNewRowCssClass, ROLEINFOINDEX_ADDNEWROW ) );

			e.Writer.WriteStartElement( "template", XslNamespace );
			e.Writer.WriteAttributeString("match", "Record");
			e.Writer.WriteAttributeString("mode", "AddNewTop");
			Grid.BehaviorEvents.OnBeforeAuxiliaryRecordXslRender( e.Writer );
			e.Writer.WriteStartElement( "if", XslNamespace );
			e.Writer.WriteAttributeString( "test", "@rowType = 'addNewRow'" );
			// The <tr> is written raw because it must stay open across the nested XSL output
			// written by other behaviors. The class comes from the record's own class attribute,
			// "{@class}", which BehaviorEvents_PreRender fills in.
			e.Writer.WriteRaw( String.Format( "<tr {0}  class=\"{1}\">", Grid.RunBot.GetXAttributeString( new string[] { "mkr", "addNewRow" } ), "{@class}" ) );
			Grid.BehaviorEvents.OnBeforeRecordItemsXslRender( e.Writer, this.ResolveCssClass( this.AddNewRowSelectorCssClass, ROLEINFOINDEX_ADDNEWROWSELECTOR ), ResolveCssClass( null, ROLEINFOINDEX_ADDNEWROWEXPANSIONINDICATOR ) );

			// Another behavior may take over rendering of the cells and return true; only when
			// none does is the default apply-templates on Items written.
			if ( !Grid.BehaviorEvents.OnRecordItemsXslRendering( e.Writer, true ) )
			{
				e.Writer.WriteStartElement("apply-templates", XslNamespace );
				e.Writer.WriteAttributeString("select", "Items");
				e.Writer.WriteEndElement();
			}

			// The raw close tag balances the raw open <tr>. The two WriteEndElement calls that
			// follow close the xsl:if and then the xsl:template, in that order.
			e.Writer.WriteRaw( "</tr>" );
			e.Writer.WriteEndElement();
			e.Writer.WriteEndElement();

            classBuilder = new CssClassBuilder();
			classBuilder.Append(this.ResolveCssClass(this.AddNewRowCssClass, ROLEINFOINDEX_ADDNEWROW));

			e.Writer.WriteStartElement("template", XslNamespace);
			e.Writer.WriteAttributeString("match", "Record");
			e.Writer.WriteAttributeString("mode", "AddNewBottom");
			Grid.BehaviorEvents.OnBeforeAuxiliaryRecordXslRender(e.Writer);
			e.Writer.WriteStartElement("if", XslNamespace);
			e.Writer.WriteAttributeString("test", "@rowType = 'addNewRow'");

            // The templates already have their class attribute set directly, so we don't have to do anything.
            e.Writer.WriteRaw( String.Format( "<tr {0}  class=\"{1}\">", Grid.RunBot.GetXAttributeString( new string[] { "mkr", "addNewRow" } ), "{@class}" ) );

			Grid.BehaviorEvents.OnBeforeRecordItemsXslRender(e.Writer, this.ResolveCssClass(this.AddNewRowSelectorCssClass, ROLEINFOINDEX_ADDNEWROWSELECTOR), ResolveCssClass(null, ROLEINFOINDEX_ADDNEWROWEXPANSIONINDICATOR));

			if (!Grid.BehaviorEvents.OnRecordItemsXslRendering(e.Writer, true))
			{
				e.Writer.WriteStartElement("apply-templates", XslNamespace);
				e.Writer.WriteAttributeString("select", "Items");
				e.Writer.WriteEndElement();
			}

			e.Writer.WriteRaw("</tr>");
			e.Writer.WriteEndElement();
			e.Writer.WriteEndElement();
		}

		/// <summary>
		/// Placed by the grid right after the header XSL. It emits only when alignment is Top, even
		/// though the top record may also exist in the header.
		/// </summary>
		private void RenderAddNewRowTopXsl(object sender, RenderingXslEventArgs e)
		{
			if (Alignment == AddNewRowAlignment.Top)
			{
				e.Writer.WriteStartElement("apply-templates", XslNamespace);
				e.Writer.WriteAttributeString("select", "Record");
				e.Writer.WriteAttributeString("mode", "AddNewTop");
				e.Writer.WriteEndElement();
			}
		}
		/// <summary>
		/// Placed by the grid before the footer XSL. It emits only when alignment is Bottom.
		/// </summary>
		private void RenderAddNewRowBottomXsl(object sender, RenderingXslEventArgs e)
		{
			if (Alignment == AddNewRowAlignment.Bottom)
			{
				e.Writer.WriteStartElement("apply-templates", XslNamespace);
				e.Writer.WriteAttributeString("select", "Record");
				e.Writer.WriteAttributeString("mode", "AddNewBottom");
				e.Writer.WriteEndElement();
			}
		}

		#endregion OnLoad

			#region OnUnload

		/// <summary>
		/// Allows this behaviour to cleanup after itself.
		/// </summary>
		protected override void OnUnload()
		{
			// Handlers are detached and the records are taken out of the header and footer lists,
			// so a reused grid does not keep rendering this behavior's rows or calling into it
			// after unload.
			base.OnUnload();

			// Release any event handlers.
			if ( this._gridAfterHeaderRender != null ) 
				this.Grid.BehaviorEvents.AfterHeaderXslRender -= this._gridAfterHeaderRender;

			if ( this._gridBeforeFooterRender != null ) 
				this.Grid.BehaviorEvents.BeforeFooterXslRender -= this._gridBeforeFooterRender;

			if ( this._gridCreateCustomTemplates != null ) 
				this.Grid.BehaviorEvents.CreateCustomTemplates -= this._gridCreateCustomTemplates;

			if ( this._beforeRenderingFooterSizeRow != null ) 
			{
				this.Grid.BehaviorEvents.BeforeRenderingFooterSizeRow -= this._beforeRenderingFooterSizeRow;
				this._beforeRenderingFooterSizeRow = null;
			}

			// Remove the records from the grids prior to unloading.
			if ( this.Grid != null && this.Grid.HeaderXml.Contains(this._addNewRowTop ) )
				this.Grid.HeaderXml.Remove( this._addNewRowTop );

			if ( this.Grid != null && this.Grid.FooterXml.Contains( this._addNewRowBottom	) )
				this.Grid.FooterXml.Remove( this._addNewRowBottom );

			// Null out member variables.			
			this._gridAfterHeaderRender = null;
			this._gridBeforeFooterRender = null;
			this._gridCreateCustomTemplates = null;
			this._addNewRowTop = null;
			this._addNewRowBottom = null;
		}
		#endregion OnUnload

		#endregion // Overrides

		#region PropCount
		/// <summary>
		/// The number of properties expected when initializing the state. This should include all properties that are part of the state.
		/// </summary>
		protected override int PropCount
		{
			get
			{
				// One own property, Alignment, stored at position 1; position 0 is Enabled,
				// handled by the base.
				return 2; /* Enabled (handled in the base) */
			}
		}
		#endregion PropCount

		#region LoadPositionalProperties
		/// <summary>
		/// Sets the value for the properties by position. 
		/// </summary>
		/// <param name="values">An array containing a value for each property used by the behavior(does not include the Enabled property).</param>
		protected override void LoadPositionalProperties(object[] values)
		{
			// Loading positional state writes straight into the stored values and does not pass
			// through the setter. Re-assigning Alignment when it changed runs the setter so the
			// add-new record moves between header and footer to match.
			AddNewRowAlignment origValue = this.Alignment;
			base.LoadPositionalProperties( values );

			if ( origValue != this.Alignment )
				this.Alignment = this.Alignment;

		}
		
		#endregion LoadPositionalProperties
		#region ColumnSettings
		/// <summary>
		/// Serializable property used by design mode to designate when to persist the Columns property. This static property
		/// determines when the Columns property will persist.
		/// </summary>
		/// <returns>A value that indicates whether the Columns property should be serialized.</returns>
		protected bool ShouldSerializeColumnSettings()
		{
			return true;
		}
		/// <summary>
		/// Returns the column edits that can be used to enable editing for specific columns.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b>This property can also be accessed from the <see cref="CommonEditing.ColumnSettings"/> property of the <see cref="WebDataGrid.Behaviors"/> property if you enable 
		/// either the <see cref="CellEditing"/> or <see cref="RowEditing"/> behaviors.</p>
		/// </remarks>
		[LocalizedDescription( "LD_P_ColumnEditors" )]
		[Editor( "Infragistics.Web.UI.Design.ColumnSettingCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ) )]
		[NotifyParentProperty( true )]
		[PersistenceMode( PersistenceMode.InnerProperty )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public RowAddingColumnSettings ColumnSettings
		{
			get { return ((IColumnSettings)this).ColumnSettings as RowAddingColumnSettings; }
		}
		#endregion
		#region Alignment
		/// <summary>
		/// Gets or sets the alignment for the Add New row. This value indicates whether the add new row should be added to the
		/// bottom of the grid, or to the top of the grid.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The default value for this property is <see cref="AddNewRowAlignment.Bottom"/>. If you expect an extremely large number of
		/// rows to be contained within the WebDataGrid, you may instead wish to use <see cref="AddNewRowAlignment.Top"/> to avoid
		/// having end users scroll the complete dataset into memory.
		/// </p>
		/// </remarks>
		/// <seealso cref="AddNewRowAlignment"/>
		/// <example>
		/// <p class="body">The following example shows how to set the add new row to be displayed at the top of the grid.</p>
		/// <p class="code">
		/// [Visual Basic]<br />
		/// &lt;Behaviors&gt;<br />
		///   &lt;ig:Activation Enabled="true"/&gt;<br />
		///   &lt;ig:RowAdding<strong> Enabled="true" Alignment="Top"</strong>/&gt;<br />
		/// &lt;/Behaviors&gt;
		/// </p><br />
		/// <p class="code">
		/// [C#]<br />
		/// &lt;Behaviors&gt;<br />
		///   &lt;ig:Activation Enabled="true"/&gt;<br />
		///   &lt;ig:RowAdding<strong> Enabled="true" Alignment="Top"</strong>/&gt;<br />
		/// &lt;/Behaviors&gt;
		/// </p>
		/// </example>
		[NotifyParentProperty( true )]
		[LocalizedDescription("LD_P_AddNewRowAlignment")]
		[DefaultValue( typeof(AddNewRowAlignment), "Bottom" )]
		public AddNewRowAlignment Alignment
		{
			get { return (AddNewRowAlignment)this.GetValue(1, AddNewRowAlignment.Bottom); }
			set
			{
				// Without a grid, only the value is stored. The record placement happens later, in
				// OnLoad and PreRender.
				if (this.Grid != null)
				{
					if (value == AddNewRowAlignment.Bottom)
					{
						this.CreateAddNewRowBottom();
						// Contains checks keep the setter idempotent: assigning the same alignment
						// twice does not add the record twice.
						if (!this.Grid.FooterXml.Contains(this._addNewRowBottom))
						{
							this.Grid.FooterXml.Insert(0, this._addNewRowBottom);
						}

						if (this.Grid.HeaderXml.Contains(this._addNewRowTop))
						{
							this.Grid.HeaderXml.Remove(this._addNewRowTop);
						}
					}
					else
					{
						this.CreateAddNewRowTop();
						if (!this.Grid.HeaderXml.Contains(this._addNewRowTop))
						{
							this.Grid.HeaderXml.Add(this._addNewRowTop);
						}

						if (this.Grid.FooterXml.Contains(this._addNewRowBottom))
						{
							this.Grid.FooterXml.Remove(this._addNewRowBottom);
						}
					}
				}
				// The value is stored after the records are moved, so reads during the move still
				// see the old alignment.
				this.SetValue(1, value);
			}
		}
		#endregion // Alignment

		#region AddNewRowCssClass
		/// <summary>
		/// Gets or sets the cascading style sheet (CSS) class to use for the AddNewRow area. This class affects the appearance 
		/// of the new row added in edit mode. 
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// To change the format of the add new row in a non edit mode use the <see cref="BaseStyles.RecordStyle"/> class.
		/// </p>
		/// </remarks>
		/// <example>
		/// <p class="body">
		/// This example sets the AddNewRowCssClass to "myAddNewRow".
		/// </p>
		/// <p class="code">
		/// [Visual Basic]
		/// <br />
		/// &lt;Behaviors&gt; <br />
		///		&lt;ignav:Save Enabled="true"&gt; <br />
		///			&lt;AddNewRows Enabled="true" <strong>AddNewRowCssClass="myAddNewRow"</strong>/&gt;
		///	&lt;/Behaviors&gt;
		/// </p>
		/// <p class="code">
		/// [C#]<br />
		/// &lt;ignav:Save Enabled="true"&gt; <br />
		///		&lt;AddNewRows Enabled="true" <strong>AddNewRowCssClass="myAddNewRow"</strong>/&gt;
		///	&lt;/Behaviors&gt;
		/// </p>
		/// </example>
		[NotifyParentProperty( true )]
		[LocalizedDescription("LD_P_RowAdding_AddNewRowCssClass")]
		[DefaultValue("")]
		public string AddNewRowCssClass
		{
			get { return this.GetValue( ADDNEWROWCSSCLASS, "" ); }
			set
			{
				this.SetValue( ADDNEWROWCSSCLASS, value );
			}
		}
		#endregion // AddNewRowCssClass
		#region AddNewRowSelectorImageCssClass
		/// <summary>
		/// Gets or sets the CSS class to use for  image displayed on the row selector when the <see cref="WebDataGrid.Behaviors"/> property is enabled.
		/// </summary>
		/// <remarks>
		/// <p class="body">If this property is set the image specified will be used in the row selector area. If the property was not set the 
		/// &lt;asp:Image&gt; server control may be used in place of the image.</p>
		/// </remarks>
		/// <seealso cref="RowsCollection.Selectors"/>
		/// <seealso cref="Infragistics.Web.UI.GridControls.SelectorCollection.CssClass"/>
		/// <seealso cref="WebDataGrid.Behaviors"/>
		/// <seealso cref="WebDataGrid.RowSelectors"/>
		/// <seealso cref="RowSelectors"/>
		/// <seealso cref="Infragistics.Web.UI.GridControls.SelectorCollection.AlternateImageUrl"/>
		/// <seealso cref="Infragistics.Web.UI.GridControls.SelectorCollection.CssClass"/>
		/// <seealso cref="Infragistics.Web.UI.GridControls.SelectorCollection.EmptyImageUrl"/>
		/// <seealso cref="Infragistics.Web.UI.GridControls.SelectorCollection.FilteredImageUrl"/>
		/// <seealso cref="Infragistics.Web.UI.GridControls.SelectorCollection.Image"/>
		/// <seealso cref="Infragistics.Web.UI.GridControls.SelectorCollection.ImageAlign"/>
		/// <seealso cref="RowSelectors.AddNewSelector"/>
		[DefaultValue( "" )]
		[LocalizedDescription("LD_Act_AddNewRowSelectorImageCssClass")]
		[NotifyParentProperty( true )]
		public string AddNewRowSelectorImageCssClass
		{
			get { return this.GetValue( ADDNEWROWSELECTORIMAGECSSCLASS, "" ); }
			set
			{
				SetValue( ADDNEWROWSELECTORIMAGECSSCLASS, value );
			}
		}
		#endregion // AddNewRowSelectorImageCssClass
		#region AddNewRowSelectorCssClass

		/// <summary>
		/// Private, so it is not set from markup or code outside this class and normally resolves
		/// to the role's default class.
		/// </summary>
		[LocalizedDescription("LD_Act_AddNewRowSelectorCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty( true )]
		private string AddNewRowSelectorCssClass
		{
			get { return this.GetValue( ADDNEWROWSELECTORCSSCLASS, "" ); }
			set
			{
				this.SetValue( ADDNEWROWSELECTORCSSCLASS, value );
			}
		}
		#endregion // AddNewRowSelectorCssClass
		#region Row
		/// <summary>
		/// Gets a reference to the GridRecord that serves as the Add New Row.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// You can use this property to set properties that are not directly supported by the <see cref="RowAdding"/> class on the Add New Row
		/// such as the <see cref="GridRecord.XmlAttributes"/> or the individual <see cref="GridRecord.Items"/>.
		/// </p>
		/// </remarks>
		[Browsable( false )]
		[DefaultValue("")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public GridRecord Row
		{
			get
			{
				// Returns whichever record matches the current alignment. It can be null before
				// OnLoad, or when that side's record was never created.
				if (Alignment == AddNewRowAlignment.Top)
				{
					return this._addNewRowTop;
				}
				return this._addNewRowBottom;
			}
		}
		#endregion // Row
		#region Overrides
		#region SaveClientProperties
		/// <summary>
		/// Saves any client-side only data.
		/// </summary>
		protected override void SaveClientProperties()
		{
			// Short keys "anrc" and "anrsc" are what the client script reads. Renaming them breaks
			// the client unless igWebDataGridRowAdding.js changes too.
			WriteClientOnlyProperty("anrc", this.ResolveCssClass(this.AddNewRowCssClass, ROLEINFOINDEX_ADDNEWROW) );
			WriteClientOnlyProperty("anrsc", this.ResolveCssClass(this.AddNewRowSelectorImageCssClass, ROLEINFOINDEX_ADDNEWROWSELECTORIMAGE) );

			base.SaveClientProperties();
		}
		#endregion // SaveClientProperties
		#endregion // Overrides
		#region LoadClientCollections
		/// <summary>
		/// Loads any client side information from the state object.
		/// </summary>
		/// <remarks>
		///	<p class="body">
		/// All arrays are loaded in the same order in which they are saved.
		/// Therefore you should read the items in the array starting with the first item and continuing in order to the last item.
		/// </p>
		/// </remarks>
		/// <param name="data">An array containing all of the collections that are to be loaded.</param>
		protected override void LoadClientCollections( object[] data )
		{
			// data[0] holds the column settings keyed by column key. A key with no matching
			// setting on the server is skipped silently.
			Dictionary<string, object> htColumnEdits = data[0] as Dictionary<string, object>;

			foreach ( KeyValuePair<string, object> de in htColumnEdits )
			{
				RowAddingColumnSetting rowEdit = this.ColumnSettings[ de.Key ];
				if ( rowEdit != null )
					( ( IClientState )rowEdit ).LoadClientProperties( de.Value as object[] );
			}
		}
		#endregion LoadClientCollections
		#region RegisterScripts
		/// <summary>
		/// Called when this BehaviorBase needs to register any client scripts. These script references will be appended to the initialization
		/// script for the grid.
		/// </summary>
		/// <param name="scriptReferences">A list of ScriptReference objects that is used to define the client script references.</param>
		protected override void RegisterScripts(List<ScriptReference> scriptReferences)
		{
            base.RegisterScripts( scriptReferences );
            scriptReferences.Add( this.ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.GridControls.WebDataGrid.js", "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", "igWebDataGridRowAdding.js") );
        }
		#endregion RegisterScripts
		#region ClientEvents
		/// <summary>
		/// Gets a reference to the client events that will be hooked for the add new row actions.
		/// </summary>
		/// <value><see cref="RowAddingClientEvents"/> object </value>
		/// <remarks>
		/// <p class="body">If you are using <see cref="ColumnClientEvents"/>, note that they will be fired prior to any events fired from
		/// the top level WebDataGrid <see cref="WebDataGrid.ClientEvents"/> or the <see cref="ClientEvents"/> of the Behavior itself.
		///  </p>
		/// </remarks>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_P_ClientEvents")]
        [NotifyParentProperty(true)]
		public RowAddingClientEvents AddNewRowClientEvents
		{
			get { return ClientEvents as RowAddingClientEvents; }
		}


		/// <summary>
		/// Returns the ClientEvents object for this behavior.
		/// </summary>
		/// <returns>A new instance of <see cref="RowAddingClientEvents"/></returns>
		protected override Infragistics.Web.UI.Framework.ClientEventsBase CreateClientEvents()
		{
			return new RowAddingClientEvents(Grid, true);
		}
		#endregion // ClientEvents

		#region BehaviorEvents_PreRender
		/// <summary>
		/// Should initialize any defaults for columns, bands and the layout.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		protected override void BehaviorEvents_PreRender( object sender )
		{
			//obtain reference with the grid if in designmode
			if ( this.Grid.RunBot.DesignMode )
			{
				// In design mode both rows are rebuilt on every PreRender and placed in the header
				// and footer at once, so the designer shows the add-new row whatever the
				// alignment.
				if ( this._addNewRowTop != null && Grid.HeaderXml.Contains( this._addNewRowTop ) ) {
					Grid.HeaderXml.Remove( this._addNewRowTop );
					this._addNewRowTop = null;
				}


				this._addNewRowTop = this.Grid.Records.CreateRecord() as GridRecord;
				this._addNewRowTop.XmlAttributes[ "rowType" ] = "addNewRow";
				Grid.HeaderXml.Add( this._addNewRowTop );

				if ( this._addNewRowBottom != null && Grid.FooterXml.Contains( this._addNewRowBottom ) ) {
					Grid.FooterXml.Remove( this._addNewRowBottom );
					this._addNewRowBottom = null;
				}

				this._addNewRowBottom = this.Grid.Records.CreateRecord() as GridRecord;
				this._addNewRowBottom.XmlAttributes[ "rowType" ] = "addNewRow";
				Grid.FooterXml.Insert( 0, this._addNewRowBottom );
			}
			else if ( Alignment == AddNewRowAlignment.Top && this._addNewRowTop != null && !Grid.HeaderXml.Contains( this._addNewRowTop ) )
				Grid.HeaderXml.Add( this._addNewRowTop );
			else if ( Alignment == AddNewRowAlignment.Bottom && this._addNewRowBottom != null && !Grid.FooterXml.Contains( this._addNewRowBottom ) )
				Grid.FooterXml.Insert( 0, this._addNewRowBottom );

			// Base PreRender runs after the record is put back into the header or footer and
			// before the class is composed. The class below reads back whatever class attribute is
			// already on the record.
			base.BehaviorEvents_PreRender( sender );

			string className = this.ResolveCssClass(this.AddNewRowCssClass, ROLEINFOINDEX_ADDNEWROW);

			string styleClassString;
			if (Alignment == AddNewRowAlignment.Top)
			{
				// This dereference assumes the record for the current alignment exists; OnLoad or
				// the Alignment setter is expected to have created it.
				styleClassString = this._addNewRowTop.XmlAttributes[ "class" ] as string;
			}
			else
			{
				styleClassString = this._addNewRowBottom.XmlAttributes[ "class" ] as string;
			}

			if ( Alignment == AddNewRowAlignment.Top )
				className += " " + this.ResolveCssClass( this.AddNewRowCssClass, ROLEINFOINDEX_ADDNEWROWTOP );
			else
				className += " " + this.ResolveCssClass( this.AddNewRowCssClass, ROLEINFOINDEX_ADDNEWROWBOTTOM );

			// Separator is added only when an existing class is present. Example: existing "x"
			// with new "a b" gives "x a b"; an empty existing value gives "a b".
			if ( styleClassString != null && styleClassString.Length > 0 )
				styleClassString += " ";

			// Appends to the record's class rather than replacing it, so a class set through
			// Row.XmlAttributes is kept. PreRender running again on the same record will append
			// the same classes again.
			styleClassString += className + " " + Grid.RunBot.StyleBot.GetStyleClassString( (int)WebDataGridRoles.Item, this.Grid.ItemCssClass );

			if ( Alignment == AddNewRowAlignment.Top )
			{
				this._addNewRowTop.XmlAttributes[ "class" ] = styleClassString;
			}
			else
			{
				this._addNewRowBottom.XmlAttributes[ "class" ] = styleClassString;
			}
		}

		private void BehaviorEvents_BeforeRenderingFooterSizeRow( object sender, CancelEventArgs e )
		{
            // With the bottom add-new row in the footer, the grid's footer size row is suppressed.
            if (Alignment == AddNewRowAlignment.Bottom)
                e.Cancel = true;
		}
		#endregion // BehaviorEvents_PreRender

		#region CreateColumnSettings
		/// <summary>
		/// Returns a new instance of a column settings collection to be used by the grid.
		/// </summary>
		public override ColumnSettingCollection CreateColumnSettings()
		{
			RowAddingColumnSettings columnEditCollection;
			columnEditCollection = new RowAddingColumnSettings(this.Grid);
			return columnEditCollection;
		}
		#endregion CreateColumnSettings
		#region ColumnSettingName
		/// <summary>
		/// Gets the name of the defaults object for a column setting.
		/// </summary>
		protected override string ColumnSettingName
		{
			get { return "Row Adding Column Setting"; }
		}
		#endregion // ColumnSettingName

		#region IScrollbarIntersection Members
		bool IScrollbarIntersection.HasTopScrollbarIntersection
		{
			get
			{
				if (this.Enabled && this.Alignment == AddNewRowAlignment.Top)
				{
					return true;
				}

				return false;
			}
		}

		string IScrollbarIntersection.TopScrollbarIntersectionCss
		{
			get
			{
				// Top and bottom intersection use the same classes: the general add-new row role
				// plus the scrollbar intersection role.
				return this.ResolveCssClass( null , ROLEINFOINDEX_ADDNEWROW ) + " " + ResolveCssClass( null, ROLEINFOINDEX_ADDNEWROWSCROLLBARINTERSECTION );
			}
		}

		bool IScrollbarIntersection.HasBottomScrollbarIntersection
		{
			get
			{
				if (this.Enabled && this.Alignment == AddNewRowAlignment.Bottom)
				{
					return true;
				}

				return false;
			}
		}

		string IScrollbarIntersection.BottomScrollbarIntersectionCss
		{
			get
			{
				return this.ResolveCssClass( null , ROLEINFOINDEX_ADDNEWROW ) + " " + ResolveCssClass( null, ROLEINFOINDEX_ADDNEWROWSCROLLBARINTERSECTION );
			}
		}

		string IScrollbarIntersection.BottomIntersectionHTML
		{
			get
			{
				return null;
			}
		}

		string IScrollbarIntersection.TopIntersectionHTML
		{
			get
			{
				return null;
			}
		}
		#endregion // IScrollbarIntersection Members

		#region IEmptyRowIslands Members

		bool IEmptyRowIslands.EnablesEmptyRowIslands
		{
			get
			{
				// Empty row islands follow Enabled, so an enabled add-new row lets bands with no
				// rows still render.
				return this.Enabled;
			}
		}

		bool IEmptyRowIslands.EnableChildlessRowsPopulation
		{
			get
			{
				return false;
			}
			set
			{
				//ChildlessRowsPopulation is unnecessary for the add new row, so the value is ignored.
			}
		}
		#endregion //IEmptyRowIslands Members

		#region CssClassBuilder Class

		private class CssClassBuilder
		{
			public void Append(string className)
			{
				// Null and empty names are skipped, so joined classes never have doubled or
				// leading spaces.
				if (!string.IsNullOrEmpty(className))
				{
					if (classes.Length > 0)
					{
						classes.Append(" ");
					}

					classes.Append(className);
				}
			}

			public override string ToString()
			{
				return classes.ToString();
			}

			private StringBuilder classes = new StringBuilder();
		}

		#endregion //CssClassBuilder
	}
	#endregion // RowAdding


	#region RowDeleting
	/// <summary>
	/// A behavior that allows end users to delete records from the WebDataGrid.
	/// </summary>
    [Infragistics.Web.UI.Framework.LocalizedDisplayName("BHVR_RowDeleting")]
	[ParentObjectType( typeof( EditingCore ) )]
	[LocalizedDescription("BHVRD_RowDeleting")]
	public class RowDeleting : GridBehavior, IInheritableBehavior, IHierarchicalBehavior
	{
		#region Member Variables
			internal const string BehaviorName = "RowDeleting";
			private const string EnableInheritanceID					= "EB0";
		#endregion // Member Variables

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="RowDeleting"/> class.
		/// </summary>
		public RowDeleting( )
		{
		}
		#endregion //Constructor 

		#region Overrides
			#region Name
			/// <summary>
			/// The name used to specify this behavior in the Behaviors property.
			/// </summary>
			/// <remarks>
			/// <para class="body">
			/// Because Behavior names are not case sensitive, you can access this Behavior by a variety of 
			/// capitalization formats such as <em>RowDeleting, rowdeleting, RoWdElEtInG,  rOWDeLeTInG, </em> etc.
			/// </para>
			/// <para class="note"><b>Note:</b> If your Behavior only exposes a single property (such as simple enumeration behaviors like 
			/// AutoGenerateColumns or ColumnMoving), then you can opt to set the value of the property in-line with the declaration of this 
			/// property in the Behaviors elements.  For example, if the only property had a name of TestBehavior and it had a value of 1, 
			/// then you could set that behaviors propeetry as show below.</para>
			/// <para class="code">
			/// [Visual Basic]<br />
			/// &lt;ig:WebDataGrid ID="WebDataGrid1" runat="server"&gt;<br />
			///	&lt;Behaviors&gt;<br />
			///		&lt;ig:Activation Enabled="true" /&gt;<br />
			///			&lt;ig:<strong>ColumnMoving</strong> Enabled="True" TestBehavior="1" <strong>/</strong>&gt;<br />
			///				&lt;ig:MovingColumnDisplayStyle ScrolledHeaderText="&lt;%# Container.Key %&gt;" UnscrolledHeaderText="&lt;%# Container.Key %&gt;"<br />
			///					RootDropDownImageUrl="~/ig_WebDataGridColumnMoving/tick.gif" XRootDropDownImageUrl="~/ig_WebDataGridColumnMoving/xtick.gif"<br />
			///					XSubDropDownImageUrl="~/ig_WebDataGridColumnMoving/xtick.gif" CannotDropCssClass="cannotDrop" MovingCssClass="moving" /&gt;<br />
			///	&lt;/Behaviors&gt;<br />
			///&lt;/ig:WebDataGrid&gt;<br /><br />
			/// </para>
			/// <para class="code">
			/// [C#]<br />
			/// &lt;ig:<strong>ColumnMoving</strong> Enabled="True" TestBehavior="1" /&gt;<br />
			/// </para>
			/// </remarks>
			public override string Name
			{
				get { return BehaviorName; }
			}
			#endregion // Name
			/// <summary>
			/// The number of properties expected when initializing the state. This should include all properties that are part of the state.
			/// </summary>
			protected override int PropCount
			{
				get
				{
					// One own property, EnableInheritance, besides Enabled, which the base
					// handles.
					return 2; /* Enabled (handled in the base) */
				}
			}

			#region SaveClientProperties
			/// <summary>
			/// Saves any client-side only data.
			/// </summary>
			protected override void SaveClientProperties()
			{
				base.SaveClientProperties();
			}
			#endregion // SaveClientProperties

			#region RegisterScripts
			/// <summary>
			/// Called when this BehaviorBase needs to register any client scripts. These script references will be appended to the initialization
			/// script for the grid.
			/// </summary>
			/// <param name="scriptReferences">A list of ScriptReference objects that is used to define the client script references.</param>
			protected override void RegisterScripts(List<ScriptReference> scriptReferences)
			{
                base.RegisterScripts( scriptReferences );
                scriptReferences.Add(this.ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.GridControls.WebDataGrid.js", "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", "igWebDataGridDeleting.js"));
			}
			#endregion RegisterScripts


			#region CreateClientEvents
			/// <summary>
			/// Returns the ClientEvents object for this behavior.
			/// </summary>
			/// <returns>A new instance of <see cref="Infragistics.Web.UI.Framework.ClientEventsBase"/></returns>
			protected override Infragistics.Web.UI.Framework.ClientEventsBase CreateClientEvents()
			{
				// Returns null: this behavior exposes no client events object of its own.
				return null;
			}
			#endregion // CreateClientEvents

		#endregion Overrides


		#region Properties

				#region EnableInheritance
				/// <summary>
				/// Determines if child bands will inherit settings from parent bands.
				/// </summary>
				/// <remarks>
				/// <p class="body">
				/// When this property is true, each child band created will have its events, settings, etc.. copied to 
				/// that child band from its parent.
				/// </p>
				/// <p class="body">
				/// This allows settings to be automatically populated on all child bands. If this property is false, then the
				/// band will have to be setup individually or by event.
				/// </p>
				/// </remarks>
				/// <seealso cref="WebDataGrid.HierarchicalRecordBehaviors"/>
				/// <seealso cref="HierarchicalBehaviorCollection"/>
				/// <seealso cref="BehaviorBase.ChildElements"/>
				/// <seealso cref="BehaviorBase.OnChildElementInitializing"/>
				[DefaultValue( false )]
				[NotifyParentProperty( true )]
				[LocalizedDescription("LD_WHDG_HB_P_EnableInheritance")]
				public bool EnableInheritance
				{
					get { return this.GetValue( EnableInheritanceID, false ); }
					set
					{
						this.SetValue( EnableInheritanceID, value );
					}
				}
				#endregion //EnableInheritance
		#endregion // Properties

		#region IInheritableBehavior Members
		void IInheritableBehavior.CopyBandEvents(IBand band)
		{
			//Intentionally blank because we don't need to copy anything.
		}
		#endregion
	}
	#endregion //RowDeleting
    /// <summary>
    /// A collection of Editing behaviors
    /// </summary>
    public class EditingBehaviorCollection : GridBehaviorCollection
    {
        #region Member Variables



        private EditingCore _editingBehavior;
        private RowDeleting _deleting;
        private RowAdding _rowAdding;
        private CellEditing _cellEditing;
        private RowEditingTemplate _rowEditTemplate;


        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new EditingBehaviorCollection
        /// </summary>
        public EditingBehaviorCollection() { }

        /// <summary>
        /// Initializes a new collection of EditingBehaviors
        /// </summary>
        /// <param name="editingBehavior">The EditingCore owner instance</param>
        /// <param name="controlMain">The main grid control object</param>
        public EditingBehaviorCollection(EditingCore editingBehavior, WebControl controlMain)
        {
            this._editingBehavior = editingBehavior;
            this.ControlMain = controlMain;
        }

        #endregion // Constructor

        #region Properties

        #region Public

        #region EditingBehavior
        /// <summary>
        /// Gets or sets the editing behavior autocontainer property used by the cell and row editing behaviors
        /// </summary>
        [Infragistics.Web.UI.Framework.Persistence.PersistenceIgnore]
        public EditingCore EditingBehavior
        {
            get
            {
                return this._editingBehavior;
            }
            set
            {
                this._editingBehavior = value;
            }
        }
        #endregion // EditingBehavior

        #endregion // Public

        #region Internal

        #region RowDeleting

        /// <summary>
        /// Serializable property used by design mode to designate when to persist the RowDeleting property. This static property
        /// determines when the RowDeleting property will persist.
        /// </summary>
        /// <returns>A value that indicates whether the RowDeleting property should be serialized.</returns>
        protected bool ShouldSerializeRowDeleting()
        {
			return true;
        }

		/// <summary>
		/// Returns a reference to the RowDeleting behavior that can be used to customize its properties.
		/// </summary>
		/// <value>Returns a <see cref="RowDeleting"/> object</value>
		/// <remarks>
		/// <p class="body">The <see cref="RowDeleting"/> behavior is read-only. However, once it has been instantiated you can modify its properties.</p>
		/// <p class="body">To enable the behavior, set the <see cref="EditingCore.Enabled"/> property but initializing it to true.</p>
		/// </remarks>
		/// <example>
		/// The following example shows how to enable Row Deleting.
		/// <p class="body">This example enables <see cref="WebDataGrid.Behaviors"/>.<see cref="TopGridBehaviors.RowDeleting"/> from markup.</p>
		/// <p class="code">
		/// [Visual Basic]<br />
		/// &lt;ignav:<strong>Save</strong> Enabled="true"&gt;<br />
		///   &lt;ig:<strong>RowDeleting</strong> Enabled="True"/&gt;<br />
		/// &lt;/Behaviors&gt;
		/// </p><br />
		/// <p class="code">
		/// [C#]<br />
		/// &lt;ignav:<strong>Save</strong> Enabled="true"&gt;<br />
		///   &lt;ig:<strong>RowDeleting</strong> Enabled="True"/&gt;<br />
		/// &lt;/Behaviors&gt;
		/// </p>
		/// <p class="body">This example enables Row Deleting from code behind.</p>
		/// <p class="code">
		/// [Visual Basic]<br />
		///	WebDataGrid1.<strong>Behaviors.RowDeleting</strong>.Enabled = True
		/// </p><br />
		/// <p class="code">
		/// [C#]<br />
		///	WebDataGrid1.<strong>Behaviors.RowDeleting</strong>.Enabled = true;
		/// </p>
		/// </example>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_WDG_P_Deleting")]
        [Browsable( false )]
		public RowDeleting RowDeleting
		{
			get
			{
				// Looked up lazily once and cached; later changes to the collection are not seen
				// by this cached reference.
				if (this._deleting == null)
				{
					this._deleting = this.GetBehavior<RowDeleting>();
				}
				return this._deleting;
			}
		}
        #endregion // RowDeleting

        #region RowAdding
        /// <summary>
        /// Serializable property used by design mode to designate when to persist the RowAdding property. This static property
        /// determines when the RowAdding property will persist.
        /// </summary>
        /// <returns>A value that indicates whether the RowAdding property should be serialized.</returns>
        protected bool ShouldSerializeRowAdding()
        {
            return true;
        }
        /// <summary>
        /// Returns a reference to the RowAdding behavior that can be used to customize its properties.
        /// </summary>
        /// <value>Returns a <see cref="RowAdding"/> object</value>
        /// <remarks>
        /// <p class="body">The <see cref="RowAdding"/> behavior is read-only. However, once it has been instantiated you can modify its properties.</p>
        /// <p class="body">To enable the behavior, set the <see cref="RowAdding.Enabled"/> property but initializing it to true.</p>
        /// </remarks>
        /// <example>
        /// The following example shows how to enable Row Adding.
        /// <p class="body">This example enables <see cref="WebDataGrid.Behaviors"/>.<see cref="TopGridBehaviors.AddNewRows"/> from markup.</p>
        /// <p class="code">
        /// [Visual Basic]<br />
        /// &lt;ignav:<strong>Save</strong> Enabled="true"&gt;<br />
        ///   &lt;ig:<strong>RowAdding</strong> Enabled="True"/&gt;<br />
        ///   &lt;ig:<strong>SaveCurrentCellOnModeExit</strong> Enabled="True"/&gt;<br />
        /// &lt;/Behaviors&gt;
        /// </p><br />
        /// <p class="code">
        /// [C#]<br />
        /// &lt;ignav:<strong>Save</strong> Enabled="true"&gt;<br />
        ///   &lt;ig:<strong>RowAdding</strong> Enabled="True"/&gt;<br />
        ///   &lt;ig:<strong>SaveCurrentCellOnModeExit</strong> Enabled="True"/&gt;<br />
        /// &lt;/Behaviors&gt;
        /// </p>
        /// <p class="body">This example enables Row Adding from code behind.</p>
        /// <p class="code">
        /// [Visual Basic]<br />
        ///	WebDataGrid1.<strong>Behaviors.RowAdding</strong>.Enabled = True<br />
        ///   WebDataGrid1.<strong>Behaviors.SaveCurrentCellOnModeExit</strong>.Enabled = True
        /// </p><br />
        /// <p class="code">
        /// [C#]<br />
        ///	WebDataGrid1.Behaviors.<strong>RowAdding</strong>.Enabled = true;<br />
        ///   WebDataGrid1.Behaviors.<strong>SaveCurrentCellOnModeExit</strong>.Enabled = true;
        /// </p>
        /// </example>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        [LocalizedDescription( "LD_WDG_P_AddNewRow" )]
        public RowAdding RowAdding
        {
            get
            {
                // Cached after the first lookup, like the other accessors in this collection.
                if (this._rowAdding == null)
                {
                    this._rowAdding = this.GetBehavior<RowAdding>();
                }

                return this._rowAdding;
            }
        }
        #endregion // RowAdding

        #region CellEditing

        /// <summary>
        /// Serializable property used by design mode to designate when to persist the CellEditing property. This static property
        /// determines when the CellEditing property will persist.
        /// </summary>
        /// <returns>A value that indicates whether the CellEditing property should be serialized.</returns>
        protected bool ShouldSerializeCellEditing()
        {
            return true;
        }

		/// <summary>
		/// Gets the CellEditing behavior for customization.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Note since the behavior is a top level behavior (all behaviors except <see cref="RowEditing"/> and
		/// <see cref="RowEditingTemplate"/> inherit from <see cref="TopGridBehavior"/>) you can configure common behaviors through
		/// the <see cref="ColumnSettings"/> property. Since in most cases you'll want a general eyedropper you can say, and have
		/// the editor set per column or if the situation requires it, you can specify an editor per column to override that editor
		/// for the given column. This is not available with the <see cref="RowEditing"/> or <see cref="RowEditingTemplate"/> 
		/// behaviors.  However, you can still access all the <see cref="Cell"/> properties, including the <see cref="CellEditors"/> 
		/// collection with an external cell editor.
		/// </p>
		/// </remarks>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public CellEditing CellEditing
		{
			get
			{
				if ( this._cellEditing == null )
					this._cellEditing = this.GetBehavior< CellEditing >();

				return this._cellEditing;
			}
		}
        #endregion // CellEditing

        #region RowEditTemplate

        /// <summary>
        /// Serializable property used by design mode to designate when to persist the RowEditTemplate property. This static property
        /// determines when the RowEditTemplate property will persist.
        /// </summary>
        /// <returns>A value that indicates whether the RowEditTemplate property should be serialized.</returns>
        protected bool ShouldSerializeRowEditTemplate()
        {
            return true;
        }

		/// <summary>
		/// Returns a reference to the RowEditingTemplate behavior that can be used to customize its properties.
		/// </summary>
		/// <value>Returns a <see cref="RowEditingTemplate"/> object</value>
		/// <remarks>
		/// <p class="body">
		/// Returns a reference to the RowEditTemplate behavior instance contained by this collection that can be used to customize its properties.
		/// </p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable( false )]
        [LocalizedDescription("LD_WDG_P_RowEditTemplate")]
		public RowEditingTemplate RowEditTemplate
		{
			get
			{
				if ( this._rowEditTemplate == null )
				{
					this._rowEditTemplate = this.GetBehavior<RowEditingTemplate>();
				}

				return this._rowEditTemplate;
			}
		}
        #endregion // RowEditTemplate

        #endregion // Internal

        #endregion // Properties
	}
}
