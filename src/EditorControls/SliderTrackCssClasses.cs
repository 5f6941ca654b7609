using System.Text;
using Infragistics.Web.UI;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;
using Infragistics.Shared;
using System.Web.Util;

namespace Infragistics.Web.UI.EditorControls {
	/// <summary>
	/// Groups the style class names for the parts of a slider track. It stores nothing itself:
	/// every value is read from and written to the owning SliderTrack under a short key, so the
	/// owner's storage is the only copy.
	/// </summary>
	public class SliderTrackCssClasses
        {
            
            #region Private fields

            /// <summary>
            /// Prefix shared by every key below. Reset and IsEmpty rebuild keys as BaseID plus an
            /// index, so each key must stay "CS" followed by a number from 0 to NumberOfProps - 1.
            /// </summary>
            private const string BaseID = "CS";
            private const string CssClassID = "CS0";
            private const string ValueFillCssClassID = "CS1";
            private const string SecondaryValueFillCssClassID = "CS2";
            private const string MarginCssClassID = "CS3";
            private const string HoverCssClassID = "CS4";
            private const string FocusCssClassID = "CS5";
            private const string DisabledCssClassID = "CS6";
            private const string LeftOrTopEdgeCssClassID = "CS7";
            private const string RightOrBottomEdgeCssClassID = "CS8";
            /// <summary>
            /// The last key is "CS9", the tenth. A new class name needs key "CS10" and
            /// NumberOfProps raised to 11, or Reset and IsEmpty will skip it.
            /// </summary>
            private const string ValueEdgeCssClassID = "CS9";

            /// <summary>
            /// Upper bound for the key loops in Reset and IsEmpty, which build "CS0" through "CS9".
            /// It must equal the count of keys above.
            /// </summary>
            private const int NumberOfProps = 10;

            /// <summary>
            /// May be null, in which case getters return an empty string and setters do nothing.
            /// </summary>
            private SliderTrack _owner;
            #endregion

            #region Internal initialization and state

            /// <summary>
            /// Constructs a SliderTrackCssClasses with the assigned owner
            /// </summary>
            /// <param name="owner">The owner of this instance.</param>
            internal SliderTrackCssClasses(SliderTrack owner)
            {
                // Null is accepted here; every access guards against a null owner instead.
                this._owner = owner;
            }

            #endregion
            #region Public Properties

            /// <summary>
            /// Gets or sets a style sheet class that will be rendered on the track at all times.
            /// </summary>
            [LocalizedDescription("LD_SliderTrackCssClasses_P_CssClass")]
            [NotifyParentProperty(true)]
            [DefaultValue("")]
            public string CssClass
            {
                get
                {
                    return this.GetValue(CssClassID);
                }
                set
                {
                    SetValue(CssClassID, value);
                }
            }

            /// <summary>
            /// Gets or sets a style sheet class that will be applied to the tag rendered for the value fill. Note, the class will be applied to a tag rendered over
            /// the full dimension of the slider and can be used to the define background or image that will clipped to the portion for the value fill.
            /// </summary>
            [LocalizedDescription("LD_SliderTrackCssClasses_P_ValueFillCssClass")]
            [NotifyParentProperty(true)]
            [DefaultValue("")]
            public string ValueFillCssClass
            {
                get
                {
                    return this.GetValue(ValueFillCssClassID);
                }
                set
                {
                    SetValue(ValueFillCssClassID, value);
                }
            }

            /// <summary>
            /// Gets or sets a style sheet class that will be applied to the tag rendered for the secondary value fill. Note, the class will be applied to a tag rendered over
            /// the full dimension of the slider and can be used to the define background or image that will clipped to the portion for the secondary value fill.
            /// </summary>
            [LocalizedDescription("LD_SliderTrackCssClasses_P_SecondaryValueFillCssClass")]
            [NotifyParentProperty(true)]
            [DefaultValue("")]
            public string SecondaryValueFillCssClass
            {
                get
                {
                    return this.GetValue(SecondaryValueFillCssClassID);
                }
                set
                {
                    SetValue(SecondaryValueFillCssClassID, value);
                }
            }

            /// <summary>
            /// Gets or sets the style sheet class to be applied to any margin (or body) added to the track.
            /// </summary>
            [LocalizedDescription("LD_SliderTrackCssClasses_P_MarginCssClass")]
            [NotifyParentProperty(true)]
            [DefaultValue("")]
            public string MarginCssClass
            {
                get
                {
                    return this.GetValue(MarginCssClassID);
                }
                set
                {
                    SetValue(MarginCssClassID, value);
                }
            }

            /// <summary>
            /// Gets or sets the style sheet class to be applied when the track element is hovered by the user.
            /// </summary>
            [LocalizedDescription("LD_SliderTrackCssClasses_P_HoverCssClass")]
            [NotifyParentProperty(true)]
            [DefaultValue("")]
            public string HoverCssClass
            {
                get
                {
                    return this.GetValue(HoverCssClassID);
                }
                set
                {
                    SetValue(HoverCssClassID, value);
                }
            }

