using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    #region ContainerGridRecordCollection
    public class ContainerGridRecordCollection : GridRecordCollection
    {
        #region  Base class overrides
        /// <summary>
        ///Gets a Control-parented GridRecord that is the correct type for the Control.  
        ///Should only be used by the ContainerGridRecord
        /// </summary>
        /// <returns>A GridRecord with a -1 index, whose owning collection has not been defined.</returns>
        public override ControlDataRecord CreateRecord()
        {
            ContainerGridRecord ctrlRecord = this.Grid.CreateRecord() as ContainerGridRecord;
            if (((IStateManager)this).IsTrackingViewState) ((IStateManager)ctrlRecord).TrackViewState();
            ctrlRecord.ControlMain = this.ControlMain;
            ((CollectionUIObject)ctrlRecord).Owner = this;
            return ctrlRecord;
        }
        #endregion // Base class overrides

        #region Properties
        public new ContainerGridRecord this[int index]
        {
            get { return this.GetItem(index) as ContainerGridRecord; }
        }

        protected ContainerGrid Grid
        {
            get
            {
                return (ContainerGrid)this.ControlMain;
            }
        }

        public new ContainerGridRecord FromKey(object[] dataKey)
        {
            return base.FromKey(dataKey) as ContainerGridRecord;
        }

        public new ContainerGridRecord FromIDPair(IDPair idPair)
        {
            return base.FromIDPair(idPair) as ContainerGridRecord;
        }

        /// <summary>
        /// Gets the ContainerGrid associated with this collection.
        /// </summary>
        public new ContainerGrid ControlMain
        {
            get { return (ContainerGrid)base.ControlMain; }
        }

        #endregion // Properties

		#region Base class overrides

		/// <summary>
		/// Child islands are cleared from every record. Templates are cleared only when the grid
		/// has a data source and template columns.
		/// </summary>
		protected override void ClearChildControls()
		{
            bool contTemplates = (Grid != null && this.Grid.HasDataSource && this.Grid.Columns.HasItemTemplates);

			//loop through each record
			//- if it has any childIslands clear it, and clear templates from the record as well
			for (int i = 0; i < this.InnerList.Count; i++)
			{
				ContainerGridRecord rec = this.InnerList[i] as ContainerGridRecord;
				if (rec != null)
				{
					if (rec.HasRowIslands)
					{
						rec.RowIslands.Clear();
					}
					if (contTemplates)
					{
						this.ClearTemplates(rec);
					}
				}
			}
		}

        #endregion //Base class overrides
    
	}
    #endregion //ContainerGridRecordCollection
}
