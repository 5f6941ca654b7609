using System;
using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.Web.UI.ListControls
{
    /// <summary>
    /// Defines the means to bind data at runtime to one or more properties in an ImageItem instance.
    /// </summary>
	public class ImageItemBinding : ListItemBinding
    {
		private PropertyDescriptor _imageUrlDescriptor;
		private PropertyDescriptor _hoverUrlDescriptor;
		private PropertyDescriptor _altTextDescriptor;

        /// <summary>
        /// Specifies the property name in the associatetd data store that should be bound
        /// to the <see cref="ImageItem.ImageUrl"/> property.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_P_ImageUrlField")]
        [NotifyParentProperty(true)]
        [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public string ImageUrlField
        {
            get
            {
                return GetValue("I1", string.Empty);
            }
            set
            {
                SetValue("I1", value);
            }
        }

        /// <summary>
        /// Specifies the property name in the associatetd data store that should be bound
        /// to the <see cref="ImageItem.HoverImageUrl"/> property.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_P_HoverUrlField")]
        [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public string HoverUrlField
        {
            get
            {
                return GetValue("I2", string.Empty);
            }
            set
            {
                SetValue("I2", value);
            }
        }

        /// <summary>
        /// Specifies the property name in the associatetd data store that should be bound
        /// to the <see cref="ImageItem.AltText"/> property.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_P_AltTextField")]
        [NotifyParentProperty(true)]
        [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public string AltTextField
        {
            get
            {
                return GetValue("I3", string.Empty);
            }
            set
            {
                SetValue("I3", value);
            }
        }

        /// <summary>
        /// Called when setting up the binding of data to the ImageItem.
        /// </summary>
        protected override void PreBind(PropertyDescriptorCollection descriptors)
		{
			base.PreBind(descriptors);

			// Descriptors are looked up once per binding pass, ignoring case, and stay null when a
			// field is not set or not found.
			if (!string.IsNullOrEmpty(this.ImageUrlField))
				_imageUrlDescriptor = descriptors.Find(this.ImageUrlField, true);

			if (!string.IsNullOrEmpty(this.HoverUrlField))
				_hoverUrlDescriptor = descriptors.Find(this.HoverUrlField, true);

			if (!string.IsNullOrEmpty(this.AltTextField))
				_altTextDescriptor = descriptors.Find(this.AltTextField, true);
		}

        /// <summary>
        /// Called when binding the data to the ImageItem
        /// </summary>
        /// <param name="webObject">An IDataObject that represents the ImageItem being bound</param>
        /// <param name="value">The object holding the values to use in the data binding</param>
		protected override void BindValue(IDataObject webObject, object value)
		{
			base.BindValue(webObject, value);

			// The bound object must be an ImageItem, or the cast throws.
			ImageItem setting = (ImageItem)webObject;
			if (_imageUrlDescriptor != null)
			{
				// An empty or null source value leaves the existing ImageUrl unchanged, so a
				// fallback URL survives.
				string s = (string)_imageUrlDescriptor.GetValue(value);
                if (!string.IsNullOrEmpty(s))
				    setting.ImageUrl = s;
			}
			if (_hoverUrlDescriptor != null)
			{
				// Unlike ImageUrl, a null or empty hover URL or alt text overwrites the current
				// value.
				setting.HoverImageUrl = (string)_hoverUrlDescriptor.GetValue(value);
			}
			if (_altTextDescriptor != null)
			{
				setting.AltText = (string)_altTextDescriptor.GetValue(value);
			}
		}
	}
}
