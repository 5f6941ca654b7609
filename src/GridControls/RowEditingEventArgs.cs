/*
 * Defines the argument objects for server-side row update, delete and add events, plus the binding
 * object that ties a grid column to a control in the row editing template. The "ing" arguments
 * carry the row or its values, together with a Cancel flag. The "ed" arguments reuse
 * EditedEventArgs to report the row ID and any exception. RowEditingClientBinding keeps four
 * strings in numbered slots of its base object. When client properties are saved, it finds its
 * control through the collection it was added to.
 */
using System;
using System.Collections;
using System.Data.Common;
using System.Data.SqlClient;
using Infragistics.Web.UI.GridControls;
using Infragistics.Web.UI.Framework;
using System.Web.UI;
using System.Collections.Generic;
using System.ComponentModel;

#region Row Editing Event Args
namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Before-update arguments. Unbound values travel in dictionaries separate from the
	/// bound-column Hashtables.
	/// </summary>
	public class RowUpdatingEventArgs : EditingEventArgs
	{
		private GridRecord				_row;
		private Hashtable				_values;
		private Hashtable				_oldValues;

		private Dictionary<string, object>  _unboundVals;
		private Dictionary<string, object>	_oldUnboundVals;

		/// <summary>
		/// row is dereferenced for IDPair before the body runs, so it must not be null. This
		/// overload supplies empty dictionaries, so UnboundValues and OldUnboundValues are never
		/// null when it is used.
		/// </summary>
		public RowUpdatingEventArgs ( GridRecord row, Hashtable values, Hashtable oldValues ) : base ( row.IDPair )
		{
			_row = row;
			_values = values;
			_oldValues = oldValues;
			
			_unboundVals = new Dictionary<string, object>( 0 );
			_oldUnboundVals = new Dictionary<string, object>( 0 );
		}

		/// <summary>
		/// The given dictionaries are stored as passed, null included.
		/// </summary>
		public RowUpdatingEventArgs( GridRecord row, Hashtable values, Hashtable oldValues, Dictionary<string, object> unboundValues, Dictionary<string, object> oldUnboundValues ) : base( row.IDPair )
		{
            _row = row;
            _values = values;
            _oldValues = oldValues;

			_unboundVals = unboundValues;
			_oldUnboundVals = oldUnboundValues;
		}

		public GridRecord		Row
		{
			get
			{
				return _row;
			}
		}

		/// <summary>
		/// Returns the same Hashtable instance the constructor received, so a handler that edits it
		/// edits the caller's table.
		/// </summary>
		public Hashtable		Values
		{
			get
			{
				return _values;
			}
		}

		public Hashtable		OldValues
		{
			get
			{
				return _oldValues;
			}
		}

		public Dictionary<string, object> UnboundValues
		{
			get { return _unboundVals; }
		}

		public Dictionary<string, object> OldUnboundValues
		{
			get { return _oldUnboundVals; }
		}
	}
	
	/// <summary>
	/// After-update arguments. The constructor only forwards the row ID and exception to
	/// EditedEventArgs.
	/// </summary>
	public class RowUpdatedEventArgs : EditedEventArgs
	{
		public RowUpdatedEventArgs ( IDPair rowID, System.Exception exception ) : base ( rowID, exception )
		{

		}
	}

	/// <summary>
	/// Derives from EventArgs rather than EditingEventArgs, so it has no RowID. It keeps its own
	/// Cancel flag, and the row itself identifies what is deleted.
	/// </summary>
	public class RowDeletingEventArgs : EventArgs
	{
		private GridRecord			_row;

		//						EDITING CLIENT EVENT CANCELLATION
		private bool				_cancel;

		public RowDeletingEventArgs ( GridRecord row )
		{
			_row = row;
		}

		public GridRecord			Row
		{
			get
			{
				return _row;
			}
		}

		/// <summary>
		/// Whether to cancel the event or not.
		/// </summary>
		public bool					Cancel
		{
			get
			{
				return _cancel;
			}

			set
			{
				_cancel = value;
			}
		}
	}

	public class RowDeletedEventArgs : EditedEventArgs
	{
		public RowDeletedEventArgs ( IDPair rowID, System.Exception exception ) : base ( rowID, exception )
		{

		}
	}

	/// <summary>
	/// Both constructors pass null to the base, so RowID is always null here. The new row is
	/// described only by Values and UnboundValues.
	/// </summary>
	public class RowAddingEventArgs : EditingEventArgs
	{
		private Hashtable				_values;
		private Dictionary<string, object> _unboundVals;

		public RowAddingEventArgs ( Hashtable values ) : base( null )
		{
			_values = values;
			// An empty dictionary keeps UnboundValues non-null for this overload.
			_unboundVals = new Dictionary<string, object>( 0 );
		}

		public RowAddingEventArgs( Hashtable values, Dictionary<string, object> unboundValues ) : base( null )
		{
			_values = values;
			_unboundVals = unboundValues;
		}

		public Hashtable		Values
		{
			get
			{
				return _values;
			}
		}

		public Dictionary<string, object> UnboundValues
		{
			get { return _unboundVals; }
		}
	}

	public class RowAddedEventArgs : EditedEventArgs
	{
		public RowAddedEventArgs ( IDPair rowID, System.Exception exception ) : base ( rowID, exception )
		{

		}
	}

	/// <summary>
	/// Summary description for RowEditingClientBinding.
	/// </summary>
	public class RowEditingClientBinding : ObjectBase, ICollectionObject
	{
		/// <summary>
		/// Slots 0 to 3 must stay in step with PropCount, which returns 4.
		/// </summary>
		private const int ColumnKeyID = 0;
		private const int ControlIDID = 1;
		private const int GetValueJavaScriptID = 2;
		private const int SetValueJavaScriptID = 3;

		/// <summary>
		/// Set by OnAddedToCollection and cleared by OnRemovedFromCollection. It is null while the
		/// binding is detached.
		/// </summary>
		private RowEditingClientBindingCollection	_parentCollection;

		#region Properties

		#region ColumnKey
		/// <summary>
		/// Corresponding columns unique key.
		/// </summary>
		[LocalizedDescription("LD_WDG_B_ERT_P_ColumnKey")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string ColumnKey
		{
			// An unset value reads as an empty string, not null.
			get { return GetValue<string>(ColumnKeyID, string.Empty); }
			set
			{
				SetValue(ColumnKeyID, value);
			}
		}
		#endregion //ColumnKey

		#region Control
		/// <summary>
		/// The id of the corresponding control which represents the value in edit mode.
		/// </summary>
		[LocalizedDescription("LD_WDG_B_ERT_P_ControlID")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string ControlID
		{
			get { return GetValue<string>(ControlIDID, string.Empty); }
			set 
			{
				SetValue(ControlIDID, value);
			}
		}
		#endregion //ControlID

		#region GetValueJavaScript
		/// <summary>
		/// Piece of JavaScript code that reads value from the corresponding cotnrol.
		/// </summary>
		[LocalizedDescription("LD_WDG_B_ERT_P_GetValueJavaScript")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string GetValueJavaScript
		{
			get { return GetValue<string>(GetValueJavaScriptID, string.Empty); }
			set { SetValue(GetValueJavaScriptID, value); }
		}
		#endregion //GetValueJavaScript

		#region SetValueJavaScript
		/// <summary>
		/// Piece of JavaScript code that sets value of the corresponding control.
		/// </summary>
		[LocalizedDescription("LD_WDG_B_ERT_P_SetValueJavaScript")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string SetValueJavaScript
		{
			get { return GetValue<string>(SetValueJavaScriptID, string.Empty); }
			set { SetValue(SetValueJavaScriptID, value); }
		}
		#endregion // SetValueJavaScript
		#endregion //Properties

		#region Overrides

		protected override int PropCount
		{
			get
			{
				return 4;
			}
		}

		/// <summary>
		/// ColumnKey serves as the address, so two bindings with the same key share one address.
		/// </summary>
		protected internal override string FullAddress
		{
			get
			{
				return ColumnKey;
			}
		}

		protected override void SaveClientProperties()
		{
			// Precondition: the binding has been added to a collection that was built with a
			// template, since both links are followed here. If the template has no control with
			// this ControlID, nothing extra is written.
			Control c = _parentCollection.RowEditing.FindControlInTemplate( this.ControlID );
			if ( c != null )
			{
				// cid and uid carry the control's ClientID and UniqueID. They are written before
				// the base properties are saved.
				WriteClientOnlyProperty( "cid", c.ClientID );
				WriteClientOnlyProperty( "uid", c.UniqueID );
			}

			base.SaveClientProperties();
		}

		#endregion //Overrides

		#region ICollectionObject Members

		/// <summary>
		/// Must equal the string CreateCollectionObject checks, so the collection can recreate this
		/// binding by type name.
		/// </summary>
		string ICollectionObject.GetObjectType()
		{
			return "RowEditingClientBinding";
		}

		void ICollectionObject.OnRemovedFromCollection(ObjectCollection owner)
		{
			_parentCollection = null;
		}

		void ICollectionObject.OnAddedToCollection(ObjectCollection owner)
		{
			// Soft cast: if the binding is added to any other ObjectCollection type, the link
			// becomes null.
			_parentCollection = owner as RowEditingClientBindingCollection;
		}

		void ICollectionObject.SetDirty()
		{
			return;
		}

		/// <summary>
		/// Position found by IndexOf on the parent collection, or -1 while detached.
		/// </summary>
		int ICollectionObject.Index
		{
			get
			{
				if ( _parentCollection != null )
					return _parentCollection.IndexOf( this );


				return -1;
			}
		}

		#endregion //ICollectionObject Members
	}
}
#endregion
