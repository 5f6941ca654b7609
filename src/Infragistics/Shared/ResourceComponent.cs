using System;
using System.Reflection;
using System.ComponentModel;
using System.Threading;
using System.Resources;
using System.Globalization;

namespace Infragistics.Shared
{

	/// <summary>
	/// Provides localized strings from the assembly's string resources.
	/// </summary>
	internal sealed class SR
	{
		#region Constructors

		private SR()
		{
			// Empty names, such as the one after the trailing semicolon, are skipped, so the array
			// size matches only the real names.
			string[] names = stringsResources.Split(new char[] { ';' });

			int count = 0;
			foreach (string name in names)
			{
				if (name != null && name.Length > 0)
					count++;
			}

			this.resources = new ResourceManager[count];

			Assembly assembly = this.GetType().Assembly;

			int index = 0;
			foreach (string name in names)
			{
				if (name != null && name.Length > 0)
					this.resources[index++] = new ResourceManager(name, assembly);
			}
		}

        /// <summary>
        /// An explicit static constructor keeps the type from being marked beforefieldinit, so
        /// static initialisation is not run early.
        /// </summary>
        static SR() // ensure lazy instantiation
        {
        }

		#endregion //Constructors

		#region Private Methods

		/// <summary>
		/// Double-checked locking builds the single loader once even when several threads ask at
		/// the same time.
		/// </summary>
		private static SR GetLoader() 
		{ 
			
			if (SR.loader == null) 
			{  
				Type srType = typeof(SR);

				Monitor.Enter(srType); 

				try
				{ 
					if (SR.loader == null) 
					{						
						SR.loader = new SR();
					} 
				} 
				finally 
				{ 
					Monitor.Exit(srType); 
				} 
			} 
			return SR.loader; 
		} 

		#endregion //Private Methods

		#region Static Methods

		/// <summary>
		/// Returns a localized string based on the specified key.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static string GetString(string name)
		{
			return SR.GetString(null, name); 
		}
		
		/// <summary>
		/// Returns a localized string based on the specified key. If additional parameters are specified, the 
		/// result is passed to string.Format. 
		/// </summary>
		/// <param name="name"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public static string GetString(string name, params object[] args)
		{
			return SR.GetString(null, name, args);
		}

        /// <summary>
        /// Returns a localized string based on the specified key. 
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetString(CultureInfo culture, string name)
        {
            return SR.GetString(culture, name, null); 
        }

        /// <summary>
        /// Returns a localized string based on the specified key. If additional parameters are specified, the 
        /// result is passed to string.Format. 
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="name"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static string GetString(CultureInfo culture, string name, params object[] args)
        {
			SR sys = GetLoader(); 

			if (sys == null)
				return string.Empty;

            string result = sys.GetString(name, culture);

            // A missing key yields an empty string, never null.
            if (null == result) 
                result = string.Empty;

            // Formatting runs only when arguments are given and the text is longer than two
            // characters; a bad format string leaves the text unformatted.
            if (args != null && args.Length > 0 && result.Length > 2) 
            {
                try
                {
                    result = string.Format(null, result, args);
                }
                catch
                {
                    // ignore the bad format string 
                }
            }

            return result;
		}

		/// <summary>
		/// Returns null only when no resource set has the key.
		/// </summary>
		private string GetString(string name, CultureInfo culture)
		{
			foreach(ResourceManager manager in this.resources)
			{
				string text = manager.GetString(name, culture);

				if (text != null)
					return text;
			}

			return null;
		}

		#endregion //Static Methods

		#region Variables

		/// <summary>
		/// The single shared loader instance.
		/// </summary>
		private static SR loader;

		/// <summary>
		/// Localized string resources for all Infragistics web assemblies.
		/// </summary>
        private ResourceManager[]    resources;

