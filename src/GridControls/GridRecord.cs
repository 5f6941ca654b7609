/*
 * Represents one grid row, keeping its CSS class and height as state values under short keys while
 * its Tag lives in a hashtable on the owning GridRecordCollection, keyed by the row's ID pair key
 * string. Its cells come from a GridRecordItemCollection that starts tracking view state as soon
 * as it is created. At render time GenerateAttributes adds the row's render position, that
 * position shifted by the behaviors' record offset, a combined class list, an optional height
 * style and the serialized Tag to the attributes the base class produced.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.UI;
using Infragistics.Web.UI.GridControls;
using Infragistics.Web.UI.Framework;
using System.Drawing.Design;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Security.Permissions;
using System.Text;
using Infragistics.Web.UI.Framework.Data;
namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Class that represents a 'row' in the WebDataGrid.
    /// </summary>
    public class GridRecord : ControlDataRecord
    {
        #region Member Variables

        private const string CssClassProp = "GR0";
        private const string HeightProp   = "GR1";
        private const string TagProp      = "GR2";

        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the GridRecord class.
        /// </summary>
        public GridRecord()
        {
        }

        /// <summary>
        /// Create the collection.
        /// </summary>
        protected override ControlDataItemCollection CreateControlDataItemCollection()
        {
            // Tracking starts right away so that changes made to the cells after creation are
            // recorded in view state.
            GridRecordItemCollection items = new GridRecordItemCollection(this);
            ((IStateManager)items).TrackViewState();

            return items;
        }

        #endregion //Constructor

        #region Public Properties

        #region Items

        /// <summary>
        /// Gets the items.
        /// </summary>
        public GridRecordItemCollection Items
        {
            get
            {
                return base.Items as GridRecordItemCollection;
            }
        }

        #endregion //Items

        #region CssClass

        /// <summary>
        /// Gets/sets a css class for the object.
        /// </summary>
        [DefaultValue("")]
        public string CssClass
        {
            get
            {
                return GetValue<string>(CssClassProp, string.Empty);
            }
            set
            {
                // Each setter stores the value first and then calls NotifyPropertyChange, so the
                // notification sees the new value; Height follows the same order.
                SetValue(CssClassProp, value);
                this.NotifyPropertyChange();
            }
        }

        #endregion //CssClass

        #region Height

        /// <summary>
        /// Gets/sets the height of the object.
        /// </summary>
        [DefaultValue(typeof(Unit), "Empty")]
        public Unit Height
        {
            get
            {
                return GetValue<Unit>(HeightProp, Unit.Empty);
            }
            set
            {
                this.SetValue(HeightProp, value);
                this.NotifyPropertyChange();
            }
        }

        #endregion //Height

        #region Tag

        /// <summary>
        /// A custom object that allows the developer to identify this row object.
        /// </summary>
        public object Tag
        {
            get
            {
                // Owner is cast directly, so a record with no owner throws a null dereference and
                // one owned by another collection type throws an invalid cast; records with the
                // same key string share one tag.
                return ((GridRecordCollection)Owner).Tags[this.IDPair.KeyString];
            }
            set
            {
                ((GridRecordCollection)Owner).Tags[this.IDPair.KeyString] = value;
            }
        }

        #endregion

        #endregion //Public Properties

        #region Overrides

        /// <summary>
        /// Sets up property data for rendering by the base class.
        /// </summary>
        /// <param name="attributes">A hashtable to store the attributes in.</param>
        protected override void GenerateAttributes(Hashtable attributes)
        {
            base.GenerateAttributes(attributes);

            WebDataGrid grid = this.ControlMain as WebDataGrid;

            int adr = this.RenderIndex;

            // For example, RenderIndex 3 with a record offset of 20 gives adr "3" and idx "23".
            attributes["adr"] = adr.ToString();

            int idx = adr;
            idx += grid.BehaviorsInternal.GetRecordOffsetIndex(grid.BehaviorsInternal);

            attributes["idx"] = idx.ToString();

            StringBuilder cssBuilder = new StringBuilder();

            // Whatever class the base already produced comes first, and each later class is
            // appended with a single space separator.
            if (attributes.ContainsKey("class"))
            {
                cssBuilder.Append(attributes["class"]);
            }

            

            // this class is always added at the base
            if (adr % 2 == 1)
            {
                if (cssBuilder.Length > 0) cssBuilder.Append(" ");
                // Only odd render positions get the alternate item class, resolved from the
                // AltItem role and the grid's AltItemCssClass; adr 0 gets none and adr 3 gets it.
                cssBuilder.Append(grid.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.AltItem, grid.AltItemCssClass ));
            }
            

            if (this.CssClass.Length > 0)
            {
                if (cssBuilder.Length > 0) cssBuilder.Append(" ");
                cssBuilder.Append(this.CssClass);
            }

            // The class attribute is set only when something was collected, so no empty class is
            // emitted.
            if (cssBuilder.Length > 0)
            {
                attributes["class"] = cssBuilder.ToString();
            }

            // build the style property if necessary
            StringBuilder styleBuilder = new StringBuilder();

            // An empty Height leaves out the style attribute; a height of 20 pixels yields
            // "height:20px;".
            if (!this.Height.IsEmpty)
            {
                styleBuilder.Append("height:");
                styleBuilder.Append(this.Height.ToString());
                styleBuilder.Append(";");
            }

            if (styleBuilder.Length > 0)
            {
                attributes["style"] = styleBuilder.ToString();
            }

            if (this.Tag != null)
            {
                // The Tag is turned into JSON by the grid's shared serializer, and every colon in
                // that text is then replaced with ColonSubs.
                attributes["tag"] = BaseGrid.JavaScriptSerializer.Serialize(this.Tag).Replace(":", ColonSubs);
            }

        }

        #endregion //Overrides
    }
}
