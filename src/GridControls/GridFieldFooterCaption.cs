using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;
namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Represents a <see cref="FieldCaption"/> for a footer.
    /// </summary>
    public class GridFieldFooterCaption : GridFieldCaption
    {
        /// <summary>
        /// Storage key for the ColSpan value in the property bag.
        /// </summary>
        private const string COLSPANID = "GFFC0";
        
        /// <summary>
        /// Initializes a new instance of the <see cref="GridFieldFooterCaption"/> class.
        /// </summary>
        public GridFieldFooterCaption()
            : base()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GridFieldFooterCaption"/> class.
        /// </summary>
        /// <param name="ownerField">The owner field.</param>
        public GridFieldFooterCaption(ControlDataField ownerField)
            : base(ownerField)
        {
        }
        /// <summary>
        /// Merges this caption with the next SkipCaption number of captions.
        /// Accepted values are 1..20.
        /// A value of 1 will prevent rendering the caption of the next field.
        /// A value of 2 will span the caption of the next field as well as the current field.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue(1)]
        [LocalizedDescription("WDG_GFFC_P_ColSpan")]
        public int ColSpan
        {
            get
            {
                return GetValue<int>(COLSPANID, 1);
            }
            set
            {
                if (value == this.ColSpan)
                {
                    return;
                }

                // When the ColSpan is greater than 1, add the current field's footer to the multiColFooter collection
                // When the ColSpan is 1 or less, remove the current field's footer from the multiColFooter collection
                if (this.Grid != null && value <= 1 && this.ColSpan > 1)
                {
                    if (this.Grid.MultiColFootersHash.ContainsKey(this.OwnerField.Key))
                        this.Grid.MultiColFootersHash.Remove(this.OwnerField.Key);
                }
                else if (this.Grid != null && value > 1 && this.ColSpan <= 1 && !this.Grid.MultiColFootersHash.ContainsKey(this.OwnerField.Key))
                    this.Grid.MultiColFootersHash.Add(this.OwnerField.Key, true);

                // The value is stored before the copies are updated, so the equality check at the
                // start of the setter stops the recursive set on this same field from looping.
                SetValue(COLSPANID, value);


                if (this.Grid != null)
                {
                    ControlDataField field = null;

                    // The span is copied to the internal column and to the Fields entry with the
                    // same key, so every copy of the column renders the same footer.
                    if (this.Grid.HasColumnsInternal && Grid.ColumnsContains(this.OwnerField as GridField))
                    {
                        field = this.Grid.FindInternalColumn(this.OwnerField.Key);

                        if (field != null)
                        {
                            ((GridField)field).Footer.ColSpan = value;
                        }

                        field = this.Grid.Fields.FromKey(this.OwnerField.Key);

                        if (field != null)
                        {
                            ((GridField)field).Footer.ColSpan = value;
                        }
                    }
                    else
                    {
                        if (this.Grid.Columns.Contains(this.OwnerField))
                        {
                            field = this.Grid.Fields.FromKey(this.OwnerField.Key);

                            if (field != null)
                            {
                                ((GridField)field).Footer.ColSpan = value;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets the colSpan attribute to be added to the xml.
        /// </summary>
        internal int ColSpanResolved
        {
            get
            {
                

                // A colSpan already placed in the XML attributes wins over recalculating it.
                if (XmlAttributes != null && XmlAttributes.ContainsKey("colSpan"))
                {
                    return  int.Parse(XmlAttributes["colSpan"] as string);
                }

                // Walks forward from the owner's resolved visible index. Only visible neighbors
                // that the OnGeneratingFooterAttributes event allows to be skipped count toward
                // the span, and the walk stops early on the first refusal. Example: with ColSpan 3
                // and the next three fields being visible, hidden, visible, the result is 3 and
                // three neighbors are marked skipped.
                GridField field = this.Grid.Fields.FromKey(this.FieldKey) as GridField;

                int index = field.VisibleIndexResolved;
                GridField nextField = this.Grid.Fields.FromVisibleIndex(++index) as GridField;
                int skipCount = 1;
                bool shouldSkip = true;


                while (skipCount < this.ColSpan && nextField != null && shouldSkip != false)
                {
                    shouldSkip = this.Grid.BehaviorEvents.OnGeneratingFooterAttributes(this, nextField.Footer);
                    
                    // Neighbors are marked as skipped only when this caption is itself visible and
                    // not already skipped, so a merged caption does not absorb further captions.
                    if (!this.XmlAttributes.ContainsKey("skipCaption") && !this.OwnerField.Hidden)
                    {
                        if (shouldSkip)
                        {
                            nextField.Footer.XmlAttributes["skipCaption"] = (!nextField.Hidden) ? ((int)CaptionVisibility.Skipped).ToString()
                                                 : ((int)CaptionVisibility.SkippedAndHidden).ToString();
                        }
                    }

                    if (nextField != null && !nextField.Hidden)
                    {
                        if (shouldSkip)
                        {
                            skipCount++;
                        }
                    }

                    nextField = this.Grid.Fields.FromVisibleIndex(++index) as GridField;
                }

                return skipCount;
            }
        }
        
        /// <summary>
        /// Generates the HTML attributes for the given data bucket.
        /// </summary>
        /// <param name="attributes">The HTML attributes to the xml.</param>
        protected override void GenerateAttributes(Hashtable attributes)
        {

            // It is possible to change the ColSpan and therefore we need to reapply the attributes.
            base.GenerateAttributes(attributes);


            // This is the same walk as ColSpanResolved but over sibling XML nodes. The next !=
            // this.XML check stops it if the sibling chain wraps back around to this node.
            if (this.ColSpan > 1)
            {
                XPathDataNavigable next = this.XML.GetNextSibling() as XPathDataNavigable;
                int skipCount = 1;
                bool shouldSkip = true;

                while (skipCount < this.ColSpan && next != null && next != this.XML && shouldSkip != false)
                {
                    shouldSkip = this.Grid.BehaviorEvents.OnGeneratingFooterAttributes(this, (GridFieldFooterCaption)next.Owner);


                    if (!attributes.ContainsKey("skipCaption") && !this.OwnerField.Hidden)
                    {
                        if (shouldSkip)
                        {
                            ((GridFieldFooterCaption)next.Owner).XmlAttributes["skipCaption"] =
                                                 (!((GridFieldFooterCaption)next.Owner).OwnerField.Hidden) ? ((int)CaptionVisibility.Skipped).ToString()
                                                 : ((int)CaptionVisibility.SkippedAndHidden).ToString();
                        }
                    }

                    if (next != null && !((GridFieldFooterCaption)next.Owner).OwnerField.Hidden)
                    {
                        if (shouldSkip)
                        {
                            skipCount++;
                        }
                    }

                    next = next.GetNextSibling() as XPathDataNavigable;
                }

                // A caption that is itself skipped writes no colSpan.
                if (!attributes.ContainsKey("skipCaption"))
                {
                    attributes["colSpan"] = skipCount.ToString();
                }
            }

        }
        /// <summary>
        /// Copies from the properties of this grid field's caption to the target caption.
        /// </summary>
        /// <param name="caption">The target caption to copy from.</param>
        public override void CopyPropertiesTo(FieldCaption caption)
        {
            base.CopyPropertiesTo(caption);

            GridFieldFooterCaption footerCaption = caption as GridFieldFooterCaption;

            if (footerCaption != null)
            {
                // ColSpan is assigned through the setter, so the target's grid entries and
                // footer-span hash are updated as well.
                footerCaption.ColSpan = this.ColSpan;
            }
        }

        /// <summary>
        /// This enumerator is used to determine whether to render 
        /// a caption that is a shown above a cell with a closing 
        /// tag or an abbr attribute that hides the caption.
        /// </summary>
        private enum CaptionVisibility : int
        {
            /// <summary>
            /// The caption above the cell is rendered.
            /// </summary>
            Shown,
            /// <summary>
            /// The caption above the cell is skipped and hidden with the abbr attribute.
            /// </summary>
            SkippedAndHidden,
            /// <summary>
            /// The caption above the cell is skipped and 
            /// the caption is not rendered at all.
            /// </summary>
            Skipped
        }
    }



}
