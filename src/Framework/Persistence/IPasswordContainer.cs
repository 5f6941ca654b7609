using System;

namespace Infragistics.Web.UI.Framework.Persistence
{
    /// <summary>
    /// Defines the password container interface.
    /// </summary>
    public interface IPasswordContainer
    {
        /// <summary>
        /// Determines whether the container is in the password mode.
        /// </summary>
        /// <returns>True if the container is in password mode, otherwie returns false.</returns>
        bool IsInPasswordMode();

        /// <summary>
        /// Gets the properties that are used for password.
        /// </summary>
        /// <returns>String array containing the properties.</returns>
        string[] GetPasswordProperty();
    }
}
