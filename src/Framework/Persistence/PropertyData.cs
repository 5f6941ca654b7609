using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using System.Xml.Serialization;

namespace Infragistics.Web.UI.Framework.Persistence
{
    /// <summary>
    /// Class that defines the data structure we use to hold a persisted property and value
    /// from a control's state.
    /// </summary>
    public class PropertyData : PersistenceObject
    {
        private string _name;
        private object _value = null;

        /// <summary>
        /// Gets or sets the name of the persisted property
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the value of the persisted property
        /// </summary>
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Deserializes the xml stream to an instance of PropertyData.
        /// </summary>
        /// <param name="stream">The stream containing the Xml to deserialize.</param>
        /// <returns>An instance of a PropertyData that can be viewed in the designer.</returns>
        public static PropertyData FromStream(Stream stream)
        {
            return FromStream<PropertyData>(stream);
        }

        /// <summary>
        /// Deserializes the xml to an instance of PropertyData.
        /// </summary>
        /// <param name="xml">The string containing the Xml to deserialize.</param>
        /// <returns>An instance of a PropertyData that can be viewed in the designer.</returns>
        public static PropertyData FromXml(string xml)
        {
            return FromXml<PropertyData>(xml);
        }

        /// <summary>
        /// Deserializes the json string to an instance of PropertyData.
        /// </summary>
        /// <param name="json">The string containing the Json to deserialize.</param>
        /// <returns>An instance of a PropertyData that can be viewed in the designer.</returns>
        public static PropertyData FromJson(string json)
        {
            return FromJson<PropertyData>(json);
        }

        /// <summary>
        /// Registers the specified type of the Value property with the dictionary of 
        /// known types that will be provided to the underlying object deserializer
        /// to allow proper deserialization.
        /// </summary>
        /// <param name="typesDictionary">The dictionary of known types that have to be persisted.</param>
        public override void RegisterTypes(Dictionary<int, Type> typesDictionary)
        {
            // Null and string values need no known-type entry, so they are skipped before the
            // overload runs.
            if (this.Value == null || this.Value is string)
            {
                return;
            }

            this.RegisterTypes(typesDictionary, this.Value);
        }

        /// <summary>
        /// Registers the specified type with the dictionary of known types that will be provided to 
        /// the underlying object deserializer to allow proper deserialization.
        /// </summary>
        /// <param name="typesDictionary">The dictionary of known types that have to be persisted.</param>
        /// <param name="obj">The object to check and register the type for if it is not already known.</param>
        protected virtual void RegisterTypes(Dictionary<int, Type> typesDictionary, object obj)
        {            
            // Repeats the guard because derived classes may call this overload directly with any
            // object.
            if (obj == null || obj is string)
            {
                return;
            }

            Type objType = obj.GetType();

            // Primitive types such as int or bool are never added; only non-primitive, non-string
            // runtime types reach the dictionary.
            if (objType.IsPrimitive)
            {
                return;
            }

            // Keyed by the type's hash code, so a second value of the same runtime type is not
            // added twice; the dictionary holds one entry per distinct key.
            if (!typesDictionary.ContainsKey(objType.GetHashCode()))
            {
                typesDictionary.Add(objType.GetHashCode(), objType);
            }
        }
    }
}
