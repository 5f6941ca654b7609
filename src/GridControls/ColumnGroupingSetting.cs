using System;
using System.Collections;
using System.Web.UI;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Class that deals with grouping grid columns
    /// </summary>
    public class ColumnGroupingSetting : ColumnSetting
    {
        #region Consts

        /// <summary>
        /// These short names are view state keys; renaming one loses values saved under the old
        /// name.
        /// </summary>
        private const string COLUMN_CSS_CLASS       = "P0";
        private const string DEFAULT_SORT_DIRECTION = "P1";
        private const string SHOW_REMOVE_BUTTON     = "P2";
        private const string MERGE_CELLS            = "P3";

        private enum Prop
        {
            Groupable = 0,
            /// <summary>
            /// Only Groupable uses an indexed slot; the other properties use the string keys above,
            /// so PropCount stays at 1.
            /// </summary>
            LastIndex = 1
        }
        #endregion // Consts

        #region Public CTOR
        /// <summary>
        /// Default class constructor
        /// </summary>
        public ColumnGroupingSetting()
        {
        }

        #endregion // Public CTOR

        #region Public Properties

        #region Groupable
        /// <summary>
        /// Gets or sets whether the column is allowed to be grouped by.
        /// </summary>
        [LocalizedDescription("LD_CGS_P_Groupable")]
        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public bool Groupable
        {
            get { return GetValue((int)Prop.Groupable, true); }
            set { SetValue((int)Prop.Groupable, value); }
        }
        #endregion Groupable

        #region GroupedColumnLabelCssClass
        /// <summary>
        /// Gets or sets a CSS class for the group label.
        /// </summary>
        /// <value></value>
        /// <remarks>
        /// <p class="body">
        /// A CSS class can be used to
        /// set the appearance for a group label in the GroupByArea by specifying a custom class in
        /// the <b>GroupedColumnLabelCssClass</b> property. 
        /// </p>
        /// </remarks>
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.DefaultValueAttribute("")]
        [LocalizedDescription("LD_GS_P_GroupedColumnLabelCssClass")]
        public string GroupedColumnLabelCssClass
        {
            get { return GetValue(COLUMN_CSS_CLASS, String.Empty); }
            set { SetValue(COLUMN_CSS_CLASS, value); }
        }
        #endregion GroupedColumnLabelCssClass

        #region ShowRemoveButton
        /// <summary>Gets or sets whether a Remove() method button is displayed on the grouped column label.</summary>
        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.ComponentModel.NotifyParentProperty(true)]
        [LocalizedDescription("LD_GS_P_ShowRemoveButton")]
        public bool ShowRemoveButton
        {
            get { return GetValue(SHOW_REMOVE_BUTTON, true); }
            set { SetValue(SHOW_REMOVE_BUTTON, value); }
        }
        #endregion ShowRemoveButton

        #region DefaultSortDirection
        /// <summary>
        /// Sets or gets the default sort direction to use when the grouped column is sorted. 
        /// Returns a Sort enumerated value.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(GroupingSortDirection.Ascending)]
        [LocalizedDescription("LD_CGS_P_DefaultSortDirection")]
        [System.ComponentModel.NotifyParentProperty(true)]
        public GroupingSortDirection DefaultSortDirection
        {
            // The default is boxed because GetValue is called with an object default, and the
            // result is cast back.
            get { return (GroupingSortDirection)GetValue(DEFAULT_SORT_DIRECTION, (object)GroupingSortDirection.Ascending); }
            set { SetValue(DEFAULT_SORT_DIRECTION, value); }
        }
        #endregion DefaultSortDirection

        #region GroupComparer
        /// <summary>
        /// The comparer lives in a plain field, so it persists across postbacks only through the
        /// custom view state methods below.
        /// </summary>
        private IGroupEqualityComparer _groupComparer;

        /// <summary>
        /// Gets/sets the comparer used to group column values.
        /// </summary>
        /// <remarks>
        /// When the comparer is not specified, the default is to compare and format grouped column values using the objects ToString() method.  <seealso cref="GroupEqualityComparer{T}"/>.
        /// </remarks> 
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public IGroupEqualityComparer GroupComparer
        {
            get   { return _groupComparer; }
            set   {    _groupComparer = value;   }
        }
        #endregion GroupComparer
        #region MergeCells

        /// <summary>
        /// The column groups will be expanded so only one instance of the same 
        /// value is displayed.
        /// </summary>
        [LocalizedDescription("LD_CGS_P_MERGE_CELLS")]
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ComponentModel.NotifyParentProperty(true)]
        public bool MergeCells
        {
            get { return GetValue(MERGE_CELLS, false); }
            set { SetValue(MERGE_CELLS, value); }
        }
        #endregion MergeCells
        #endregion // Public Properties

        #region Protected Properties

        #region PropCount
        /// <summary>
        /// Hook for derived classes to indicate the number of properties they need.
        /// </summary>
        protected override int PropCount
        {
            get { return (int)Prop.LastIndex; }
        }
        #endregion //PropCount

        #endregion //Protected Properties

        #region Private methods

        #region TrackViewState
        /// <summary>
        /// Called when the control is tracking view stage changes.
        /// </summary>
        /// 
        protected override void TrackViewState()
        {
            base.TrackViewState();
            if(GroupComparer != null && GroupComparer is IStateManager)
            {
                ((IStateManager)GroupComparer).TrackViewState();
            }
        }
        #endregion TrackViewState
        #region SaveViewState
        /// <summary>
        /// Called when the control is saving view stage changes.
        /// </summary>
        /// 
        protected override object SaveViewState()
        {
            // Layout is [base state, comparer Type, comparer state]; entries 2 and 3 appear only
            // when a comparer is set, and entry 3 only when it implements IStateManager.
            ArrayList list = new ArrayList();
            list.Add(base.SaveViewState());

            if (GroupComparer != null)
            {
                list.Add(GroupComparer.GetType());
                if (GroupComparer is IStateManager)
                {
                    list.Add(((IStateManager)GroupComparer).SaveViewState());
                }
            }
            return list;
        }
        #endregion SaveViewState
        #region LoadViewState
        /// <summary>
        /// Called when the control is loading view stage changes.
        /// </summary>
        protected override void LoadViewState(object state)
        {
            ArrayList list = state as ArrayList;
            
            base.LoadViewState(list[0]);
            
            if (list.Count > 1)
            {
                // The comparer is recreated by its saved Type, so it needs a public parameterless
                // constructor.
                Type type = list[1] as Type;

                GroupComparer = Activator.CreateInstance(type) as IGroupEqualityComparer;

                // A third entry exists only when the saved comparer implemented IStateManager.
                if(list.Count > 2)
                {
                    ((IStateManager)GroupComparer).LoadViewState(list[2]);
                }
            }
        }
        #endregion LoadViewState
        #region SaveClientProperties
        /// <summary>
        /// Serializes the current state of control to client.
        /// </summary>
        protected override void SaveClientProperties()
        {
            // Sort direction and the remove-button flag are written as client-only properties,
            // before the base properties.
            this.WriteClientOnlyProperty("sortDir", this.DefaultSortDirection);
            this.WriteClientOnlyProperty("shRmBtn", this.ShowRemoveButton);

            base.SaveClientProperties();
        }
        #endregion SaveClientProperties

        #endregion Private methods
    }
}
