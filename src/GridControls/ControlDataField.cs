using System;
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Web.UI.GridControls
{
	///  <summary>
	///  <para class="body">
	///  The base class for all data fields.
	///  </para>
	///  </summary>
    public abstract class ControlDataField : Infragistics.Web.UI.Framework.ObjectBase, ICollectionObject, IXPathDataNavigableObject, IXPathDataNavigableChild, IVisibleItem, ICloneable
    {
		#region Variables
		// by default it always should be (nulls) becasue we want to get default values 
		// from client (which cannot wipe them out)
		private const string KEY = "F0";
		/// <summary>
		/// Short property keys keep the saved state small; KEY and this key must stay distinct from
		/// other field keys.
		/// </summary>
		private const string VisibleIndexProp = "F1";
		private const string ROWSPAN = "F2";
        private System.ComponentModel.EventHandlerList _events;
		private FieldCollection _fieldCollection;
        private FieldCaption _headerCaption;
        private FieldCaption _footerCaption;
		private Type _type;
        private int _level = -1;
        private int _rowSpan;
		private XPathDataNavigable _xml;
		private GroupField _parentHeader;
		private int _headerRegion;
		// Since the design-time currently does not support the column and field
		// templates available inthe code we need the ability to set a designer-
		// specific cssclass on a column and/or field so that it could be 
		// distinguished in the designer from HiddenCssClass and HiddenByParentCssClass
		private const string HeaderCssClassID = "F_HC";
		private const string FooterCssClassID = "F_FC";
		private IDPair _idPair;
		private FormatRecordItemValue _formatFieldMethod;
		/// <summary>
		/// -1 means not computed; the value is filled from Index and cleared by Reset.
		/// </summary>
		private int _renderIndex = -1;

		#endregion //Variables
        ///  <summary>
        ///  <para class="body">
        ///  Constructor.
        ///  </para>
        ///  </summary>
        public ControlDataField() { }
		
		///  <summary>
		///  <para class="body">
		///  Constructor.
		///  </para>
		///  </summary>
		public ControlDataField( bool trackViewState ) : base(trackViewState) { }

        /// <summary>
        /// Gets the list of event handler delegates for the column.  This property is read-only.
        /// </summary>
        protected System.ComponentModel.EventHandlerList Events
        {
            get
            {
                if (_events == null) //perf don't use ?: brackets...
                {
                    _events = new System.ComponentModel.EventHandlerList();
                }
                return _events;
            }
        }

        [LocalizedDescription("LD_WDG_CDF_E_KeyChanged")]
        public event KeyChangedEventHandler KeyChanged
        {
            add
            {
                this.Events.AddHandler(EventKeyChanged, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventKeyChanged, value);
            }
        }

		private static readonly object EventKeyChanged = new object();


        ///  <summary>
        ///  <para class="body">
        /// <div class='caption'> 
        ///Fires the key changed event.
        /// </div>
        ///  </para>
        ///  </summary>
		///  <param name="oldKey">
		///  <para class="body">
		/// <div class='caption'> 
        ///String value representing the key of the key changed event.
        /// </div>
		///  </para>
		///  </param>
        protected void OnKeyChanged(string oldKey)
        {
            if (Events[EventKeyChanged] != null)
            {
                KeyChangedEventArgs e = new KeyChangedEventArgs(this, oldKey);
                ((KeyChangedEventHandler)Events[EventKeyChanged])(this, e);
            }
        }

        ///  <summary>
        ///  <para class="body">
        /// Gets or Sets the key of a column
        ///  </para>
        ///  </summary>
		[DefaultValue( "" )]
        public virtual string Key
        {
            get
            {
                // An unset key reads as the empty string.
                return GetValue(KEY, string.Empty);
            }
            set
            {
                string oldKey = this.Key;
                SetValue(KEY, value, string.Empty);
                // The old key is read before the new value is set, so the event fires only on a
                // real change and carries the previous key.
                if (oldKey != value)
                {
                    OnKeyChanged(oldKey);
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="FieldCollection"/> collection which contains this column.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public FieldCollection OwnerCollection
        {
            get
            {
                return _fieldCollection;
            }
        }

        // we have to save emptiness as well
        protected internal FieldCaption HeaderCaption
        {
            get
            {
                // The caption is created on first access, so calling this also makes
                // HasHeaderCaption true; check HasHeaderCaption first to avoid creating a caption
                // that then gets saved.
                return (this._headerCaption == null) ? this._headerCaption = CreateHeaderCaption() : this._headerCaption;
            }
        }

        protected internal bool HasHeaderCaption
        {
			get { return this._headerCaption != null; } //that logic shows up if we calling any property tha t will create a new instance
        }

        protected internal FieldCaption FooterCaption
        {
            get
            {
                return (_footerCaption == null) ? this._footerCaption = CreateFooterCaption() : this._footerCaption;
            }
        }

        /// <summary>
        /// Checks to see if FooterCaption is null
        /// </summary>
        protected internal bool HasFooterCaption
        {
			get { return this._footerCaption != null; } 
        }

		#region Type

		/// <summary>
		/// Gets/Sets type of value of this field. VB: Use GetType(YourType) in setter.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual Type Type
		{
			get
			{
				// An unset type is reported as string.
				if (_type == null)
					return typeof(string);
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual bool IsNullable
		{
			get
			{
				// This is true only for Nullable<T>; reference types are not reported as nullable.
				return (Type.IsGenericType && Type.GetGenericTypeDefinition() == typeof(System.Nullable<>));
			}
		}
		#endregion

		///  <summary>
		///  <para class="body">
		/// Gets or Sets the index used to position the column.
		///  </para>
		///  </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(-1)]
		public virtual int VisibleIndex
		{
			get { return GetValue(VisibleIndexProp, -1); }
			set
			{
				// pass the call to the enumerator - do not work with properties directly
				if (this.OwnerCollection != null)
				{
					((IVisibleItemsEnumerable)this.OwnerCollection).GetEnumerator().AdjustVisibleIndices( this, value );
				}
				else
				{
					IVisibleItem _this = (IVisibleItem) this;
					// With no collection there is nothing to adjust, so the raw value is stored
					// through the explicit interface.
					_this.VisibleIndex = value;
				}
			}
		}

        ///  <summary>
        ///  <para class="body">
        /// Returns VisibleIndex of the column. NOTE, the column can still be hidden.
        ///  </para>
        ///  </summary>
        internal int VisibleIndexResolved
        {
            get
            {
                // -1 means no explicit position was set, so the field's position in the collection
                // is used instead; the field may still be hidden.
                if (this.VisibleIndex == -1)
                {
                    return Index;
                }
                return VisibleIndex;
            }
        }

		///  <summary>
		///  <para class="body">
		/// Gets or Sets a css class for the column when hidden. 
		/// This property is used by the Add-In to display columns. We do not use the 
        /// HeaderCssClass for hidden columns because the Hidden propert is treated 
        /// differently since end users can hide and show at runtime... it does not make
        /// sense to reapply a css class for show/hide.
		///  </para>
		///  </summary>
		internal string HiddenCssClass
		{
			get { return GetValue( HiddenCssClass_Index, String.Empty ); }
			set { SetValue( HiddenCssClass_Index, value ); }
		}

		///  <summary>
		///  <para class="body">
		/// Gets or Sets a css class for the column when its parent is hidden.
		/// This property is used by the Add-In to display columns. We do not use the 
        /// HeaderCssClass for hidden columns because the Hidden propert is treated 
        /// differently since end users can hide and show at runtime... it does not make
        /// sense to reapply a css class for show/hide.
		///  </para>
		///  </summary>
		internal string HiddenByParentCssClass
		{
			get { return GetValue( HiddenByParentCssClass_Index, string.Empty ); }
			set { SetValue( HiddenByParentCssClass_Index, value ); }
		}

		///  <summary>
		///  <para class="body">
		/// Gets or Sets a css class for the column when all its children are hidden.
        /// This property is used by the Add-In to display columns. We do not use the 
        /// HeaderCssClass for hidden columns because the Hidden propert is treated 
        /// differently since end users can hide and show at runtime... it does not make
        /// sense to reapply a css class for show/hide.
		///  </para>
		///  </summary>
		internal string HiddenByChildrenCssClass
		{
			get { return GetValue( HiddenByChildrenCssClass_Index, string.Empty ); }
			set { SetValue( HiddenByChildrenCssClass_Index, value ); }
		}

		/// <summary>
		/// Gets or sets whether the column is hidden.
		/// </summary>
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("WDG_CDF_P_Hidden")]
		public virtual bool Hidden
		{
			get
			{
				return this.HiddenInternal == DefaultableBoolean.True;
			}
			set
			{
				this.HiddenInternal = value ? DefaultableBoolean.True : DefaultableBoolean.False;
			}
		}

        internal virtual DefaultableBoolean HiddenInternal
        {
            get
            {
                // Stored as int; NotSet means the field was never set explicitly, and Hidden
                // reports false for it.
                return (DefaultableBoolean)GetValue(Hidden_Index, (int)DefaultableBoolean.NotSet);
            }
            set
            {
                SetValue(Hidden_Index, (int)value );
                if (this.OwnerCollection != null)
                {
                    // If the grid doesn't exist (fields have been added to the collection, but it hasn't been bound
                    // or placed in a dataset) then we should just return so we don't hit a NullReferenceException
                    if (OwnerCollection.Grid == null)
                        return;

                    if (OwnerCollection.Grid is WebDataGrid && ((WebDataGrid)OwnerCollection.Grid).HasColumnsInternal && ((WebDataGrid)OwnerCollection.Grid).IsViewStateLoaded)
                    {
                        // While client collections are loading, the mirrored columns are not
                        // touched; only the field-clear request is turned off.
                        if (!((WebDataGrid)OwnerCollection.Grid).IsLoadingClientCollections)
                        {
                            ((WebDataGrid)OwnerCollection.Grid).ClearFields(false); // fields should be cleared if the columns are re-created
                            // Clears the grid's fields so they are rebuilt from the columns, then
                            // copies the flag onto the matching internal column; the inequality
                            // check stops the setters from calling each other forever.
                            ControlDataField internalColumn = ((WebDataGrid)OwnerCollection.Grid).FindInternalColumn(this.Key);
                            if (internalColumn != null && internalColumn.HiddenInternal != value)
                            {
                                internalColumn.HiddenInternal = value;
                            }
                        }
                        else
                        {
                            ((WebDataGrid)OwnerCollection.Grid).RequireFieldsClear = DefaultableBoolean.False;

                            return;
                        }
                    }
                    else
                    {
                        FieldCollection fields = OwnerCollection.Grid.Fields;
                        // When this field belongs to a collection other than the grid's own
                        // fields, the value is copied onto the field with the same key.
                        if (fields != null && OwnerCollection != fields)
                        {
                            ControlDataField internalColumn = fields.FromKey(this.Key);

                            if (internalColumn != null && internalColumn.HiddenInternal != value)
                            {
                                internalColumn.HiddenInternal = value;
                            }
                        }
                    }
                }
            }
        }

        internal virtual bool HiddenByParentInternal
        {
            get
            {
                return GetValue(HiddenByParent_Index, false);
            }
            set
            {
                SetValue(HiddenByParent_Index, value);
            }
        }

		/// <summary>
		/// Gets or sets whether the column is hidden by its parent.
		/// </summary>
        internal virtual bool HiddenByParent
        {
            get
            {
                return this.HiddenByParentInternal;
            }
            set
            {
				this.HiddenByParentInternal = value;

				if (this.OwnerCollection != null && this.OwnerCollection.Grid != null && this.OwnerCollection.Grid is WebDataGrid)
				{
					if (((WebDataGrid)this.OwnerCollection.Grid).HasColumnsInternal)
					{
						((WebDataGrid)OwnerCollection.Grid).ClearFields(false);
                        ControlDataField internalColumn = ((WebDataGrid)OwnerCollection.Grid).FindInternalColumn(this.Key);
						// Same mirroring as Hidden; the inequality check stops endless recursion
						// between the column and its internal copy.
						if (internalColumn != null && internalColumn.HiddenByParent != value)
						{
							internalColumn.HiddenByParent = value;
						}
					}
				}
            }
        }

        internal int Level
        {
            get
            {
				return this._level;
            }
            set
            {
                this._level = value;
            }
        }

        internal virtual int RowSpanInternal
        {
            get
            {
                return this._rowSpan;
            }
            set
            {
                this._rowSpan = value;
            }
        }

		/// <summary>
		/// Gets/Sets css class applied to the header of this column.
		/// </summary>
		internal string HeaderCssClass
		{
			get { return GetValue( HeaderCssClassID, string.Empty ); }
			set { SetValue( HeaderCssClassID, value, string.Empty ); }
		}

		/// <summary>
		/// Gets/Sets css class applied to the footer of this column.
		/// </summary>
		internal string FooterCssClass
		{
			get { return GetValue( FooterCssClassID, string.Empty ); }
			set { SetValue( FooterCssClassID, value, string.Empty ); }
		}

		///  <summary>
		///  <para class="body">
		/// Creates an instance of HeaderCaption class.
		///  </para>
		///  </summary>
		///  <returns>
		///  <para class="body">
		/// <div class='caption'> 
        ///FieldCaption instance
        /// </div>
		///  </para>
		///  </returns>
		protected virtual FieldCaption CreateHeaderCaption()
		{
			return new FieldCaption(this);
		}

		///  <summary>
		///  <para class="body">
		/// <div class='caption'> 
        ///Creates an instance of FooterCaption
        /// </div>
		///  </para>
		///  </summary>
		///  <returns>
		///  <para class="body">
		/// <div class='caption'> 
        ///FieldCaption instance
        /// </div>
		///  </para>
		///  </returns>
		protected virtual FieldCaption CreateFooterCaption()
		{
			return new FieldCaption(this);
		}

		/// <summary>
		/// Prepares client object (properties) that may be serialized on the client to re-create the
		/// component.
		/// </summary>
		protected override void SaveClientProperties()
		{
			base.SaveClientProperties();
			WriteClientOnlyProperty("key", Key);
		}

		/// <summary>
		/// Saves the state of the field together with the state of its header and footer captions.
		/// </summary>
		protected override object SaveViewState()
		{
			// These values are copied into the view state just before saving so that LoadViewState
			// can read them back after base state is restored.
			ViewState["hiddenInternal"] = this.HiddenInternal;
			ViewState["rowSpanInternal"] = this.RowSpanInternal;
			ViewState["hiddenByParentInternal"] = this.HiddenByParentInternal;
			ArrayList state = new ArrayList();
			state.Add(base.SaveViewState());
			// The saved list always has three slots: base state, header caption and footer
			// caption. A null slot means the caption was never created, and LoadViewState skips
			// it.
			state.Add(this.HasHeaderCaption ? ((System.Web.UI.IStateManager)this.HeaderCaption).SaveViewState() : null);
			state.Add(this.HasFooterCaption ? ((System.Web.UI.IStateManager)this.FooterCaption).SaveViewState() : null);
			return state;
		}

		/// <summary>
		/// Restores the state of the field together with the state of its header and footer captions.
		/// </summary>
		/// <param name="state">The state saved by <see cref="SaveViewState"/>.</param>
		protected override void LoadViewState(object state)
		{
			ArrayList states = (ArrayList)state;
			base.LoadViewState(states[0]);
			// These casts assume the state came from SaveViewState, which always writes all three
			// keys; state without them fails when unboxed.
			this.HiddenInternal = (DefaultableBoolean)ViewState["hiddenInternal"];
			this.RowSpanInternal = (int)ViewState["rowSpanInternal"];
			this.HiddenByParentInternal = (bool)ViewState["hiddenByParentInternal"];
			if (states[1] != null)
			{
				((System.Web.UI.IStateManager)this.HeaderCaption).LoadViewState(states[1]);
			}
			if (states[2] != null)
			{
				((System.Web.UI.IStateManager)this.FooterCaption).LoadViewState(states[2]);
			}
		}

		/// <summary>
		/// Starts tracking the state of the field and of its existing captions.
		/// </summary>
		protected override void TrackViewState()
		{
			base.TrackViewState();
			if (this.HasHeaderCaption)
			{
				((System.Web.UI.IStateManager)this.HeaderCaption).TrackViewState();
			}
			if (this.HasFooterCaption)
			{
				((System.Web.UI.IStateManager)this.FooterCaption).TrackViewState();
			}
		}

        /// <summary>
        /// These indexes address the base property storage and must stay below PropCount; adding a
        /// property means raising PropCount as well.
        /// </summary>
        private const int Hidden_Index =                 0;
        private const int HiddenCssClass_Index =         1;
        private const int HiddenByParent_Index =         2;
        private const int HiddenByParentCssClass_Index = 3;
        private const int HiddenByChildrenCssClass_Index=4;

		protected override int PropCount { get { return 5; } }

		/// <summary>
		/// override this to generate/store more attributes to the coresponding XML node.
		/// </summary>
		/// <param name="attributes">It is a static collection of the object and should not be shared and used outside this funcion</param>
		protected virtual void GenerateAttributes(Hashtable attributes)
		{
		}

		// To store own XML representaion
		IXPathDataNavigable IXPathDataNavigableObject.Xml
		{
			get
			{
				if (this._xml == null)
				{
					IXPathDataNavigableParent parentObj = this.OwnerCollection;
					IXPathDataNavigableObject child = null, firstSibling = parentObj.GetFirstChild() as IXPathDataNavigableObject;
					IXPathDataNavigableObject nextSibling = parentObj.GetNextSibling(this) as IXPathDataNavigableObject;
					IXPathDataNavigableObject prevSibling = parentObj.GetPrevSibling(this) as IXPathDataNavigableObject;
					this._xml = new XPathDataNavigable(this, "Field",
														(IXPathDataNavigableObject)parentObj, child, firstSibling, nextSibling,
														prevSibling, new XpathGenerateAttributes(this.GenerateAttributes));
				}
				return this._xml;
			}
		}

		void IXPathDataNavigableObject.Reset()
		{
			this._xml = null;
			this._renderIndex = -1;
		}

		string ICollectionObject.GetObjectType()
		{
			// The full type name, with dots replaced by '~', is used to create the clone's type
			// again through CreateCollectionObject.
			string objType = this.GetType().FullName.Replace('.', '~');
			return objType;
		}

		/// <summary>
		/// Notification invoked when the item is being removed from collection (<see cref="FieldCollection"/>).
		/// </summary>
		/// <param name="owner"> that the item will no longer belong to.</param>
		void ICollectionObject.OnRemovedFromCollection(Infragistics.Web.UI.Framework.ObjectCollection owner)
		{
			this._fieldCollection = null;
		}

		void ICollectionObject.OnAddedToCollection(Infragistics.Web.UI.Framework.ObjectCollection owner)
		{
			// will call another inherited if neccessary
			OnAddedToCollection(owner);
		}

		protected virtual void OnAddedToCollection(Infragistics.Web.UI.Framework.ObjectCollection owner)
		{
			// becomes null when the owner is of a different type
			this._fieldCollection = owner as FieldCollection;
		}

		void ICollectionObject.SetDirty()
		{
			// Marks every stored value as dirty so the whole field is saved after it is added.
			foreach (string entry in ViewState.Keys)
			{
				ViewState.SetItemDirty(entry, true);
			}
			TrackViewState();
		}

		#region IXPathDataNavigableChild

		/// <summary>
		/// Returns zero-based position of the object in its collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]        
		[Browsable(false)]        
		public int Index
		{
			get
			{
				// A field that is not in a collection reports -1.
				if( null == this.OwnerCollection )
					return -1;
				return this.OwnerCollection.IndexOf( this );
			}
		}

		internal int RenderIndex
		{
			get
			{
				if (this._renderIndex == -1)
				{
					this._renderIndex = Index;
				}
				return this._renderIndex;
			}
		}

		#endregion //IXPathDataNavigableChild

		internal GroupField ParentHeader
		{
			get { return _parentHeader; }
			set { _parentHeader = value; }
		}

		internal int HeaderRegion
		{
			get { return _headerRegion; }
			set { _headerRegion = value; }
		}

		public override string ToString()
		{
			return "Field " + this.Index.ToString( ) + " - " + this.Key;
		}

		/// <summary>
		/// Exposes way how to uniquely identify archived objects stored into the viewstate array.
		/// The archive stores the collection of values into the viewstate. Each value (that part we
		/// have been changed) must be identifiable by such identificator. Not all tha values
		/// should return an identificator (to save some memory). Returning unidentifiable value
		/// would skip it from archiving process (but save in savingstate).
		/// </summary>
		protected internal IDPair IDPair
		{
			get
			{
				if (_idPair == null)
				{
					// Built from the key and index at first access and never rebuilt, so a later
					// key or position change is not reflected.
					_idPair = new IDPair(new object[]{this.Key}, this.Index);
				}
				return _idPair;
			}
		}
		#region FormatRecordItemValues

        /// <summary>
        /// Gets an object (number, text, image, additional HTML markup) that will be inserted into a cell of this column.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual FormatRecordItemValue FormatFieldMethod
        {
            get { return _formatFieldMethod; }
            set
            {
                _formatFieldMethod = value;

                if (this.OwnerCollection != null && this.OwnerCollection.Grid != null)
                {
                    FieldCollection fields = this.OwnerCollection.Grid.Fields;
                    // Copies the formatter onto the field with the same key; it also goes to the
                    // internal column, since a column may have no matching field.
                    if (fields != null && OwnerCollection != fields)
                    {
                        ControlDataField internalColumn = fields.FromKey(this.Key);
                        if (internalColumn != null)
                        {
                            internalColumn.FormatFieldMethod = value;
                        }
                    }
                    // there could be scenarios where the column does not have an equivalent field, so
                    // find and update the column as well.
                    if (this.OwnerCollection.Grid is WebDataGrid && ((WebDataGrid)this.OwnerCollection.Grid).HasColumnsInternal
                        && ((WebDataGrid)this.OwnerCollection.Grid).ColumnsContains(this as GridField))
                    {
                        ControlDataField internalColumn = ((WebDataGrid)this.OwnerCollection.Grid).FindInternalColumn(this.Key);
                        if (internalColumn != null)
                        {
                            internalColumn.FormatFieldMethod = value;
                        }
                    }
                }
            }
        }
		#endregion //FefaultFormatRecordItemValues

		#region Clone

		public virtual void CopyPropertiesTo(ControlDataField field)
		{
			CopyPropertiesTo(field, true);
		}

		internal virtual void CopyPropertiesTo(ControlDataField field, bool track)
		{
			field.FormatFieldMethod = this.FormatFieldMethod;
			field.Key = this.Key;
			field.Type = this.Type;

			// The cast assumes the grid is a WebDataGrid; any other grid type makes it throw.
			if (this.OwnerCollection == null || this.OwnerCollection.Grid == null || ((GridBot)((WebDataGrid)this.OwnerCollection.Grid).RunBot).CopyVisibleIndex)
			{				
				((IVisibleItem)field).VisibleIndex = this.VisibleIndex;
			}

			// column specific but performance improvement
			// only copy the css classes if they have been explicitly set.
			if (this.OwnerCollection != null && this.OwnerCollection.Grid != null && this.OwnerCollection.Grid is WebDataGrid && ((WebDataGrid)this.OwnerCollection.Grid)._needToCopyHiddenCss)
			{
				if (this.HiddenInternal == DefaultableBoolean.True && !string.IsNullOrEmpty(this.HiddenCssClass))
				{
					field.HiddenCssClass = this.HiddenCssClass;
				}
				if (this.HiddenByParentInternal && !string.IsNullOrEmpty(this.HiddenByParentCssClass))
				{
					field.HiddenByParentCssClass = this.HiddenByParentCssClass;
				}
				if (!string.IsNullOrEmpty(this.HiddenByChildrenCssClass))
				{
					field.HiddenByChildrenCssClass = this.HiddenByChildrenCssClass;
				}
			}
			// Uses the internal setters, which may clear and mirror grid fields, as described on
			// HiddenInternal.
			field.HiddenInternal = this.HiddenInternal;
			field.HiddenByParentInternal = this.HiddenByParentInternal;

			field.Level = this.Level;
			field.RowSpanInternal = this.RowSpanInternal;
			field.HeaderRegion = this.HeaderRegion;

			field.HeaderCssClass = this.HeaderCssClass;
			field.FooterCssClass = this.FooterCssClass;
		}

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <remarks>Deep copy</remarks>
        ///  <returns>
        ///  <para class="body">
        /// <div class='caption'> 
        ///ControlDataField
        /// </div>
        ///  </para>
        ///  </returns>
        public ControlDataField Clone()
        {
            return Clone(true/*track*/);
        }

        internal ControlDataField Clone(bool track)
        {
			// A new field of the same runtime type is created through the owner; this needs an
			// owner collection and fails without one.
			ControlDataField clone = this.OwnerCollection.CreateCollectionObject(((ICollectionObject)this).GetObjectType()) as ControlDataField;
			if (this.IsTrackingViewState && clone != null)
			{
				clone.TrackViewState();
			}
			if (clone != null)
			{
				CopyPropertiesTo(clone, track);
			}
            return clone;
        }

		#endregion //Clone
		#region IVisibleItem { VisibleIndex; Hidden; } implementation
		int IVisibleItem.VisibleIndex
		{
			get
			{
				return VisibleIndex;
			}
			set
			{
				// Writes the raw value without reordering other fields; the VisibleIndex setter
				// and the visible-item enumerator use this path.
				SetValue(VisibleIndexProp, value, -1);
			}
		}
		bool IVisibleItem.Hidden
		{
			get
			{
				return Hidden;
			}
		}
		#endregion //IVisibleItems implementation

		#region IXPathDataNavigableChild
		IXPathDataNavigableParent IXPathDataNavigableChild.Parent
		{
			get
			{
				return this.OwnerCollection;
			}
			set
			{
				throw new NotSupportedException();
			}
		}
		int IXPathDataNavigableChild.ChildIndex
		{
			get
			{
				throw new NotSupportedException();
			}
		}
		#endregion //IXPathDataNavigableChild

        #region ICloneable
        object ICloneable.Clone()
        {
            return Clone();
        }
        #endregion
	}
}