        /// <summary>
        /// String used for intialization of the resources - has to be const 
        /// </summary>
        private const string stringsResources =
            "Infragistics.Web.UI.Resources.DialogWindowStrings;" +
            "Infragistics.Web.UI.Resources.ImageViewerStrings;" +
            "Infragistics.Web.UI.Resources.SplitterStrings;" +
            "Infragistics.Web.UI.Resources.DataTreeStrings;" +
            "Infragistics.Web.UI.Resources.DataMenuStrings;" +
            "Infragistics.Web.UI.Resources.DropDownStrings;" +
            "Infragistics.Web.UI.Resources.WebDataGridStrings;" +
            "Infragistics.Web.UI.Resources.SliderStrings;" +
            "Infragistics.Web.UI.Resources.ProgressBarStrings;" +
            "Infragistics.Web.UI.Resources.TextEditorStrings;" +
            "Infragistics.Web.UI.Resources.MonthCalendarStrings;" +
            "Infragistics.Web.UI.Resources.HierarchicalDataSourceStrings;" +
            "Infragistics.Web.UI.Resources.HierarchicalDataBoundControlMainString;" +
            "Infragistics.Web.UI.Resources.NavItem;" +
            "Infragistics.Web.UI.Resources.FxStrings;" +
            "Infragistics.Web.UI.Resources.FxStrings_runtime;" +
            "Infragistics.Web.UI.Resources.TextEditorStrings_runtime;" +
            "Infragistics.Web.UI.Resources.MonthCalendarStrings_runtime;" +
            "Infragistics.Web.UI.Resources.WebDataGridStrings_runtime;" +
            "Infragistics.Web.UI.Resources.WebHierarchicalDataGridsStrings_runtime;" +
            "Infragistics.Web.UI.Resources.ExplorerBarStrings;" +
            "Infragistics.Web.UI.Resources.ExporterStrings;" +
            "Infragistics.Web.UI.Resources.TabStrings;" +
            "Infragistics.Web.UI.Resources.WebHierarchicalDataGridsStrings;" +
            "Infragistics.Web.UI.Resources.RatingStrings;" +
            "Infragistics.Web.UI.Resources.RatingStrings_runtime;" +
            "Infragistics.Web.UI.Resources.WebCaptchaStrings;";

		#endregion //Variables
	}

