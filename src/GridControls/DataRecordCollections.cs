using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.Xml.XPath;
namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Defines an id pair, which associates an item's index and its key or keys.
    /// </summary>
    public class IDPair : Dictionary<string, object>, IStateManager
    {
        /// <summary>
        /// Create a new ID pair.
        /// </summary>
        /// <param name="key">An array containing the value of the data key in the collection (e.g. the CustomerID field)</param>
        /// <param name="index">The index of the item in its parent collection.</param>
        public IDPair( object[] key, int index )
        {
            this["key"] = key;
            this["index"] = index;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:IDPair"/> class based on the passed in dictionary, which is how the client stores the object.
        /// Used for deserializing a JSON object (Ajax Callback) into our object model.
        /// </summary>
        /// <param name="rawIDPair">The raw ID pair.</param>
        public IDPair( Dictionary<string, object> rawIDPair )
        {
            this["key"] = rawIDPair["key"];
            this["index"] = rawIDPair["index"];

            // A raw pair from the client can have no key array, which leaves Key null; nothing is
            // converted then.
            if (Key == null)
                return;
            for (int i = 0; i < Key.Length; i++)
            {
                // Dates deserialized from the client are shifted to server local time before they
                // are used as keys.
                if (Key[i] is DateTime)
                    Key[i] = ((DateTime)Key[i]).ToLocalTime();
            }
        }

        /// <summary>
        /// Get or sets the value of an item in the collection of data records. (e.g. the CustomerID field).
        /// </summary>
        public object[] Key
        {
            get
            {
                return this["key"] as object[];
            }
            set
            {
                this["key"] = value;
            }
        }

        /// <summary>
        /// Gets the key values concatenated into a single string, or the index when there is no key.
        /// </summary>
        internal string KeyString
        {
            get
            {
                // With no key values the index stands in as the identity, for example "3".
                if (this.Key == null || this.Key.Length == 0)
                    return this.Index.ToString();
                
                string ret = String.Empty;
                if (Key != null)
                {
                    foreach (object key in this.Key)
                    {
                        // Key values are joined with no separator, so keys {"1","23"} and
                        // {"12","3"} both give "123". A null key element throws here.
                        ret += key.ToString();
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Gets or sets the index of the item in its parent collection.
        /// </summary>
        public int Index
        {
            get
            {
                // The unboxing cast throws if the stored index is missing or is not a boxed int.
                return (int)this["index"];
            }
            set
            {
                this["index"] = value;
            }
        }

        /// <summary>
        /// Gets whether the view state has been tracked.
        /// </summary>
        bool IStateManager.IsTrackingViewState
        {
            // Always reports tracking and ignores TrackViewState, so the pair is always treated as
            // tracked.
            get { return true; }
        }

        /// <summary>
        /// Loads the view state.
        /// </summary>
        /// <param name="state">The state.</param>
        void IStateManager.LoadViewState( object state )
        {
            if ( state != null )
            {
                ArrayList stateBag = (ArrayList)state;
                if ( stateBag != null )
                {
                    if ( stateBag[0] != null )
                    {
                        this.Key = (object[])stateBag[0];
                    }
                    if ( stateBag[1] != null )
                    {
                        this.Index = (int)stateBag[1];
                    }
                }
            }
        }

        /// <summary>
        /// Saves the view state.
        /// </summary>
        /// <returns></returns>
        object IStateManager.SaveViewState()
        {
            // State is [key array, index], the same order LoadViewState reads.
            return new ArrayList() { this.Key, this.Index };
        }

        /// <summary>
        /// Sets the state to tracking.
        /// </summary>
        void IStateManager.TrackViewState()
        { }
    }
   
    /// <summary>
    /// Defines an id pair for a collection, which pairs the id pair of the collection with the id pair of an item in that collection.
    /// </summary>
    public class ItemIDPair : Dictionary<string, object>, IStateManager
    {
        /// <summary>
        /// Initializes a new instance of the ItemIDPair class.
        /// </summary>
        public ItemIDPair()
        { }

        /// <summary>
        /// Initializes a new instance of the ItemIDPair class.
        /// </summary>
        /// <param name="recordIDPair">Holds the id of the record.</param>
        /// <param name="fieldIDPair">Holds the id of the field.</param>
        public ItemIDPair( IDPair recordIDPair, IDPair fieldIDPair )
        {
            this["rowIDPair"] = recordIDPair;
            this["columnIDPair"] = fieldIDPair;
        }

        /// <summary>
        /// Initializes a new instance of the ItemIDPair class based on the passed in dictionary, which is how the client stores the object.
        /// Used for deserializing a JSON object (Ajax Callback) into our object model.
        /// </summary>
        public ItemIDPair(Dictionary<string, object> rawIDPair )
        {
            this["rowIDPair"] = rawIDPair["rowIDPair"];
            this["columnIDPair"] = rawIDPair["columnIDPair"];
        }

        /// <summary>
        /// Gets or sets the ID pair of the record.
        /// </summary>
        public IDPair RecordIDPair
        {
            get
            {
                // For a pair built from client JSON the entry is still a raw dictionary, so it is
                // wrapped on first access and cached. Later changes to the dictionary entry are
                // not seen through the cache.
                if ( this._recordIDPair == null )
                {
                    // we gotta pull the object out of the dictionary
                    this._recordIDPair = new IDPair( this["rowIDPair"] as Dictionary<string, object> );
                }
                return this._recordIDPair;
            }
            set
            {
                this._recordIDPair = value;
                this["rowIDPair"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the ID pair of the field.
        /// </summary>
        public IDPair FieldIDPair
        {
            get
            {
                if ( this._fieldIDPair == null )
                {
                    // we gotta pull the object out of the dictionary 
                    this._fieldIDPair = new IDPair( this["columnIDPair"] as Dictionary<string, object> );
                }
                return this._fieldIDPair;
            }
            set
            {
                this._fieldIDPair = value; 
                this["columnIDPair"] = value;
            }
        }

        private IDPair _recordIDPair;

        private IDPair _fieldIDPair;

        /// <summary>
        /// Gets whether the view state has been tracked.
        /// </summary>
        bool IStateManager.IsTrackingViewState
        {
            get { return true; }
        }

        /// <summary>
        /// Loads the view state.
        /// </summary>
        /// <param name="state">The state.</param>
        void IStateManager.LoadViewState( object state )
        {
            if ( state != null )
            {
                ArrayList stateBag = (ArrayList)state;
                if ( stateBag != null )
                {
                    if ( stateBag[0] != null )
                    {
                        // A placeholder pair with an empty key and index -1 is filled from the
                        // saved state.
                        IDPair pair = new IDPair( new object[] { }, -1 );
                        ((IStateManager)pair).LoadViewState( stateBag[0] );
                        this.RecordIDPair = pair;
                    }
                    else
                        this.RecordIDPair = null;

                    if ( stateBag[1] != null )
                    {
                        IDPair pair = new IDPair( new object[] { }, -1 );
                        ((IStateManager)pair).LoadViewState( stateBag[1] );
                        this.FieldIDPair = pair;
                    }
                    else
                        this.FieldIDPair = null; 
                }
            }
        }

        /// <summary>
        /// Saves the view state.
        /// </summary>
        /// <returns></returns>
        object IStateManager.SaveViewState()
        {
            
            // Both the record and the field pair must be present; a null pair throws here even
            // though LoadViewState accepts nulls.
            return new ArrayList() { ((IStateManager)this.RecordIDPair).SaveViewState(), ((IStateManager)this.FieldIDPair).SaveViewState() };
        }

        /// <summary>
        /// Sets the state to tracking.
        /// </summary>
        void IStateManager.TrackViewState()
        { }
    }

    /// <summary>
    /// A list of Pair classes that consist of a collection id and an itemTemplateID
    /// </summary>
    public class ItemTemplateMap : List<Pair>
    {
        /// <summary>
        /// Inserts a template instance into the collection
        /// </summary>
        /// <param name="idPair">The idPair of the item associated with the template.</param>
        /// <param name="templateId">The id of the template.</param>
        public void Add( ItemIDPair idPair, string templateId )
        {
            this.Add( new Pair( idPair, templateId ) );
        }

        /// <summary>
        /// Removes the template with the idPair passed.
        /// </summary>
        /// <param name="idPair">The idPair.</param>
        /// <returns></returns>
        public bool Remove( ItemIDPair idPair )
        {
            
            for(int x = 0; x < this.Count; x++)
            {
                Pair p = this[x];
                ItemIDPair thisPair = p.First as ItemIDPair;

                // Pairs are matched by reference, so an equal but separately built ItemIDPair is
                // not found. Only the first match is removed.
                if (thisPair == idPair)
                {
                    this.RemoveAt(x);
                    return true;

                }
            }
            return false;           
        }

        /// <summary>
        /// Finds the template id based on the idPair.
        /// </summary>
        /// <param name="idPair">The idPair.</param>
        /// <returns></returns>
        public string FindTemplateId( ItemIDPair idPair )
        {
            for ( int x = 0; x < this.Count; x++ )
            {
                Pair p = this[x];
                ItemIDPair thisPair = p.First as ItemIDPair;
                string templateId = p.Second as string;

                // As in Remove, the lookup compares references, and the first matching entry wins.
                if ( thisPair == idPair )
                {
                    return templateId;
                }
            }
            return null;
        }
    }
}
