/*
 * Event argument types raised by the data tree, with no behaviour beyond holding values. The node,
 * click, drop, command and range types keep what their constructors receive and expose it through
 * read-only properties. The selection and checkbox types take no arguments. Each starts with two
 * empty lists, and code in this assembly can fill them through internal fields. The command type
 * builds on an existing CommandEventArgs and adds the node and the object that raised the command.
 */
using System;

using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.NavigationControls
{
    #region DataTreeNodeEventArgs class
    public class DataTreeNodeEventArgs : EventArgs
    {
        #region Private Members
        private DataTreeNode _node;
        #endregion // Private Members

        #region Constructors
        public DataTreeNodeEventArgs(DataTreeNode node)
        {
            _node = node;
        }
        #endregion // Constructors

        public DataTreeNode Node
        {
            get
            {
                return _node;
            }
        }
    }
    #endregion // DataTreeNodeEventArgs class

    #region DataTreeNodeClickEventArgs class
    /// <summary>
    /// Adds a mouse button number to the node argument. The constructor stores the value exactly as
    /// passed, with no range check.
    /// </summary>
    public class DataTreeNodeClickEventArgs : DataTreeNodeEventArgs
    {
        private int _button = -1;

        #region Constructors
        public DataTreeNodeClickEventArgs(DataTreeNode node, int button)
            : base(node)
        {
            _button = button;
        }
        #endregion // Constructors

        public int Button
        {
            get
            {
                return _button;
            }
        }
    }
    #endregion // DataTreeNodeClickEventArgs class

    #region DataTreeSelectionEventArgs class
    public class DataTreeSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Internal so that code in this assembly can fill the lists after construction. Handlers
        /// reach them through OldSelectedNodes and NewSelectedNodes.
        /// </summary>
        internal List<DataTreeNode> _oldSelectedNodes;
        internal List<DataTreeNode> _newSelectedNodes;

        #region Constructors
        public DataTreeSelectionEventArgs()
            : base()
        {
            _oldSelectedNodes = new List<DataTreeNode>();
            _newSelectedNodes = new List<DataTreeNode>();
        }
        #endregion // Constructors

        /// <summary>
        /// Returns the stored list itself, not a copy. A handler that adds or removes entries
        /// therefore changes what every later reader of this argument object sees.
        /// </summary>
        public List<DataTreeNode> OldSelectedNodes
        {
            get
            {
                return _oldSelectedNodes;
            }
        }

        public List<DataTreeNode> NewSelectedNodes
        {
            get
            {
                return _newSelectedNodes;
            }
        }
    }
    #endregion // DataTreeSelectionEventArgs class

    #region DataTreeCheckBoxSelectionEventArgs class
    public class DataTreeCheckBoxSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Works like the selection lists: both start empty in the constructor and stay open to
        /// code in this assembly through these internal fields.
        /// </summary>
        internal List<DataTreeNode> _oldCheckedNodes;
        internal List<DataTreeNode> _newCheckedNodes;

        #region Constructors
        public DataTreeCheckBoxSelectionEventArgs() : base()
        {
            _oldCheckedNodes =     new List<DataTreeNode>();
            _newCheckedNodes =     new List<DataTreeNode>();
        }
        #endregion // Constructors

        public List<DataTreeNode> OldCheckedNodes
        {
            get
            {
                return _oldCheckedNodes;
            }
        }

        /// <summary>
        /// Returns the same list instance each time, so changes a handler makes here carry through
        /// to anyone else holding this argument.
        /// </summary>
        public List<DataTreeNode> NewCheckedNodes
        {
            get
            {
                return _newCheckedNodes;
            }
        }
    }
    #endregion // DataTreeCheckBoxSelectionEventArgs class

    #region DataTreeNodeDroppedEventArgs class
    public class DataTreeNodeDroppedEventArgs : EventArgs
    {
        private WebDataTree _sourceTree;
        private List<DataTreeNode> _sourceNodes;
        private DataTreeNode _destNode;
        private DragDropEffect _dragDropEffect;
        private DragDropPoint _dropPoint;

        #region Constructors
        /// <summary>
        /// Stores every reference as given, with no checks. Any of them may be null, and
        /// sourceNodes is the caller's own list rather than a snapshot.
        /// </summary>
        public DataTreeNodeDroppedEventArgs(WebDataTree sourceTree,
            List<DataTreeNode> sourceNodes, DataTreeNode destNode,
            DragDropEffect dragDropEffect, DragDropPoint dropPoint)
            : base()
        {
            _sourceTree = sourceTree;
            _sourceNodes = sourceNodes;
            _destNode = destNode;
            _dragDropEffect = dragDropEffect;
            _dropPoint = dropPoint;
        }
        #endregion // Constructors

        public WebDataTree SourceTree
        {
            get
            {
                return _sourceTree;
            }
        }

        public List<DataTreeNode> SourceNodes
        {
            get
            {
                return _sourceNodes;
            }
        }

        public DataTreeNode DestNode
        {
            get
            {
                return _destNode;
            }
        }

        public DragDropEffect DragDropEffect
        {
            get
            {
                return _dragDropEffect;
            }
        }

        public DragDropPoint DragDropPoint
        {
            get
            {
                return _dropPoint;
            }
        }

    }
    #endregion // DataTreeNodeDroppedEventArgs class

    #region DataTreeCommandEventArgs class
    public class DataTreeCommandEventArgs : CommandEventArgs
    {
        private object commandSource;
        private DataTreeNode node;

        /// <summary>
        /// base(originalArgs) copies the command name and argument from the wrapped
        /// CommandEventArgs. The node and the command source are kept separately, so this one
        /// object carries all four values.
        /// </summary>
        public DataTreeCommandEventArgs(DataTreeNode node, object commandSource, CommandEventArgs originalArgs)
            : base(originalArgs)
        {
            this.node = node;
            this.commandSource = commandSource;
        }

        public object CommandSource
        {
            get
            {
                return commandSource;
            }
        }

        public DataTreeNode Node
        {
            get
            {
                return node;
            }
        }
    }
    #endregion // DataTreeCommandEventArgs class

    #region DataTreeNodeRangeEventArgs class
    public class DataTreeNodeRangeEventArgs : EventArgs
    {
        private DataTreeNodeCollection _nodes;

        #region Constructors
        /// <summary>
        /// Keeps the collection reference as given, so readers see that same collection object
        /// rather than a copy taken at this moment.
        /// </summary>
        public DataTreeNodeRangeEventArgs(DataTreeNodeCollection nodes)
        { 
            _nodes = nodes;
        }
        #endregion // Constructors

        public DataTreeNodeCollection Nodes
        {
            get
            {
                return _nodes;
            }
        }

    }
    #endregion // DataTreeNodeRangeEventArgs class
}