	#region LocalizedCategoryAttribute
	/// <summary>
	/// A LocalizedCategoryAttribute can be applied to a property or event that maps to an entry in a resource file by specifying the category name. 
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// If the property is not mapped to a resource in the ResourceManager, the category applied to the member will be the same string that was used to construct the LocalizedCategoryAttribute.
	/// </p>
	/// <p class="body">If you are deriving from a class that already has a
	/// <see cref="LocalizedCategoryAttribute"/> applied to a property and want
	/// to use the default localized category name while at the same time
	/// specify a <see cref="MethodWithOptions"/>, then simply use the explicit
	/// property descriptor to get the LocalizedCategoryAttribute which you then
	/// assign to <b>MethodWithOptions</b>.
	/// C#
	/// [Bindable(true), 
	/// LocalizedCategory("MonetaryCategory"), 
	/// Description("Amount of money allocated to this account."),
	/// CurrencyEditorAttribute()
	/// ]
	/// public Decimal Grade 
	/// {
	/// 	get 
	/// 	{
	/// 		return this.grade;
	/// 	}
	/// }
	/// 
	/// //OR
	/// 
	/// [Bindable(true), 
	/// LocalizedCategory("MonetaryCategory"), 
	/// Description("Amount of money allocated to this account.")]
	/// public Decimal AmountComponent
	/// {
	/// 	get
	/// 	{
	/// 		return this.grade;
	/// 	}
	/// 	set
	/// 	{
	/// 		... do something
	/// 	}
	/// }
	/// 
	/// //OR provide the full explicit implementation:
	/// 
	/// public static string CurrencySubCategoryDescription
	/// {
	/// 	get
	/// 	{
	/// 		return ... look up from resource file
	/// 	}
	/// }
	/// 
	/// public static string CurrencySubCategory
	/// {
	/// 	get
	/// 	{
	/// 		return .... look up from resource file
	/// 	}
	/// }
	/// 
	/// daPropertyDescriptor = TypeDescriptor.CreateProperty(
	/// 		this.GetType(), 
	/// 		"EnableCurrencyMode", 
	/// 		typeof(Boolean), 
	/// new System.Attribute[] 
	/// {
	/// 	new LocalizedDescriptionAttribute(CurrencySubCategoryDescription),
	/// 	new LocalizedCategoryAttribute(CurrencySubCategory),
	/// 	new TypeConverterAttribute(typeof(GridBoolConverter)),
	/// });
	/// 
    /// 
    /// VB.NET
    /// <LocalizedDescription("MonetaryCategory"), _
    /// LocalizedCategory("Amount of money allocated to this account."), _
    /// StringEditorAttribute("MreString", "CurrencyEditor", True) _
    /// ]
    /// Public ReadOnly Property Amount() As Long
    /// Get
    ///     Return grade
    /// End Get
    /// End Property 
    /// 
    /// 'OR
    /// 
    /// <Bindable(True), LocalizedDescriptionAttribute("MonetaryCategory"), _
    /// LocalizedCategoryAttribute("Amount of money allocated to this account.")> _
    /// Public Property AmountComponent() As Long
    /// Get
    ///     Return grade
    /// End Get
    /// Set
    ///     ... do something
    /// End Set
    /// End Property
    /// 
    /// 'OR provide the full explicit implementation:
    /// 
    /// Public Shared ReadOnly Property CurrencySubCategoryDescription() As String
    /// Get
    ///     Return ... 'look up from resource file
    /// End Get
    /// End Property
    /// 
    /// Public Shared ReadOnly Property CurrencySubCategory() As String
    /// Get
    ///     Return ... 'look up from resource file
    /// End Get
    /// End Property
    /// 
    /// daPropertyDescriptor = TypeDescriptor.CreateProperty( _
    /// 			Me.GetType(),"EnableCurrencyMode", _
    /// 			GetType(Boolean), _
    /// 			New System.Attribute() _
    /// 			{ _
    /// 				New LocalizedDescriptionAttribute(CurrencySubCategoryDescription), _
    /// 				New LocalizedCategoryAttribute(CurrencySubCategory), _
    /// 				New GridTypeConverterAttribute(description,GetType(GridBoolConverter)), _
    /// 			})
    /// </p>
	/// <seealso cref="LocalizedDescriptionAttribute"/>
	/// <seealso cref="SR"/>
	/// <seealso cref="CategoryAttribute"/>
	/// </remarks>
	[ AttributeUsage( AttributeTargets.All, AllowMultiple = false, Inherited = true ) ]
	public sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
	{
		/// <summary>
		/// Initializes a new instance of the class using the specified category name.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// If the property is not mapped to a resource in the ResourceManager, the category applied to the member will be the same string that was used to construct the LocalizedCategoryAttribute.
		/// </p>
		/// </remarks>
		/// <param name="category">Category name of the property.</param>
		public LocalizedCategoryAttribute( string category ) : base( category ) { }

		/// <summary>
		/// Looks up a localized string value for the category name.
		/// </summary>
		/// <param name="value">The category name.</param> 
		/// <returns>
		/// Returns the current localized object's category name if it exists; otherwise, returns <paramref name="value"/>.
		/// </returns>
		/// <seealso cref="SR"/>
		protected override string GetLocalizedString( string value )
		{
            string text = SR.GetString(value);
            return text.Length > 0 ? text : null;
        }
	}
	#endregion //LocalizedCategoryAttribute

