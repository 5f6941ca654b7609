/*
 * Drag-and-drop settings for a WebDataTree that keep none of their values themselves. Each stored
 * setting reads and writes the owning control's RunBot under a fixed key, passing a default that
 * GetValue returns when nothing is stored. DragDropSettings builds one DropIndicator for the same
 * control, so both classes share that store. IsEmpty in each class compares every setting with its
 * default. ToString then returns an empty string, or the localized LD_HasData text once anything
 * differs.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Web.Security;
using System.Web.Configuration;
using Infragistics.Shared;

namespace Infragistics.Web.UI.NavigationControls
{
    #region DragDropSettings class 

    public class DragDropSettings
    {
        /// <summary>
        /// Keys for the string-keyed settings. EnableDropInsertion and DragDropMode use the integer
        /// keys 10 and 11 instead. Every key in this class and in DropIndicator is distinct,
        /// because all of them go to one store. Changing a key means values stored under the old
        /// key are no longer read back.
        /// </summary>
        private const string AllowDropID = "T14";
        private const string EnableDragDropID = "T13";
        private const string EnableExpandOnDropID = "D01";
        private const string ExpandDelayID = "D02";
        private const string DragMarkupCssClassID = "D03";
        private const string DropTargetCssClassID = "D04";

        /// <summary>
        /// Created once in the constructor and only returned afterwards, so the DropIndicator
        /// property is never null and always points at the same control.
        /// </summary>
        private DropIndicator _dropIndicator;
        private WebDataTree _control;

        /// <summary>
        /// control must be non-null before any setting is read or written, because every getter and
        /// setter dereferences control.RunBot. The constructor does not check it.
        /// </summary>
        public DragDropSettings(WebDataTree control)
        {
            _control = control;
            _dropIndicator = new DropIndicator(control);
        }


        #region EnableDragDrop
        
        /// <summary>
        /// Returns/sets enabling dragging of nodes.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DT_P_EnableDragDrop"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), DefaultValue(false)]
        public bool EnableDragDrop
        {
            get { return _control.RunBot.GetValue(DragDropSettings.EnableDragDropID, false); }
            set { _control.RunBot.SetValue(DragDropSettings.EnableDragDropID, value); }
        }


        #endregion
        
        #region AllowDrop
        
        /// <summary>
        /// Returns/sets enabling dropping nodes.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DT_P_AllowDrop"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), DefaultValue(false)]
        public bool AllowDrop
        {
            get { return _control.RunBot.GetValue(DragDropSettings.AllowDropID, false); }
            set { _control.RunBot.SetValue(DragDropSettings.AllowDropID, value); }
        }


        #endregion
        
        #region EnableDropInsertion
        
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DT_P_EnableDropInsertion"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), DefaultValue(true)]
        public bool EnableDropInsertion
        {
            // Unlike its neighbours, this setting uses the integer key 10 rather than a named
            // string ID. Its default is true, so insertion stays enabled until it is set to false.
            get { return _control.RunBot.GetValue(10, true); }
            set { _control.RunBot.SetValue(10, value); }
        }


        #endregion //EnableDropInsertion


        #region EnableExpandOnDrop

        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DT_P_EnableExpandOnDrop"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), DefaultValue(true)]
        public bool EnableExpandOnDrop
        {
            get { return _control.RunBot.GetValue(DragDropSettings.EnableExpandOnDropID, true); }
            set { _control.RunBot.SetValue(DragDropSettings.EnableExpandOnDropID, value); }
        }


        #endregion //EnableExpandOnDrop
        
        #region DragDropMode
        
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DT_P_DragMode"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), DefaultValue(DragDropMode.Default)]
        public DragDropMode DragDropMode
        {
            // The stored value is cast back to DragDropMode. The default passed in is the enum
            // value itself, so an unset key yields DragDropMode.Default.
            get { return (DragDropMode)_control.RunBot.GetValue(11, DragDropMode.Default); }
            set { _control.RunBot.SetValue(11, value); }
        }


        #endregion //DragDropMode
        
        #region DragMarkupCssClass
        /// <summary>
        /// The css class applied to the drag element when dragging.
        /// </summary>
        [Browsable(true), LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DT_DDS_P_DragMarkupCssClass"), DefaultValue(""), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute)]
        public string DragMarkupCssClass
        {
            get
            {
                // The empty-string default is the value IsEmpty compares against, so any non-empty
                // class counts as a change from defaults.
                return _control.RunBot.GetValue(DragDropSettings.DragMarkupCssClassID, "");
            }
            set
            {
                _control.RunBot.SetValue(DragDropSettings.DragMarkupCssClassID, value);
            }
        }

		#endregion //DragMarkupCssClass

        #region DropTargetCssClass

        /// <summary>
        /// Gets or sets the css class that will be applied to a node when it is the node under the dragged item.
        /// </summary>
        [Browsable(true), LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DT_DDS_P_DropTargetCssClass"), DefaultValue(""), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute)]
        public string DropTargetCssClass
        {
            get
            {
                return _control.RunBot.GetValue(DragDropSettings.DropTargetCssClassID, "");
            }
            set
            {
                _control.RunBot.SetValue(DragDropSettings.DropTargetCssClassID, value);
            }
        }

        #endregion //DropTargetCssClass

        #region ExpandDelay
        
        [Browsable(true), LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DT_DDS_P_ExpandDelay"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), DefaultValue(1000)]
        public int ExpandDelay
        {
            // The default 1000 appears three times: here, in the DefaultValue attribute and in
            // IsEmpty. All three must change together, or the designer and IsEmpty will disagree
            // about which value is the default.
            get { return _control.RunBot.GetValue(DragDropSettings.ExpandDelayID, 1000); }
            set {  _control.RunBot.SetValue(DragDropSettings.ExpandDelayID, value);}
        }

        #endregion // ExpandDelay
        
        #region DropIndicator  
        
        /// <summary>
        /// Persisted as inner content rather than as an attribute, and shown as an expandable
        /// object through ExpandableObjectConverter. There is no setter because the instance is
        /// fixed at construction.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DT_P_DropIndicator"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter))]
        public DropIndicator DropIndicator
        {
            get
            {
                return _dropIndicator;
            }
        }


        #endregion //DropIndicator  


        #region IsEmpty
        
        [Browsable(false)]
        public bool IsEmpty
        {
            get
            {
                // True only when every setting equals its default and the nested DropIndicator is
                // empty as well. Two of those defaults are true: EnableDropInsertion and
                // EnableExpandOnDrop. For example, setting only ExpandDelay to 500 makes this
                // false, and so does turning off EnableExpandOnDrop.
                return !this.EnableDragDrop
                    && !this.AllowDrop
                    && this.EnableDropInsertion
                    && this.EnableExpandOnDrop
                    && this.DragDropMode == DragDropMode.Default
                    && this.DragMarkupCssClass == string.Empty
                    && this.DropTargetCssClass == string.Empty
                    && this.ExpandDelay == 1000
                    && this.DropIndicator.IsEmpty;
            }
        }


        #endregion //IsEmpty


        #region ToString
        
        public override string ToString()
        {
            // The empty result means nothing differs from the defaults. Otherwise the text only
            // signals that some setting changed, not which one.
            if (this.IsEmpty)
            {
                return string.Empty;
            }

            return SR.GetString("LD_HasData");
        }


        #endregion // ToString
    }


    #endregion // DragDropSettings class 


    #region DropIndicator

    public class DropIndicator
    {
        /// <summary>
        /// Keys for the indicator's own settings. They begin with DI, which keeps them apart from
        /// the DragDropSettings keys that live in the same control store.
        /// </summary>
        private const string VisibleID = "DI01";
        private const string InsertBeforeTextFormatStringID = "DI02";
        private const string InsertAfterTextFormatStringID = "DI03";
        private const string InsertBetweenTextFormatStringID = "DI04";
        private const string MoveToTextFormatStringID = "DI05";
        private const string CopyToTextFormatStringID = "DI06";
        private const string CssClassID = "DI07";
        private WebDataTree _control;

        /// <summary>
        /// Reads and writes through the store of the control passed in. When created by
        /// DragDropSettings, this is the same control, so indicator values sit beside the drag
        /// settings.
        /// </summary>
        public DropIndicator(WebDataTree control)
        {
            _control = control;
        }

        #region Visible
        
        [Browsable(true), LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DT_DDS_P_ShowDropIndicator"), NotifyParentProperty(true), DefaultValue(true)]
        public bool Visible
        {
            // Defaults to visible, and IsEmpty requires true here, so hiding the indicator alone
            // counts as a change.
            get { return _control.RunBot.GetValue(DropIndicator.VisibleID, true); }
            set { _control.RunBot.SetValue(DropIndicator.VisibleID, value); }
        }
        
        #endregion //Visible
        
        #region CssClass
        
        [Browsable(true), LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DT_DDS_P_DropIndicatorCssClass"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), DefaultValue("")]
        public string CssClass
        {
            get { return _control.RunBot.GetValue(DropIndicator.CssClassID, ""); }
            set { _control.RunBot.SetValue(DropIndicator.CssClassID, value); }
        }
        
        #endregion //CssClass
        
        #region InsertBeforeTextFormatString

        /// <summary>
        /// The LocalizedDefaultValue attribute names the same resource key as the getter's
        /// fallback, so the designer's default and the value returned when unset come from one
        /// resource.
        /// </summary>
        [Browsable(true), LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DT_DI_D_InsertBeforeTextFormatString"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), LocalizedDefaultValue("LD_DT_DD_P_DropIndicatorInsertBeforeTextFormatString")]
        public string InsertBeforeTextFormatString
        {
            get
            {
                // The fallback is looked up from resources on every read, so an unset value
                // follows whatever that lookup returns at call time. The cast expects the store to
                // hold a string under this key.
                return (string)_control.RunBot.GetValue(DropIndicator.InsertBeforeTextFormatStringID, SR.GetString("LD_DT_DD_P_DropIndicatorInsertBeforeTextFormatString"));
            }
            set
            {
                _control.RunBot.SetValue(DropIndicator.InsertBeforeTextFormatStringID, value);
            }
        }

        #endregion // InsertBeforeTextFormatString

        #region InsertAfterTextFormatString

        [Browsable(true), LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DT_DI_D_InsertAfterTextFormatString"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), LocalizedDefaultValue("LD_DT_DD_P_DropIndicatorInsertAfterTextFormatString")]
        public string InsertAfterTextFormatString
        {
            get
            {
                return (string)_control.RunBot.GetValue(DropIndicator.InsertAfterTextFormatStringID, SR.GetString("LD_DT_DD_P_DropIndicatorInsertAfterTextFormatString"));
            }
            set
            {
                _control.RunBot.SetValue(DropIndicator.InsertAfterTextFormatStringID, value);
            }
        }

        #endregion // InsertAfterTextFormatString

        #region InsertBetweenTextFormatString

        [Browsable(true), LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DT_DI_D_InsertBetweenTextFormatString"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), LocalizedDefaultValue("LD_DT_DD_P_DropIndicatorInsertBetweenTextFormatString")]
        public string InsertBetweenTextFormatString
        {
            get
            {
                return (string)_control.RunBot.GetValue(DropIndicator.InsertBetweenTextFormatStringID, SR.GetString("LD_DT_DD_P_DropIndicatorInsertBetweenTextFormatString"));
            }
            set
            {
                _control.RunBot.SetValue(DropIndicator.InsertBetweenTextFormatStringID, value);
            }
        }

        #endregion // InsertBetweenTextFormatString

        #region MoveToTextFormatString

        [Browsable(true), LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DT_DI_D_MoveToTextFormatString"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), LocalizedDefaultValue("LD_DT_DD_P_DropIndicatorMoveToTextFormatString")]
        public string MoveToTextFormatString
        {
            get
            {
                return (string)_control.RunBot.GetValue(DropIndicator.MoveToTextFormatStringID, SR.GetString("LD_DT_DD_P_DropIndicatorMoveToTextFormatString"));
            }
            set
            {
                _control.RunBot.SetValue(DropIndicator.MoveToTextFormatStringID, value);
            }
        }

        #endregion // MoveToTextFormatString

        #region CopyToTextFormatString

        [Browsable(true), LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_DT_DI_D_CopyToTextFormatString"), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), LocalizedDefaultValue("LD_DT_DD_P_DropIndicatorCopyToTextFormatString")]
        public string CopyToTextFormatString
        {
            get
            {
                return (string)_control.RunBot.GetValue(DropIndicator.CopyToTextFormatStringID, SR.GetString("LD_DT_DD_P_DropIndicatorCopyToTextFormatString"));
            }
            set
            {
                _control.RunBot.SetValue(DropIndicator.CopyToTextFormatStringID, value);
            }
        }
 
        #endregion // CopyToTextFormatString

        #region IsEmpty

        [Browsable(false)]
        public bool IsEmpty
        {
            get
            {
                // Compares each format string with the resource text fetched at call time, so a
                // value assigned explicitly but equal to that text still counts as default. The
                // result is false as soon as Visible is off, CssClass is non-empty, or any text
                // differs.
                return this.Visible
                    && this.CssClass == string.Empty
                    && this.InsertBeforeTextFormatString == SR.GetString("LD_DT_DD_P_DropIndicatorInsertBeforeTextFormatString")
                    && this.InsertAfterTextFormatString == SR.GetString("LD_DT_DD_P_DropIndicatorInsertAfterTextFormatString")
                    && this.InsertBetweenTextFormatString == SR.GetString("LD_DT_DD_P_DropIndicatorInsertBetweenTextFormatString")
                    && this.MoveToTextFormatString == SR.GetString("LD_DT_DD_P_DropIndicatorMoveToTextFormatString")
                    && this.CopyToTextFormatString == SR.GetString("LD_DT_DD_P_DropIndicatorCopyToTextFormatString");
            }
        }

        #endregion //IsEmpty

        #region ToString

        public override string ToString()
        {
            // Follows the same empty-or-LD_HasData rule as DragDropSettings.ToString.
            // DragDropSettings.IsEmpty also depends on this object's IsEmpty.
            if (this.IsEmpty)
            {
                return string.Empty;
            }

            return SR.GetString("LD_HasData");
        }


        #endregion // ToString
    }


    #endregion //DropIndicator
}
