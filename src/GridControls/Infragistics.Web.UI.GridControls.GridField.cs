using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System;
using System.Security.Permissions;
using System.Collections;
using Infragistics.Web.UI.GridControls;
using System.Web;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// An extension of <see cref="ControlDataField"/> that exposes properties specific to WebDataGrid.
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// The <b>GridField</b> class provides an extension to the <see cref="ControlDataField"/> class, and exposes
    /// additional properties that are specific to the WebDataGrid class, as opposed to its base class, ControlDataField,
    /// which can be used for any generic data binding.  
    /// </p>
    /// <p class="body">
    /// Generally, WebDataGridView and WebDataGrid use the same column 
    /// class, GridField.  However, when specifying columns and fields declaratively, <see cref="FormattedGridField"/>
    /// can also be used.<see cref="FormattedGridField"/> is a child class of GridField, but exposes some additional
    /// properties for formatting the column, so that it can be used as an explicitly specified column (as opposed to 
    /// the dynamically generated columns based on the data source).
    /// </p>
    /// <p class="body">
    /// For example, <see cref="FormattedGridField"/> exposes the <see cref="FormattedGridField.DataFormatString"/>,
    /// which formats the column.
    /// </p>
    /// </remarks>
    public class GridField : ControlDataField
    {
		#region Constructors

        /// <summary>
        /// Creates an instance of the <see cref="GridField"/> class.
        /// </summary>
        /// <remarks>
        /// See <see cref="WebDataGridView"/> class level overview for more details.
        /// </remarks>
		public GridField()
		{
		}

        /// <summary>
        /// A initialization constructor.
        /// </summary>
        /// <param name="trackViewState">When true the view state is tracked. When false the state is discarded.</param>
		public GridField(bool trackViewState)
			: base(trackViewState)
		{
		}
		#endregion

		#region Members

        /// <summary>
        /// Keys into the field's value store; they must stay unique across this class and its
        /// subclasses ("FGF" keys are used in FormattedGridField).
        /// </summary>
        private const string CssClassProp = "GF0";
        private const string WidthProp = "GF1";
        /// <summary>
        /// Width is stored by index; PropCount is built on this value, so any new indexed property
        /// must raise both.
        /// </summary>
        private const int WidthPropIndex = 5;
        /// <summary>
        /// Key into the component Events list for the GridFieldChanged handlers.
        /// </summary>
        private const string GridFieldChangedEventKey = "GridFieldChanged";

        #endregion

		#region Properties

		#region Header

        /// <summary>
        /// Indicates whether the field header caption needs to be serialized.
        /// </summary>
        /// <returns>Always true, as always need to serialize this property.</returns>
		protected bool ShouldSerializeHeader()
		{
			// Always true, so the header is written out at design time even when nothing in it
			// changed.
			return true;
		}

        /// <summary>
        /// Specifies a <see cref="GridFieldCaption"/> class that styles and customizes the header of the column.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// <b>Header</b> exposes a <see cref="GridFieldCaption"/> class that enables styling and additional customizations
        /// for the header cell text.  The <see cref="Header"/> exposes the following inherited properties of <see cref="FieldCaption"/>
        /// and the <see cref="FieldCaption.Text"/>, the main text to display in the header.
        /// </p>
        /// <p class="body">
        /// The properties of the <see cref="Header"/> class include:
        /// <ul>
        /// <li><b>CssClass</b> - the CSS class to apply to the header</li>
        /// <li><b>Style</b> - specifies the CSS style properties for the header</li>
        /// <li><b>Tooltip</b> - text to display when you hover mouse over the header</li>
        /// </ul>
        /// </p>
        /// </remarks>
		 
		 [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		 [NotifyParentProperty( true )]
		 [PersistenceMode( PersistenceMode.InnerProperty )]
		 [LocalizedDescription("WDG_GF_P_Header")]
		 [TypeConverter(typeof(ExpandableObjectConverter))]
		 public GridFieldCaption Header
		 {
			 get
			 {
	           // Null if the base class made a caption that is not a GridFieldCaption.
	           return this.HeaderCaption as GridFieldCaption;				 
			 }
		 }


        /// <summary>
        /// Specifies whether there is a header de-serialized in the column.
        /// </summary>
        /// <remarks>
        /// Used for internal purposes at designtime.
        /// </remarks>
         [Browsable(false)]
         public bool HasHeader
         {
			// Lets callers check for a header without reading Header, which may create one.
			get{return this.HasHeaderCaption;}
         }
		#endregion

		#region Footer

        /// <summary>
        /// Indicates whether the field footer caption needs to be serialized.
        /// </summary>
        /// <returns>Always true, as always need to serialize this property.</returns>
        protected bool ShouldSerializeFooter()
		{
			return true;
		}

        /// <summary>
        /// Specifies a <see cref="GridFieldFooterCaption"/> class for styling the footer, colspan and other properties the
        /// column footer may require.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// See overview for the <see cref="WebDataGridView.Footers"/> property for details about having footers in the
        /// grid to which this grid bound column belongs.
        /// </p>
        /// <p class="body">
        /// The <see cref="Footer"/> exposes the <see cref="FieldCaption.Text"/>, the text to
        /// display in the footer, and the following inherited properites of <see cref="FieldCaption"/> plus
        /// some additional properties specific to footers, mentioned below:
        /// <ul>
        /// <li><b>CssClass</b> - the CSS class to apply to the footer</li>
        /// <li><b>Style</b> - specifies the CSS style properties for the footer</li>
        /// <li><b>Tooltip</b> - text to display when you hover mouse over the footer</li>
        /// <li><see cref="GridFieldFooterCaption.VerticalAlign"/> - Specifies the alignment of the footer text relative to the footer box, defaults to Top.</li>
        /// <li><see cref="GridFieldFooterCaption.HorizontalAlign"/> - Specifies the alignment of the footer text relative to the footer box.</li>
        /// <li><see cref="GridFieldFooterCaption.ColSpan"/> - specifies the number of columns this footer should span.</li>
        /// </ul>
        /// </p>
        /// </remarks>
       [PersistenceMode( PersistenceMode.InnerProperty )]
       [LocalizedDescription("WDG_GF_P_Footer")]
       [TypeConverter(typeof(ExpandableObjectConverter))]
       [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public virtual GridFieldFooterCaption Footer
		{
			get
			{
				return this.FooterCaption as GridFieldFooterCaption;				
			}
		}

        /// <summary>
        /// Specifies whether there is a footer de-serialized in the column.
        /// </summary>
        /// <remarks>
        /// Used for internal purposes at designtime.
        /// </remarks>
		[Browsable( false )]
		public virtual bool HasFooter
		{
			get{return this.HasFooterCaption;}
		}
		#endregion

	
        /// <summary>
        /// Gets/sets the CSS Class property of the column.
        /// </summary>
        /// <remarks>
        /// Used to apply a CSS to all the cells and headers/footers in the column.
        /// </remarks>
        [DefaultValue("")]
		public virtual string CssClass
		{
			get
			{
                // The empty string is the default, so an unset value gives "" and not null.
                return GetValue(CssClassProp, string.Empty);
			}
			set
			{
                SetValue(CssClassProp, value, string.Empty);

                // Keeps the grid's matching internal column copy in step. The internal columns are
                // used when the grid has them and holds this column; otherwise the Fields copy is
                // used if this column is in Columns and Fields is not empty. The copy is found by
                // Key.
                if (this.Grid != null)
                {
                    GridField gridField = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        gridField = this.Grid.FindInternalColumn(this.Key) as GridField;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        gridField = this.Grid.Fields.FromKey(this.Key) as GridField;
                    }
                    if (gridField != null)
                    {
                        // The copy belongs to the grid, so its own setter finds no further copy
                        // for itself and the chain stops.
                        gridField.CssClass = value;
                    }
                }
			}
		}


        /// <summary>
        /// Gets/sets the width of the column.
        /// </summary>
        /// <value>The <see cref="System.Web.UI.WebControls.Unit"/> value of the column width.</value>
		 [LocalizedDescription("WDG_GF_P_Width")]
       [DefaultValue( typeof( System.Web.UI.WebControls.Unit ), "Empty" )]
       public virtual System.Web.UI.WebControls.Unit Width
       {
           get
           {
               return this.GetValue( WidthPropIndex, System.Web.UI.WebControls.Unit.Empty );
           }
           set
           {
               this.SetValue( WidthPropIndex, value, System.Web.UI.WebControls.Unit.Empty );
                // Same copy sync as CssClass: the width is set on the internal column or the
                // Fields entry with the same Key.
                if (this.Grid != null)
                {
                    GridField gridField = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        gridField = this.Grid.FindInternalColumn(this.Key) as GridField;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        gridField = this.Grid.Fields.FromKey(this.Key) as GridField;
                    }
                    if (gridField != null)
                    {
                        gridField.Width = value;
                    }
                }
           }
       }

        /// <summary>
        /// Width used for rendering. An empty width falls back to the grid default, then to the
        /// owning band default, and otherwise stays empty.
        /// </summary>
        internal System.Web.UI.WebControls.Unit WidthResolved
        {
            get
            {
                Unit unit = this.Width;
                // The grid default wins over the band default, so a band default only applies to
                // fields not reached through a WebDataGrid owner.
                if (unit.IsEmpty && this.Grid != null)
                {
                    return this.Grid.DefaultColumnWidth;
                }
                if (unit.IsEmpty && this.OwnerCollection is GridFieldCollection && ((GridFieldCollection)this.OwnerCollection).Band != null)
                {
                    return ((GridFieldCollection)this.OwnerCollection).Band.DefaultColumnWidth;
                }

                return unit;
            }
        }

        /// <summary>
        /// Indicates whether the width property needs to be serialized.
        /// </summary>
        /// <returns>True if the value is <b>not</b> Unit.Empty, otherwise returns false.</returns>
        protected bool ShouldSerializeWidth()
		{
			// An empty width is never written out, so it keeps falling back to the grid or band
			// default.
			return this.Width != System.Web.UI.WebControls.Unit.Empty;
		}

        private System.Collections.Hashtable _xmlAttributes;
        /// <summary>
        /// Gets a <b>System.Collections.Hashtable</b> containing XML attributes parsed declaratively as child elements of the
        /// column.
        /// </summary>
        /// <remarks>
        /// <p class="note">
        /// <b>Note:</b> The <b>XmlAttributes</b> can be used in client side event handlers 
        /// to pass custom data to the client side event arguments.
        /// </p>
        /// <p class="body">
        /// We can have custom attributes specified on the column for use on the client in event handlers. They will be 
        /// exposed on the column given to the InitializeCell or other grid events in the IgHash returned by the xmlAttributes
        /// property.
        /// </p>
        /// <p class="body">
        /// The idea is to create custom layout logic based on those values. Here is a declaratively bound example:
        /// </p>
        /// <p class="code">
        /// &lt;Columns&gt;<br />
        /// &lt;ig:BoundDataField DataFieldName=&quot;Id&quot; Key=&quot;Id&quot;&gt;<br />
        /// &lt;ig:CustomAttribute Key=&quot;LocationX&quot; Value=&quot;2&quot; /&gt;<br />
        /// &lt;ig:CustomAttribute Key=&quot;LocationY&quot; Value=&quot;5&quot; /&gt;<br />
        /// &lt;ig:CustomAttribute Key=&quot;SpanX&quot; Value=&quot;2&quot; /&gt;<br />
        /// &lt;ig:CustomAttribute Key=&quot;SpanY&quot; Value=&quot;1&quot; /&gt;<br />
        /// &lt;ig:CustomAttribute Key=&quot;ItemId&quot; Value=&quot;2069&quot; /&gt;<br />
        /// &lt;/ig:BoundDataField&gt;<br />
        /// &lt;ig:BoundDataField DataFieldName=&quot;Name&quot; Key=&quot;Name&quot;&gt;<br />
        /// &lt;ig:CustomAttribute Key=&quot;LocationX&quot; Value=&quot;1&quot; /&gt;<br />
        /// &lt;ig:CustomAttribute Key=&quot;LocationY&quot; Value=&quot;6&quot; /&gt;<br />
        /// &lt;ig:CustomAttribute Key=&quot;SpanX&quot; Value=&quot;1&quot; /&gt;<br />
        /// &lt;ig:CustomAttribute Key=&quot;SpanY&quot; Value=&quot;1&quot; /&gt;<br />
        /// &lt;ig:CustomAttribute Key=&quot;ItemId&quot; Value=&quot;2071&quot; /&gt;<br />
        /// &lt;/ig:BoundDataField&gt;<br />
        /// &lt;/Columns&gt;
        /// </p>
        /// <p class="body">
        /// Now you have the info on customAttributes0 for each column:
        /// </p>
        /// <p class="code">
        /// function grid_InitializeCell( sender, args )<br />
        /// {<br />
        /// &nbsp;var cell = args.Cell;<br />
        /// &nbsp;var column = cell.Column;<br />
        /// &nbsp;var attrs = column.get_customAttributes();<br />
        /// &nbsp;var x = attrs.item( &quot;LocationX&quot; );<br />
        /// &nbsp;var y = attrs.item( &quot;LocationY&quot; );<br />
        /// &nbsp;// rows are 0 based and columns are 1 based<br />
        /// &nbsp;cell.UpdateRowColIndex( y - 1, x );<br />
        /// &nbsp;cell.SetSpan( attrs.item( &quot;SpanY&quot; ), attrs.item( &quot;SpanX&quot; ) );<br />
        /// }
        /// </p>
        /// </remarks>
        /// <see cref="GridColumn"/>
        protected internal System.Collections.Hashtable XmlAttributes
        {
            get
            {
                if (this._xmlAttributes == null)
                {
                    // Created on first use, so GenerateAttributes can skip the table when no
                    // attribute was ever added.
                    this._xmlAttributes = new System.Collections.Hashtable(10);
                }
                return this._xmlAttributes;
            }
        }


        /// <summary>
        /// Gets/sets the visible index of the column.
        /// </summary>
        /// <remarks>
        /// <p class="note"><b>Note:</b> This also adjusts dependent column visible indices if the number of columns in the <see cref="WebDataGridView.Columns"/>
        /// has changed (ie. the grid has grouping). Also, this will clear the grid if you are using the <see cref="WebDataGridView.Fields"/> collection
        /// in a one step binding scenario.
        /// </p>
        /// <p class="body">
		/// With each new column added, an auto-generated VisibleIndex is set. Setting a custom value for 
		/// the property will give priority to the VisibleIndex value, so the user will be able to specify their own
        /// order of the columns. If for some reason such a conflict occurs that you have a couple of columns with the
        /// same value for the property, the grid will render them in the same order as the columns were added. 
        /// </p>
        /// </remarks>
        [NotifyParentProperty(true)]
        [LocalizedDescription("WDG_GF_P_VisibleIndex")]
        [DefaultValue(-1)]
        public override int VisibleIndex
        {
            get
            {
                return base.VisibleIndex;
            }
            set
            {
                base.VisibleIndex = value;

                // Syncing is skipped while the grid loads client collections, and when Fields is
                // empty there is no copy to update.
                if (this.Grid != null && this.Grid.Fields.Count > 0 && !this.Grid.IsLoadingClientCollections)
                {
                    ControlDataField field = null;

                    // With a header layout, changing the order throws away the generated fields
                    // and asks for a new data bind, unless the fields are being created right now.
                    if (this.Grid.HasHeaderLayout)
                    {
                        if (!this.Grid.IsCreatingFields)
                        {
                            this.Grid.ClearFields(false);
                            this.Grid.RequireDataBinding(true);
                        }
                        if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                        {
                            field = this.Grid.FindInternalColumn(this.Key) as GridField;
                        }
                    }
                    else if (this.Grid.Columns.Contains(this))
                    {
                        // Without a header layout the matching Fields entry gets the new index
                        // directly.
                        field = this.Grid.Fields.FromKey(this.Key);
                    }

                    if(field != null)
                    {
                        field.VisibleIndex = value;
                    }
                }
            }
        }

        internal override DefaultableBoolean HiddenInternal
        {
            get
            {
                return base.HiddenInternal;
            }
            set
            {
                // Found before the base setter runs, so the hidden event below fires only on a
                // real change.
                bool changed = this.HiddenInternal == value ? false : true;
                base.HiddenInternal = value;

                if (this.Grid != null)
                {
                    GridFieldCollection columns = this.Grid.Columns;
                    // A copy outside the grid's Columns pushes the state back to the Columns entry
                    // with the same Key; the inequality checks stop the two copies from setting
                    // each other forever.
                    if (columns != null && !(this.OwnerCollection == columns))
                    {
                        GridField baseColumn = columns.FromKey(this.Key) as GridField;
                        if (baseColumn != null)
                        {
                            if (baseColumn.HiddenInternal != value)
                            {
                                baseColumn.HiddenInternal = value;
                            }
                        }
                    }
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        GridField gridField = this.Grid.FindInternalColumn(this.Key) as GridField;
                        if (gridField != null)
                        {
                            if (gridField.HiddenInternal != value)
                            {
                                gridField.HiddenInternal = value;
                            }
                        }
                    }
                    // Raised only when a column becomes hidden, not when it is shown again or set
                    // back to the default.
                    if (changed && (value == DefaultableBoolean.True))
                    {
                        this.Grid.BehaviorEvents.OnColumnHidden(this);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the column key
        /// </summary>
        /// <remarks>
        /// Custom key for identification of the column on which you are applying the custom AggregateFunction.
        /// Provides a way to identify columns, when the same AggregateFunction is applied to multiple columns.
        /// </remarks>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("WDG_GF_P_Key")]
        public override string Key
        {
            get
            {
                return base.Key;
            }
            set
            {
                // Copies are found by Key, so the copy must be found and renamed before base.Key
                // changes; otherwise the lookup would use the new key and miss.
                if (this.Grid != null)
                {
                    GridField gridField = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        gridField = this.Grid.FindInternalColumn(this.Key) as GridField;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        gridField = this.Grid.Fields.FromKey(this.Key) as GridField;
                    }
                    if (gridField != null)
                    {
                        gridField.Key = value;
                    }
                }
                base.Key = value;
            }
        }
		#endregion
		#region Methods
        #region Protected

        /// <summary>
        /// Returns the amount of properties on the column.
        /// </summary>
        /// <remarks>
        /// Used for internal purposes.
        /// </remarks>
		protected override int PropCount
		{ 
			get
			{
				// The number of stored properties follows from the highest index used, e.g. index
				// 5 gives a count of 6.
				return WidthPropIndex + 1;
			}
		}

        /// <summary>
        /// Creates the <see cref="Header"/> for the column.
        /// </summary>
        /// <returns>Returns the header <see cref="GridFieldCaption"/> as set to the <see cref="Header"/> property.</returns>
		protected override FieldCaption CreateHeaderCaption() 
		{
			// will create a grid specific caption
                GridFieldCaption caption = new GridFieldCaption(this);
                // Caption changes are forwarded as a column change so that GridFieldChanged
                // handlers run.
                caption.PropertyChanged += new EventHandler(caption_PropertyChanged);
			return caption;
		}

        private void caption_PropertyChanged(object sender, EventArgs e)
        {
            this.OnPropertyChange(null, null);
        }

        /// <summary>
        /// Creates the <see cref="Footer"/> for the column.
        /// </summary>
        /// <returns>Returns the footer <see cref="GridFieldFooterCaption"/> as set to the <see cref="Footer"/> property.</returns>
        protected override FieldCaption CreateFooterCaption()
		{
			GridFieldFooterCaption retVal = new GridFieldFooterCaption(this);
			// The role is set so the footer caption is treated as a footer and not as a header.
			retVal.Role = WebDataGridRoles.FooterCaption;
            retVal.PropertyChanged += new EventHandler(caption_PropertyChanged);
			return retVal;
		}

        /// <summary>
        /// The grid to which this element belongs
        /// </summary>
        protected WebDataGrid Grid
        {
            get
            {
                // A field not in a collection has no grid; every sync and event path above then
                // does nothing.
                if (this.OwnerCollection == null)
                {
                    return null;
                }
                return this.OwnerCollection.ControlMain as WebDataGrid;
            }
        }
        #endregion

        #region Public

        /// <summary>
        /// Formats the cell value as specified in the <see cref="FormattedGridField.DataFormatString"/> and returns it.
        /// </summary>
        /// <param name="value">A cell value to be formatted.</param>
        /// <returns>The cell value formatted as specified by the <see cref="FormattedGridField.DataFormatString"/> property.</returns>
		public virtual string FormatValue( object value )
		{
			return this.FormatValue( value, true );
		}

        /// <summary>
        /// The htmlEncode argument is not read here; the public overload always passes true.
        /// </summary>
        internal virtual string FormatValue(object value, bool htmlEncode)
        {
            string s = null;
            if (this.Grid != null)
            {
                // A handler result from the grid takes priority; FormatFieldMethod runs only when
                // the handler gives null.
                s = this.Grid.BehaviorEvents.OnFormatCellValue(this, value);
            }

            if (s != null)
            {
                return s;
            }

            if (this.FormatFieldMethod != null)
            {
                s = this.FormatFieldMethod.Invoke(this, value);
            }

            // May return null when nothing formats the value; FormattedString deals with that
            // case.
            return s;
        }

        /// <summary>
        /// Returns a formatted value to be rendered.
        /// </summary>
        /// <param name="value">The value to be formatted.</param>
        /// <returns>The formatted value as a string.</returns>
        protected internal virtual string FormattedString(object value)
        {
            return FormatValue(value);
        }

        /// <summary>
        /// Copies the properties of the current GridField instance to a <see cref="Infragistics.Web.UI.GridControls.ControlDataField"/> instance.
        /// </summary>
        /// <param name="field">A <see cref="Infragistics.Web.UI.GridControls.ControlDataField"/> instance to copy to.</param>
        public override void CopyPropertiesTo(ControlDataField field)
        {
            this.CopyPropertiesTo(field, true);
        }


        internal override void CopyPropertiesTo(ControlDataField field, bool track)
        {
            // Base properties are copied first, then the grid-specific ones; the target's setters
            // also sync its own copies if it sits in a grid.
            base.CopyPropertiesTo(field, track);
            GridField gf = field as GridField;
            if (gf != null)
            {
                gf.CssClass = this.CssClass;
                gf.Width = this.Width;

                // Captions are copied only when the source has them, so reading the target's
                // Header or Footer may create a caption there.
                if (this.HasHeader)
                {
                    this.Header.CopyPropertiesTo(gf.Header);
                }
                if (this.HasFooter)
                {
                    this.Footer.CopyPropertiesTo(gf.Footer);
                }
            }
        }
      
        #endregion

        #region Internal
        /// <summary>
        /// Used internally to save the client properties
        /// </summary>
        protected override void SaveClientProperties()
        {
            base.SaveClientProperties();
            JsTypeResolver jr = new JsTypeResolver();
            // Short client names; the browser script reads the column settings by these exact
            // names, so they must not change.
            this.WriteClientOnlyProperty("type", jr.ResolveTypeId(this.Type));
            this.WriteClientOnlyProperty("nullable", this.IsNullable);
            this.WriteClientOnlyProperty("type2", GetDataType());
            this.WriteClientOnlyProperty("vIndex", this.VisibleIndexResolved);
            this.WriteClientOnlyProperty("headTxt", HasHeader ? this.Header.Text : string.Empty);
            this.WriteClientOnlyProperty("footTxt", HasFooter?this.Footer.Text:string.Empty);
            bool htmlEnc = true;
            // Only a FormattedGridField can turn encoding off; a plain GridField always sends
            // true.
            if (this is FormattedGridField)
            {
                htmlEnc = ((FormattedGridField)this).HtmlEncode;
            }
            this.WriteClientOnlyProperty("htmlEnc", htmlEnc);
            this.WriteClientOnlyProperty("css", this.CssClass);
            // Footer column span defaults to 1 when there is no footer.
            this.WriteClientOnlyProperty("fcs", HasFooter ? this.Footer.ColSpan : 1);
        }

        internal int GetDataType()
        {
            // Contains on FullName also matches Nullable types, whose full name includes the inner
            // type name, so nullable columns map like their base types.
            string strType = this.Type.FullName;
            if (strType.Contains("System.String"))
            {
                return (int)WebDataGridTypes.String;
            }
            else if (strType.Contains("System.DateTime"))
            {
                return (int)WebDataGridTypes.DateTime;
            }
            else if (strType.Contains("System.Boolean"))
            {
                return (int)WebDataGridTypes.Bool;
            }
            else if (strType.Contains("System.Double"))
            {
                return (int)WebDataGridTypes.Double;
            }
            else if (strType.Contains("System.Int32"))
            {
                return (int)WebDataGridTypes.Int32;
            }
            else if (strType.Contains("System.Int16"))
            {
                return (int)WebDataGridTypes.Int16;
            }
            else if (strType.Contains("System.Int64"))
            {
                return (int)WebDataGridTypes.Int64;
            }
            else if (strType.Contains("System.Decimal"))
            {
                return (int)WebDataGridTypes.Decimal;
            }
            else if (strType.Contains("System.Single"))
            {
                return (int)WebDataGridTypes.Float;
            }
            else if (strType.Contains("System.UInt16"))
            {
                return (int)WebDataGridTypes.UInt16;
            }
            else if (strType.Contains("System.UInt32"))
            {
                return (int)WebDataGridTypes.UInt32;
            }
            else if (strType.Contains("System.UInt64"))
            {
                return (int)WebDataGridTypes.UInt64;
            }
            else if (strType.Contains("System.Byte[]"))
            {
                return (int)WebDataGridTypes.VariantBinary;
            }
            else if (strType.Contains("System.Byte"))
            {
                return (int)WebDataGridTypes.Byte;
            }
            else if (strType.Contains("System.SByte"))
            {
                return (int)WebDataGridTypes.SByte;
            }
            else if (strType.Contains("System.Char"))
            {
                return (int)WebDataGridTypes.Char;
            }

            // -1 for any type not listed.
            return -1;
        }

        /// <summary>
        /// Signals property change of the column.
        /// </summary>
        /// <param name="id">Controls the amount of properties to be serialized to client.</param>
        protected override void OnPropertyChange( string id, object value )
        {
			base.OnPropertyChange( id, value );

			// Runs after the base handling, so listeners see the updated state.
			EventHandler eh = (EventHandler)(this.Events[GridFieldChangedEventKey]);

			if ( eh != null )
				eh( this, EventArgs.Empty );
		}

        /// <summary>
        /// Signals when the field has changed.
        /// </summary>
		protected internal event EventHandler GridFieldChanged
		{
            add
            {
                this.Events.AddHandler( GridFieldChangedEventKey, value );
            }
            remove
            {
                this.Events.RemoveHandler( GridFieldChangedEventKey, value );
            }
		}

        /// <summary>
        /// Saves the view state.
        /// </summary>
        /// <returns>Returns the view state.</returns>
        protected override object SaveViewState()
        {
            // Width is also stored under its own key so it comes back on postback; an empty width
            // is not stored.
            if (!this.Width.IsEmpty)
            {
                ViewState[ WidthProp ] = Width;
            }

            return base.SaveViewState();
        }

        /// <summary>
        /// Loads the view state.
        /// </summary>
        /// <param name="state">The state to be loaded back.</param>
        protected override void LoadViewState(object state)
        {
            base.LoadViewState(state);
            // Read after the base state loads, so the separately saved width wins; setting it also
            // syncs the grid copies.
            if (ViewState[ WidthProp ] != null)
            {
                Width = (Unit)ViewState[ WidthProp ];
            }
        }
        #endregion
        
        #endregion
	
        #region Overrides
        /// <summary>
        /// Generates custom attributes to a hashtable.
        /// </summary>
        /// <param name="attributes">The <see cref="Hashtable"/> to which to add the custom attributes.</param>
        protected override void GenerateAttributes(Hashtable attributes)
        {
            base.GenerateAttributes(attributes);
            // Checks the field and not the property, so no table is created just to be read.
            if (this._xmlAttributes != null)
            {
                foreach (object key in this.XmlAttributes.Keys)
                {                
                    // Custom attributes overwrite base attributes that have the same key.
                    attributes[key] = this.XmlAttributes[key];
                }
            }
        }

        /// <summary>
        /// Signals when the <see cref="GridField"/> is added to a <see cref="Infragistics.Web.UI.Framework.ObjectCollection"/>, and, in this case,
        /// handles the cases when there is multi-column footers on the grid.
        /// </summary>
        /// <param name="owner">The owner collection.</param>
        protected override void OnAddedToCollection(Infragistics.Web.UI.Framework.ObjectCollection owner)
        {
            base.OnAddedToCollection(owner);
            // Footers spanning more than one column are recorded by Key once per grid; reading
            // Footer here may create the footer caption.
            if (this.Footer.ColSpan > 1 && this.Grid != null && !this.Grid.MultiColFootersHash.ContainsKey(this.Key))
            {
                this.Grid.MultiColFootersHash.Add(this.Key, true);
            }
        }
        #endregion
    }

    /// <summary>
    /// Provides additional data-bound column capabilities to a GridView control in addition to the formatting inherited from BoundField
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class FormattedGridField : GridField
    {
		#region Constructors

        /// <summary>
        /// Creates an instance of the <see cref="FormattedGridField"/> class.
        /// </summary>
		public FormattedGridField()
		{
		}

        /// <summary>
        /// A initialization constructor.
        /// </summary>
        /// <param name="trackViewState">When true the view state is tracked. When false the state is discarded.</param>
		public FormattedGridField(bool trackViewState)
			: base(trackViewState)
		{
		}
		#endregion

		#region Members

        /// <summary>
        /// Keys into the value store, kept apart from the GridField "GF" keys.
        /// </summary>
        private const string FormatProp = "FGF0";
        private const string EnableMultilineProp = "FGF1";
        private const string HtmlEncodeProp = "FGF2";

        #endregion

		#region Properties
        /// <summary>
        /// Gets/sets the formatting to apply to the cell values for data-bound cells.
        /// </summary>
        /// <remarks>
        /// Used to format the cell value, as specified, for each cell in the cell.  
        /// Here are a list of common examples of formats to use, taking advantage
        /// of the standard, built-in .NET formatting:
        /// <example>
        /// grid.Columns[ 5 ].DataFormatString = &quot;{0:dd/MM/yyyy}&quot;;<br />
        /// grid.Columns[ 5 ].DataFormatString = &quot;{0:n}&quot;;<br />
        /// grid.Columns[ 5 ].DataFormatString = &quot;{0:c}&quot;;<br />
        /// grid.Columns[ 5 ].DataFormatString = &quot;{0:#,000.00}&quot;;<br />
        /// </example>
        /// Also, you can use the literal text in the format specified, so that
        /// you can have all cells share a common prefix or suffix.  For example:
        /// <example>
        /// grid.Columns[ 5 ].DataFormatString = &quot;Price is {0:c}&quot;;<br />
        /// </example>
        /// </remarks>
        [LocalizedDescription("WDG_GF_Format")]
        [LocalizedCategory("LC_Data")]
        [DefaultValue("")]
        public virtual string DataFormatString 
		{
			get
			{
                return GetValue(FormatProp, string.Empty);
			}
			set
			{
                SetValue(FormatProp, value, string.Empty);
                if (this.Grid != null)
                {
                    FormattedGridField gField = null;
                    // Same copy sync as GridField.CssClass, limited to copies that are also
                    // FormattedGridFields.
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains((GridField)this))
                    {
                        gField = this.Grid.FindInternalColumn(this.Key) as FormattedGridField;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        gField = this.Grid.Fields.FromKey(this.Key) as FormattedGridField;
                    }
                    if (gField != null)
                    {
                        gField.DataFormatString = value;
                    }
                }
			}
		}

        /// <summary>
        /// Gets/sets whether the card views will enable multi-line editing when you use this column as the template for the values.
        /// </summary>
        /// <remarks>
        /// Used in the multi-line cell editor such as when using the <b>WebDataGridView</b> in the <b>WebCardView</b>.
        /// Used to create multi-line cell editors for the card view in this case.
        /// </remarks>
        [DefaultValue(false)]
        [LocalizedDescription("WDG_GF_EnableMultiline")]
        public virtual bool EnableMultiline
        {
            get
            {
                return GetValue(EnableMultilineProp, false);
            }
            set
            {
                SetValue(EnableMultilineProp, value, false);
                if (this.Grid != null)
                {
                    FormattedGridField gField = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains((GridField)this))
                    {
                        gField = this.Grid.FindInternalColumn(this.Key) as FormattedGridField;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        gField = this.Grid.Fields.FromKey(this.Key) as FormattedGridField;
                    }
                    if (gField != null)
                    {
                        gField.EnableMultiline = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets whether the cells in the column will be HTML encoded in the case of updating.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// <b>HtmlEncode</b> determines whether to HTML encode cells in the column, specified by the
        /// GridField's properties.
        /// </p>
        /// <p class="body">
        /// For example, when showing list of files, you might not want to HTML 
        /// encode a column that you created to show links for viewing or downloading certain resources.
        /// </p>
        /// </remarks>
        [DefaultValue(true)]
        [LocalizedDescription("WDG_GF_HtmlEncode")]
        public virtual bool HtmlEncode
        {
            get
            {
                // Encoding is on unless it has been turned off.
                return GetValue(HtmlEncodeProp, true);
            }
            set
            {
                SetValue(HtmlEncodeProp, value, true);
                if (this.Grid != null)
                {
                    FormattedGridField gField = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains((GridField)this))
                    {
                        gField = this.Grid.FindInternalColumn(this.Key) as FormattedGridField;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        gField = this.Grid.Fields.FromKey(this.Key) as FormattedGridField;
                    }
                    if (gField != null)
                    {
                        gField.HtmlEncode = value;
                    }
                }
            }
        }
        #endregion
		#region Methods
        #region Public

        /// <summary>
        /// Copies the properties of the current <b>FormattedGridField</b> instance to a <see cref="Infragistics.Web.UI.GridControls.ControlDataField"/> instance.
        /// </summary>
        /// <param name="field">A <see cref="Infragistics.Web.UI.GridControls.ControlDataField"/> instance to copy to.</param>
        public override void CopyPropertiesTo(ControlDataField field)
        {
            this.CopyPropertiesTo(field, true);
        }

        internal override void CopyPropertiesTo(ControlDataField field, bool track)
        {
            base.CopyPropertiesTo(field, track);
            FormattedGridField ff = field as FormattedGridField;
            if (ff != null)
            {
                ff.DataFormatString = this.DataFormatString;
                ff.EnableMultiline = this.EnableMultiline;
                ff.HtmlEncode = this.HtmlEncode;
            }
        }

        #endregion
        #region Protected Internal

        /// <summary>
        /// Returns a formatted value to be rendered.
        /// </summary>
        /// <param name="value">The value to be formatted.</param>
        /// <returns>The formatted value as a string.</returns>
		protected internal override string FormattedString( object value )
		{
            // Falls back to plain formatting when neither the grid handler nor FormatFieldMethod
            // gave a value.
            string formattedValue = this.FormatValue( value );

            // DateTime columns, nullable or not, use the short date pattern "d" from the current
            // culture when nothing else formatted the value.
            if( formattedValue != null || this.Type.FullName == "System.DateTime" || this.Type.FullName == typeof( Nullable<DateTime> ).FullName )
			{
                if( value != null )
				{
                    if( formattedValue == null )
					{
                        if( value is DateTime )
                            formattedValue = ( ( DateTime )value ).ToString( "d" );
                        else
                            formattedValue = value.ToString();
					}
				}
                else if( value == null && formattedValue == null )
                {
                    // Null values always render as an empty string, never as null.
                    formattedValue = String.Empty;
                }
			}
			else if ( value != null )
                formattedValue = value.ToString();
            else
                formattedValue = String.Empty;

            return formattedValue;
		}
        #endregion

        #region Internal
        /// <summary>
        /// Saves the client properties.
        /// </summary>
        protected override void SaveClientProperties()
        {
            base.SaveClientProperties();
            // The format string goes to the script as "cf" so the client can format values the
            // same way.
            this.WriteClientOnlyProperty("cf", this.DataFormatString);
        }
        #endregion
        #endregion
    }
}
