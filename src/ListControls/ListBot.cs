/*
 * Applies item property changes sent by the client to a ListControl's items. Each change names an
 * item by its full address and a property by index or by name. A FormatCollectionEvent hook runs
 * before the change is stored, which lets a subclass queue events or veto it.
 */
using System.Collections.Generic;

namespace Infragistics.Web.UI.ListControls
{
    public class ListBot: Infragistics.Web.UI.Framework.RunBot
    {
        private ListControl _listControl;
		
		public ListBot( IControlMain iControlMain )
			: base( iControlMain )
		{
			_listControl = iControlMain as ListControl;
		}
		
		/// <summary>
		/// Each entry in collections[0] is an object array holding an item address, a property key
		/// and a value. An int key is loaded as positional and a string key as occasional. Entries
		/// whose item cannot be resolved, and a null, empty or non-dictionary first collection, are
		/// skipped.
		/// </summary>
		protected override void LoadClientCollectionsTransactionList( object[] collections )
		{
			if ( collections == null || collections.Length < 1 )
				return;			
			
			//Item collection
			Dictionary<string,object> list = collections[0] as Dictionary<string,object>;
			if( list != null && list.Count > 0 )
			{
				foreach( KeyValuePair<string,object> node in list )
				{
					object[] nodeData = (object[])node.Value;
					ListItem item = _listControl.ResolveItem( nodeData[0].ToString() );
					if( item != null )
					{
					    object value = nodeData[2];
					    if ( nodeData[ 1 ] is int )
					    {
					        int propIndex = (int)nodeData[1];
					        if ( FormatCollectionEvent( item, propIndex, value ) )
					            ( ( IClientState )item ).LoadPositionalProperty( propIndex,value );
					    }
					    else if( nodeData[ 1 ] is string )
					    {
					        string propName = (string)nodeData[1];
                            if ( FormatCollectionEvent( item, propName, value ) )
					            ( ( IClientState )item ).LoadOccasionalProperty( propName, value );
					    }
					}
				}
			}
		}

        /// <summary>
        /// Returns true by default; an override that returns false keeps the value from being
        /// loaded into the item.
        /// </summary>
        protected virtual bool FormatCollectionEvent( ListItem item, int propIndex, object value )
        {
            return true;
        }

        protected virtual bool FormatCollectionEvent( ListItem item, string propName, object value )
        {
            return true;
        }

        protected internal ListItem ResolveItem( string fullAddress )
        {
            return _listControl.ResolveItem( fullAddress );
        }

    }
}
