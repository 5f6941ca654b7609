using System;

namespace Infragistics.Web.UI.DataSourceControls
{
    /// <summary>
    /// Represents the property descriptor of <see cref="WebHierarchyData"/>
    /// </summary>
    public class WebHierarchyDataPropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {
        #region Members

        /// <summary>
        /// The wrapped descriptor performs every read and write. This class only swaps a
        /// WebHierarchyData wrapper for its Item before delegating.
        /// </summary>
        private System.ComponentModel.PropertyDescriptor _originalDescriptor;

        #endregion //Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="WebHierarchyDataPropertyDescriptor"/>
        /// </summary>
        /// <param name="originalDescriptor">The original <see cref="System.ComponentModel.PropertyDescriptor"/>. This descriptor will be used to query the corresponding value from the <see cref="WebHierarchyData.Item"/></param>
        public WebHierarchyDataPropertyDescriptor(System.ComponentModel.PropertyDescriptor originalDescriptor)
            : base(originalDescriptor)
        {
            _originalDescriptor = originalDescriptor;
        }

        #endregion //Constructor

        #region Properties

        #region ComponentType

        /// <summary>
        /// Gets the type of the component this property is bound to.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Type"/> that represents the type of component this property is bound to.
        /// </returns>
        public override Type ComponentType
        {
            // The wrapper type is reported as the component type, so binding treats
            // WebHierarchyData rows as the components even though the values come from their Item.
            get { return typeof(WebHierarchyData); }
        }

        #endregion //ComponentType

        #region IsReadOnly

        /// <summary>
        /// Gets a value indicating whether this property is read-only.
        /// </summary>
        /// <returns>
        /// true if the property is read-only; otherwise, false.
        /// </returns>
        public override bool IsReadOnly
        {
            // Read-only state and property type come straight from the wrapped descriptor, so they
            // always match the item's real property.
            get { return _originalDescriptor.IsReadOnly; }
        }

        #endregion //IsReadOnly

        #region PropertyType

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Type"/> that represents the type of the property.
        /// </returns>
        public override Type PropertyType
        {
            get { return _originalDescriptor.PropertyType; }
        }

        #endregion //PropertyType

        #endregion //Properties

        #region Methods

        #region CanResetValue

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether resetting the component changes its value.
        /// </summary>
        /// <param name="o">The component to test for reset capability.</param>
        /// <returns>
        /// true if resetting the component changes its value; otherwise, false.
        /// </returns>
        public override bool CanResetValue(object o)
        {
            // The wrapper is unwrapped so the wrapped descriptor, built for the item's type,
            // receives the object it expects. Any other object is passed through unchanged.
            if (o is WebHierarchyData)
                o = ((WebHierarchyData)o).Item;

            return _originalDescriptor.CanResetValue(o);
        }

        #endregion //CanResetValue

        #region GetValue

        /// <summary>
        /// When overridden in a derived class, gets the current value of the property on a component.
        /// </summary>
        /// <param name="o">The component with the property for which to retrieve the value.</param>
        /// <returns>
        /// The value of a property for a given component.
        /// </returns>
        public override object GetValue(object o)
        {
            // GetValue expects o to be a WebHierarchyData and reads the value from its Item.
            WebHierarchyData wh = o as WebHierarchyData;
            return _originalDescriptor.GetValue(wh.Item);
        }

        #endregion //GetValue

        #region ResetValue

        /// <summary>
        /// When overridden in a derived class, resets the value for this property of the component to the default value.
        /// </summary>
        /// <param name="o">The component with the property value that is to be reset to the default value.</param>
        public override void ResetValue(object o)
        {
            // The same unwrapping rule applies here as in CanResetValue, so resetting affects the
            // underlying item, not the wrapper.
            if (o is WebHierarchyData)
                o = ((WebHierarchyData)o).Item;

            _originalDescriptor.ResetValue(o);
        }

        #endregion //ResetValue

        #region SetValue

        /// <summary>
        /// When overridden in a derived class, sets the value of the component to a different value.
        /// </summary>
        /// <param name="o">The component with the property value that is to be set.</param>
        /// <param name="value">The new value.</param>
        public override void SetValue(object o, object value)
        {
            // After unwrapping, the new value is written to the underlying item, not to the
            // wrapper.
            if (o is WebHierarchyData)
                o = ((WebHierarchyData)o).Item;

            _originalDescriptor.SetValue(o, value);
        }

        #endregion //SetValue

        #region ShouldSerializeValue

        /// <summary>
        /// When overridden in a derived class, determines a value indicating whether the value of this property needs to be persisted.
        /// </summary>
        /// <param name="o">The component with the property to be examined for persistence.</param>
        /// <returns>
        /// true if the property should be persisted; otherwise, false.
        /// </returns>
        public override bool ShouldSerializeValue(object o)
        {
            if (o is WebHierarchyData)
                o = ((WebHierarchyData)o).Item;

            return _originalDescriptor.ShouldSerializeValue(o);
        }

        #endregion //ShouldSerializeValue

        #endregion //Methods
    }
}
