using System.Web.UI;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// <p class="body">A common interface for all objects that has to track the state on the client.</p>
    /// <b>Properties</b> 
    /// <ul>
    /// <li><see cref="FullAddress"/></li>
    /// </ul>
    /// <b>Methods</b>
    /// <ul>
    /// <li>SetValue(...)</li>
    /// </ul>
    /// </summary>
    /// <seealso cref="IDataBoundControl.DataSource" />
    /// <seealso cref="IUIObject"/>
    /// <seealso cref="IClientState"/>
    public interface IObjectBase : IStateManager, IClientState
    {        
        /// <summary>
        /// Sets the value on the object.
        /// </summary>
        /// <param name="id">The opcode enumeration value.</param>
        /// <param name="value">The value associated with the opcode.</param>
        void SetValue(int id, object value);

        /// <summary>
        /// Sets the value on the object.
        /// </summary>
        /// <param name="id">The opcode name.</param>
        /// <param name="value">The value associated with the opcode.</param>
        void SetValue(string id, object value);

        /// <summary>
        /// Gets the full address of the object.
        /// </summary>
        string FullAddress { get; }
    }
}
