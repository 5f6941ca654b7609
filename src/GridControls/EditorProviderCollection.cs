using System;
using System.Collections.Generic;
using System.ComponentModel;

using Infragistics.Web.UI.Framework;
using System.Reflection;
using Infragistics.Web.UI.Framework.Persistence;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// A base class for collections of editor providers.
	/// </summary>
	[ElementType(typeof(EditorProviderBase))]
	public class EditorProviderCollection : ObjectCollection, ISupportPersistence
	{
		#region Vars

		private WebDataGrid _grid = null;
        #endregion // Vars

        #region Ctor

		/// <summary>
        /// Initializes a new instance of the EditorProviderCollection class.
		/// </summary>
		public EditorProviderCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EditorProviderCollection"/> class.
        /// </summary>
		/// <param name="grid">The grid that owns the collection.</param>
		public EditorProviderCollection(WebDataGrid grid)
        {
			this._grid = grid;
        }
        #endregion // Ctor

		#region Grid
		internal WebDataGrid Grid
		{
			get { return _grid; }
        }
        #endregion // Grid

        #region Add
        /// <summary>
		/// Adds a new editor provider to the collection.
        /// </summary>
		/// <param name="item">An <see cref="EditorProviderBase"/> instance.</param>
		/// <returns>The index of the item that was added.</returns>
		public virtual int Add(EditorProviderBase item)
        {
			// Tracking must start before OnAddedToCollection, so that changes made while the
			// editor is attached are recorded.
			int rv = base.InternalAdd(item);

            if (((IStateManager)this).IsTrackingViewState)
                ((IStateManager)item).TrackViewState();

			((ICollectionObject)item).OnAddedToCollection(this);
			return rv;
        }
        #endregion // Add

        #region Indexer
        /// <summary>
		/// Returns the provider at the specified index.
        /// </summary>
		/// <param name="index">The index of the provider.</param>
		/// <returns>The <see cref="EditorProviderBase"/> at the specified index.</returns>
		public virtual EditorProviderBase this[int index]
        {
			get
			{
				// An index out of range returns null instead of throwing.
				if (index >= this.Count || index < 0)
                    return null;

				return (EditorProviderBase)base.List[index];
            }
        }
		#endregion // Indexer

		#region Indexer(string)

		/// <summary>
		/// Returns the provider with the specified id.
		/// </summary>
        /// <param name="id">The ID of the provider to return.</param>
        /// <returns>The <see cref="EditorProviderBase"/> instance with the specified id.</returns>
        public virtual EditorProviderBase this[string id]
        {
            get
            {
                foreach (EditorProviderBase provider in this)
                {
                    // Returns the first match by exact, case-sensitive ID; duplicate IDs hide the
                    // later providers.
                    if (provider.ID == id)
                        return provider;
                }

                return null;
            }
        }
		#endregion // Indexer(string)

		#region CreateCollectionObject

        #region CreateCollectionObject(string objectType)

		/// <summary>
        /// This method is used by the parser to create objects via the parser and automatically add 
        /// them to the collection during design time
        /// </summary>
        /// <param name="objectType">
        /// A string containing the fully-qualified type name of the object to create, 
        /// with '~' in place of '.'.
        /// </param>
        /// <returns>
        /// The created <see cref="ICollectionObject"/>.
        /// </returns>
        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {
            // Reverses the '~' encoding from GetObjectType.
            objectType = objectType.Replace('~', '.');
            // Type.GetType without an assembly name finds only types in the calling assembly or
            // mscorlib.
            Type type = Type.GetType(objectType);
            if ( type == null )
                throw new NotSupportedException();

			return Activator.CreateInstance(type) as ICollectionObject;
        } 
        #endregion // CreateCollectionObject(string objectType)

		#endregion // CreateCollectionObject

		#region GetProviderIdById

		/// <summary>
		/// Returns the <see cref="EditorProviderBase"/> instance with the specified id.
		/// </summary>
		/// <param name="id">The <see cref="EditorProviderBase.ID"/> of the editor you need a reference to.</param>
		/// <returns>The provider with the specified id, or null if none exists.</returns>
		public EditorProviderBase GetProviderById(string id)
		{
			foreach ( EditorProviderBase provider in this )
			{
				if ( provider.ID == id )
					return provider;
			}

			return null;
		}

		#endregion GetProviderIdById

		#region ToString

		/// <summary>
		/// Returns an empty string.
        /// </summary>
		/// <returns>An empty string.</returns>
		public override string ToString()
        {
			return string.Empty;
        }
        #endregion // ToString

		#region ISupportPersistence Members

        #region SaveSettings

        /// <summary>
        /// Saves the current settings of the collection to the specified <see cref="ControlData"/> instance.
        /// </summary>
        /// <returns>A <see cref="ControlData"/> instance containing the persisted information.</returns>
        /// <seealso cref="LoadSettings"/>
        /// <seealso cref="WebDataGrid.SaveSettings"/>
        /// <seealso cref="WebDataGrid.LoadSettings"/>
        /// <seealso cref="Persistence.PersistenceManager.SaveControl"/>
        /// <seealso cref="Persistence.PersistenceManager.LoadControl"/>
        public ControlData SaveSettings()
        {
            PersistenceManager manager = PersistenceManager.GetInstance();
            ControlData data = new ControlData();
            // Fixed id for the collection itself; each child is keyed by its provider ID.
            data.ControlId = "EditorProviders";
            data.ControlTypeName = this.GetType().FullName;

            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this);
            foreach (PropertyDescriptor prop in props)
            {
                PropertyData propData;
                propData = manager.SaveProperty(this, prop);

                if (propData != null)
                    data.Properties.Add(propData);
            }

            foreach (object item in this)
            {
                if (item != null)
                {
                    // The provider ID is the key LoadSettings uses to match a saved provider to an
                    // existing one.
                    string key = (item as EditorProviderBase).ID;
                    ControlData items = manager.SaveControl(item, key);
                    if (items != null)
                        data.ChildControls.Add(items);
                }
            }

            return data;
        }

        #endregion //SaveSettings

        #region LoadSettings

        /// <summary>
        /// Loads the specified control setttings into the collection.
        /// </summary>
        /// <param name="data">The control data that was returned from a call to <see cref="SaveSettings"/>.</param>
        /// <seealso cref="SaveSettings"/>
        /// <seealso cref="WebDataGrid.LoadSettings"/>
        /// <seealso cref="WebDataGrid.SaveSettings"/>
        /// <seealso cref="Persistence.PersistenceManager.SaveControl"/>
        /// <seealso cref="Persistence.PersistenceManager.LoadControl"/>
        public void LoadSettings(ControlData data)
        {
            PersistenceManager manager = PersistenceManager.GetInstance();
            // Grid must be set; a collection built without a grid fails here.
            this.Grid._editorProvidersWerePersisted = true;

            foreach (ControlData saved in data.ChildControls)
            {
                string providerId = saved.ControlId;
                string typeName = saved.ControlTypeName;

				// Saved providers update existing ones that have the same ID; unknown IDs are
				// created from the saved type name.
				EditorProviderBase existingProvider = this.GetProviderById(providerId);
                if (existingProvider == null)
                {
					object obj = null;

					try
					{
						// A type name that cannot be resolved or built is skipped without an
						// error.
						obj = Activator.CreateInstance(Type.GetType(typeName));
					}
					catch
					{
						obj = null;
					}

                    if (obj != null)
                    {
                        try
                        {
							existingProvider = (EditorProviderBase)obj;
							// The ID is set before loading and adding, so the provider is keyed
							// correctly when it joins the collection.
							existingProvider.ID = providerId;
                            manager.LoadControl(existingProvider, saved);
							this.Add(existingProvider);
                        }
                        catch
                        {
							// Any failure during load or add drops that provider and moves on to
							// the next.
							existingProvider = null;
                        }
                    }
                }
                else
                {
                    manager.LoadControl(existingProvider, saved);
                }
            }
        }

        #endregion //LoadSettings

        #endregion ISupportPersistence Members
    }
}
