/*
 * Models the header and footer captions of grid fields and exposes them as XPath-navigable nodes.
 * A FieldCaption keeps its Text, Tooltip and TemplateId in the ObjectBase value store, holds a
 * lazily created TemplateContainer for templated content, and finds its XML parent through its
 * owner field. FieldCaptionCollection has no storage of its own: its count and items are read from
 * a FieldCollection, and HeaderCaptionCollection and FooterCaptionCollection choose which caption
 * each field supplies. Navigation walks the visible-items enumerator handed out by the field
 * collection and maps each visible field to a caption through RenderIndex. Because that
 * enumerator's position carries over between calls, the order of the GetFirstChild, GetNextSibling
 * and GetPrevSibling calls decides where each one starts.
 */
using System;
using System.Web.UI;
using System.Collections;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;

using System.Xml;
using System.Xml.XPath;
using System.Security.Permissions;

namespace Infragistics.Web.UI.GridControls
{
    #region FieldCaption    
    public class FieldCaption : ObjectBase, ITemplatedGridObject, IXPathDataNavigableObject, IXPathDataNavigableChild
    {
        /// <summary>
        /// Keys under which GetValue and SetValue keep the caption's values; text, template id and
        /// tooltip each have a separate key.
        /// </summary>
        private const string TEXT = "FC1";
        private const string TEMPLATEID = "FC2";
        private const string TOOLTIP = "FC31";

        public FieldCaption()
        {
        }

        /// <summary>
        /// ownerField is cast and queried before the body runs, so it must not be null; a null
        /// owner throws NullReferenceException.
        /// </summary>
        public FieldCaption(ControlDataField ownerField) : base(((IStateManager)ownerField).IsTrackingViewState)
        {
            _ownerField = ownerField;
            _templateContainer = null;
        }

        #region NavigationObject
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ControlDataField OwnerField
        {
            get { return this._ownerField; }
        }

        // this is for XPathNavigator: it can't find this object by index so need to hook it by the key/name
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FieldKey 
        {
            get 
            {
                if (_ownerField != null)
                {
                    return _ownerField.Key;
                }
                return null;
            }
        }
        #endregion NavigationObject

        #region Properties

        #region Text
        [DefaultValue("")]
        public virtual string Text
        {
            get { return GetValue<string>(TEXT, string.Empty); }
            set { SetValue(TEXT, value, string.Empty); }
        }
        #endregion Text

        #region Tooltip
        /// <summary>
        /// Gets or sets the value that is used to display as a description for the caption.
        /// </summary>
        [DefaultValue("")]
        public virtual string Tooltip
        {
            get { return GetValue<string>(TOOLTIP, string.Empty); }
            set { SetValue(TOOLTIP, value, string.Empty); }
        }
        #endregion Tooltip

        internal bool IsHeaderCaption
        {
            // Compares by reference with the owner's header caption, so any other caption counts
            // as a footer caption here and in Parent below. Needs a non-null OwnerField.
            get { return this.OwnerField.HeaderCaption == this; }
        }

        #region PropertyChanged Handling
        /// <summary>
        /// Copies the three stored values. It shares, rather than clones, this caption's template
        /// container when one exists; if this caption has none, the target keeps its own. The
        /// ITemplate held in _template is not copied.
        /// </summary>
        public virtual void CopyPropertiesTo(FieldCaption caption)
        {
            caption.TemplateId = this.TemplateId;
            caption.Text = this.Text;
            caption.Tooltip = this.Tooltip;
            if (_templateContainer != null)
            {
                caption._templateContainer = _templateContainer;
            }
        }
        #endregion PropertyChanged Handling

        #endregion Properties

        #region Properties - Non-Public

        #region Index
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Index
        {
            // Returns -1 for a caption with no owner; otherwise the owner field's index, so a
            // field's header and footer captions report the same index.
            get 
            {
                if (OwnerField == null)
                {
                    return -1;
                }
                return OwnerField.Index; 
            }
        }
        #endregion Index

        #region XML Related
        protected internal Hashtable XmlAttributes
        {
            get
            {
                // Created on first read with room for ten entries; HasXmlAttributes lets callers
                // check for it without creating it.
                if (this._xmlAttributes == null)
                {
                    this._xmlAttributes = new Hashtable(10);
                }
                return this._xmlAttributes;
            }
        }

        protected bool HasXmlAttributes
        {
            get
            {
                return this._xmlAttributes != null;
            }
        }
        #endregion XML Related

        #endregion Properties - Non-Public

