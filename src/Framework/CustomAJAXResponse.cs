using System;
using System.Collections.Generic;

namespace Infragistics.Web.UI.Framework
{
	/// <summary>
	/// Represents a serializable response object that may be returned
	/// from any ASP.NET AJAX method which has a result.
	/// </summary>
	public class CustomAJAXResponse
	{
		private string _message;
		private string _tag;
		private Dictionary<string, object> _additionalProperties;

		/// <summary>
		/// Gets or sets the message string.
		/// </summary>
		public string Message
		{
			get
			{
				return this._message;
			}
			set
			{
				this._message = value;
			}
		}

		/// <summary>
		/// Gets or sets the tag string.
		/// </summary>
		public string Tag
		{
			get
			{
				return this._tag;
			}
			set
			{
				this._tag = value;
			}
		}

		/// <summary>
		/// Gets a Dictionary<string, object> object that allows adding of additional properties.
		/// </summary>
		public Dictionary<string, object> AdditionalProperties
		{
			get
			{
				// The dictionary is created the first time it is read, so callers can add entries
				// without a null check; IsEmpty reads the field directly so that it does not
				// create one.
				if (this._additionalProperties == null)
				{
					this._additionalProperties = new Dictionary<string, object>();
				}

				return this._additionalProperties;
			}
		}

		/// <summary>
		/// Checks if there is no message, no tag and 
		/// no additional properties set for the response.
		/// </summary>
		/// <returns>Returns a Boolean which indicates if the response is considered empty or not.</returns>
		public bool IsEmpty()
		{
			// Null and empty strings both count as unset, and a dictionary that exists but has no
			// entries still counts as empty.
			return string.IsNullOrEmpty(this._message) && string.IsNullOrEmpty(this._tag) && (this._additionalProperties == null || this._additionalProperties.Count == 0);
		}
	}
}
