using System;
using System.Text;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;

namespace Infragistics.Web.UI.EditorControls
{
    #region RatingAutoPostBackFlags class

    /// <summary>
    /// Postback settings for WebRating's client events; only Rated is supported.
    /// </summary>
    public class RatingAutoPostBackFlags : ObjectBase
    {
        #region Member Variables
        private const string RateFlagID = "A";

        #endregion Member Variables

        #region Constructors
        /// <summary>
        /// Constructs a WebRatingAutoPostBackFlags object
        /// </summary>
        /// <param name="trackViewState">True to enable view state tracking, false to disable it</param>
        public RatingAutoPostBackFlags(bool trackViewState)
            : base(trackViewState)
        { 
        }

        /// <summary>
        /// Constructs a WebRatingAutoPostBackFlags object
        /// </summary>
        public RatingAutoPostBackFlags()
        {
        }

        #endregion Constructors

        #region Properties

        #region Rated

        [NotifyParentProperty(true)]
        [DefaultValue(AutoPostBackFlag.Off)]
        [LocalizedDescription("LD_WR_APF_P_Rated")]
        public AutoPostBackFlag Rated
        {
            get
            {
                // Stored as an int and cast back; defaults to Off.
                return (AutoPostBackFlag)this.GetValue(RateFlagID, (int)AutoPostBackFlag.Off);
            }
            set
            {
                this.SetValue(RateFlagID, (int)value);
            }
        }

        #endregion Rated

        #region IsEmpty

        public override bool IsEmpty
        {
            get
            {
                // Empty exactly when Rated is Off, which also gives an empty ToString.
                return (this.Rated == AutoPostBackFlag.Off);
            }
        }
        #endregion IsEmpty

        


        #endregion Properties

        #region Base Overrides

        #region ToString
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="RatingAutoPostBackFlags"/> object.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="RatingAutoPostBackFlags"/> object or null is empty.</returns>
        public override string ToString()
        {
            if (this.IsEmpty)
            {
                return string.Empty;
            }
            string s = SR.GetString("LD_HasData");
            return ((s != null && s.Length > 0) ? s : "(Has Data)");
        }
        #endregion ToString
        #endregion Base Overrides
    }
    #endregion RatingAutoPostBackFlags class
}
