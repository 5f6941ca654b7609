using System;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// A column specific settings for row adding operations.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// These settings are used when new rows are added to the data source for the <see cref="WebDataGrid"/>.
	/// A RowAddingColumnSetting object is created for each column in the <see cref="WebDataGrid.Columns"/> collection when that collection is intialized.
	/// To specify special row adding options for a specific column, set the properties of the column's RowAddingColumnSetting object.
	/// Each RowAddingColumnSetting object can also be accessed and its properties set from the <see cref="UnboundRowAddingSettings.ColumnSettings"/> collection.
	/// </p>
	/// </remarks>
	public class RowAddingColumnSetting : ColumnEditSetting
	{
		private const string DefaultValueId = "RA0";
		private const string DefaultValueAsStringId = "RA1";

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="RowAddingColumnSetting"/> class. 
		/// </summary>
		public RowAddingColumnSetting()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RowAddingColumnSetting"/> class with the specified <see cref="WebDataGrid"/> as a <paramref name="grid"/> owner.
		/// </summary>
		/// <param name="grid">The <see cref="WebDataGrid"/> that is the parent of the column setting.</param>
		public RowAddingColumnSetting(Infragistics.Web.UI.GridControls.WebDataGrid grid) : base(grid)
		{
		}
		#endregion //Constructor	
    
		#region DefaultValue

		/// <summary>
		/// Gets / sets the new row cell default value.
		/// </summary>
		[Browsable(false)]
		[LocalizedDescription("LD_P_DefaultValueID")]
		[DefaultValue(null)]
		public object DefaultValue
		{
			get
			{
				object value = null;
				return GetValue(DefaultValueId, value);
			}
			set
			{
				// The string copy is kept alongside the object for design-time serialization.
				SetValue(DefaultValueId, value);
				// Design-time Serialization
				//
				this.SetValue(RowAddingColumnSetting.DefaultValueAsStringId, value == null ? null : value.ToString());
			}
		}
		#endregion //DefaultValue	

		#region DefaultValueAsString

		/// <summary>
		/// A property used for design-time serialization of <see cref="DefaultValue"/> value.
		/// </summary>
		[DefaultValue(null)]
		[LocalizedDescription("LD_P_DefaultValueID")]
		public string DefaultValueAsString
		{
			get
			{
				return base.GetValue(RowAddingColumnSetting.DefaultValueAsStringId, (string)null);
			}
			set
			{
				base.SetValue(RowAddingColumnSetting.DefaultValueAsStringId, value);
				ConvertStringToObject(value);
			}
		}


		/// <summary>
		/// Rebuilds DefaultValue from its string form using the column's data type; without a grid,
		/// in design mode or with an unknown column key, nothing changes.
		/// </summary>
		internal void ConvertStringToObject(string value)
		{
			// Only converted when the grid is not run in design mode
			if (Grid != null && !Grid.RunBot.DesignMode)
			{
                ControlDataField c = this.Grid.Fields.FromKey(this.ColumnKey);

				if( c != null )
				{
					try
					{
						if(null == value)
						{
							this.SetValue(RowAddingColumnSetting.DefaultValueId, null);
						}
						else if(string.Empty == value)
						{
							// An empty string stays empty only for string columns; for any other
							// type it becomes null.
							if(typeof(string) == c.Type)
							{
								this.SetValue(RowAddingColumnSetting.DefaultValueId, "");
							}
							else
							{
								this.SetValue(RowAddingColumnSetting.DefaultValueId, null);
							}
	
						}else
						{
							this.SetValue(RowAddingColumnSetting.DefaultValueId,
								DataBot.ChangeType( value, c.Type ));
						}
					}
					catch( System.FormatException )
					{
						// Format and cast failures both surface as InvalidCastException naming the
						// text, column key and type.
						throw new InvalidCastException(string.Format(SR.GetString("WDG_RowAddingDefaultValue"), this.DefaultValueAsString, this.ColumnKey, c.Type));
					}
					catch ( InvalidCastException )
					{
						throw new InvalidCastException( string.Format( SR.GetString("WDG_RowAddingDefaultValue"), this.DefaultValueAsString, this.ColumnKey, c.Type ) );
					}
				}
			}
		}
		#endregion //DefaultValueAsString	
    
		#region SaveClientProperties

		/// <summary>
		/// Handles client properties saving.
		/// </summary>
		protected override void SaveClientProperties()
		{
			base.SaveClientProperties();
            // Design-time Serialization
            // We were converting the value at designtime to an object so the value was persisted
            // through the designer but if the value was a datetime we were losing some precision
			//
            this.ConvertStringToObject(this.DefaultValueAsString);

			if (DefaultValue != null && DefaultValue != DBNull.Value) // Ignore empty values
			{
				if (typeof(System.DateTime).IsAssignableFrom(DefaultValue.GetType()) || typeof(System.Nullable<System.DateTime>).IsAssignableFrom(DefaultValue.GetType()))
				{
					DateTime tempDateTime = (DateTime)DefaultValue;
					// Dates are sent as tilde-separated parts so the client can rebuild them, for
					// example 2010-03-05 14:07:09.250 becomes "2010~3~5~14~7~9~250".
					string strTempDateTime = string.Format(@"{0}~{1}~{2}~{3}~{4}~{5}~{6}", tempDateTime.Year.ToString(), tempDateTime.Month.ToString(), tempDateTime.Day.ToString(), tempDateTime.Hour.ToString(), tempDateTime.Minute.ToString(), tempDateTime.Second.ToString(), tempDateTime.Millisecond.ToString());
					this.WriteClientOnlyProperty("radv", BaseGrid.JavaScriptSerializer.Serialize(strTempDateTime));
				}
				else
					this.WriteClientOnlyProperty("radv", BaseGrid.JavaScriptSerializer.Serialize(this.DefaultValue));
			}
			else
			{
				// Null and DBNull are still written, so the client always receives a radv entry.
				this.WriteClientOnlyProperty("radv", BaseGrid.JavaScriptSerializer.Serialize(this.DefaultValue));
			}


			var field = this.Grid != null ? this.Grid.Fields.FromKey(this.ColumnKey) as GridField : null;
            if ( field != null )
            {
                // Checkbox columns send the computed check state as an integer; other columns send
                // the value formatted by the field.
                if ( field is ICheckBoxField )
                {
                    ICheckBoxField boolField = field as ICheckBoxField;
                    WriteClientOnlyProperty( "radc", ( (int)boolField.CalculateState( this.DefaultValue ) ).ToString() );
                }
                else
                {
                    this.WriteClientOnlyProperty("radt", ((GridField)Grid.Fields.FromKey(ColumnKey)).FormatValue(DefaultValue));
                }
            }
		}
		#endregion //SaveClientProperties
	}
}