	#region LocalizedDescriptionAttribute
	/// <summary>
	/// A LocalizedDescriptionAttribute can be applied to a property or event that maps to an entry in a resource file by specifying a key.
	/// </summary>
	/// <remarks>
	/// <p class="body">If the property is not mapped to a resource in the ResourceManager, the description applied to the member will be the same string that was used to construct the LocalizedDescriptionAttribute.</p>
	/// <p class="body">If you are deriving from a class that already has a
    /// <see cref="LocalizedDescriptionAttribute"/> applied to a property and want
    /// to use the default localized description while at the same time
    /// specify a <see cref="MethodWithOptions"/>, then simply use the explicit
    /// property descriptor to get the attribute which you then assign to
    /// <b>MethodWithOptions</b>.
    /// C#
    /// [Bindable(true), 
    /// LocalizedCategory("MonetaryCategory"), 
    /// Description("Amount of money allocated to this account."),
    /// CurrencyEditorAttribute()
    /// ]
    /// public Decimal Grade 
    /// {
    /// 	get 
    /// 	{
    /// 		return this.grade;
    /// 	}
    /// }
    /// 
    /// //OR
    /// 
    /// [Bindable(true), 
    /// LocalizedCategory("MonetaryCategory"), 
    /// Description("Amount of money allocated to this account.")]
    /// public Decimal AmountComponent
    /// {
    /// 	get
    /// 	{
    /// 		return this.grade;
    /// 	}
    /// 	set
    /// 	{
    /// 		... do something
    /// 	}
    /// }
    /// 
    /// //OR provide the full explicit implementation:
    /// 
    /// public static string CurrencySubCategoryDescription
    /// {
    /// 	get
    /// 	{
    /// 		return ... look up from resource file
    /// 	}
    /// }
    /// 
    /// public static string CurrencySubCategory
    /// {
    /// 	get
    /// 	{
    /// 		return .... look up from resource file
    /// 	}
    /// }
    /// 
    /// daPropertyDescriptor = TypeDescriptor.CreateProperty(
    /// 		this.GetType(), 
    /// 		"EnableCurrencyMode", 
    /// 		typeof(Boolean), 
    /// new System.Attribute[] 
    /// {
    /// 	new LocalizedDescriptionAttribute(CurrencySubCategoryDescription),
    /// 	new LocalizedCategoryAttribute(CurrencySubCategory),
    /// 	new TypeConverterAttribute(typeof(GridBoolConverter)),
    /// });
    /// 
    /// 
    /// VB.NET
    /// <LocalizedDescription("MonetaryCategory"), _
    /// LocalizedCategory("Amount of money allocated to this account."), _
    /// StringEditorAttribute("MreString", "CurrencyEditor", True) _
    /// ]
    /// Public ReadOnly Property Amount() As Long
    /// Get
    ///     Return grade
    /// End Get
    /// End Property 
    /// 
    /// 'OR
    /// 
    /// <Bindable(True), LocalizedDescriptionAttribute("MonetaryCategory"), _
    /// LocalizedCategoryAttribute("Amount of money allocated to this account.")> _
    /// Public Property AmountComponent() As Long
    /// Get
    ///     Return grade
    /// End Get
    /// Set
    ///     ... do something
    /// End Set
    /// End Property
    /// 
    /// 'OR provide the full explicit implementation:
    /// 
    /// Public Shared ReadOnly Property CurrencySubCategoryDescription() As String
    /// Get
    ///     Return ... 'look up from resource file
    /// End Get
    /// End Property
    /// 
    /// Public Shared ReadOnly Property CurrencySubCategory() As String
    /// Get
    ///     Return ... 'look up from resource file
    /// End Get
    /// End Property
    /// 
    /// daPropertyDescriptor = TypeDescriptor.CreateProperty( _
    /// 			Me.GetType(),"EnableCurrencyMode", _
    /// 			GetType(Boolean), _
    /// 			New System.Attribute() _
    /// 			{ _
    /// 				New LocalizedDescriptionAttribute(CurrencySubCategoryDescription), _
    /// 				New LocalizedCategoryAttribute(CurrencySubCategory), _
    /// 				New GridTypeConverterAttribute(description,GetType(GridBoolConverter)), _
    /// 			})
	/// </p>
	/// </remarks>
	/// <seealso cref="LocalizedDescriptionAttribute"/>
	/// <seealso cref="SR"/>
	/// <seealso cref="DescriptionAttribute"/>
	[ AttributeUsage( AttributeTargets.All, AllowMultiple = false, Inherited = true ) ]
	public sealed class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
	{
        // Load the description just once.
        private bool loaded = false;

		/// <summary>
		/// Initializes a new instance of the class using the specified description.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the property is not mapped to a resource in the ResourceManager, the description applied to the member will be the same string that was used to construct the LocalizedDescriptionAttribute.</p>
		/// </remarks>
		/// <param name="description">Description of the member.</param>		
		public LocalizedDescriptionAttribute( string description ) : base( description ) { }

		/// <summary>
		/// Return a localized description of the member.
		/// </summary>
		/// <value>Current localized object's description.</value>
		/// <seealso cref="SR"/>
		public override string Description
		{
			get
			{
                // The lookup runs once per attribute instance; the localized text then replaces
                // the key for every later read. The flag is set before the lookup, so a failed
                // lookup is not retried.
                if (!this.loaded)
                {
                    this.loaded = true;
                    string text = SR.GetString(base.Description);
                    if (text.Length > 0)
                        base.DescriptionValue = text;
                }
                
				return base.Description;
			}
		}
	}
	#endregion //LocalizedDescriptionAttribute
}
