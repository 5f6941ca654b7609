using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics;
using Infragistics.Web.UI.Framework;
using System.Web.UI;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Web.UI.Resources;

namespace Infragistics.Web.UI.GridControls
{
		/// <summary>
		/// Defines a settings item for the clientside events associated with the <see cref="WebDataGrid.SummaryRow"/>...
		/// </summary>
		/// <seealso cref="ClientSideEvents"/>
		public  class SummaryRowClientEvents  : BehaviorClientEventsBase
		{
		#region Member Variables
		#region Private
		private SummaryRow	 _gridSummaryRow;
		#endregion //Private
		#endregion //Member Variables

		#region Properties
		#region Private

		/// <summary>
		/// Returns the SummaryRow Object in the Grid on which the current client events hang.
		/// </summary>
		private SummaryRow  SummaryRow
		{
			get
			{ 
				return this._gridSummaryRow;
			}
		}
		#endregion //Private

		#endregion //Properties
		#region Constructor

		/// <summary>
		/// Initializes an instance of the <see cref="SummaryRowClientEvents"/> class for the specified <see cref="WebDataGrid"/> .
		/// </summary>
		/// <param name="owner">The <see cref="WebDataGrid"/> that owns the collection.</param>
		/// <param name="gridSummaryRow"></param>
		/// <param name="trackViewState"></param>
		public SummaryRowClientEvents(WebDataGrid owner, SummaryRow gridSummaryRow, bool trackViewState)
			: base(owner, trackViewState)
		{
			// The local names are registered after the base names. Position n in _namesLocal must
			// match property ID n + 3: "SummaryCalculated" is at index 0 for SummaryCalculatedID =
			// 3, and "CalculateSummary" is at index 6 for ID 9. A new event must be added to the
			// array, its ID and both counts together.
			base.AddNames(SummaryRowClientEvents._namesLocal);
			this._gridSummaryRow = gridSummaryRow;
		}
		#endregion //Constructor
		
		#region Events

		#region *** SummaryCalculatedID = 3 ***

		/// <summary>
		/// This ID is the slot for the stored handler name and must match the name at index ID − 3
		/// in _namesLocal.
		/// </summary>
		private const int	SummaryCalculatedID = 3;

