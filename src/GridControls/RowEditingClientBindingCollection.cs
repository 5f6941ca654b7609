/*
 * Keeps the column-to-control bindings of a row editing template and supplies JavaScript snippets
 * that read or write a known control type's value on the client. Two static tables drive the
 * lookups. The first has one row per supported type: its full type name, a getter template and a
 * setter template. The second lists type names that are never bound. InitStaticFields turns both
 * into hash maps keyed by type name on first use, and JavaScriptGetter and JavaScriptSetter call
 * it before every lookup. Add links each binding back to this collection so the binding can later
 * find its control in the owning template.
 */
using System;
using System.ComponentModel.Design;
using System.Design;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Web.UI;
using Infragistics.Web.UI.GridControls;
using Infragistics.Web.UI.Framework;



#region Row Editing Client Binding

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Collection of RowEditingClientBinding, extended to serve as part of the ObjectCollection serial model.
	/// </summary>
	public class RowEditingClientBindingCollection : ObjectCollection
	{
		/// <summary>
		/// Maps a full type name to its row index in _supportedControls.
		/// </summary>
		private static Hashtable						_supportedControlMap;
		/// <summary>
		/// Maps an excluded full type name to its position in excludedControls. Only whether a key
		/// is present is ever tested.
		/// </summary>
		private static Hashtable						_excludedControlMap;
		/// <summary>
		/// Owning template. It stays null when the default constructor is used, and bindings reach
		/// it in SaveClientProperties.
		/// </summary>
		private RowEditingTemplate						_editRow;

		#region Static Structures
		/// <summary>
		/// Each row is {full type name, getter expression, setter statement}. {ClientID},
		/// {UniqueID} and {value} are left in the text as placeholders. The TextBox setter assigns
		/// an empty string when the value is null. The RadioButtonList getter returns the value of
		/// the checked element sharing that name, or null. Its setter checks each element whose
		/// value equals {value}, unchecking earlier ones, and stops at the first match.
		/// </summary>
		private static string[][] _supportedControls = new string[][] 
		{
			new string[] { "System.Web.UI.WebControls.TextBox",
				"$get({ClientID}).value",
				"$get({ClientID}).value={value} == null ? '' : {value}"},
			new string[] { "System.Web.UI.WebControls.CheckBox",
				"$get({ClientID}).checked",
				"$get({ClientID}).checked={value}"},
			new string[] { "System.Web.UI.WebControls.Calendar",
				"$get({ClientID}).value",
				"$get({ClientID}).value={value}"},
			new string[] { "System.Web.UI.WebControls.DropDownList",
				"$get({ClientID}).value",
				"$get({ClientID}).value={value}"},
			new string[] { "System.Web.UI.WebControls.ListBox",
				"$get({ClientID}).value",
				"$get({ClientID}).value={value}"}, // 5
			new string[] { "System.Web.UI.WebControls.RadioButtonList",
				"(function(){\r\n\tvar r_b_elems=document.getElementsByName(" +
				"{UniqueID});\r\n\tfor(var i=0;i<r_b_elems.length;i++)\r\n\t\t" +
				"if(r_b_elems[i].checked)\r\n\t\t\treturn r_b_elems[i].value;" +
				"\r\n\treturn null;\r\n})()",
				"{\r\n\tvar $rbl$=document.getElementsByName({UniqueID});\r\n" +
				"\tfor(var $i$=0;$i$<$rbl$.length;$i$++)\r\n\t\tif($rbl$[$i$].checked=" +
				"($rbl$[$i$].value=={value} ? true : false))\r\n\t\t\tbreak;\r\n}"},
			new string[] { "Infragistics.WebUI.WebCombo.WebCombo",
				"igcmbo_getComboById({ClientID}).getValue()",
				"igcmbo_getComboById({ClientID}).setValue({value})"},
			new string[] { "Infragistics.WebUI.WebDataInput.WebTextEdit",
				"igedit_getById({ClientID}).getValue()",
				"igedit_getById({ClientID}).setValue({value})"},
			new string[] { "Infragistics.WebUI.WebDataInput.WebNumericEdit",
				"igedit_getById({ClientID}).getValue()",
				"igedit_getById({ClientID}).setValue({value})"},
			new string[] { "Infragistics.WebUI.WebDataInput.WebCurrencyEdit",
				"igedit_getById({ClientID}).getValue()",
				"igedit_getById({ClientID}).setValue({value})"},
			new string[] { "Infragistics.WebUI.WebDataInput.WebDateTimeEdit",
				"igedit_getById({ClientID}).getValue()",
				"igedit_getById({ClientID}).setValue({value})"},
			new string[] { "Infragistics.WebUI.WebDataInput.WebMaskEdit",
				"igedit_getById({ClientID}).getValue()",
				"igedit_getById({ClientID}).setValue({value})"},
			new string[] { "Infragistics.WebUI.WebDataInput.WebPercentEdit",
				"igedit_getById({ClientID}).getValue()",
				"igedit_getById({ClientID}).setValue({value})"},
			new string[] { "Infragistics.WebUI.WebSchedule.WebDateChooser",
				"igdrp_getComboById({ClientID}).getValue()",
				"igdrp_getComboById({ClientID}).setValue({value})"},

            new string[] { "Infragistics.Web.UI.EditorControls.WebTextEditor",
				"$find({ClientID}).get_value()",
				"$find({ClientID}).set_value({value})"}	, 
            new string[] { "Infragistics.Web.UI.EditorControls.WebMaskEditor",
				"$find({ClientID}).get_value()",
				"$find({ClientID}).set_value({value})"}, 
            new string[] { "Infragistics.Web.UI.EditorControls.WebNumericEditor",
				"$find({ClientID}).get_value()",
				"$find({ClientID}).set_value({value})"}	, 
            new string[] { "Infragistics.Web.UI.EditorControls.WebPercentEditor",
				"$find({ClientID}).get_value()",
				"$find({ClientID}).set_value({value})"},	 
            new string[] { "Infragistics.Web.UI.EditorControls.WebCurrencyEditor",
				"$find({ClientID}).get_value()",
				"$find({ClientID}).set_value({value})"}, 
            new string[] { "Infragistics.Web.UI.EditorControls.WebDateTimeEditor",
				"$find({ClientID}).get_value()",
				"$find({ClientID}).set_value({value})"}, 
            new string[] { "Infragistics.Web.UI.EditorControls.WebDatePicker",
				"$find({ClientID}).get_value()",
				"$find({ClientID}).set_value({value})"}, 
            new string[] { "Infragistics.Web.UI.EditorControls.WebMonthCalendar",
				"$find({ClientID}).get_value()",
				"$find({ClientID}).set_value({value})"},
            new string[] { "Infragistics.Web.UI.EditorControls.WebRating",
				"$find({ClientID}).get_value()",
				"$find({ClientID}).set_value({value})"}
        };

		/// <summary>
		/// Type names that lookups refuse even if also listed as supported, and that
		/// StraightenControlCollection skips. Matching is by exact full name, so subclasses are not
		/// excluded. With the current tables, the two lists share no names.
		/// </summary>
		private static string[] excludedControls = new string[] 
		{
			"System.Web.UI.WebControls.Label",
			"System.Web.UI.WebControls.BaseDataList",
			"System.Web.UI.WebControls.Button",
			"System.Web.UI.WebControls.TableRow",
			"System.Web.UI.WebControls.Table",
			"System.Web.UI.WebControls.TableCell",
			"System.Web.UI.WebControls.Image",
			"System.Web.UI.WebControls.LinkButton",
			"System.Web.UI.WebControls.DataListItem",
			"System.Web.UI.WebControls.FileUpload",
			"System.Web.UI.WebControls.HyperLink",
			"System.Web.UI.WebControls.LoginName",
			"System.Web.UI.WebControls.Panel",
			"System.Web.UI.WebControls.SiteMapNodeItem",
			"System.Web.UI.WebControls.ValidationSummary"
		};
		#endregion

		#region Constructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RowEditingClientBindingCollection()
		{
			// Fills the shared maps if no earlier call has done so.
			InitStaticFields();
		}
		
		/// <summary>
		/// Constructors with an owner.
		/// </summary>
		public RowEditingClientBindingCollection( RowEditingTemplate editRow )
		{
			// Bindings added later find their controls through this template.
			_editRow = editRow;
			InitStaticFields();
		}
		#endregion //Constructor

		#region Properties
		
		/// <summary>
		/// Gets the reference of the owner.
		/// </summary>
		public RowEditingTemplate RowEditing
		{
			get 
			{
				return _editRow;
			}
		}
		#endregion // Properties

		#region Methods

		/// <summary>
		/// The maps are filled only on first use, with no locking. Static lookups fill them too when
		/// no collection has been constructed yet.
		/// </summary>
		private static void InitStaticFields()
		{
			// Each map is tested and built on its own. The capacity of 10 is only a starting size;
			// Hashtable grows to hold all rows.
			if ( _supportedControlMap == null )
			{
				_supportedControlMap = new Hashtable( 10 );
				// The stored value is the row index. A type name listed twice would keep its last
				// row.
				for ( int i = 0; i < _supportedControls.Length; i++ )
					_supportedControlMap[_supportedControls[i][0]] = i;
			}

			if ( _excludedControlMap == null )
			{
				_excludedControlMap = new Hashtable( 10 );
				for ( int i = 0; i < excludedControls.Length; i++ )
					_excludedControlMap[excludedControls[i]] = i;
			}
		}

		/// <summary>
		/// A null type gives an empty string. Otherwise the lookup uses FullName, so only the exact
		/// listed type matches; a subclass of TextBox, for example, gets an empty string.
		/// </summary>
		public static string JavaScriptGetter( Type controlType )
		{
			if ( controlType == null )
				return string.Empty;

			return JavaScriptGetter( controlType.FullName );
		}

		/// <summary>
		/// Example: "System.Web.UI.WebControls.CheckBox" is not excluded and maps to row 1, giving
		/// "$get({ClientID}).checked". An excluded name such as Label, or an unknown name, gives an
		/// empty string.
		/// </summary>
		public static string JavaScriptGetter( string controlTypeName )
		{
			InitStaticFields();
			// Hashtable returns null for a missing key, so the two tests read as "not excluded"
			// and "supported".
			if ( 
				_excludedControlMap[controlTypeName] == null &&
				_supportedControlMap[controlTypeName] != null
				)
			{
				return _supportedControls[(int)_supportedControlMap[controlTypeName]][1];
			}

			return string.Empty;
		}

		/// <summary>
		/// Same null and exact-name rules as JavaScriptGetter, but returns column 2 instead of
		/// column 1.
		/// </summary>
		public static string JavaScriptSetter( Type controlType )
		{
			if ( controlType == null )
				return string.Empty;

			return JavaScriptSetter( controlType.FullName );
		}

		/// <summary>
		/// Example: "System.Web.UI.WebControls.DropDownList" maps to row 3, giving
		/// "$get({ClientID}).value={value}".
		/// </summary>
		public static string JavaScriptSetter( string controlTypeName )
		{
			InitStaticFields();
			if ( 
				_excludedControlMap[controlTypeName] == null &&
				_supportedControlMap[controlTypeName] != null
				)
			{
				return _supportedControls[(int)_supportedControlMap[controlTypeName]][2];
			}
			
			return string.Empty;
		}

		#region OBSOLETE:Synchronization & validation
		
		/// <summary>
		/// Performs no synchronization.
		/// </summary>
		/// <param name="controls">The controls to sync with.</param>
		public void SyncWithControls(ControlCollection controls)
		{
		}

		/// <summary>
		/// Walks the control tree depth first, appending each WebControl whose exact type is not
		/// excluded, in the order met. It still descends into excluded controls and
		/// non-WebControls, so their children can be collected. It relies on _excludedControlMap,
		/// which both constructors build.
		/// </summary>
		private void StraightenControlCollection( ControlCollection controls, List<WebControl> list )
		{
			// Collect all web controls that are not excluded
			foreach ( Control control in controls )
			{

				if ( control is WebControl && 
					_excludedControlMap[control.GetType().FullName] == null )
					list.Add( control as WebControl );

				StraightenControlCollection( control.Controls, list );
			}
		}

		#endregion

		/// <summary>
		/// Gets the position of the corresponding control.
		/// </summary>
		/// <param name="control">The corresponding UpdateControl.</param>
		/// <returns>Zero based position.</returns>
		protected internal int GetControlPosition(WebControl control)
		{
			// Compares each binding's ControlID with the control's ID using ordinal,
			// case-sensitive equality and returns the first match. It returns -1 when nothing
			// matches, including for an empty collection.
			for (int i = 0; i < Count; i++)
			{
				if (this[i].ControlID == control.ID)
				{
					return i;
				}
			}

			return -1;
		}
		#endregion

		#region ICollectionSyncronize causing methods - for internal use
		
		/// <summary>
		/// Part of serialization mechanism. Only for internal purposes. DO NOT USE MANUALLY!
		/// </summary>
		/// <param name="objectType">Part of serialization mechanism. Only for internal purposes. DO NOT USE MANUALLY!</param>
		/// <returns>Part of serialization mechanism. Only for internal purposes. DO NOT USE MANUALLY!</returns>
		protected internal override ICollectionObject CreateCollectionObject(string objectType)
		{
			// Only the name returned by RowEditingClientBinding's GetObjectType produces an
			// object; any other type name yields null.
			if (objectType == "RowEditingClientBinding")
			{
				return new RowEditingClientBinding();
			}
			return null;
		}
		#endregion
		
		#region Public Collection Operations
		/// <summary>
		/// Adds a RowEditingClientBinding instance to the collection .
		/// </summary>
		/// <param name="item">The RowEditingClientBinding instance to add.</param>
		/// <returns></returns>
		public virtual int Add(RowEditingClientBinding item)
		{
			// The item is inserted first. If the collection is already tracking view state, the
			// item starts tracking too, so its later changes are recorded. Last, the item is
			// linked back to this collection, which its SaveClientProperties needs.
			int index = InternalAdd(item);
			if (((IStateManager)this).IsTrackingViewState)
				((IStateManager)item).TrackViewState();
			((ICollectionObject)item).OnAddedToCollection(this);

			return index;
		}
		#endregion

		#region Indexers

		/// <summary>
		/// Gets a RowEditingClientBinding object with the specified index from the collection.
		/// </summary>
		public RowEditingClientBinding this[int index]
		{
			// The setter replaces the slot directly, without the tracking and back-link that Add
			// performs.
			get { return (RowEditingClientBinding)this.List[index]; }
			set { this.List[index] = value;}
		}

		/// <summary>
		/// Gets a RowEditingClientBinding object with the specified columnKey from the collection.
		/// </summary>
		public RowEditingClientBinding this[string columnKey]
		{
			// Linear scan that returns the first binding whose ColumnKey equals columnKey exactly,
			// or null if none does.
			get
			{
				for ( int i = 0; i < this.Count; i++ )
					if ( this[i].ColumnKey == columnKey )
						return this[i];

				return null;
			}
		}
		#endregion
	}
}
#endregion
