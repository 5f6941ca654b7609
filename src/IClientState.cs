using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// <p class="body">
    /// Defines the capability in the classes for managing client-side properties.
    /// </p>
    /// <b>Methods</b>
    /// <ul>
    /// <li>SaveClientProperties()</li>
    /// <li>LoadClientState(...)</li>
    /// <li>LoadTransationList(...)</li>
    /// <li>GetClientPropertiesArray()</li>
    /// <li>LoadClientProperties(...)</li>
    /// <li>LoadClientObjects(...)</li>
    /// <li>LoadClientCollections(...)</li>
    /// </ul>
    /// </summary>
    public interface IClientState
    {
        /// <summary>
        /// Gets the client side state.
        /// </summary>
        void SaveClientProperties();        
        /// <summary>
        /// Loads the Client Properties from the object passed in.
        /// </summary>
        /// <param name="oData">An array of objects used to load state to the client.</param>
        void LoadClientState(object[] oData);         
        /// <summary>
        /// Loads any transaction that were called on an object from the client 
        /// </summary>
        /// <param name="deferLoadPostDataProcessing"></param>
        void LoadTransationList(bool deferLoadPostDataProcessing);        
       /// <summary>
       /// Writes state of the client.
       /// </summary>
       /// <param name="builder">StringBuilder used to render the client side start up script.</param>
        void WriteClientState(StringBuilder builder);        

        #region Client State Property Management

        /// <summary>
        /// Loads the current client side property state.		   
        /// </summary>
        /// <param name="values">An array of values.</param>	
        void LoadClientProperties(object[] values);

        /// <summary>
        /// Loads the client side property on an positional basis.      
        /// </summary>
        /// <param name="index">The opcode.</param>
        /// <param name="value">The object that set through ViewState.</param>        
        void LoadPositionalProperty(int index, object value);

        /// <summary>
        /// Loads the client side property on an Occaisional basis.        
        /// </summary>
        /// <param name="propName">The client property name.</param>
        /// <param name="value">The object that set through ViewState.</param>        
        void LoadOccasionalProperty(string propName, object value);        
        /// <summary>
        /// Bulk counterpart of LoadPositionalProperty, taking the values as one array in position
        /// order.
        /// </summary>
        void LoadPositionalProperties(object[] values);
        /// <summary>
        /// Bulk counterpart of LoadOccasionalProperty, keyed by client property name.
        /// </summary>
        void LoadOccasionalProperties(Dictionary<string, object> values);
        #endregion Client State Property Management


        #region Client State object and collection management
        
        /// <summary>
        /// Gets a JSON array of property name values.
        /// </summary>
        /// <returns>Returns a string containing a JSON map of all visible properties in the object</returns>
        string GetClientPropertiesArray();
        
        
        #endregion Client State object and collection management

        /// <summary>
        /// Writes a client-only property to the client.
        /// </summary>
        void WriteClientOnlyProperty(string name, object prop);

        /// <summary>
        /// Saves the client objects.
        /// </summary>
        /// <param name="propertyObjectList">The property object list.</param>
        void SaveClientObjects(ArrayList propertyObjectList);

        /// <summary>
        /// Loads the client objects.
        /// </summary>
        /// <param name="objects">The objects.</param>
        int LoadClientObjects(object[] objects);

        /// <summary>
        /// Saves the client collections.
        /// </summary>
        /// <param name="collectionList">The collection list.</param>
        void SaveClientCollections(ArrayList collectionList);

        /// <summary>
        /// Loads the client collections.
        /// </summary>
        /// <param name="collections">The collections.</param>
        void LoadClientCollections(object[] collections);
    }
}