		/// <summary>
		/// <p class="body">Returns/sets the name of the function that is executed when a SummaryValue has been recalculated.
		/// Event arguments to the function are: Sender: <see cref="WebDataGrid"/>, EventArguments:
		/// <b>ColumnKey</b> - The key of column containing the <see cref="Summary"/> collection, 
		/// <b>Summary.SummaryType</b> - The type of summary to calculate,
		/// <b>ColumnDataType</b> - The data type of the column,
		/// <b>SummaryValue</b> - The value of the calculated summaries.</p>
		/// </summary>
		[LocalizedDescription("LD_CV_SummaryCalculated")]
		[SwitchToDesignView( true )]
		[ClientSideEventArguments( "sender","Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.SummaryCalculatedArgs" )]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, "
			+ AssemblyVersion.AssemblyShort, typeof(UITypeEditor))]
		[ SuppressMessage( "Microsoft.Naming",
					"CA1720:IdentifiersShouldNotContainTypeNames",
					MessageId="object",
					Justification = "built-in event type." )]
		public string SummaryCalculated
		{
			get{ return GetProperty(SummaryCalculatedID); }
			set{ SetProperty(SummaryCalculatedID, value);   }
		}
		#endregion // *** SummaryCalculatedID ***
	
		#region *** SummaryDropdownDisplayingId = 4  ***

		private const int SummaryDropdownDisplayingID = 4;

		/// <summary>
		/// <p class="body">Returns/sets the name of the JavaScript function that is executed when a the DropdownContainer is about
		/// to be displayed. Event arguments to the function are: Sender: <see cref="WebDataGrid"/>, EventArguments:
		/// <b>InvokeActionElement</b> - The element that popped up the dropdown,
		/// <b>DropdownElement</b> - The dropdown's container element.
		/// Returning 'false' from the function, will prevent the dropdown
		/// from actually displaying and the <see cref="WebDataGrid.SummaryDropdownDisplayed"/> event will not be fired.</p>
		/// </summary>
		[LocalizedDescription("LD_CV_SummaryDropdownDisplaying")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
		[ClientSideEventArguments( "sender","Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CancelDropDownEventArgs" )]
		[SwitchToDesignView( true )]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, "
			+ AssemblyVersion.AssemblyShort, typeof(UITypeEditor))]
		[ SuppressMessage( "Microsoft.Naming",
					"CA1720:IdentifiersShouldNotContainTypeNames" )]	// Justification: Event handler must bear the name of its type.
		public string SummaryDropdownDisplaying
		{
			get{ return GetProperty(SummaryDropdownDisplayingID); }
			set{ SetProperty(SummaryDropdownDisplayingID, value);   }
		}

		#endregion // *** SummaryDropdownDisplayingId ***
	
		#region *** SummaryDropdownDisplayedId = 5   ***

		private const int SummaryDropdownDisplayedID = 5;

		/// <summary>
		/// <p class="body">Returns/sets the name of the JavaScript function that is invoked when a DropdownContainer has been displayed. 
		/// Event arguments to the function are: Sender: <see cref="WebDataGrid"/>, EventArguments:
		/// <b>InvokeActionElement</b> - The element that popped up the dropdown,
		/// <b>DropdownElement</b> - The dropdown's container element.</p>
		/// </summary>
		[LocalizedDescription("LD_CV_SummaryDropdownDisplayed")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
		[ClientSideEventArguments( "sender","Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.DropDownEventArgs" )]
		[SwitchToDesignView( true )]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, "
			+ AssemblyVersion.AssemblyShort, typeof(UITypeEditor))]
		public string SummaryDropdownDisplayed
		{
			get{ return GetProperty(SummaryDropdownDisplayedID); }
			set{ SetProperty(SummaryDropdownDisplayedID, value);   }
		}
		#endregion // *** SummaryDropdownDisplayedId ***
	
		#region *** SummaryDropdownHidingID = 6  ***

		private const int SummaryDropdownHidingID = 6;

		/// <summary>
		/// <p class="body">Returns/sets the name of the JavaScript function that is executed when a the DropdownContainer is about
		/// to be hidden. Event arguments to the function are: Sender: <see cref="WebDataGrid"/>, EventArguments:
		/// <b>InvokeActionElement</b> - The element that popped up the dropdown,
		/// <b>DropdownElement</b> - The dropdown's container element.
		/// Returning 'false' from the function, will prevent the dropdown
		/// from actually hiding and the <see cref="WebDataGrid.SummaryDropdownHidden"/> event will not be fired.</p>
		/// </summary>
		[LocalizedDescription("LD_CV_SummaryDropdownHiding")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
		[ClientSideEventArguments( "sender","Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CancelDropDownEventArgs" )]
		[SwitchToDesignView( true )]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, "
			+ AssemblyVersion.AssemblyShort, typeof(UITypeEditor))]
		[ SuppressMessage( "Microsoft.Naming",
					"CA1720:IdentifiersShouldNotContainTypeNames" )]	// Justification: Event handler must bear the name of its type.
		public string SummaryDropdownHiding
		{
			get{ return GetProperty(SummaryDropdownHidingID); }
			set{ SetProperty(SummaryDropdownHidingID, value);   }
		}

		#endregion // *** SummaryDropdownHidingId  ***
	
		#region *** SummaryDropdownHidden = 7   ***

		private const int SummaryDropdownHiddenID = 7;

		/// <summary>
		/// <p class="body">Returns/sets the name of the JavaScript function that is invoked when a DropdownContainer has been hidden. 
		/// Event arguments to the function are: Sender: <see cref="WebDataGrid"/>, EventArguments:
		/// <b>InvokeActionElement</b> - The element that popped up the dropdown,
		/// <b>DropdownElement</b> - The dropdown's container element.</p>
		/// </summary>
		[LocalizedDescription("LD_CV_SummaryDropdownHidden")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
		[ClientSideEventArguments( "sender","Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.DropDownEventArgs" )]
		[SwitchToDesignView( true )]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, "
			+ AssemblyVersion.AssemblyShort, typeof(UITypeEditor))]
		public string SummaryDropdownHidden
		{
			get{ return GetProperty(SummaryDropdownHiddenID); }
			set{ SetProperty(SummaryDropdownHiddenID, value);   }
		}
		#endregion // *** SummaryDropdownHiddenId ***

        #region *** CalculateCustomSummaryID = 8 ***
        private const int CalculateCustomSummaryID = 8;
        /// <summary>
        /// <p class="body">Returns/Sets the name of the function that is executed for user to calculate a columns custom summary.</p>
        /// <p class="body">Event arguments to the function are:
        /// <br/><b>Sender</b>: WebDataGrid
        /// <br/><b>EventArguments</b>:
        /// <br/><b>ColumnSummaryInfo</b>: ColumnSummaryInfo for the current column
        /// <br/><b>Summary</b>: Summary Object to calculate on.
        /// </p>
        /// <p class="body"><b>Note:</b>The function must return a value that is appropriate to the column summary.
        /// An exception will be raised if the function does not return a calculation for a SummaryType of Custom</p>
        /// </summary>
        [LocalizedDescription("LD_CV_CalculateCustomSummary")]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, "
            + AssemblyVersion.AssemblyShort, typeof(UITypeEditor))]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CalculateCustomSummaryArgs")]
        [ DefaultValue("")]
        [NotifyParentProperty(true)]
        [SwitchToDesignView(true)]
        [SuppressMessage("Microsoft.Naming",
            "CA1720:IdentifiersShouldNotContainTypeNames",
            MessageId = "object",
            Justification = "built-in event type.")]
        public string CalculateCustomSummary
        {
            get { return GetProperty(CalculateCustomSummaryID); }
            set { SetProperty(CalculateCustomSummaryID, value); }
        }
        #endregion // *** CalculateCustomSummaryID ***

        #region *** CalculateSummaryID = 9 ***
        private const int CalculateSummaryID = 9;
        /// <summary>
        /// <p class="body">Returns/Sets the name of the function that is executed for user to calculate values for all built in summaries.</p>
        /// <p class="body">Event arguments to the function are:
        /// <br/><b>Sender</b>: WebDataGrid
        /// <br/><b>EventArguments</b>:
        /// <br/><b>ColumnSummaryInfo</b>: ColumnSummaryInfo for the current column
        /// <br/><b>Summary</b>: Summary Object to calculate on.
        /// </p>
        /// <p class="body"><b>Note:</b>The function must return a value that is appropriate to the column summary.
        /// An exception will be raised if the function does not return a calculation
        /// for the appropriate SummaryType as defined for the <b>Summary.SummaryType</b> (Min,Max,Avg,Count,Sum)</p>
        /// </summary>
        [LocalizedDescription("LD_CV_CalculateSummary")]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, "
            + AssemblyVersion.AssemblyShort, typeof(UITypeEditor))]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CalculateSummaryArgs")]
        [ DefaultValue("")]
        [NotifyParentProperty(true)]
        [SwitchToDesignView(true)]
        [SuppressMessage("Microsoft.Naming",
            "CA1720:IdentifiersShouldNotContainTypeNames",
            MessageId = "object",
            Justification = "built-in event type.")]
        public string CalculateSummary
        {
            get { return GetProperty(CalculateSummaryID); }
            set { SetProperty(CalculateSummaryID, value); }
        }
        #endregion // *** CalculateSummaryID ***

		#endregion //Events

		#region Names

        private static string[] _namesLocal = new string[] {
            "SummaryCalculated",							// SummaryCalculatedID = 3,
            "SummaryDropdownDisplaying",				// SummaryDropdownDisplayingID = 4,
            "SummaryDropdownDisplayed",					// SummaryDropdownDisplayedID = 5,
            "SummaryDropdownHiding",						// SummaryDropdownHidingID = 6,
            "SummaryDropdownHidden",						// SummaryDropdownHiddenID = 7, 
            "CalculateCustomSummary",             // CalculateCustomSummaryID = 8,
            "CalculateSummary"                    // CalculateSummaryID = 9,
        };

		/// <summary>
		/// This counts the local names, seven in all, for IDs 3 through 9.
		/// </summary>
		private const   int		NumberOfPropertiesLocal = 7;// CalculateSummaryID - SummaryCalculatedID + 1;
		/// <summary>
		/// This is the total ID range, 0 through 9, including the base class IDs below 3. A derived
		/// class that adds events would start its IDs here.
		/// </summary>
		protected const	int		NumberOfProperties = 10;	// CalculateSummaryID+1;
		#endregion Names
	}

    /// <summary>
    /// Represents an exception which is raised when a custom calculation routine fails..
    /// </summary>
    [ Serializable() ]
    public class UnhandledCustomSummaryException : System.Exception
    {
        private string _columnKey;

        /// <summary>
        /// Initializes an instance of the <see cref="UnhandledCustomSummaryException"/> class from a error and column key.
        /// </summary>
        /// <param name="message">The error messagee.</param>
        /// <param name="columnKey">The column key which raised the error.</param>
        public UnhandledCustomSummaryException(string message, string columnKey)
            : base(message)
        {
            // The column key is kept so handlers can tell which column's calculation failed.
            _columnKey = columnKey;
        }
        /// <summary>
        /// Gets the key of the column that triggered the error.
        /// </summary>
        /// <value></value>
        public string ColumnKey
        {
            get { return _columnKey; }
        }
    }

    /// <summary>
    /// Represents an exception which is raised when a built in summary calculation fails.
    /// </summary>
    [Serializable()]
    public class UnhandledCalculateSummaryException : UnhandledCustomSummaryException
    {
        /// <summary>
        /// Initializes an instance of the <see cref="UnhandledCalculateSummaryException"/> class from a error and column key.
        /// </summary>
        /// <param name="message">The error messagee.</param>
        /// <param name="columnKey">The column key which raised the error.</param>
        public UnhandledCalculateSummaryException(string message, string columnKey) : base(message, columnKey) { }
    }
  
    /// <summary>
    /// EventArgs for the <see cref="WebDataGrid.CalculateCustomSummary"/> event.
    /// </summary>
    public class CustomSummaryEventArgs : EventArgs
    {
        private ColumnSummaryInfo _columnSummaryInfo;
        private Summary _summary;

        /// <summary>
        /// Initializes an instance of the <see cref="CustomSummaryEventArgs"/> class.
        /// </summary>
        /// <param name="columnSummaryInfo">The <see cref="ColumnSummaryInfo"/> for the current column</param>
        /// <param name="summary">The <see cref="Summary"/> object to calculate.</param>
        public CustomSummaryEventArgs(ColumnSummaryInfo columnSummaryInfo, Summary summary)
        {
            _columnSummaryInfo = columnSummaryInfo;
            _summary = summary;
        }

        /// <summary>
        /// Gets the <see cref="ColumnSummaryInfo"/> for the Column being Calculated.  
        /// </summary>
        /// <value></value>
        public ColumnSummaryInfo ColumnSummaryInfo
        {
            get { return _columnSummaryInfo; }
        }

        /// <summary>
        /// Gets the <see cref="Summary"/> Object to calculate on. 
        /// </summary>
        /// <value></value>
        public Summary Summary
        {
            get { return _summary; }
        }
    }
    /// <summary>
    /// EventArgs for the <see cref="WebDataGrid.CalculateSummary"/> and <see cref="WebDataGrid.SummaryCalculated"/> events.
    /// </summary>
    public class SummaryEventArgs : CustomSummaryEventArgs
    {
        private object _summaryValue;
        /// <summary>
        /// Initializes an instance of the <see cref="SummaryEventArgs"/> class.
        /// </summary>
        /// <param name="columnSummaryInfo">The <see cref="ColumnSummaryInfo"/> for the current column</param>
        /// <param name="summary">The <see cref="Summary"/> object to calculate.</param>
        /// <param name="summaryValue">The value to use for the built in summary.</param>
        public SummaryEventArgs(ColumnSummaryInfo columnSummaryInfo, Summary summary, Object summaryValue)
            : base(columnSummaryInfo, summary)
        {
            _summaryValue = summaryValue;
        }

        /// <summary>
        /// Gets the value of the summary.
        /// </summary>
        /// <value></value>
        public Object SummaryValue
        {
            get { return _summaryValue; }
        }
    }

    /// <summary>
    /// Represents a collection of column settings for the <see cref="WebDataGrid.SummaryRow"/> UI from <see cref="SummaryRowSetting "/> objects.
    /// </summary>
    public class SummaryRowSettings : ColumnSettingCollection
    {
        #region Constructor

        /// <summary>
        /// Initializes an instance of the <see cref="SummaryRowSettings"/> class.
        /// </summary>
        public SummaryRowSettings()
            : base()
        {
        }

        /// <summary>
        /// Initializes an instance of the <see cref="SummaryRowSettings"/> class.
        /// </summary>
        /// <param name="grid"></param>
		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
		public SummaryRowSettings(WebDataGrid grid)
            : base(grid)
        { 
        
        }
        #endregion  //Constructor

        #region Properties

        #region PublicProperties

        #region ItemsIndexer

        #region ColumnKey

        /// <summary>
        /// Gets the <see cref="SummaryRowSetting"/> using the column key.
        /// </summary>
        /// <value></value>
        public new SummaryRowSetting this[string columnKey] 
        {
            get
            {
                // The "as" cast gives null when the key is missing or the entry is not a
                // SummaryRowSetting.
                return base[columnKey] as SummaryRowSetting;
            }
        }
        #endregion ColumnKey
    
        #region Index

        /// <summary>
        /// Gets/sets the <see cref="SummaryRowSetting"/> at the specified zero-based index in the collection.
        /// </summary>
        public SummaryRowSetting  this[int index]
        {
            get
            {
				return (SummaryRowSetting)List[index];
            }
            set
            {
				// The new item is written into the underlying list directly.
				List[index] = value;
            }
        }
        #endregion Index
 
        #endregion ItemsIndexer
        
        #endregion PublicProperties

        #endregion Properties

        #region Methods
		#region PublicMethods

		#region Add

		/// <summary>
		/// Adds a <see cref="SummaryRowSetting "/> object to the collection.
		/// </summary>
		/// <param name="item">A valid <see cref="SummaryRowSetting "/> object to add to the collection.</param>
		public void Add(SummaryRowSetting item)
		{       
			this.InternalAdd(item);

			// The collection is marked dirty only once tracking has begun. Before that, the whole
			// collection is saved anyway.
			if (((IStateManager)this).IsTrackingViewState)
				this.SetDirty();

		} //Add

		#endregion Add

		#region GetColumnSetting

        /// <summary>
        /// Returns the column setting for the specified column.
        /// </summary>
        /// <param name="key">The <see cref="Infragistics.Web.UI.GridControls.ColumnSetting.ColumnKey"/> whose setting is to be returned.</param>
        /// <returns></returns>
        public SummaryRowSetting GetSummaryRowSetting(string key)
        {
            // The key is compared ignoring case in the current culture, and the first match wins.
            // Two settings whose keys differ only in case cannot both be reached through this
            // method.
            foreach (SummaryRowSetting setting in this.List)
                if (String.Equals(setting.ColumnKey, key, StringComparison.CurrentCultureIgnoreCase))
                    return setting;
            // This returns null, and does not throw, when no setting has the key.
            return null;
        }
		#endregion GetColumnSetting

		#region IndexOf

		/// <summary>
		/// Determines the index of a specific <see cref="SummaryRowSetting "/> object in the collection.
		/// </summary>
		/// <param name="item"> The <see cref="SummaryRowSetting "/> object to find in the collection.</param>
		/// <returns>The index of <paramref name="item"/> in the <see cref="SummaryRowSettings"/> collection, or -1 if the <paramref name="item"/> isn't found.</returns>
		public new int IndexOf(SummaryRowSetting item)
		{
			return base.IndexOf(item);
		}
		#endregion IndexOf

			#region Insert

		/// <summary>
		/// Inserts a <see cref="SummaryRowSetting "/> object into the collection at the specified index.
		/// </summary>
		/// <param name="index">Thed zero-based index where the <paramref name="item"/> is to be inserted within the collection.</param>
		/// <param name="item"> The <see cref="SummaryRowSetting "/> object to insert into the collection.</param>
		/// <exception cref="ArgumentOutOfRangeException"><i>index</i> is out of range.</exception>
		/// <exception cref="ArgumentNullException"><i>item</i> is a Null reference.</exception>
		new public void Insert(int index, SummaryRowSetting item)
		{
			this.InternalInsert(index, item);
		}
		#endregion Insert

		#region Contains

		/// <summary>
		/// Returns a <see cref="Boolean"/> indicating whether the <see cref="SummaryRowSettings"/> collection contains the specified item.
		/// </summary>
		/// <param name="item">The <see cref="SummaryRowSetting "/> object to perform the check for.</param>
		/// <returns><b>true</b> if <paramref name="item"/> is contained in the collection.</returns>
		public new bool Contains(SummaryRowSetting item)
		{
			return base.Contains(item);
		}
		#endregion Contains
		
		#region Remove

		/// <summary>
		/// Removes a <see cref="SummaryRowSetting "/> object from the collection.
		/// </summary>
		/// <param name="item">The <see cref="SummaryRowSetting "/> object to be removed from the collection.</param>
		/// <exception cref="ArgumentNullException"><paramref name="item"/> is a null reference (<b>Nothing</b> in Visual Basic).</exception>
		/// <exception cref="ArgumentException"><paramref name="item"/> does not refer to a valid existing object in this collection.</exception>
		public void Remove(SummaryRowSetting item)
		{
			this.InternalRemove(item);
		}

		#endregion Remove
	
		#endregion PublicMethods

        #region Protected

        #region CreateCollectionObject

        /// <summary>
        /// Creates a new instance of the <see cref="SummaryRowSetting"/> class and returns it to the caller.
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {

            // Settings rebuilt from state are bound to this collection's grid.
            return new SummaryRowSetting(this.Grid);
        }
        #endregion CreateCollectionObject

        #endregion Protected

        #endregion Methods
    }

    #region *** SummaryRowSetting ***
    /// <summary>
    /// Represents the settings for the <see cref="WebDataGrid.SummaryRow"/> display.
    /// </summary>
    /// <remarks>
    /// <p class="body">The SummaryRowSetting object defines settings for a single summary across the grid for
    /// the instance of the <see cref="WebDataGrid.SummaryRow"/> object which is available when
    /// <see cref="WebDataGrid.SummarySettings"/> .<see cref="GridSummarySettings.SummaryRowVisibility"/> is set to 'Static' or one of the 'Float' values
    /// and assignable by 
    /// <see cref="SummarySettings"/> .<see cref="GridSummarySettings.SummaryRowSettings"/> .<see cref="SummaryRowSettings.Add(SummaryRowSetting)"/> 
    /// and accessed via the <see cref="SummaryRowSettings"/> property on the grid. 
    /// Note, that the 'SummaryRowSetting'  is used only if <see cref="WebDataGrid.SummarySettings"/>.<see cref="GridSummarySettings.UseRowSpecificSummaries"/> 
    /// is set to true which is the default.
    /// </p>
    /// <p class="body">
    /// Through the SummaryRowSetting, the user can control the basic behavior of
    /// a summary row when used with either <see cref="GridSummaryRowVisibility"/> .<see cref="GridSummaryRowVisibility.Fixed"/>
    /// or one of the float modes <see cref="GridSummaryRowVisibility"/> .<see cref="GridSummaryRowVisibility.Float"/>.  
    /// In include : 
    ///    <li><see cref="Enabled"/></li> 
    ///    <li><see cref="ShowSummaryButton"/></li> 
    ///    <li><see cref="EnableColumnSummaryOptions"/></li> 
    ///    <li><see cref="EnableFormatting"/></li> 
    ///     
    /// </p>
    /// </remarks>
    public class SummaryRowSetting  : ColumnSetting
    {
        #region Memeber Variables
        const string ENABLE = "P0";
        const string SHOWSUMBUTTON = "P1";
        const string ENABLE_COLUMN_SUMMARY_OPTIONS = "P2";
        const string CUSTOM_SUMMARY_OPTIONS = "P3";
        const string FORMAT_STRING = "P4";
        const string ENABLE_FORMATTING = "P5";
        SummarySettings _summarySettings;

        #endregion //Member Variables

        #region Constructor
        public SummaryRowSetting(WebDataGrid grid)
            : base(grid)
        {
        }

        /// <summary>
        /// Initializes an instance of the <see cref="SummaryRowSetting"/> class for the specified column key.
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="columnKey"></param>
		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
        public SummaryRowSetting(WebDataGrid grid, string columnKey)
            : base(grid)
        {
            this.ColumnKey = columnKey;
        }

        public SummaryRowSetting()
            : base()
        { }

        #endregion //Constructor

        // General properties

        [LocalizedDescription("LD_P_FSS_Enabled")]
        [DefaultValue(true)]
        public bool Enabled
        {
            // Each of these properties is stored under a short view state key ("P0"–"P5"). The
            // default is returned when the key was never set.
            get { return GetValue(ENABLE, true); }
            set { SetValue(ENABLE, value); }
        }

        #region ShowSummaryButton
        /// <summary>
        /// Gets/sets a bool value indicating if the Summary Button for the summary row available numeric columns is visible.
        /// </summary>
        [LocalizedDescription("LD_P_FSS_ShowSummaryButton")]
        [DefaultValue(true)]
        public bool ShowSummaryButton
        {
            get { return GetValue(SHOWSUMBUTTON, true); }
            set { SetValue(SHOWSUMBUTTON, value); }
        }
        #endregion //ShowSummaryButton

        #region EnableColumnSummaryOptions
        /// <summary>
        /// Gets/sets a bool value indicating if the summary row's summary option dropdown will have region specific option availability set by each column.  If false all columns will have the defined set of summary option availability, otherwise will use the individual ColumnSetting's.SummarySettings setting for available options.  When false the only summaries displayed to the user in the summary options drop down will be those that have been set by the analyst.
        /// </summary>
        [DefaultValue(true)]
        [LocalizedDescription("LD_P_FSS_EnableColumnSummaryOptions")]
        public bool EnableColumnSummaryOptions
        {
            get { return GetValue(ENABLE_COLUMN_SUMMARY_OPTIONS, true); }
            set { SetValue(ENABLE_COLUMN_SUMMARY_OPTIONS, value); }
        }
        #endregion //EnableColumnSummaryOptions

        #region FormatString
        /// <summary>
        /// Gets/sets the formatting for the display string.  Supported tokens are {0} the name of summary shown e.g. "Sum", {1} the actual value of summary shown.
        /// </summary>
        [LocalizedDescription("LD_P_FSS_FormatString")]
        [DefaultValue(SummarySetting.DefaultFormatString)]

        public string FormatString
        {
            // When unset, this uses the shared default "{0} = {1}". Token 0 is the summary name
            // and token 1 is the value.
            get { return GetValue(FORMAT_STRING, SummarySetting.DefaultFormatString); }
            set { SetValue(FORMAT_STRING, value); }
        }
        #endregion //FormatString

        // Summaries Collection

        #region SummarySettings

        #region ShouldSerializeSummarySettings

        /// <summary>
        /// Helper method that determines if the SummarySettings collection should be persisted in design view. (Custom Serialization)
        /// </summary>
        /// <returns>Always true.</returns>
        /// <remarks><p class="body">Although you normally do not need to be concerned with this property, Visual Studio's code editor 
        /// will use this property to determine whether it should persist this collection.</p>
        /// <p class="code">VB</p>
        /// <code>Protected Function ShouldSerialize&lt;<em>PropertyName</em>&gt;()</code>
        /// <p class="code">C#</p>
        /// <code> protected bool ShouldSerialize<em>&lt;PropertyName&gt</em>()</code>
        /// <p class="body">The <b>ShouldSerialize&lt;<i>PropertyName</i>&gt;</b> method represents a naming convention similar
        /// to the <b>Is&lt;<i>PropertyName</i>&gt;Set</b>property. The Component Designer will call this method to determine 
        /// whether or not to serialize the value of the property in the object. It is not intended to be called directly by your 
        /// code.
        /// </p>
        /// </remarks>
        protected bool ShouldSerializeSummarySettings()
        {
            return true;
        }

        #endregion ShouldSerializeSummarySettings
     
        ///<summary>
        ///This property uses the collection editor with the ability to change the order of the <see cref="SummarySetting"/> in the collection.
        ///</summary>
		[ SuppressMessage("Microsoft.Design",
				"CA1006:DoNotNestGenericTypesInMemberSignatures",
				Justification = "This API was reviewed and approved in the Design Review process." ) ]
		[ SuppressMessage( "Microsoft.Usage",
				"CA2227:ReadOnlyPropertiesShouldNotHaveSetter",
				Justification = "InnerProperty, order should be maintained" ) ]
		[ SuppressMessage( "Microsoft.Usage",
				"CA2219:DoNotOverloadOperatorEqualsOnReferenceTypes",
				Justification = "Copied from C1Layout." ) ]
        [LocalizedDescription("LD_P_SummarySettings")]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor("Infragistics.Web.UI.Design.SummarySettingItemCollectionTypeEditor,"
            + AssemblyVersion.AssemblyShort, typeof(UITypeEditor))]
        public SummarySettings SummarySettings
        {
            get
            {
                // The collection is created on first read, so the getter never returns null.
                if (this._summarySettings == null)
                {
                    this._summarySettings = new SummarySettings();

                    // if this collection is being tracked, than this "sub-object" should be tracked as well
                    if ( ((IStateManager)this).IsTrackingViewState  )
						((IStateManager)_summarySettings).TrackViewState();
                }

                return this._summarySettings;
            }
        }
        #endregion SummarySettings

        #region EnableFormatting
        /// <summary>
        /// Gets/sets a bool value indicating if the summary row should formatted the display of values or not
        /// </summary>
        [DefaultValue(true)]
        [LocalizedDescription("LD_P_SRS_EnableFormatting")]
        public bool EnableFormatting
        {
            get { return GetValue(ENABLE_FORMATTING, true); }
            set { SetValue(ENABLE_FORMATTING, value); }
        }
        #endregion //EnableFormatting



        #region Overrides/Overloaded Methods

        protected override int PropCount
        {
            get
            {
                return base.PropCount;
            }
        }

        #region Summary Vals


        #region SummaryVals
        
        private string SummaryVals
        {
            get
            {
                string summaries = "";
                int iCount = 0;
                for (int i = 0; i < this.SummarySettings.Count; i++ )
                {
                    // The separator goes before every item except the first. An empty collection
                    // gives "", and one item gives no "|" at all.
                    if (iCount++ > 0)
                        summaries += "|";
                    // The summary types go out as their integer enum values joined by "|". For
                    // example, Sum, Avg and Custom give something like "1|0|4", depending on the
                    // enum values. Reordering or renumbering SummaryType changes what the client
                    // receives.
                    summaries +=  ((int)this.SummarySettings[i].SummaryType).ToString();
                }
                return summaries;
            }
        }
        #endregion SummaryVals

        #region SummaryShowVals
        private string SummaryShowVals
        {
            get
            {
                string summaryShow = "";
                // This string holds one "1" or "0" per setting, joined by "|", in the same order
                // as SummaryVals and SummaryNames. For example, show, hide, show gives "1|0|1".
                // The client is expected to line up these three strings by position.
                for (int i = 0; i < this.SummarySettings.Count; i++)
                {
                    if (this.SummarySettings[i].ShowOptionInDropDown )
                        summaryShow += "1";
                    else
                        summaryShow += "0";
                    // Here the separator is appended after every item but the last. The result has
                    // the same shape as the other two lists, built a different way.
                    if (i < this.SummarySettings.Count - 1)
                        summaryShow += "|";
                }
                return summaryShow;
            }
        }
        #endregion SummaryShowVals

        #region SummaryNames
        private string SummaryNames
        {
            get
            {
                string summaryNames = "";
                int iCount = 0;
                for (int i = 0; i < this.SummarySettings.Count; i++)
                {
                    if (iCount++ > 0)
                        summaryNames += "|";
                    // A non-custom setting contributes an empty name, so the list can look like
                    // "|MyCalc|". The entry count still matches the other two strings, which keeps
                    // the positions aligned. The names are joined as they are, so a name that
                    // contains "|" would shift every later position.
                    summaryNames += this.SummarySettings[i].CustomSummaryName;
                }
                return summaryNames;
            }
        }
        #endregion SummaryNames

        #endregion //Summaries Vals

        protected override void SaveClientProperties()
        {
            
            // These client keys are short wire names. Renaming any of them breaks the client
            // script that reads them.
            WriteClientOnlyProperty("srse",this.Enabled);
            WriteClientOnlyProperty("srsssb",this.ShowSummaryButton);
            WriteClientOnlyProperty("srsecso", this.EnableColumnSummaryOptions);
            // The count is sent next to the three "|"-joined lists. An empty list and a list
            // holding one empty name both serialize to "", so the count is what tells them apart.
            WriteClientOnlyProperty("srcc",this.SummarySettings.Count);
            WriteClientOnlyProperty("srsv", SummaryVals);
            WriteClientOnlyProperty("srsn", SummaryNames);
            WriteClientOnlyProperty("srss", SummaryShowVals);
            base.SaveClientProperties();
        }

        #region SaveViewState

		/// <summary>
		/// State is saved as a two-slot ArrayList: slot 0 holds the base state, and slot 1 holds
		/// the SummarySettings state. Slot 1 is null when the collection was never created.
		/// LoadViewState depends on this exact layout.
		/// </summary>
		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
        protected override object SaveViewState()
        {

            ArrayList states = new ArrayList();
            states.Add(base.SaveViewState());
            // The backing field is tested, not the property, because reading the property would
            // create an empty collection just to save it.
            states.Add( _summarySettings == null ? null : ((IStateManager)this.SummarySettings).SaveViewState() );

            return states;
        }
        #endregion SaveViewState
        #region LoadViewState
        /// <summary>
        /// Loads the view state of the <see cref="SummaryRowSetting"/> object
        /// </summary>
        /// <param name="savedState">The saved state of the <see cref="SummaryRowSetting"/> object.</param>

		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
        protected override void LoadViewState(object savedState)
        {
            // The cast assumes savedState is the ArrayList built by SaveViewState. Any other shape
            // throws here.
            ArrayList states = (ArrayList) savedState;

            base.LoadViewState(states[0]);


            // If a state was saved for the summary settings, load it into the collection
            if (states[1] != null)
                ((IStateManager)this.SummarySettings).LoadViewState(states[1]);
        }
        #endregion LoadViewState
        #region TrackViewState

		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
		protected override void TrackViewState()
        {
            base.TrackViewState();

            // Spread the call in order to track the state changes of this object (even if no children have been added yet).
            if (((IStateManager)this).IsTrackingViewState && this._summarySettings != null)
            {
                ((IStateManager)this._summarySettings).TrackViewState();

                // The collection is marked dirty so that items added before tracking began are
                // still saved to view state.
                this._summarySettings.SetDirty();

                // The journal is written only when there are items to record.
                if (this._summarySettings.Count > 0)
					this._summarySettings.WriteTrackingJournal();
            }
        }
        #endregion TrackViewState
        #region Clone
        /// <summary>
        /// Clones the current <see cref="SummaryRowSetting"/> object
        /// </summary>
        public override object Clone()
        {
            // This relies on base.Clone returning a SummaryRowSetting. Otherwise the cast throws.
            SummaryRowSetting clone = (SummaryRowSetting)base.Clone();

            // clone the collection associated with the object
            if (_summarySettings != null && this.SummarySettings.Count > 0)
            {
                int iCount = this.SummarySettings.Count;
                for (int i = 0; i < iCount; i++)
                    clone.SummarySettings.Add((SummarySetting)this.SummarySettings[i].Clone());
            }

            return clone;
        }


        #endregion Clone

        #endregion //Overrides/Overloaded Methods
    }
    #endregion //SummaryRowSetting


    #region *** Summaries ***

    /// <summary>
    /// Represents a collection of <see cref="Summary"/> objects that are members of a <see cref="SummaryRowSetting"/> object in the <see cref="WebDataGrid.SummaryRow"/> object .	
    /// </summary>
    /// <remarks>
    /// <p class="body">A grid may have one or more summaries applied in its <see cref="WebDataGrid.SummaryRow"/>, 
    /// the column summary object is a member of the <see cref="SummaryRowSetting"/> object and manages all the settings relating to one individual summary from that object.
    /// The <see cref="SummaryRowSetting.FormatString"/> and <see cref="SummaryRowSetting.CssClass"/> 
    /// properties of the ColumnSummary object control the display style of the appropriate summary in the <see cref="WebDataGrid.SummaryRow"/> .
    /// The <see cref="GridSummarySettings.Summaries"/> collection is zero-based and as such may be accessed by its index.  
    /// Each individual summary in a <b>Summaries</b> collects represents a summary for the column 
    /// it may be added in code or at design-time through the collections editor (enabled by clicking the build link (...) next to this property in the grid's property page).
    /// <p class="code">VB</p>
    /// <code>WebDataGrid1.SummaryRow.SummarySettings.Add(SummaryType.Avg)</code>
    /// <br/>
    /// <code>WebDataGrid1.SummaryRow.SummarySettings.Add(SummaryType.Min)</code>
    /// <br/>
    /// <code>WebDataGrid1.SummaryRow.SummarySettings.Add(SummaryType.Max)</code>
    /// <p class="code">C#</p>
    /// <code>WebDataGrid1.SummaryRow.SummarySettings.Add(SummaryType.Avg);</code>
    /// <br/>
    /// <code>WebDataGrid1.SummaryRow.SummarySettings.Add(SummaryType.Min);</code>
    /// <br/>
    /// <code>WebDataGrid1.SummaryRow.SummarySettings.Add(SummaryType.Max);</code>
    /// </p>
    /// </remarks>
	[ TypeConverter( typeof( NotSupportedConverter ) ) ]
    public class Summaries : ObjectCollection
    {
		#region MethodMethods
		#region Add
		/// <summary>
        /// Adds a <see cref="Summary"/> object to the collection.
        /// </summary>
		/// <param name="type">The <see cref="Summary"/> object to add to the <see cref="Summaries"/>.</param>
		public void Add(SummaryType type)
		{
			Summary item = new Summary();

			item.SummaryType = type;

			this.InternalAdd(item);
		}

        /// <summary>
        /// Adds a <see cref="Summary"/> object to the collection.
        /// </summary>
        /// <param name="summary">The <see cref="Summary"/> object to add to the <see cref="Summaries"/>.</param>
        public void Add(Summary summary)
        {
            this.InternalAdd(summary);
        }
        #endregion Add
        #region Insert
        /// <summary>
        /// Inserts a <see cref="Summary"/> object into the collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which the <see cref="Summary"/> object should be inserted.</param>
        /// <param name="summary">The <see cref="Summary"/> object to insert into the <see cref="Summaries"/>.</param>
        public void Insert(int index, Summary summary)
        {
            // A summary that is already in the collection is silently ignored and not inserted a
            // second time. Add does not make this check.
            if (!this.Contains(summary))
                this.InternalInsert(index, summary);
        }
        #endregion //Insert
        #region Contains
        /// <summary>
        /// Indicates whether a <see cref="Summary"/> object belongs to the <see cref="Summaries"/>.
        /// </summary>
        /// <param name="summary">The <see cref="Summary"/> object to check for membership in this collection.</param>
        /// <returns><b>true</b> if the specified object belongs to this collection; otherwise <b>false</b>.</returns>
        public bool Contains(Summary summary)
        {
            return InnerList.Contains(summary);
        }

        /// <summary>
        /// Indicates whether a summary is a member of this collection.
        /// </summary>
        /// <param name="sumType">The <see cref="SummaryType"/> to check for membership in this collection.</param>
        /// <returns><b>true</b> if the summary type is a member of this collection; otherwise <b>false</b>.</returns>
        public bool Contains(SummaryType sumType)
        {
            // This returns true on the first summary of the given type. Duplicate types are
            // allowed.
            for (int i = 0; i < this.InnerList.Count; i++)
                if (((Summary)this.InnerList[i]).SummaryType == sumType)
                    return true;
            return false;
        }
        #endregion Contains

        #region CreateCollectionObject

        /// <summary>
        /// Creates the collection object for the summaries.
        /// </summary>
        /// <param name="objectType">The type of object that will be added.</param>
		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {
            // The object type name is ignored, and every restored item is a Summary.
            return new Summary();
        }
        #endregion //CreateCollectionObject

		#region ToString
		/// <summary>
		/// Returns the empty string.
		/// </summary>
		public override string ToString()
		{
			return string.Empty;
		}
		#endregion // ToString

		#endregion
		#region PublicPropertiesPublicProperties
		#region Indexer
        /// <summary>
        /// Gets the <see cref="Summary"/> object at a specified index in the <see cref="Summaries"/>.
        /// </summary>
        /// <value></value>
        public Summary this[int index]
        {
            get
            {
                return (Summary)InnerList[index];
            }
            set
            {
                // The setter writes straight into the inner list, so the collection's add and
                // remove callbacks do not run for the new item.
                InnerList[index] = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="Summary"/> object for a specified summary type in the <see cref="Summaries"/>.
        /// </summary>
        /// <value></value>
        public Summary this[SummaryType summaryType]
        {
            get
            {
                // Only the first summary of the given type is returned, or null. Custom summaries
                // that share the Custom type can only be told apart by name.
                foreach (Summary item in this.InnerList)
                {
                    if (item.SummaryType == summaryType)
                        return item;
                }
                return null;
            }
        }
        /// <summary>
        /// Gets a <see cref="Summary"/> object in the <see cref="Summaries"/> from its Custom name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Summary CustomSummaryByName(string name)
        {
            foreach (Summary item in this.InnerList)
            {
                // The name is compared case-sensitively and only among Custom summaries. A name
                // set on a non-custom summary is never matched here.
                if (item.SummaryType == SummaryType.Custom && item.CustomSummaryName == name )
                    return item;
            }
            return null;
        }
        #endregion //Indexers
		#endregion // PublicProperties

    }
    #endregion //Summaries

    #region Summary
    /// <summary>
    /// Represents a summary of the data displayed in a column of type <see cref="Column"/> that can be member of the <see cref="Summaries"></see> collection.
    /// </summary>
    /// <remarks>
    /// <p class="body">To make summary rows visible the <see cref="WebDataGrid.SummaryRowVisibility"/>
    /// property of the grid must be set to either <see cref="GridSummaryRowVisibility.Float"/> or <see cref="GridSummaryRowVisibility.Static"/>.
    /// Summaries the summary row displays are defined by the <see cref="ColumnSetting.SummarySettings"/> property of the <see cref="SummaryRowSetting"/>
    /// from the <see cref="ColumnSettings"/> property of the <see cref="Column"/> to display the summary on.
    /// </p>
    /// <p class="body">Individual summary display is defined on the summaries collection through the <see cref="SummaryType"/> property.  The 
    /// gird may have 0 or more summaries defined pertaining to the data in that column after changing data on the client the JavaScript or the 
    /// <see cref="WebDataGrid.MasterTableView"/> this will fire this <see cref="WebDataGrid.CalculateSummary"/> to get the value of the summary just calculated
    /// for your use.
    /// </p>
    /// </remarks>
    public class Summary : ObjectBase, ICollectionObject
    {
        #region Member Variables
        private const string CSSCLASS = "P0";
        private const string SUMMARYTYPE = "P1";
        private const string FORMATSTRING = "P2";
        private const string SUMMARYNAME = "P3";

        Summaries _ownerCollection = null;
        object _value;
        string _formatStr;

        #endregion //MemberVariables

        #region Properties

        #region Public Properties

        #region SummaryType
        /// <summary>
        /// Gets/Sets a value that indicates the type of summary this summary sets.
        /// </summary>
        [DefaultValue(SummaryType.Count)]
        [LocalizedDescription("LD_P_SummaryType")]
        public SummaryType SummaryType
        {
            // The type defaults to Count when it was never set.
            get { return (SummaryType)GetValue(SUMMARYTYPE, SummaryType.Count); }
            set { SetValue(SUMMARYTYPE, value); }
        }
        #endregion

        #region CustomSummaryName
        /// <summary>
        /// Gets/Sets the name of the custom summary calculation function to use instead of the built in calculations.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_P_CustomSummaryName")]
        public string CustomSummaryName
        {
            get { return GetValue(SUMMARYNAME, String.Empty); }
            set { SetValue(SUMMARYNAME, value); }
        }
        #endregion CustomSummaryName

        #region CssClass
        ///<summary>
        /// Gets/Sets an optional CSS class to apply to the value of the summary result.  If set the style associated with 
        /// this class will override any style properties set on the column object otherwise the column's cascaded style will be applied.
        ///<p class="note"><b>Note:</b> This property is not persisted by design.</p>
        ///</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable( false )]
        [DefaultValue("")]
        public string CssClass
        {
            get { return GetValue(CSSCLASS, ""); }
            set { SetValue(CSSCLASS, value); }
        }
        #endregion //CssClass


        #endregion //Public Properties
        #region Private Properties
        #region OwnerCollection

        private Summaries OwnerCollection
        {
            get
            {
                return _ownerCollection;
            }
        }

        #endregion OwnerCollection

        #region Value
        /// <summary>
        /// This value is held only in a field, not in view state, so it has to be set again on each
        /// request before rendering.
        /// </summary>
        internal object Value
        {
            get { return this._value; }
            set { this._value = value; }
        }
        #endregion //Value

		#region FormatString
        /// <summary>
        /// This format string is a plain field, not the persisted one on SummarySetting. It is what
        /// gets sent to the client as "formStr".
        /// </summary>
        internal string FormatString
        {
            get { return this._formatStr; }
            set { this._formatStr = value; }
        }

        #endregion FormatString

        #endregion Private Properties
        #endregion //Properties

        #region Interface Implementaiton
        #region ICollectionObject Implementation

        #region GetObjectType
		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
        string ICollectionObject.GetObjectType()
        {
            return "Summary";
        }

        #endregion GetObjectType

        #region OnRemovedFromCollection
        /// <summary>
        /// Used internally to indicate that this settings instance has been removed from a collection.
        /// </summary>
        /// <param name="owner"></param>
		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
        void ICollectionObject.OnRemovedFromCollection(ObjectCollection owner)
        {
            _ownerCollection = null;
        }
        #endregion //OnRemovedFromCollection

        #region OnAddedToCollection
		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
        void ICollectionObject.OnAddedToCollection(ObjectCollection owner)
        {
            // The "as" cast leaves the owner null when the collection is not a Summaries, and
            // Index then reports -1.
            _ownerCollection = owner as Summaries;

            // Objects added to a collection that is already tracking view state start tracking
            // themselves. All of their current keys are marked dirty, so values set before the add
            // are still saved.
            if ( ((IStateManager)owner).IsTrackingViewState  )
            {
                // Call explicit since the object can be used in isolation
                ((IStateManager)this).TrackViewState();

                // We need to mark each object as dirty since each object will know if its state should be saved already.
                ((ICollectionObject)this).SetDirty();
            }
        }
        #endregion //OnAddedToCollection

        #region SetDirty


		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
		void ICollectionObject.SetDirty()
        {
            ICollection keys = this.ViewState.Keys;
				
            // Every key in this object's view state is flagged dirty, so the whole object is
            // written out on the next save, not only the keys that changed later.
            foreach (string key in keys)
				this.ViewState.SetItemDirty(key, true);
            
        }
	
		#endregion SetDirty

        #region Index

        int ICollectionObject.Index
        {
            get
            {
                // This returns -1 when the object belongs to no Summaries collection.
                // OwnerCollection is cleared on removal.
                if (OwnerCollection != null)
                    return OwnerCollection.IndexOf(this);

                return -1;
            }
        }



        #endregion Index

        #endregion //ICollection Implementation 
        #endregion //Interface Implementations

        #region OverriddenMedthods

        #region SaveClientProperties
        protected override void SaveClientProperties()
        {
            WriteClientOnlyProperty("type", this.SummaryType);
            WriteClientOnlyProperty( "cusName", this.CustomSummaryName ); 
            
            // Both null and DBNull skip the date branch and go out unchanged as "sumVal" with the
            // conversion flag off.
            if ( this.Value != null && this.Value != System.DBNull.Value)
            {
                // A boxed DateTime? that has a value boxes as a plain DateTime, so the first test
                // already catches nullable dates. The second test is kept for symmetry only.
                if (typeof(DateTime).IsAssignableFrom(this.Value.GetType()) || typeof(DateTime?).IsAssignableFrom(this.Value.GetType()))
                {
                    DateTime temp = (DateTime)Value;
                    // Dates go to the client as seven "~"-separated parts,
                    // year~month~day~hour~minute~second~millisecond, with no zero padding. For
                    // example, 2009-03-05 14:07:09.045 becomes "2009~3~5~14~7~9~45". Reading it
                    // back means splitting on "~", not parsing fixed widths. The parts come from
                    // the DateTime as it stands, so no time zone conversion happens here.
                    string temp2 = string.Format("{0}~{1}~{2}~{3}~{4}~{5}~{6}"
                            , temp.Year.ToString()
                            , temp.Month.ToString()
                            , temp.Day.ToString()
                            , temp.Hour.ToString()
                            , temp.Minute.ToString()
                            , temp.Second.ToString()
                            , temp.Millisecond.ToString());



                    // The joined string is serialized as JSON before it is written, so it reaches
                    // the client as a quoted string literal.
                    WriteClientOnlyProperty("sumVal", BaseGrid.JavaScriptSerializer.Serialize(temp2));
                    // This flag tells the client that "sumVal" holds the "~"-joined date string
                    // and not a raw value. Every branch writes the flag, so the client never sees
                    // a stale one from an earlier state.
                    WriteClientOnlyProperty("sumValDtConv", true);
                }
                else
                {
                    WriteClientOnlyProperty("sumVal", this.Value );
                    WriteClientOnlyProperty("sumValDtConv", false);
                }
            }
            else
            {
                WriteClientOnlyProperty("sumVal", this.Value);
                WriteClientOnlyProperty("sumValDtConv", false);
            }
            // This value can be null when it was never assigned on this request.
            WriteClientOnlyProperty( "formStr", this.FormatString );
            base.SaveClientProperties();
        }
        #endregion SaveClientProperties
    
        #endregion OverriddenMedthods
    }
    #endregion //Summary


    #region *** SummarySetting ***

    public class SummarySetting : ObjectBase, ICollectionObject
    {
        /// <summary>
        /// The default format string used for the summaries.
        /// </summary>
        internal const string DefaultFormatString = "{0} = {1}";

        #region Properties for SummarySetting

        const string SUMMARYTYPE = "P0";
        const string FORMATSTRING = "P1";
        const string SUMMARYNAME = "P2";
        const string CSSCLASS = "P3";
        const string SHOWOPTIONINDROPDOWN = "P4";

        #endregion //Properties for SummarySetting

        #region Member Variables
        SummarySettings _ownerCollection = null;
        #endregion // Member Variables

        #region Constructors
        public SummarySetting() { }

        public SummarySetting(SummaryType summaryType)
        {
           this.SummaryType = summaryType;
        }

        public SummarySetting(SummaryType summaryType, string customSummaryName)
        {
            this.SummaryType = summaryType;
            this.CustomSummaryName = customSummaryName;
        }
        #endregion // Constructors


        #region SummaryType
        /// <summary>
        /// Gets/Sets the summary type to apply to the analyzed column.
        /// <p class="body">The available summary types are:</p>
        /// <ul class="body">
        /// <li>Avg</li>
        /// <li>Min</li>
        /// <li>Max</li>
        /// <li>Count</li>
        /// <li>Sum</li>
        /// <li>Custom</li>
        /// <li>DistinctCount</li>
        /// <li>StdDev</li>
        /// <li>Variance</li>
        /// <li>First</li>
        /// <li>Last</li>
        /// </ul>
        /// </summary>
        [DefaultValue(SummaryType.Count)]
        [LocalizedDescription("LD_P_SummaryType")]
        public SummaryType SummaryType
        {
            // The type defaults to Count when it was never set.
            get { return (SummaryType)GetValue(SUMMARYTYPE, SummaryType.Count); }
            set { SetValue(SUMMARYTYPE, value); }
        }
            
        #endregion //SummaryType

        #region FormatString
        /// <summary>
        /// Gets/sets the formatting for the display string.  Supported tokens are {0} the name of summary shown e.g. "Sum", {1} the actual value of summary shown.
        /// </summary>
        [LocalizedDescription("LD_FSSumSet_FormatString")]
        [DefaultValue(DefaultFormatString)]
        [LocalizedCategory("LC_Appearance")]
        public string FormatString
        {
            get { return GetValue(FORMATSTRING, DefaultFormatString); }
            set { SetValue(FORMATSTRING, value); }
        }
        #endregion //FormatString

        #region CustomSummaryName
        /// <summary>
        /// Gets and sets the name of the custom summary.
        /// <p class="body">The <see cref="CustomSummaryName"/> property is used to apply a custom summary.  A custom summary handler
        /// will fire during when client-side when <see cref="ColumnClientEvents.CalculateCustomSummary" /> is setup.</p>.
        /// <p class="body">
        /// The handler will fire when SummaryType is set to SummaryType.Custom.
        /// An error will be thrown, if the application doesn't know how to calculate the custom summary.
        /// Summary setting 'custom', should be avoided use the CustomSummaryName to set the custom summary.
        /// </p>
        /// </summary>
        /// <remarks>The method  should return the summary value.  Event parameters are:  Column being computed, Summary setting, Summary.
        /// <p class="body">The SummaryHandler signature takes three parameters, the sending grid object, 
        /// a ColumnSummaryInfo object which contains the column and various summary specific information to assist in the proper calculation of the summary, and a Summary object that contains the information to calculate the summary.</p></remarks>
        [DefaultValue("")]
        [LocalizedDescription("LD_P_CustomSummaryName")]
        [LocalizedCategory("LC_Behavior")]
        public string CustomSummaryName
        {
            get { return GetValue(SUMMARYNAME, String.Empty); }
            set { SetValue(SUMMARYNAME, value); }
        }


        #endregion //CustomSummaryName

        #region CssClass
        ///<summary>
        /// Gets/Sets an optional CSS class to apply to the value of the summary result.  If set the style associated with 
        /// this class will override any style properties set on the column object otherwise the column's cascaded style will be applied.
        ///</summary>
        [LocalizedDescription("LD_FSSumSet_CssClass")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance")]
        public string CssClass
        {
            get { return GetValue(CSSCLASS, ""); }
            set { SetValue(CSSCLASS, value); }
        }

        #endregion //CssClass

        #region ShowOptionInDropDown
        ///<summary>
        /// Gets/Sets a value indicating whether this summary is offered as an option in the summary row's dropdown.
        ///</summary>
        [LocalizedDescription("LD_FSSumSet_ShowOptionInDropDown")]
        [DefaultValue(true)]
        [LocalizedCategory("LC_Appearance")]
        public bool ShowOptionInDropDown
        {
            // A summary is offered in the dropdown unless it is turned off explicitly.
            get { return (bool)GetValue(SHOWOPTIONINDROPDOWN, true); }
            set { SetValue(SHOWOPTIONINDROPDOWN, value); }
        }

        #endregion //ShowOptionInDropDown

        #region OwnerCollection

        private SummarySettings OwnerCollection
        {
            get
            {
                return _ownerCollection;
            }
        }

        #endregion OwnerCollection

        #region ICollectionObject

        #region GetObjectType
		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
        string ICollectionObject.GetObjectType()
        {
            return "SummarySetting";
        }

        #endregion GetObjectType

        #region OnRemovedFromCollection

		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
        void ICollectionObject.OnRemovedFromCollection(ObjectCollection owner)
        {
            _ownerCollection = null;
        }
        #endregion //OnRemovedFromCollection

        #region OnAddedToCollection

		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
        void ICollectionObject.OnAddedToCollection(ObjectCollection owner)
        {
            // The "as" cast leaves the owner null when the collection is not a SummarySettings.
            _ownerCollection = owner as SummarySettings;

            // This follows the same rule as for Summary: joining a tracking collection starts
            // tracking and marks every existing key dirty.
            if (((IStateManager)owner).IsTrackingViewState)
            {
                // Call explicit since the object can be used in isolation
                ((IStateManager)this).TrackViewState();

                // We need to mark each object as dirty since each object will know if its state should be saved already.
                ((ICollectionObject)this).SetDirty();
            }
        }
        #endregion //OnAddedToCollection

        #region SetDirty


		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
		void ICollectionObject.SetDirty()
        {
            ICollection keys = this.ViewState.Keys;

            foreach (string key in keys)
                this.ViewState.SetItemDirty(key, true);

        }



        #endregion SetDirty

        #region Index

        int ICollectionObject.Index
        {
            get
            {
                // This returns -1 when the object belongs to no SummarySettings collection.
                if (OwnerCollection != null)
                    return OwnerCollection.IndexOf(this);

                return -1;
            }
        }

        #endregion //Index

        #endregion ICollectionObject
    }
    #endregion SummarySetting

    #region *** SummarySettings ***

	[ TypeConverter( typeof( NotSupportedConverter ) ) ]
    public class SummarySettings : ObjectCollection
    {
        #region Methods

        #region PublicMethods

        #region Add
        /// <summary>
        /// Adds a <see cref="SummarySetting"/> to the end of the <see cref="SummarySettings"/> collection.
        /// </summary>
        /// <param name="summaryType"></param>
        public void Add(SummaryType summaryType)
        {
            this.InternalAdd(new SummarySetting(summaryType));
        }

        /// <summary>
        /// Overload that takesa summary type and value.
        /// </summary>
        /// <param name="summaryType"></param>
        /// <param name="customSummaryByName"></param>
        public void Add(SummaryType summaryType, string customSummaryByName)
        {
            this.InternalAdd(new SummarySetting(summaryType, customSummaryByName));
        }

        /// <summary>
        /// Overload that takesa <see cref="SummarySetting"/> to be added.
        /// </summary>
        /// <param name="summarySetting"></param>
        public void Add(SummarySetting summarySetting)
        {
            this.InternalAdd(summarySetting);
        }
        #endregion Add

        #region CreateCollectionObject
        /// <summary>
        /// Creates a collection object this instance
        /// </summary>
        /// <param name="objectType">The name of the object type for which the object is being saved.</param>
		[ EditorBrowsableAttribute( EditorBrowsableState.Advanced ) ]
        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {
            // Every restored item is a plain SummarySetting. Its type and name come from the state
            // loaded afterward.
            return new SummarySetting();
        }
        #endregion //CreateCollectionObject
        #endregion //PublicMethods

        #endregion //Methods

        #region Properties

        #region PublicProperties

        #region Indexers

        #region Index
        /// <summary>
        /// Gets the item at the specified zero-based index in the collection.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// <p class="body">The SummarySettings collection is zero-based and as such may be accessed by its index.  
        /// Each individual <see cref="SummarySetting"/> object within the collection contains
        /// information about the individual column summary that will be displayed in the <see cref="WebDataGrid.SummaryRow"/> for the grid.
        /// It may be added in code or at design-time 
		/// through the <b>Columns</b> property of its parent <see cref="SummarySettings"/> object.
        /// The zero-based ordered of the items of this collection is significant in that it directly determines the order in which the
        /// summaries will be displayed in the summary row.
        /// </p>
		/// <p class="code">VB</p>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.DistinctCount)</code>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.Avg)</code>
		/// <br/>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.Min)</code>
		/// <br/>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.Max)</code>
		/// <p class="code">C#</p>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.StandardDeviation);</code>
		/// <br/>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.Avg);</code>
		/// <br/>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.Min);</code>
		/// <br/>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.Max);</code>
        /// </remarks>
        public SummarySetting this[int index]
        {
            get
            {
                return (SummarySetting)InnerList[index];
            }
            set
            {
                // The setter replaces the item directly in the inner list, bypassing the
                // collection's add handling.
                InnerList[index] = value;
            }
        }
        #endregion //Index

        #region SummaryType
        /// <summary>
        /// Gets the item in the collection for the defined summary type.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// <p class="body">The SummarySettings collection is accessed by the type of summary to be applied.  
        /// Each individual <see cref="SummarySetting"/> object within the collection contains
        /// information about the individual column summary that will be displayed in the <see cref="WebDataGrid.SummaryRow"/> for the grid. 
        /// </p>
		/// <p class="code">VB</p>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.DistinctCount)"</code>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.Avg)</code>
		/// <br/>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.Min)</code>
		/// <br/>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.Max)</code>
		/// <p class="code">C#</p>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.DistinctCount);</code>
		/// <br/>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.Avg);</code>
		/// <br/>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.Min);</code>
		/// <br/>
		/// <code>WebDataGrid1.Columns.ColumnSettings.SummarySettings.Add(SummaryType.Max);</code>
        /// </remarks>
        public SummarySetting this[SummaryType summaryType]
        {
            get
            {
                // Only the first setting of the type is returned, so for several Custom entries,
                // use CustomSummaryByName.
                foreach (SummarySetting item in this.InnerList)
                {
                    if (item.SummaryType == summaryType)
                        return item;
                }
                return null;
            }
        }

        #endregion //SummaryType
        #region Custom Summary
        public SummarySetting CustomSummaryByName(string name)
        {
            foreach (SummarySetting item in this.InnerList)
            {
                // This is a case-sensitive name match, limited to settings whose type is Custom.
                if (item.SummaryType == SummaryType.Custom && item.CustomSummaryName == name)
                    return item;
            }
            return null;
        }
        #endregion Custom Summary
        #endregion Indexers

        #endregion //PublicProperties

 
        #endregion //Properties
    }
    #endregion //SummarySettings


    #region *** PostBackImageButton ***
    // When the grid was placed inside an update panel and you edited a cell and pressed Enter we would performa  
    // full postback in FF. The reason we were doing this is there was an image button associated w/ dropdowns in 
    // the summary row. When the keydown on the cell would occur and if FF detected an image button associated with 
    // the page it would do perform a full postback due to that button being pressed. This does not happen in IE so our 
    // dynamic button will fill this hole in FF as well as IE.
    /// <summary>
    /// Image button host that is automatically instantiated when one or more images are defined for a markdown item in the grid.
    /// </summary>
    public class GridBehaviorsImageButton : ImageButton, IStateManager
    {
        public GridBehaviorsImageButton (RunBot runbot, string markerName, string defaultAltText)
            : base(runbot,markerName, defaultAltText)
        {
        }

        #region ImageUrl
        /// <summary>
        /// Returns/Sets the url where the image resides.
        /// </summary>
        [UrlProperty]
        [Editor("Infragistics.Web.UI.Design.GridBehaviorImageBtnUrlEditor,"
            + AssemblyVersion.AssemblyShort, typeof(UITypeEditor))]
        public override string ImageUrl
        {
            get
            {
                return base.ImageUrl;
            }
            set
            {
                base.ImageUrl = value; ;
            }
        }
        #endregion //ImageUrl

        #region HoverImageUrl
        /// <summary>
        /// Returns/Sets the url where the hover image resides.
        /// </summary>
        [UrlProperty]
        [Editor("Infragistics.Web.UI.Design.GridBehaviorImageBtnUrlEditor,"
            + AssemblyVersion.AssemblyShort, typeof(UITypeEditor))]
        public override string HoverImageUrl
        {
            get
            {
                return base.HoverImageUrl;
            }
            set
            {
                base.HoverImageUrl = value; ;
            }
        }
        #endregion //ImageUrl

        #region PressedImageUrl
        /// <summary>
        /// Returns/Sets the url where the pressed image resides.
        /// </summary>
        [UrlProperty]
        [Editor("Infragistics.Web.UI.Design.GridBehaviorImageBtnUrlEditor,"
            + AssemblyVersion.AssemblyShort, typeof(UITypeEditor))]
        public override string PressedImageUrl
        {
            get
            {
                return base.PressedImageUrl;
            }
            set
            {
                base.PressedImageUrl = value; ;
            }
        }
        #endregion //PressedImageUrl

        [Browsable( false )]
		[ EditorBrowsableAttribute( EditorBrowsableState.Never ) ]
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                // just call the base; overridden so the EditorBrowsable/Browsable attributes could be added.
                base.Visible = value; ;
            }
        }



        #region ToolTip
		//This property must be overridden here because this Grid overrides 
		//the ImageButton ToolTip property as well
		
		/// <summary>
		/// Gets or sets the ToolTip for the button image.
		/// </summary>
		/// <value></value>
		/// <remarks>
		/// <p class="body">
		/// When the button renders, the tooltip is set to the button's rendered alternate text.
		/// </p>
		/// </remarks>
		[ EditorBrowsableAttribute( EditorBrowsableState.Never ) ]
		[ Browsable( false ) ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string  ToolTip
		{
			get
			{
				return base.ToolTip ;
			}
			set
			{
				base.ToolTip = value;
			}
		}
		#endregion  //ToolTip


        public override void Render(HtmlTextWriter writer)
        {
            // The tooltip is reset from the alt text at every render, so any value assigned to
            // ToolTip beforehand is overwritten.
            this.ToolTip = GetRenderAltText();

            base.Render(writer);
        }

        /// <summary>
        /// Used internally for saving client properties.
        /// </summary>
        protected override void SaveClientProperties()
        {
            base.SaveClientProperties();
            // The client gets the same alt text that was used as the rendered tooltip.
            WriteClientOnlyProperty("altTxt", this.GetRenderAltText());
        }
    }
    #endregion //PostBackImageButton
}
