using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework.Data;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Represents the class that provides the details of the binding for the WebDataTree.
	/// </summary>
	public class DataTreeNodeBinding : NavItemBinding
	{
		#region Members

		/// <summary>
		/// Key under which the field name is stored in the binding's state.
		/// </summary>
		private const string ImageUrlFieldID = "node1";

		private PropertyDescriptor _imageUrlDescriptor;

		#endregion //Members

		#region Constructor

		/// <summary>
		/// Intitalizes a new instance of DataTreeNodeBinding
		/// </summary>
		/// <param name="control"></param>
        public DataTreeNodeBinding(HierarchicalDataBoundControlMain control)
            : base(control)
		{
		}

		/// <summary>
		/// Intitalizes a new instance of DataTreeNodeBinding
		/// </summary>
		public DataTreeNodeBinding() : base() { }


		#endregion //Constructor.

		#region Properties

		#region ImageUrlField

		/// <summary>
		/// Returns/Sets the property name that gets bound to the ImageUrl property of the DataTreeNode object.
		/// </summary>
		[DefaultValue("")]
		[TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public string ImageUrlField
		{
			get
			{
				return this.GetValue(ImageUrlFieldID, String.Empty);
			}
			set
			{
				this.SetValue(ImageUrlFieldID, value);
			}
		}

		#endregion // ImageUrlField

		#endregion //Properties

		#region Methods

		#region Binding

		/// <summary>
		/// Called before the actual binding processing to provide a chance to cache property descriptors used for binding.
		/// </summary>
		/// <param name="descriptors"></param>
		protected override void PreBind(PropertyDescriptorCollection descriptors)
		{
			base.PreBind(descriptors);

			// The descriptor is looked up once per bind, case-insensitively; an unmatched name
			// leaves it null and the image URL is not bound.
			if (!string.IsNullOrEmpty(this.ImageUrlField))
				this._imageUrlDescriptor = descriptors.Find(ImageUrlField, true);
		}

		/// <summary>
		/// Binds the local properties with the properties of the object being sent in as the first parameter.
		/// </summary>
		/// <param name="webObject">A HierarchicalUIObject that represents the WebDataTree.</param>
		/// <param name="value">An object that represents the record that the data item stands for.</param>
		protected override void BindValue(IDataObject webObject, object value)
		{
			DataTreeNode dataTreeNode = (DataTreeNode)webObject;

			if (this._imageUrlDescriptor != null)
			{
				object imageUrlValue = this._imageUrlDescriptor.GetValue(value);
				// A null field value clears ImageUrl rather than writing the text of null.
				dataTreeNode.ImageUrl = (imageUrlValue != null) ? imageUrlValue.ToString() : null;
			}

			base.BindValue(webObject, value);
		}

		/// <summary>
		/// Returns a value indicating if it should perform binding to the next level.
		/// </summary>
		/// <param name="webObject"></param>
		/// <param name="hierarchyData"></param>
		/// <returns></returns>
		protected override bool ShouldBindToNextLevel(IHierarchicalDataObject webObject, IHierarchyData hierarchyData)
		{
			DataTreeNode node = (DataTreeNode)webObject;
			WebDataTree tree = (WebDataTree)node.NavControl;

			// Expanding deeper than data is bound would show expanded nodes with no children
			// loaded, so the combination is rejected.
			if (tree.InitialDataBindDepth != -1 && tree.InitialExpandDepth > tree.InitialDataBindDepth)
				throw new Exception(SR.GetString("DT_DTNB_Exception"));

			// Beyond the maximum bind depth, children are never bound; the node is left to load
			// them on demand.
			if (tree.MaxDataBindDepth > -1 && node.Level >= tree.MaxDataBindDepth)
			{
				// mark this node to be a parent but don't build any children 
				// since we are not going to expand them.
				// Specify IsEmptyParent as true to make each node appear as though it's loaded on demand.
				// 
				node.IsEmptyParent = true;
				return false;
			}

			if (tree.EnableAjax)
			{
				// Use the GetChildren method to determine if there are any children - we don't need to iterate through them all.
				IHierarchicalEnumerable enumerable = hierarchyData.GetChildren();

				IEnumerator enumerator = enumerable.GetEnumerator();

				// We do not need to iterate through every node of the data source to determine if this node has children.
				if (enumerator.MoveNext() == false)
					return false;

				{
					node.IsEmptyParent = true;

					// If this is a partial callback then we don't want to bind the data to
					// limit the number of nodes loaded from the data source. However we do
					// want to bind the data if it's a full postback. Consider the following
					// scenario. Say we have 8 levels in 8 different databases. Each data
					// database may have a single record. In such a situation, if viewstate
					// is disabled, and if we don't bind data to a certain level based on
					// some initial expansion level specified, then every time the user expands
					// a node, we will send back request to the server which will be huge overhead.
					// 
					if (!tree.IsInsideCallback || !tree.IsInternalDataBinding)
					{
						// A bind depth of -1 binds every level; otherwise only levels shallower
						// than it. Example: depth 2 binds children of levels 0 and 1.
						if (tree.InitialDataBindDepth == -1 || tree.InitialDataBindDepth > node.Level)
						{
							// Levels above the expand depth arrive expanded with children loaded;
							// deeper ones stay collapsed and marked empty for on-demand loading.
							if (node.Level < tree.InitialExpandDepth)
							{
								node.Expanded = true;
								node.IsEmptyParent = false;
							}
							else
							{
								node.Expanded = false;
								node.IsEmptyParent = true;
							}

							// continue data binding
							return true;
						}
						else
						{
							// The loaded state of the previously loaded nodes is kept in the
							// control state. Use it here to restore the nodes that were loaded before.
							// 
							if (null != tree.ControlState)
							{
								System.Web.UI.Pair restoredState = (System.Web.UI.Pair)tree.ControlState;

								// Control state holds address/loaded pairs; a node loaded in an
								// earlier request is bound again so its children are restored.
								List<Pair> loadedNodeInfos = (List<Pair>)restoredState.First;
								foreach (Pair pair in loadedNodeInfos)
								{
									if (node.FullAddress == (string)pair.First && (bool)pair.Second)
									{
										return true;
									}
								}

								// Look for a pending LoadOnDemandCB command for this node in the
								// transactions, which are available in RunBot.TransactionLists.
								// 
								DataTreeBot runBot = ((IControlMain)tree).RunBot as DataTreeBot;
								if (null != runBot.TransactionListsInternal)
								{
									object[] runBotState = (object[])runBot.TransactionListsInternal[1];
									Dictionary<string, object> transactions = (Dictionary<string, object>)runBotState[0];
									foreach ( KeyValuePair<string, object> entry in transactions )
									{
										object[] item = (object[])entry.Value;
										string nodeId = (string)item[0];
										int attribute = (int)item[1];

										// Attribute 9 matches ExpandedIndex on the node; a value
										// of 1 there marks a pending on-demand load for this
										// address.
										if ( 9 == attribute && node.FullAddress == nodeId )
										{
											int value = (int)item[2];
											// LoadOnDemandCB index-operation is 1.
											if ( 1 == value )
												return true;
										}
									}
								}
							}
						}
					}

					// don't build children
					return false;
				}
			}
			else
			{
				// if the initial expand depth is specified, make sure the tree 
				// is aware of that ajustment
				if (tree.InitialExpandDepth > 0 && node.Level < tree.InitialExpandDepth)
				{
					node.Expanded = true;
				}

				return true;
			}
		}

		#endregion //Binding

		#endregion //Methods
	}
}
