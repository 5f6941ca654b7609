using System;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.NavigationControls
{
  /// <summary>
  /// Represents a binding to a collection of DataMenuItems
  /// </summary>
  [DefaultBindingProperty("Field")]
  public class DataMenuItemBinding : NavItemBinding
  {
    /// <summary>
    /// String key for the image field, separate from the base binding's stored fields.
    /// </summary>
    private const string ImageUrlFieldID = "item1";

    private PropertyDescriptor _imageUrlDescriptor;

    /// <summary>
    /// Initializes an instance of a DataMenuItemBinding.
    /// </summary>
    /// <param name="control">The control this binding is created for.</param>
    public DataMenuItemBinding(HierarchicalDataBoundControlMain control)
      : base(control)
    {
    }

    /// <summary>
    /// Initializes an instance of a DataMenuItemBinding.
    /// </summary>
    public DataMenuItemBinding()
      : base()
    {
    }


    /// <summary>
    /// Gets/sets the name of the WebDataMenu field that stores the url of the image in the item
    /// </summary>
    [LocalizedDescription("LD_MIB_P_ImageUrlField")]
    [DefaultValue("")]
    [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public string ImageUrlField
    {
      get { return (string)GetValue(ImageUrlFieldID, string.Empty); }
      set { SetValue(ImageUrlFieldID, value); }
    }


    /// <summary>
    /// Called before binding occurs to look up the descriptors of the bound fields
    /// </summary>
    /// <param name="descriptors">The properties which will be available for binding</param>
    protected override void PreBind(PropertyDescriptorCollection descriptors)
    {
      base.PreBind(descriptors);
      // With no image field named, the descriptor stays null and BindValue leaves ImageUrl alone;
      // a name not found in the record also leaves it null.
      if (ImageUrlField != null && ImageUrlField.Length > 0)
        _imageUrlDescriptor = descriptors.Find(ImageUrlField, true);
    }


    /// <summary>
    /// Binds the data to the current value
    /// </summary>
    /// <param name="webObject">The item into which the properties should be bound</param>
    /// <param name="value">The underlying data record</param>
    protected override void BindValue(IDataObject webObject, object value)
    {
      DataMenuItem item = (DataMenuItem)webObject;

      if (_imageUrlDescriptor != null)
        item.ImageUrl = Convert.ToString(_imageUrlDescriptor.GetValue(value));    

      // The image is set before the base binding runs, so a value the base binding writes to
      // ImageUrl takes precedence.
      base.BindValue(webObject, value);
    }

    /// <summary>
    /// Called to determine if we should try to bind an outer item to the values in the next level (e.g. if the current data object does not have any data)
    /// </summary>
    /// <param name="webObject">The web data object being bound</param>
    /// <param name="hierarchyData">The data item to which the web object was bound</param>
    /// <returns></returns>
    protected override bool ShouldBindToNextLevel(IHierarchicalDataObject webObject, IHierarchyData hierarchyData)
    {
      // Always true, so an item whose data object is empty is still bound to the next level of the
      // hierarchy.
      return true;
    }
  }
}
