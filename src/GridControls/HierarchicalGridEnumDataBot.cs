/*
 * Serves plain enumerable sources to the hierarchical grid. The constructor wraps the data in an
 * ITypedList-aware or plain WHDG list enumerable, built with the band key fields. GetData rebuilds
 * such a wrapper for each call and returns the children of the node at a data path. GetEmptyData
 * reads the raw source by reflection to find an existing child collection for an island that has
 * no data. It falls back to the base bot when nothing is found.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Reflection;
using System.ComponentModel;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework.Data;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.ListControls;

namespace Infragistics.Web.UI.GridControls
{
    public class HierarchicalGridEnumDataBot : EnumHierarchicalDataBot
    {
        private WebHierarchicalDataGrid _mainGrid;
        private Dictionary<string, string> _keyFields;
        private object _data;

        public HierarchicalGridEnumDataBot(
            WebControl control, 
            object data, 
            Dictionary<string, string> keyFields,
            DataBindingManager dataBindingManager)
            : base(control, data is ITypedList ? 
            new WHDGListHierarchicalEnumerableITyped((IEnumerable)data, keyFields) : 
            (IHierarchicalEnumerable)new WHDGListHierarchicalEnumerable((IEnumerable)data, keyFields), dataBindingManager)
        {
            this._mainGrid = (WebHierarchicalDataGrid)control;
            this._keyFields = keyFields;
            this._data = data;
        }

        public override IHierarchicalEnumerable GetData(string dataPath)
        {
            //childless rows...
            if (string.IsNullOrEmpty(dataPath))
            {
                return null;
            }

            if (this.Data is WHDGListHierarchicalEnumerableITyped)
            {
                WHDGListHierarchicalEnumerableITyped data = new WHDGListHierarchicalEnumerableITyped(this.Data, this._keyFields);
                return new WHDGListNodeITyped(data, dataPath).GetChildren();
            }
            WHDGListHierarchicalEnumerable enumerable = new WHDGListHierarchicalEnumerable(this.Data, this._keyFields);
            return new WHDGListNode(enumerable, dataPath).GetChildren();
        }


        public override object GetEmptyData(string dataPath)
        {
            // An empty path asks for the whole raw source.
            if (string.IsNullOrEmpty(dataPath) && this._data != null)
            {
                return this._data;
            }


            if (this._data != null && this._data is IEnumerable)
            {
                // The path is split on '/' with empty entries dropped, so it alternates key values
                // and member names.
                string[] paths = dataPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                IEnumerable enData = this._data as IEnumerable;

                object found = this.FindObject(enData, paths, 0);
                if (found != null)
                {
                    return found;
                }              
            }

            return base.GetEmptyData(dataPath);
        }

        /// <summary>
        /// At level i, paths[2i] is the key value and paths[2i+1] the member to descend into. The
        /// key property comes from _keyFields[""] at level 0 and otherwise from the member that led
        /// to this level. Example: "7/Orders/3/Lines" finds the item with key 7 and then, in its
        /// Orders, the item with key 3, and returns that item's Lines.
        /// </summary>
        private object FindObject(IEnumerable enumData, string[] paths, int i)
        {
            if (enumData == null)
            {
                return null;
            }
            Type type = null;
            PropertyInfo pinfoMember = null;
            PropertyInfo pinfoKeyField = null;
            foreach (object data in enumData)
            {
                // Type and properties are taken from the first item only and reused for every
                // later item. A missing key or member property ends the search with null.
                if (type == null)
                {
                    type = data.GetType();
                    pinfoKeyField = type.GetProperty(this._keyFields[i == 0? "" : paths[2 * i - 1] ]);
                    pinfoMember = type.GetProperty(paths[2 * i + 1]);
                    if (pinfoKeyField == null || pinfoMember == null)
                    {
                        return null;
                    }
                }
                if (Infragistics.Web.UI.Framework.Data.DataBot.Compare(pinfoKeyField.GetValue(data, null), paths[i * 2]) == 0)
                {
                    // Integer division sets the number of levels: four parts give two, and an odd
                    // trailing part is ignored.
                    if (i + 1 == (paths.Length / 2))
                    {
                        return pinfoMember.GetValue(data, null);
                    }
                    return this.FindObject(pinfoMember.GetValue(data, null) as IEnumerable, paths, i + 1);
                }
            }
            return null;
        }
    }
}
