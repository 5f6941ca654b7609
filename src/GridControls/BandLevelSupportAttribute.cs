using System;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Attribute that indiciates whether the grid supports band level specific information.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal class BandLevelSupportAttribute : Attribute
    {

        private bool hasBandLevelSupport = true;

        /// <summary>
        /// Two instances compare equal when their HasBandLevelSupport flags match.
        /// </summary>
        public BandLevelSupportAttribute(bool hasBandLevelSupport)
            :
            base()
        {
            this.hasBandLevelSupport = hasBandLevelSupport;

        }

        #region HasBandLevelSupport Field
        /// <summary>
        /// Designates band level support.
        /// </summary>
        public static readonly BandLevelSupportAttribute Yes = new BandLevelSupportAttribute(true);
        /// <summary>
        /// Designates no band level support.
        /// </summary>
        public static readonly BandLevelSupportAttribute No = new BandLevelSupportAttribute(false);
        /// <summary>
        /// Returns whether the class has band level support.
        /// </summary>
        public bool HasBandLevelSupport
        {
            get { return this.hasBandLevelSupport; }
        }
        /// <summary>
        /// The default setting for this attribute.
        /// </summary>
        public static readonly BandLevelSupportAttribute Default = Yes;

        public override bool IsDefaultAttribute()
        {
            return Equals(Default);
        }

        public override bool Equals(object obj)
        {
            if (obj == this)
            {
                return true;
            }

            BandLevelSupportAttribute compare = obj as BandLevelSupportAttribute;

            return (compare != null) &&
                (compare.HasBandLevelSupport == HasBandLevelSupport);
        }

        #endregion//HasBandLevelSupport Field

    }
}