        #region IXPathDataNavigableObject methods
        /// <summary>
        /// A caption supplies no navigable XML node of its own, and Reset below has nothing to
        /// clear.
        /// </summary>
        IXPathDataNavigable IXPathDataNavigableObject.Xml
        {
            get 
            {
                return null;
            }
        }

        protected virtual IXPathDataNavigableObject GetTextNode()
        {
            return null;
        }

        void IXPathDataNavigableObject.Reset()
        {
        }
        #endregion IXPathDataNavigableObject

        #region ToString
        public override string ToString()
        {
            // With no owner field, Index is -1 and FieldKey is null, giving "Caption -1 - ". For
            // owner key "Price" at index 2 the result is "Caption 2 - Price".
            return "Caption " + Index.ToString() + " - " + FieldKey;
        }

        #endregion ToString

        #region ITemplatedGridObject interface

        #region TemplateId
        [DefaultValue("")]
        [LocalizedDescription("WDG_FC_P_TemplateId")]
        public string TemplateId
        {
            get { return GetValue<string>(TEMPLATEID, string.Empty); }
            set { SetValue(TEMPLATEID, value, string.Empty); }
        }
        #endregion //TemplateId
        #region Template
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        ITemplate ITemplatedGridObject.Template
        {
            get { return _template; }
            set { _template = value; }
        }
        #endregion //Template
        #region TemplateContainer
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [TemplateContainer(typeof(TemplateContainer))]
        public virtual TemplateContainer TemplateContainer
        {
            get
            {
                // Creating the container on first read makes HasTemplate true from then on, so
                // merely reading this property changes what HasTemplate reports.
                if (_templateContainer == null)
                {
                    _templateContainer = new TemplateContainer(this);
                }


                return _templateContainer;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasTemplate
        {
            // Reports whether a container exists, not whether an ITemplate was assigned.
            get { return _templateContainer != null; }
        }

        /// <summary>
        /// Clears the controls of the template container and releases it.
        /// </summary>
        protected internal void ResetTemplateContainer()
        {
            if (_templateContainer != null)
            {
                // The controls are cleared before the reference is dropped; a later read of
                // TemplateContainer creates a fresh, empty container.
                _templateContainer.Controls.Clear();
                _templateContainer = null;
            }
        }
        
        #endregion //TemplateContainer

        #region FindControl
        /// <summary>
        /// Returns the control with the specified id.
        /// </summary>
        /// <param name="id">The id of the <see cref="Control"/> to obtain a reference to.</param>
        /// <returns></returns>
        public virtual Control FindControl(string id)
        {
            // Checking HasTemplate first avoids creating a container only to search it; the result
            // is null when none exists.
            if (this.HasTemplate)
                return this.TemplateContainer.FindControl(id);

            return null;
        }
        #endregion //FindControl

        #endregion // ITemplatedGridObject interface

        #region Privates

        private ControlDataField _ownerField;
        private Hashtable _xmlAttributes;
        private ITemplate _template;
        private TemplateContainer _templateContainer;
        #endregion //Privates

        #region IXPathDataNavigableChild methods
        IXPathDataNavigableParent IXPathDataNavigableChild.Parent
        {
            get
            {
                // A header caption uses an explicitly set parent or, failing that, the grid's
                // HeaderCaptions. Every other caption goes under FooterCaptions and ignores the
                // stored parent. Requires an owner field whose collection belongs to a grid.
                if (this == OwnerField.HeaderCaption)
                {
                    if (_xmlParent == null)
                    {
                        return OwnerField.OwnerCollection.Grid.HeaderCaptions;
                    }
                    
                    return _xmlParent;                    
                }

                return OwnerField.OwnerCollection.Grid.FooterCaptions;                
            }
            set 
            {
                _xmlParent = value; 
            }
        }

        int IXPathDataNavigableChild.ChildIndex
        {
            // Captions are found by FieldKey rather than by position, so asking for a child index
            // throws.
            get { throw new NotSupportedException(); }
        }
        #endregion IXPathDataNavigableChild methods
        #region IStateManager Methods
        protected override object SaveViewState()
        {
            // The state is a two-item list, base state first and Text second; LoadViewState reads
            // the same positions.
            ArrayList state = new ArrayList
            {
                base.SaveViewState(),
                this.Text
            };

            return state;
        }

        protected override void LoadViewState(object state)
        {
            ArrayList values = (ArrayList)state;

            base.LoadViewState(values[0]);
            // A null Text entry leaves the current Text unchanged instead of clearing it.
            if (values[1] != null)
            {
                this.Text = values[1] as string;
            }
        }

        #endregion IStateManager Methods
        
        #region _xmlParent

        private IXPathDataNavigableParent _xmlParent;

        #endregion _xmlParent
    }
    #endregion FieldCaption

    #region FieldCaptionCollection

    /// <summary>
    /// Presents one caption per field of a FieldCollection; subclasses choose the caption through
    /// GetItem and supply the XML node name.
    /// </summary>
    public abstract class FieldCaptionCollection : IXPathDataNavigableParent, IXPathDataNavigableObject, IXPathDataNavigableChild
    {
        public FieldCaptionCollection(FieldCollection fields)
        {
            this._fields = fields;
        }

        public FieldCollection Fields { get { return this._fields; } }
        /// <summary>
        /// Null when the fields' ControlMain is not a BaseGrid.
        /// </summary>
        protected BaseGrid Grid { get { return this.Fields.ControlMain as BaseGrid; } }
        public FieldCaption this[int index]
        {
            get { return this.GetItem(index); }
        }

        public int Count
        {
            // Equal to the number of fields, visible or not, because every field supplies a
            // caption.
            get { return this.Fields.Count; }
        }

        public int IndexOf(FieldCaption item)
        {
            // Linear search by reference; returns -1 when the caption is not in the collection.
            int itemIndex = -1;
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] == item)
                {
                    itemIndex = i;
                    break;
                }
            }

