/*
 * Enumerates a collection in visible-index order, optionally skipping items that report themselves
 * hidden. The items are copied into a snapshot list, and a lazily built index map turns each
 * visible position into a position in that snapshot. MoveNext steps through the visible positions
 * and Current looks up the mapped item. AdjustVisibleIndices moves one item and writes new
 * VisibleIndex values back to every item. Invalidate clears the position, snapshot and map so they
 * are rebuilt from the collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;



namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Enumerator class 
	/// </summary>
	public class VisibleItemsEnumerator : IEnumerator
	{

		#region Members

		private ArrayList _itemsArrayList;
		private IEnumerable _items;
		private List<int> _mappedIndices;

		private bool _showHidden = true;
		private int _currentIndex = -1;
		private object _currentObject;


		#endregion Members


		#region ConstructorMethods
		/// <summary>
		/// Constructor.
		/// </summary>
		public VisibleItemsEnumerator( IEnumerable items, bool showHidden )
		{
			this._items = items;

			this.createItemArray();

			this._showHidden = showHidden;
		}


		private void createItemArray()
		{
			_itemsArrayList = new ArrayList();

			foreach ( object item in this._items )
			{
				this._itemsArrayList.Add( item );
			}
		}


		#endregion



		#region InheritanceMethods
		public bool ShowHidden { get { return this._showHidden; } }

		public IEnumerable Items { get { return this._items; } }





		/// <summary>
		/// An empty map is treated as not yet built, so an empty collection is mapped again on
		/// every access.
		/// </summary>
		private List<int> MappedIndices
		{
			get
			{
				if ( _mappedIndices == null )
				{
					_mappedIndices = new List<int>();
				}
				if ( _mappedIndices.Count == 0 )
				{
					MapIndices();
				}
				return _mappedIndices;
			}
		}

		/// <summary>
		/// Every item must implement IVisibleItem, or the foreach cast throws. Each slot holds the
		/// snapshot position of the item shown there; a negative VisibleIndex means the item's own
		/// position, unfilled slots stay -1, and a later duplicate overwrites an earlier one.
		/// Example: VisibleIndex values 2, -1, 0 give the map [2, 1, 0].
		/// </summary>
		private void MapIndices()
		{
			int count = 0;
			foreach ( IVisibleItem item in _items )
			{
				int visibleIndex = item.VisibleIndex;
				if ( visibleIndex < 0 )
				{
					visibleIndex = count;
				}
				while ( visibleIndex >= _mappedIndices.Count )
				{
					_mappedIndices.Add( -1 );
				}
				_mappedIndices[ visibleIndex ] = count;
				count++;
			}
		}

		public void Invalidate()
		{
			Reset();
			if ( _mappedIndices != null ) _mappedIndices.Clear();
			this.createItemArray();

		}

		/// <summary>
		/// An item without an explicit VisibleIndex is located by its position in the collection.
		/// </summary>
		public void AdjustVisibleIndices( IVisibleItem item, int newIndex )
		{
			int visibleIndex = item.VisibleIndex;
			if ( visibleIndex == newIndex || newIndex == -1 ) return;
			if ( visibleIndex == -1 )
			{
				int position = 0;
				foreach ( IVisibleItem i in _items )
				{
					if ( i == item )
					{
						visibleIndex = position;
						break;
					}
					position++;
				}
			}

			int itemIndex = this.MappedIndices[ visibleIndex ];
			MappedIndices.RemoveAt( visibleIndex );
			if ( _mappedIndices != null && _mappedIndices.Count == 0 &&
				 newIndex == 0 )
			{
				_mappedIndices.Add( visibleIndex );
			}
			else
			{
				MappedIndices.Insert( newIndex, itemIndex );
			}


			// Each item gets as VisibleIndex the slot that now maps to it. Example: moving visible
			// slot 0 to 2 in [0, 1, 2] gives [1, 2, 0], so the items get 2, 0 and 1.
			itemIndex = 0;
			foreach ( IVisibleItem item2 in _items )
			{
				for ( int i = 0; i < this.MappedIndices.Count; i++ )
				{
					if ( this.MappedIndices[ i ] == itemIndex )
					{
						item2.VisibleIndex = i;
						break;
					}
				}
				itemIndex++;
			}
			this.createItemArray();
		}

		public object Current { get { return this.CurrentObject; } }
		#endregion


		#region PrivateMethods

		private object CurrentObject
		{
			get
			{
				if ( this._currentIndex == -1 )
				{
					return null;
				}

				// The looked-up item is cached until MoveNext or Reset clears it.
				if ( this._currentObject == null )
				{
					if ( this._currentIndex >= this.MappedIndices.Count )
					{
						return null;
					}
					int index = this.MappedIndices[ this._currentIndex ];
					// A -1 or out-of-range entry yields null instead of throwing.
					if ( index < 0 || index >= this._itemsArrayList.Count )
					{
						return null;
					}

					this._currentObject = this._itemsArrayList[ index ];
				}

				return this._currentObject;
			}
		}

		public bool MoveNext()
		{
			bool skip = true;
			while ( skip )
			{
				skip = false;
				this._currentIndex++;
				this._currentObject = null;

				IVisibleItem item = this.CurrentObject as IVisibleItem;
				// Hidden items are skipped only when ShowHidden is false; a null from
				// CurrentObject ends the skipping loop.
				if ( item != null && !this.ShowHidden && item.Hidden )
				{
					skip = true;
				}
			}

			if ( this._currentIndex >= this.MappedIndices.Count )
			{
				// Going back to -1 makes Current return null, and a further MoveNext starts again
				// from the first position.
				this._currentIndex = -1;
			}
			return ( this._currentIndex != -1 );
		}

		public void Reset()
		{
			this._currentIndex = -1;
			this._currentObject = null;
		}

		#endregion
	}
}
