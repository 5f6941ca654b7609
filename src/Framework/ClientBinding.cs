using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.Framework
{
	/// <summary>
	/// Represents a binding between a client-side object and a data record.
	/// </summary>
	public class ClientBinding : ObjectBase
	{	
		/// <summary>
		/// Every Default* constant below is also the value passed to DefaultValue on its property,
		/// so changing one changes both what the getter returns when unset and what the designer
		/// treats as not worth persisting.
		/// </summary>
		public const string DefaultFieldName = "";

		public const Infragistics.Web.UI.BindingType DefaultBindingType = Infragistics.Web.UI.BindingType.OneWay;

		public const string DefaultConverterFunction = "";

		public const string DefaultExpressionString = "";

		public ClientBinding()
		{
		}

		/// <summary>
		/// The field name to bind to (client side object will bind to ds.getItem(bindingContext.index)[FieldName]
		/// </summary>
		[NotifyParentProperty(true),
		LocalizedDescription("ClientBinding_FieldName"),
		LocalizedCategory("ClientBinding"),
		DefaultValue("")]
		virtual public string FieldName
		{
			get
			{
				// Slot 5 follows the ObjectBase-managed slots below it; each property owns one
				// index, and PropCount must stay above the highest index used.
				return GetValue(5, ClientBinding.DefaultFieldName);
			}
			set
			{
				SetValue(5, value);
			}
		}

		/// <summary>
		/// Should the binding be updated when the framework updates the clientside object
		/// </summary>
		[LocalizedDescription("ClientBinding_BindingType"),
		DefaultValue(ClientBinding.DefaultBindingType),
		LocalizedCategory("ClientBinding"),
		NotifyParentProperty(true)]
		virtual public BindingType BindingType
		{
			get
			{
				// The default is boxed so the object overload of GetValue is chosen, and the
				// result is cast back to the enum.
				return (BindingType)GetValue(6, (object)ClientBinding.DefaultBindingType);
			}
			set
			{
				SetValue(6, value);
			}
		}

		/// <summary>
		/// If a converter function is specified, the function will be applied to the raw
		/// server value before it is send to the client.
		/// </summary>
		[LocalizedCategory("ClientBinding"),
		DefaultValue(ClientBinding.DefaultConverterFunction),
		NotifyParentProperty(true),
		LocalizedDescription("ClientBinding_ConverterFunction")]
		virtual public string ConverterFunction
		{
			get
			{
				return GetValue(7, ClientBinding.DefaultConverterFunction);
			}
			set
			{
				SetValue(7, value);
			}
		}

		/// <summary>
		/// If an expression is specified, then the expression will be applied to the raw
		/// server value once it is set on the client.
		/// </summary>
		[LocalizedCategory("ClientBinding"),
		LocalizedDescription("ClientBinding_ExpressionString"),
		DefaultValue(ClientBinding.DefaultExpressionString),
		NotifyParentProperty(true)]
		virtual public string ExpressionString
		{
			get
			{
				// Slots 5 to 8 are the ones used here, which is why PropCount returns 9.
				return GetValue(8, ClientBinding.DefaultExpressionString);
			}
			set
			{
				SetValue(8, value);
			}
		}

		#region Overrides / Event Handling

		/// <summary>
		/// Gets the number of properties.
		/// </summary>
		protected override int PropCount { get { return 9; } }

		#endregion
	}
}