            return itemIndex;
        }

        #region XML relevant Methods

        protected internal Hashtable XmlAttributes
        {
            get
            {
                if (this._xmlAttributes == null)
                {
                    this._xmlAttributes = new Hashtable();
                }
                return this._xmlAttributes;
            }
        }

        private void GenerateAttributes(Hashtable attributes)
        {
            // Tests the field rather than the property so that building attributes never allocates
            // an empty table. Copied entries overwrite any entries with the same key already in
            // attributes.
            if (this._xmlAttributes != null)
            {
                foreach (object key in this.XmlAttributes.Keys)
                {
                    attributes[key] = this.XmlAttributes[key];
                }
            }
        }

        protected abstract string NodeName { get; }

        #endregion XML relevant Methods

        #region IXPathDataNavigableObject methods
        IXPathDataNavigable IXPathDataNavigableObject.Xml
        {
            get
            {
                // Built once and cached until Reset. Building it asks this collection and its
                // parent for first children and siblings, which moves the enumerators those
                // objects keep.
                if (this._xml == null)
                {
                    IXPathDataNavigableParent xmlParent = ((IXPathDataNavigableChild)this).Parent;
                    IXPathDataNavigableObject firstChild = ((IXPathDataNavigableParent)this).GetFirstChild()
                        as IXPathDataNavigableObject;
                    IXPathDataNavigableObject firstParentChild = xmlParent.GetFirstChild()
                         as IXPathDataNavigableObject;
                    IXPathDataNavigableObject nextSibling = xmlParent.GetNextSibling(this)
                        as IXPathDataNavigableObject;
                    IXPathDataNavigableObject prevSibling = xmlParent.GetPrevSibling(this)
                        as IXPathDataNavigableObject;

                    this._xml = new XPathDataNavigable(
                        this, this.NodeName, (IXPathDataNavigableObject)((IXPathDataNavigableChild)this).Parent,
                        firstChild, firstParentChild, nextSibling, prevSibling,
                        new XpathGenerateAttributes(this.GenerateAttributes)
                        );
                }
                return this._xml;
            }
        }

        void IXPathDataNavigableObject.Reset()
        {
            this._xml = null;
            this._visibleEnumerator = null;
        }
        #endregion IXPathDataNavigableObject

