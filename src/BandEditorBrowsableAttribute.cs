/*
 * Defines an attribute, usable on any target, that carries one boolean flag exposed as Browsable.
 * Equality and hashing depend only on that flag, so any two instances with the same flag are
 * interchangeable, and the shared Yes, No and Default instances serve as ready-made values.
 */
namespace Infragistics.Web.UI
{
    using System;

    [AttributeUsage(AttributeTargets.All)]
    internal sealed class BandEditorBrowsableAttribute : Attribute
    {
        // Fields
        private bool browsable = true;
        
        // Methods
        public BandEditorBrowsableAttribute(bool browsable)
        {
            this.browsable = browsable;
        }

        public override bool Equals(object obj)
        {
            if (obj == this)
            {
                return true;
            }
            // The as-cast yields null for null or any other type, so those compare unequal;
            // otherwise only the flag decides.
            BandEditorBrowsableAttribute attribute = obj as BandEditorBrowsableAttribute;
            return ((attribute != null) && (attribute.Browsable == this.browsable));
        }

        public override int GetHashCode()
        {
            // Hashing on the flag alone keeps this consistent with Equals.
            return this.browsable.GetHashCode();
        }

        public override bool IsDefaultAttribute()
        {
            // Default is the Yes instance, so this returns true only when the flag is true.
            return this.Equals(Default);
        }


        // Properties
        public bool Browsable
        {
            get
            {
                return this.browsable;
            }
        }


        // Fields
        /// <summary>
        /// Designates a property not to be displayed.
        /// </summary>
        public static readonly BandEditorBrowsableAttribute No = new BandEditorBrowsableAttribute(false);
        /// <summary>
        /// Designates a property to be displayed.
        /// </summary>
        public static readonly BandEditorBrowsableAttribute Yes = new BandEditorBrowsableAttribute(true);
        /// <summary>
        /// The default setting for this attribute.
        /// </summary>
        public static readonly BandEditorBrowsableAttribute Default = Yes;
    }
}
