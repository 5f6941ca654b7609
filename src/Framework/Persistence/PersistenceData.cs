using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Web.Script.Serialization;
using System.IO;

namespace Infragistics.Web.UI.Framework.Persistence
{
    /// <summary>
    /// Class that defines the data structure to hold the web control information.
    /// </summary>
    public class ControlData : PersistenceObject
    {
        #region Members

        private string _controlTypeName;
        private string _controlId;
        private List<PropertyData> _properties = null;
        private List<ControlData> _childControls = null;

        #endregion Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ControlData class.
        /// </summary>
        public ControlData() { }

        #endregion Constructor

        #region Properties        

        /// <summary>
        /// Gets or sets the assembly qualified name of the control.
        /// </summary>
        public string ControlTypeName
        {
            get { return _controlTypeName; }
            set { _controlTypeName = value; }
        }

        /// <summary>
        /// Gets or sets the id of the control to persist.
        /// </summary>
        public string ControlId
        {
            get { return _controlId; }
            set { _controlId = value; }
        }

        /// <summary>
        /// Gets or sets the collection of properties that the PersistenceManager found 
        /// on the current control and should be persisted to the underlying data store.
        /// </summary>
        public List<PropertyData> Properties
        {
            get 
            {
                if (_properties == null)
                {
                    // Created lazily so callers can always add to the list; a null assigned
                    // through the setter is replaced by a fresh empty list on the next read.
                    _properties = new List<PropertyData>();
                }
                return _properties; 
            }
            set { _properties = value; }
        }        

        /// <summary>
        /// Gets the value that determines if the current control has any child controls that may need to be persisted.
        /// </summary>
        [XmlIgnore()]
        [ScriptIgnore()]
        public bool HasChildControls
        {
            // Reads the field rather than ChildControls so that asking the question does not
            // create an empty list as a side effect.
            get { return _childControls != null && _childControls.Count > 0; }
        }

        /// <summary>
        /// Gets or sets the collection of child controls for the current control that may need to be persisted.
        /// </summary>
        public List<ControlData> ChildControls
        {
            get
            { 
                if (_childControls == null)
                {
                    // Lazy creation means the list is never null when read through the property,
                    // even after deserialization leaves it unset.
                    _childControls = new List<ControlData>();
                }
                return _childControls; 
            }
            set { _childControls = value; }
        }

        #endregion Properties
                
        #region Methods        

        /// <summary>
        /// Retrieves a ControlData instance by the unique id of the child control.
        /// </summary>
        /// <param name="id">The unique ID of the child control to find.</param>
        /// <returns>The ControlData instance that matches the given id or
        /// null if no match is found.</returns>
        public ControlData GetChildControlById(string id)
        {
            // The getter never returns null, so only the Count check can succeed here; an empty
            // list returns null without allocating anything further than the getter already did.
            if (this.ChildControls == null || this.ChildControls.Count == 0)
            {
                return null;
            }

            foreach (ControlData child in this.ChildControls)
            {
                // Ordinal string equality against the first match only; if two children share an
                // id the later one is never returned, and a null id matches a child whose
                // ControlId is null.
                if (child.ControlId == id)
                {
                    return child;
                }
            }

            return null;
        }

        /// <summary>
        /// Deserializes the xml stream to an instance of ControlData.
        /// </summary>
        /// <param name="stream">The stream containing the Xml to deserialize.</param>
        /// <returns>An instance of a ControlData that can be viewed in the designer.</returns>
        public static ControlData FromStream(Stream stream)
        {
            return FromStream<ControlData>(stream);
        }

        /// <summary>
        /// Deserializes the xml to an instance of ControlData.
        /// </summary>
        /// <param name="xml">The string containing the Xml to deserialize.</param>
        /// <returns>An instance of a ControlData that can be viewed in the designer.</returns>
        public static ControlData FromXml(string xml)
        {
            return FromXml<ControlData>(xml);
        }

        /// <summary>
        /// Deserializes the json string to an instance of ControlData.
        /// </summary>
        /// <param name="json">The string containing the Json to deserialize.</param>
        /// <returns>An instance of a ControlData that can be viewed in the designer.</returns>
        public static ControlData FromJson(string json)
        {
            return FromJson<ControlData>(json);
        }

        /// <summary>
        /// Registers any types that should be persisted with the underlying serializer
        /// </summary>
        /// <param name="typesDictionary">The dictionary of known types that have to be persisted.</param>
        public override void RegisterTypes(Dictionary<int, Type> typesDictionary)
        {
            // Walks the whole tree depth first; properties are registered before child controls,
            // and every level writes into the same dictionary.
            foreach (PropertyData prop in this.Properties)
            {
                prop.RegisterTypes(typesDictionary);
            }

            // Recursion depth equals the nesting depth of child controls, so a very deep control
            // tree deepens the call stack by one frame per level.
            foreach (ControlData child in this.ChildControls)
            {
                child.RegisterTypes(typesDictionary);
            }
        }        

