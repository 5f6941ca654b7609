using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// A collection of GridRecordItem objects.
	/// </summary>
    public class GridRecordItemCollection : ControlDataItemCollection
    {
        #region Private Members

        private TemplateControlRender _tmlRender;
		#endregion // Private Members

		#region Constructor
		/// <summary>
        /// Initializes a new instance of the <see cref="GridRecordItemCollection" /> class.
		/// </summary>
        public GridRecordItemCollection(GridRecord record)
            : base(record)
        {
            
        }
        #endregion //Constructor

        #region Base Overrides

        protected override ControlDataItem CreateControlDataItem(int index)
        {
            // Assumes the grid's Fields collection has an entry at index.
            GridField column = this.Grid.Fields[index] as GridField;

            // Check for UnboundCheckBoxField first
            if (column is UnboundCheckBoxField)
                return new UnboundCheckBoxGridRecordItem(this);
            if (column is UnboundField)
                return new UnboundGridRecordItem(this);
            else
                return new GridRecordItem(this);
        }

        #endregion // Base Overrides

        internal TemplateControlRender TemplateRender
        {
            get
            {
                if (this._tmlRender == null)
                {
                    this._tmlRender = new TemplateControlRender();
                }

                return this._tmlRender;
            }
        }

		#region Index Access		
		/// <summary>
		/// Gets a <see cref="GridRecordItem"/> from the collection.
		/// </summary>
		public GridRecordItem this[int index]
		{
			get
			{
                return base[index] as GridRecordItem;
			}
		} 

		/// <summary>
		/// Gets a <see cref="GridRecordItem"/> from the collection given its <see cref="GridField.Key" /> property.
		/// </summary>
		public GridRecordItem FindItemByKey(string columnKey)
		{
			// This is a linear scan that returns the first cell whose column Key matches, or null;
			// the comparison is case-sensitive.
			for (int i = 0; i < this.Count; i++)
			{
				GridRecordItem cell = this[i];
				if (cell.Column.Key == columnKey)
					return cell;
			}
			return null;
		}
		#endregion //Index Access
	}
}
