using System;
using System.Collections.Generic;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{
    /// <summary>
    /// First class object that is accessible on the Prerender, Callback, and Render Phase.  
    /// </summary>
    public class NavBot : RunBot
    {
        /// <summary>
        /// Stays null when the control is not a NavControl.
        /// </summary>
        NavControl _navControl = null;

        /// <summary>
        /// Constructor that takes the IControlMain object.
        /// </summary>
        /// <param name="IControlMain">The Control Object whose UI we are working against.</param>
        public NavBot(IControlMain IControlMain)
            : base(IControlMain)
        {
            // The 'as' cast yields null for controls that are not a NavControl.
            _navControl = IControlMain as NavControl;
        }

        /// <summary>
        /// Indicates that updates have been made that need to be processed.
        /// </summary>
        protected virtual bool IsClientStateDirty
        {
            get
            {
                // False by default, so items are resolved through the control's ResolveItem.
                // Subclasses that return true use the address-based path below.
                return false;
            }
        }

        /// <summary>
        /// Loops through the client side collection and applies changes.
        /// </summary>
        /// <param name="collections">A collection that contains the client side changes.</param>
        protected override void LoadClientCollectionsTransactionList(object[] collections)
        {
            // collections[0] maps a change key to an array [address, property index or property
            // name, value].
            Dictionary<string, object> dictionary = collections[0] as Dictionary<string, object>;
            if (dictionary != null && dictionary.Count > 0)
            {
                foreach (KeyValuePair<string, object> pair in dictionary)
                {
                    // A value that is not an object array throws here.
                    object[] array = (object[])pair.Value;
                    NavItem item = null;
                    if (this.IsClientStateDirty)
                    {
                        //NEW code to deal with the Id modifier.
                        string fullAddress = array[0] as string;
                        // An address may carry a modifier after a comma. Only the part before the
                        // comma is used to look the item up.
                        if (!String.IsNullOrEmpty(fullAddress) && fullAddress.IndexOf(',') != -1)
                        {
                            array[0] = fullAddress.Split(',')[0];
                        }

                        //keep a copy of the nodes collection in a dictionary so they aren't recreated many times when resolving items for not dirty trees
                        WebDataTree tree = this.Control as WebDataTree;
                        // Addresses without ",a" or ",c" are looked up in the tree's snapshot of
                        // all nodes, which avoids resolving the same nodes again and again.
                        if (tree != null && fullAddress.IndexOf(",a") == -1 && fullAddress.IndexOf(",c") == -1)
                        {
                            try
                            {
                                // A key missing from the snapshot leaves item null, so that change
                                // is skipped.
                                item = tree.AllNodesSnapshot[array[0] as string];
                            }
                            catch (System.Collections.Generic.KeyNotFoundException)
                            {
                                // new nodes are not in the snapshot
                            }
                        }

                        //for parent and child nodes
                        if (fullAddress.IndexOf(",a") != -1 || fullAddress.IndexOf(",c") != -1)
                        {
                            // Addresses marked ",a" or ",c" are resolved directly.
                            item = ResolveItem((string)array[0]);
                        }
                    }
                    else
                    {
                        item = _navControl.ResolveItem((string)array[0]);
                    }

                    // Changes whose item cannot be resolved are ignored.
                    if (item != null)
                    {
                        object value = array[2];
                        // An int selects a positional property and a string selects an occasional
                        // property. Any other type is ignored.
                        if (array[1] is int)
                        {
                            int propIndex = (int)array[1];
                            // For the "Postback" key, the auto-postback overload is tried first.
                            // If it declines, the normal overload is still consulted, so both may
                            // run for one change.
                            if (pair.Key != null && pair.Key == "Postback" && this.FormatCollectionEvent(item, propIndex, value, true))
                            {
                                ((IClientState)item).LoadPositionalProperty(propIndex, value);
                            }
                            else if (this.FormatCollectionEvent(item, propIndex, value, false))
                            {
                                ((IClientState)item).LoadPositionalProperty(propIndex, value);
                            }
                        }
                        else if (array[1] is string)
                        {
                            string str = (string)array[1];
                            if (this.FormatCollectionEvent(item, str, value))
                            {
                                ((IClientState)item).LoadOccasionalProperty(str, value);
                            }
                        }
                    }
                }
            } //if (dictionary != null && dictionary.Count > 0)
        }

        /// <summary>
        /// Code executed when the client state changes for an element.
        /// </summary>
        /// <param name="item">The item that we are loading.</param>
        /// <param name="propIndex">The property Index</param>
        /// <param name="value">The value that we are going to apply.</param>
        /// <param name="isAutoPostBack">Indicates that we are in Progressive Enhancement mode.</param>
        /// <returns>Whether implicit client state modifications should be applied to the API.</returns>
        /// <remarks>
        /// <p>IMPORTANT:  Altering the item data structure during this call is not advised because we are iterating on the collection.</p>
        /// </remarks>
        protected virtual bool FormatCollectionEvent(NavItem item, int propIndex, object value, bool isAutoPostBack)
        {
            // Base behaviour accepts every change. Overrides return false to keep a client value
            // from being applied.
            return true;
        }

        /// <summary>
        /// Code executed when the client state changes for an element.
        /// </summary>
        /// <param name="item">The item that we are loading.</param>
        /// <param name="propIndex">The property Index</param>
        /// <param name="value">The value that we are going to apply.</param>
        /// <returns>Whether implicit client state modifications should be applied to the API.</returns>
        /// <remarks>
        /// <p>IMPORTANT:  Altering the item data structure during this call is not advised because we are iterating on the collection.</p>
        /// </remarks>
        protected virtual bool FormatCollectionEvent(NavItem item, int propIndex, object value)
        {
            return true;
        }

        /// <summary>
        /// Code executed when the client state changes for an element.
        /// </summary>
        /// <param name="item">The item that we are loading.</param>
        /// <param name="propName">The property Name</param>
        /// <param name="value">The value that we are going to apply.</param>
        /// <returns>Whether implicit client state modifications should be applied to the API.</returns>
        /// <remarks>
        /// <p>IMPORTANT:  Altering the item data structure during this call is not advised because we are iterating on the collection.</p>
        /// </remarks>
        protected virtual bool FormatCollectionEvent(NavItem item, string propName, object value)
        {
            return true;
        }

        /// <summary>
        /// Returns a Node given the Full Address.
        /// </summary>
        /// <param name="fullAddress">The full address of the node.</param>
        /// <returns>The node represented by the address.</returns>
        protected internal NavItem ResolveItem(string fullAddress)
        {
            return _navControl.ResolveItem(fullAddress);
        }

        /// <summary>
        /// Ensures that the bot has the proper initial state.
        /// </summary>
        protected override void EnsureFlags()
        {
            // Base flags are ensured first. Navigation controls then default to enabled, hoverable
            // and selectable.
            base.EnsureFlags();
            this.EnsureFlag(ClientUIFlags.Enabled, DefaultableBoolean.True);
            this.EnsureFlag(ClientUIFlags.Hoverable, DefaultableBoolean.True);
            this.EnsureFlag(ClientUIFlags.Selectable, DefaultableBoolean.True);
        }
    }
}
