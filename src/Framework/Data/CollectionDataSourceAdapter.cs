using System.Web.UI;
using System.Collections;
using System.Collections.Generic;
using Infragistics;
using System.Web.UI.WebControls;


namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Represents an adapter for client binding to a <see cref="ICollection"/> object.
    /// </summary>
    public class CollectionDataSourceAdapter : EnumerableDataSourceAdapter
    {
        /// <summary>
        /// Initializes a new instance of <see cref="CollectionDataSourceAdapter"/> class using default constructor.
        /// </summary>
        public CollectionDataSourceAdapter()
        { 
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CollectionDataSourceAdapter"/> class.
        /// </summary>
        /// <param name="owner">An object that exposes the current <see cref="CollectionDataSourceAdapter"/> instance.</param>
        /// <param name="source">The wrapped collection.</param>
        /// <param name="enableDataSum">A value that indicates whether data summarization is enabled.</param>
        public CollectionDataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum)
            : base(owner, source, enableDataSum)
        {
        }

        #region Properties
        /// <summary>
        /// Gets or sets the wrapped collection.
        /// </summary>
        public virtual ICollection Source
        {
            get { return base.Source as ICollection; }
            set { base.Source = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets number of rows in the underlying collection.
        /// </summary>
        /// <returns></returns>
        public override int GetRecordCount()
        {
            // Records.Count is used when filtering or when there is no source. If Source is null
            // and Records is also null, the fallthrough throws.
            if (Source == null || this.FilterRecord != null)
            {
                if (Records != null)
                {
                    return Records.Count;
                }
            }

            // ICollection.Count is taken directly, so no cache is used and nothing is enumerated.
            return Source.Count;
        }
        #endregion
    }
}