        #endregion Methods
    }

    /// <summary>
    /// Represents a persistence object that is initially saved to a file, 
    /// another data store, or a design surface.
    /// </summary>
    public class PersistenceData : PersistenceObject
    {
        #region Members

        private List<ControlData> _controls = null;
        /// <summary>
        /// Stamped with local time when the instance is built; deserialization overwrites it with
        /// the stored value if one is present.
        /// </summary>
        private DateTime _dateCreated = DateTime.Now;

        #endregion Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the PersistenceData class.
        /// </summary>
        public PersistenceData() { }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets a collection of controls to persist to the underlying
        /// data store.
        /// </summary>
        public List<ControlData> Controls
        {
            get
            {
                if (_controls == null)
                {
                    // Never null through the getter, so RegisterTypes can loop over it even when
                    // nothing was assigned.
                    _controls = new List<ControlData>();
                }
                return _controls;
            }
            set { _controls = value; }
        }

        /// <summary>
        /// Gets or sets the date that the persistence data was generated.
        /// </summary>
        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set { _dateCreated = value; }
        }

        #endregion Properties

        #region Methods
        
        /// <summary>
        /// Deserializes the xml stream to an instance of PersistenceData.
        /// </summary>
        /// <param name="stream">The stream containing the Xml to deserialize.</param>
        /// <returns>An instance of a PersistenceData that can be viewed in the designer.</returns>
        public static PersistenceData FromStream(Stream stream)
        {
            return FromStream<PersistenceData>(stream);
        }

        /// <summary>
        /// Deserializes the xml to an instance of PersistenceData.
        /// </summary>
        /// <param name="xml">The string containing the Xml to deserialize.</param>
        /// <returns>An instance of a PersistenceData that can be viewed in the designer.</returns>
        public static PersistenceData FromXml(string xml)
        {
            return FromXml<PersistenceData>(xml);
        }

        /// <summary>
        /// Deserializes the json string to an instance of PersistenceData.
        /// </summary>
        /// <param name="json">The string containing the Json to deserialize.</param>
        /// <returns>An instance of a PersistenceData that can be viewed in the designer.</returns>
        public static PersistenceData FromJson(string json)
        {
            return FromJson<PersistenceData>(json);
        }

        /// <summary>
        /// Registers any types that should be persisted with the underlying serializer
        /// </summary>
        /// <param name="typesDictionary">The dictionary of known types that have to be persisted.</param>
        public override void RegisterTypes(Dictionary<int, Type> typesDictionary)
        {
            // Registration is delegated to each control, which in turn recurses into its
            // properties and children.
            foreach (ControlData control in this.Controls)
            {
                control.RegisterTypes(typesDictionary);
            }
        } 

        #endregion Methods
    }

    /// <summary>
    /// Represents a data structure for the Xml that should be persisted to
    /// the design surface.
    /// </summary>
    public class PersistenceDataXml
    {
        #region Members

        private string _xml = null;
        /// <summary>
        /// Left null until assigned; unlike the list properties above, this getter does not create
        /// an empty list.
        /// </summary>
        private List<string> _types = null;

        #endregion Members

        #region Properties

        /// <summary>
        /// Gets or sets the Xml that should be persisted.
        /// </summary>
        public string Xml
        {
            get { return _xml; }
            set { _xml = value; }
        }

        /// <summary>
        /// Gets or sets the collection of known types that have to be relied upon
        /// to get the Xml to properly deserialize.
        /// </summary>
        public List<string> Types
        {
            get { return _types; }
            set { _types = value; }
        }

        #endregion Properties
    }

    /// <summary>
    /// Class that defines a property that should not be persisted.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class PersistenceIgnoreAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the PersistenceIgnoreAttribute class.
        /// </summary>
        public PersistenceIgnoreAttribute() { }
    }

    /// <summary>
    /// Class that defines a property that should not be persisted if the object is empty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class PersistenceIgnoreEmptyAttribute : Attribute
    {
        /// <summary>
        /// Defaults to true so the parameterless form of the attribute means "skip when empty".
        /// </summary>
        private bool ignoreEmpty = true;

        /// <summary>
        /// Initializes a new instance of the PersistenceIgnoreEmptyAttribute class.
        /// </summary>
        public PersistenceIgnoreEmptyAttribute() { }

        /// <summary>
        /// Initializes a new instance of the PersistenceIgnoreEmptyAttribute class.
        /// </summary>
        /// <param name="ignoreEmpty">True to ignore the property if it is an empty object.</param>
        public PersistenceIgnoreEmptyAttribute(bool ignoreEmpty)
        {
            this.ignoreEmpty = ignoreEmpty;
        }

        /// <summary>
        /// Gets a value that determines if the object should be persisted or not.
        /// </summary>
        public bool IgnoreEmpty
        {
            get { return this.ignoreEmpty; }
        }

    }
}
