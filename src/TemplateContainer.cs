/*
 * A naming container that template content is instantiated into, carrying an item. DataItem
 * prefers an explicitly set value, then an IDataObject's DataItem, then the item itself. Bubbled
 * events can attach the container to its owner first.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI
{
	// A template container enables us to bind a record to a template.
	[Bindable(true), ToolboxItem(false), ViewStateModeById]
    public class TemplateContainer : Control, INamingContainer
	{
        private object _dataItem = null;
        private object _item = null;

        public TemplateContainer(object item)
        {
			this._item = item;
			// AutoID makes child client IDs follow the naming-container hierarchy instead of
			// inheriting the page's mode.
			this.ClientIDMode = ClientIDMode.AutoID;
        }

        public TemplateContainer()
        {
            this._item = null;
			this.ClientIDMode = ClientIDMode.AutoID;
        }

        public virtual object Item
        {
            get
            {
                return this._item;
            }
        }

        public virtual object DataItem
        {
            get
            {
                // A null set value falls through, so assigning null restores the item-based
                // result.
                if (_dataItem != null)
                    return _dataItem;

                if (this._item != null && this._item is IDataObject)
                    return ((IDataObject)this._item).DataItem;
                else
                    return this._item;
            }
            set
            {
                _dataItem = value;                
            }
        }

        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            // A container not yet in the control tree joins its UIObject's ControlMain, so the
            // event has a parent chain to travel up. Returning true marks the event handled here.
            if (this.Parent == null && this.Item is UIObject)
            {                
                ((UIObject)this.Item).ControlMain.Controls.Add(this);                
            }
            this.RaiseBubbleEvent(source, args);
            return true;
        }
	}
}
