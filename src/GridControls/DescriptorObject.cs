/*
 * Stores five strings — hash key, type, name, id and props — in slots 0 to 4 of the ObjectBase
 * value store, and each reads back as an empty string when unset. PropCount reports those five
 * slots, and the constructor fills all of them at once.
 */
namespace Infragistics.Web.UI.GridControls
{
    using System;
    using System.Web.UI;
    using Framework = Infragistics.Web.UI.Framework;


	internal class DescriptorObject : Framework.ObjectBase
	{
		public DescriptorObject( string hashKey, string type, string id, string name, string props )
		{
			this.HashKey = hashKey;
			this.Type = type;
			this.Name = name;
			this.Id = id;
			this.Props = props;
		}

		#region HashKey
		public string HashKey
		{
			get
			{
				return this.GetValue<string>(0, string.Empty);
			}
			set
			{
				this.SetValue(0, value);
			}
		}
		#endregion // HashKey


		#region Type
		public string Type
		{
			get
			{
				return this.GetValue<string>(1, string.Empty);
			}
			set
			{
				this.SetValue(1, value);
			}
		}
		#endregion // Type

		#region Name
		public string Name
		{
			get
			{
				return this.GetValue<string>(2, string.Empty);
			}
			set
			{
				this.SetValue(2, value);
			}
		}
		#endregion // Name

		#region Id
		public string Id
		{
			get
			{
				return this.GetValue<string>(3, string.Empty);
			}
			set
			{
				this.SetValue(3, value);
			}
		}
		#endregion // Id

		#region Props
		public string Props
		{
			get
			{
				return this.GetValue<string>(4, string.Empty);
			}
			set
			{
				this.SetValue(4, value);
			}
		}

		#endregion // Props


		protected override int PropCount
		{
			get { return 5; }
		}
	}
}
