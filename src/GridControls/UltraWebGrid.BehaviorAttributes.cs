using System;
using Infragistics.Web.UI.GridControls;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Decorates a class deriving from the UltraWebGrid.BaseBehavior class to identify itself to the UltraWebGrid as a valid grid behavior class.
	/// </summary>
	public class GridBehaviorAttribute : Attribute
	{
		/// <summary>
		/// Holds the Type exactly as passed to the constructor. Nothing here checks that it derives
		/// from BaseBehavior.
		/// </summary>
		private Type _behaviorType;

		/// <summary>
		/// Gets the <see cref="T:System.Type">Type</see> of the <see cref="T:Infragistics.Web.UI.GridControls.BaseBehavior">BaseBehavior</see>-implementing class on which this attribute is declared.
		/// </summary>
		public Type BehaviorType
		{
			get { return _behaviorType; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Infragistics.Web.UI.GridControls.GridBehaviorAttribute">GridBehaviorAttribute</see> class for use in declaring a Grid Behavior implementation class.
		/// </summary>
		/// <param name="behaviorType">The <see cref="T:System.Type">Type</see> of the <see cref="T:Infragistics.Web.UI.GridControls.BaseBehavior">BaseBehavior</see>-implementing class.</param>
		public GridBehaviorAttribute(Type behaviorType)
		{
			_behaviorType = behaviorType;
		}
	}

	/// <summary>
	/// Decorates a Type that is the designer for a grid behavior to identify itself to the UltraWebGrid and ClientSideGridDesigner as a valid designer for a grid behavior class.
	/// </summary>
	public class GridBehaviorDesignerAttribute : Attribute
	{
		/// <summary>
		/// Only one of these two fields is set, depending on which constructor ran. The other stays
		/// null, so a reader must check both DesignerType and DesignerTypeName.
		/// </summary>
		Type _designerType;
		string _designerTypeName;

		/// <summary>
		/// Initializes a new instance of the GridBehaviorDesigner class.
		/// </summary>
		/// <param name="designerType">The type of the designer.</param>
		public GridBehaviorDesignerAttribute(Type designerType)
		{
			_designerType = designerType;
		}

		/// <summary>
		/// Names the designer by its fully qualified type name instead of a Type. DesignerType then
		/// returns null.
		/// </summary>
		public GridBehaviorDesignerAttribute(string designerTypeName)
		{
			_designerTypeName = designerTypeName;
		}

		/// <summary>
		/// Gets the design-time type for this behavior.
		/// </summary>
		public Type DesignerType
		{
			get { return _designerType; }
		}

		/// <summary>
		/// Gets the fully qualified design-time type name for this behavior.
		/// </summary>
		public string DesignerTypeName
		{
			get { return _designerTypeName; }
		}
	}
}