            /// <summary>
            /// Gets or sets the style sheet class to be applied when the track element is focused as defined by the Focused property.
            /// </summary>
            [LocalizedDescription("LD_SliderTrackCssClasses_P_FocusCssClass")]
            [NotifyParentProperty(true)]
            [DefaultValue("")]
            public string FocusCssClass
            {
                get
                {
                    return this.GetValue(FocusCssClassID);
                }
                set
                {
                    SetValue(FocusCssClassID, value);
                }
            }

            /// <summary>
            /// Gets or sets the style sheet class to be applied when the editor this track element is associated with is disabled.
            /// </summary>
            [LocalizedDescription("LD_SliderTrackCssClasses_P_DisabledCssClass")]
            [NotifyParentProperty(true)]
            [DefaultValue("")]
            public string DisabledCssClass
            {
                get
                {
                    return this.GetValue(DisabledCssClassID);
                }
                set
                {
                    SetValue(DisabledCssClassID, value);
                }
            }

            /// <summary>
            /// Gets or sets the style sheet class to be applied to the tag rendered for the LeftOrTopEdge.
            /// </summary>
            [LocalizedDescription("LD_SliderTrackCssClasses_P_LeftOrTopEdgeCssClass")]
            [NotifyParentProperty(true)]
            [DefaultValue("")]
            public string LeftOrTopEdgeCssClass
            {
                get
                {
                    return this.GetValue(LeftOrTopEdgeCssClassID);
                }
                set
                {
                    SetValue(LeftOrTopEdgeCssClassID, value);
                }
            }

            /// <summary>
            /// Gets or sets the style sheet class to be applied to the tag rendered for the ValueEdge.
            /// </summary>
            [LocalizedDescription("LD_SliderTrackCssClasses_P_ValueEdgeCssClass")]
            [NotifyParentProperty(true)]
            [DefaultValue("")]
            public string ValueEdgeCssClass
            {
                get
                {
                    return this.GetValue(ValueEdgeCssClassID);
                }
                set
                {
                    SetValue(ValueEdgeCssClassID, value);
                }
            }

            /// <summary>
            /// Gets or sets the style sheet class to be applied to the tag rendered for the RightOrBottomEdge.
            /// </summary>
            [LocalizedDescription("LD_SliderTrackCssClasses_P_RightOrBottomEdgeCssClass")]
            [NotifyParentProperty(true)]
            [DefaultValue("")]
            public string RightOrBottomEdgeCssClass
            {
                get
                {
                    return this.GetValue(RightOrBottomEdgeCssClassID);
                }
                set
                {
                    SetValue(RightOrBottomEdgeCssClassID, value);
                }
            }
			#endregion
            #region Internal messy serialization and ViewState management
            /// <summary>
            /// Reads one class name from the owner by key. With no owner it gives an empty string
            /// rather than null, which lets Reset and IsEmpty call Length without a null check of
            /// their own.
            /// </summary>
            internal string GetValue(string id)
            {
                if (this._owner != null)
                {
                    return this._owner.GetSubValue(id);
                }
                
                return string.Empty;

            }

            /// <summary>
            /// Writes one class name through the owner. With no owner the value is silently
            /// dropped, so a later read still returns an empty string.
            /// </summary>
            internal void SetValue(string id, string val)
            {
                if (this._owner != null)
                {
                    this._owner.SetSubValue(id, val);
                }
                

            }

            /// <summary>
            /// Resets all values associated with all these cssclasses.
            /// </summary>
            public void Reset()
            {
                // Nothing is cleared when the owner cannot hold data. This avoids writing into
                // storage that is not available.
                if (this._owner == null || !this._owner.IsDataPossible)
                    return;

                for (int i = 0; i < SliderTrackCssClasses.NumberOfProps; i++)
                {
                    // Only keys that hold text are written, so keys already empty are never
                    // touched.
                    if (this.GetValue(SliderTrackCssClasses.BaseID + i.ToString()).Length > 0)
                    {
                        this.SetValue(SliderTrackCssClasses.BaseID + i.ToString(), string.Empty);
                    }
                }
            }

            /// <summary>
            /// Gets the value indicating if any css classes are set.
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [Browsable(false)]
            internal bool IsEmpty
            {
                get
                {
                    // With no owner, or no data possible, the set counts as empty without reading
                    // any key.
                    if (this._owner == null || !this._owner.IsDataPossible)
                        return true;

                    // The first key found with text ends the scan and reports the set as not
                    // empty.
                    for (int i = 0; i < SliderTrackCssClasses.NumberOfProps; i++)
                    {
                        if (this.GetValue(SliderTrackCssClasses.BaseID + i.ToString()).Length > 0)
                        {
                            return false;
                        }
                    }

                    return true;
                }
            }

            /// <summary>
            /// Indicates if data is set in this insance
            /// </summary>
            public override string ToString()
            {
                // An empty set shows as a blank string, for example in a property grid.
                if (IsEmpty)
                    return string.Empty;

                string sHasValues = SR.GetString( "LD_HasData" );
                // Falls back to the fixed text when the resource lookup returns null or an empty
                // string.
                if ( null != sHasValues && sHasValues.Length > 0 )
                    return sHasValues;

                // Remember the (Has Data) string does not get localized, if it ever needs to
                // then revise to set the string in the resources vs. just returning it
                return "(Has Data)";
            }
            #endregion
        }
}