        #region IXPathDataNavigableParent methods
        private VisibleItemsEnumerator VisibleEnumerator
        {
            get
            {
                if (this._visibleEnumerator == null)
                {
                    // FieldCollection's GetEnumerator rewinds and returns the enumerator it
                    // caches. This position is therefore shared with the field collection's own
                    // navigation and with the other caption collection.
                    this._visibleEnumerator = ((IVisibleItemsEnumerable)this.Fields).GetEnumerator();
                }
                return this._visibleEnumerator;
            }
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetFirstChild()
        {
            IXPathDataNavigableChild firstChild = null;
            if (this.Count > 0)
            {
                // _isInvalid starts true, so the first call after construction invalidates the
                // enumerator instead of rewinding it. Nothing in this class sets the flag back to
                // true, so later calls only rewind.
                if (this._isInvalid)
                {
                    this.VisibleEnumerator.Invalidate();
                    this._isInvalid = false;
                }
                else
                {
                    this.VisibleEnumerator.Reset();
                }

                if (this.VisibleEnumerator.MoveNext())
                {
                    firstChild = this.VisibleEnumerator.Current as IXPathDataNavigableChild;
                }

                if (firstChild != null)
                {
                    // Maps the visible field to a caption by position: the result is the caption
                    // at the field's RenderIndex in this collection. For example, if the first
                    // visible field has RenderIndex 3, the header collection returns
                    // Fields[3].HeaderCaption.
                    firstChild = this[((ControlDataField)firstChild).RenderIndex];
                }
            }
            return firstChild;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetNextSibling(IXPathDataNavigableChild item)
        {
            IXPathDataNavigableChild nextSibling = null;

            // Expects the shared enumerator to sit on or before the item's owner field, as
            // GetFirstChild or the previous GetNextSibling leave it. When it is on that field, one
            // step gives the next visible field. Otherwise the loop scans forward without
            // rewinding and, if it finds the field, steps once past it. Reaching the end leaves
            // Current null, and the result is null.
            if (this.VisibleEnumerator.Current == ((FieldCaption)item).OwnerField)
            {
                this.VisibleEnumerator.MoveNext();
            }
            else
            {
                while (this.VisibleEnumerator.Current != ((FieldCaption)item).OwnerField && this.VisibleEnumerator.MoveNext()) ;
                if (this.VisibleEnumerator.Current != null)
                {
                    this.VisibleEnumerator.MoveNext();
                }
            }

            if (this.VisibleEnumerator.Current != null)
            {
                // The next visible field is again turned into the caption at its RenderIndex.
                nextSibling = this[((ControlDataField)this.VisibleEnumerator.Current).RenderIndex];
            }

            return nextSibling;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetPrevSibling(IXPathDataNavigableChild item)
        {
            // Rewinds and walks from the start, remembering the caption for each visible field
            // before the item's owner field. With visible fields A, B and C, an item belonging to
            // C gives B's caption and one belonging to A gives null. If the field is never met,
            // Current ends null and null is returned; otherwise the enumerator is left on the
            // item's field.
            this.VisibleEnumerator.Reset();
            IXPathDataNavigableChild prevSibling = null;
            while (this.VisibleEnumerator.MoveNext())
            {
                if (this.VisibleEnumerator.Current == ((FieldCaption)item).OwnerField)
                {
                    break;
                }

                prevSibling = this[((ControlDataField)this.VisibleEnumerator.Current).RenderIndex];
            }

            if (this.VisibleEnumerator.Current == null)
            {
                return null;
            }

            return prevSibling;
        }
        #endregion IXPathDataNavigableParent
        #region IXPathDataNavigableChild
        IXPathDataNavigableParent IXPathDataNavigableChild.Parent
        {
            get
            {
                // Falls back to the owning grid when no parent was set explicitly.
                if (this._xmlParent == null)
                {
                    return this.Grid;
                }
                return this._xmlParent;
            }
            set
            {
                this._xmlParent = value;
            }
        }

        int IXPathDataNavigableChild.ChildIndex
        {
            get { return -1; }
        }
        #endregion IXPathDataNavigableChild

        #region privates

        private FieldCollection _fields;
        private Hashtable _xmlAttributes;
        private IXPathDataNavigable _xml;
        private VisibleItemsEnumerator _visibleEnumerator;
        /// <summary>
        /// True at construction, so the first GetFirstChild invalidates the enumerator rather than
        /// rewinding it.
        /// </summary>
        private bool _isInvalid = true;
        private IXPathDataNavigableParent _xmlParent;

        #endregion privates
        #region abstracts
        protected abstract FieldCaption GetItem(int index);
        #endregion abstracts
    }
    public class HeaderCaptionCollection : FieldCaptionCollection
    {
        public HeaderCaptionCollection(FieldCollection fields) : base(fields) { }
        /// <summary>
        /// Node names under which the header and footer caption collections appear in the XPath
        /// view.
        /// </summary>
        protected override string NodeName { get { return "Header"; } }
        protected override FieldCaption GetItem(int index)
        {
            // With FieldCollection's own indexer, an out-of-range index yields a null field, and
            // reading HeaderCaption from it throws NullReferenceException.
            return this.Fields[index].HeaderCaption;
        }
    }
    public class FooterCaptionCollection : FieldCaptionCollection
    {
        public FooterCaptionCollection(FieldCollection fields) : base(fields) { }
        protected override string NodeName { get { return "Footer"; } }
        protected override FieldCaption GetItem(int index)
        {
            return this.Fields[index].FooterCaption;
        }
    }

    #endregion FieldCaptionCollection
}
