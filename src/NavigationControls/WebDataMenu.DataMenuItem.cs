/*
 * Models one entry of a data menu: its text, separator flag, CSS class, client level, selection
 * state and child items, with most values kept in property slots of the NavItem base. Setting
 * Selected also updates the owning WebDataMenu's selected item when the item already has a menu.
 * PreviousItem and NextItem find siblings in the parent item's Items, or in the menu's top-level
 * collection for a root item, and step by Index. Each item owns a DataMenuGroupSettings created on
 * first use from its FullAddress. Clone copies values and group settings, and Clone(true) repeats
 * this down the child tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.NavigationControls
{
  public class DataMenuItem : NavItem, INamingContainer
  {
    #region Property slots
    /// <summary>
    /// CssClass goes through the string-keyed GetValue and SetValue overloads instead of a numbered
    /// slot.
    /// </summary>
    private const string CssClassID = "DI9";

    /// <summary>
    /// Numbered slots used by this class. PropCount 14 is one past the highest index here,
    /// IsSeparator at 12.
    /// </summary>
    private static class DataMenuItemResourcesPropCount
    {
      public const int Text = 4;
      public const int ClientLevel = 10;
      public const int IsSeparator = 12;
      public const int PropCount = 14;
    }

    /// <summary>
    /// Created on the first read of GroupSettings, and replaced through the private setter when the
    /// item is cloned.
    /// </summary>
    private DataMenuGroupSettings _groupSettings;
    #endregion Property slots

    #region Constructor

    /// <summary>
    /// Each text-based constructor chains down to the five-argument one, filling any missing
    /// argument with an empty string.
    /// </summary>
    public DataMenuItem()
      : this(String.Empty, String.Empty, string.Empty, string.Empty, string.Empty)
    {
    }

    public DataMenuItem(String aText)
      : this(aText, String.Empty, string.Empty, string.Empty, string.Empty)
    {
    }

    public DataMenuItem(String aText, String aNavigateUrl)
      : this(aText, aNavigateUrl, string.Empty, string.Empty, string.Empty)
    {
    }

    public DataMenuItem(String aText, String aNavigateUrl, String aTarget)
      : this(aText, aNavigateUrl, aTarget, string.Empty, string.Empty)
    {
    }

    public DataMenuItem(String aText, String aNavigateUrl, String aTarget, string aImageUrl)
      : this(aText, aNavigateUrl, aTarget, aImageUrl, string.Empty)
    {

    }

    /// <summary>
    /// Leaves NavControl unset, so the Items getter can build a standalone child collection for
    /// this item.
    /// </summary>
    public DataMenuItem(String aText, String aNavigateUrl, String aTarget, string aImageUrl, string aToolTip)
    {

      this.Text = aText;
      this.Target = aTarget;
      this.ToolTip = aToolTip;
      this.NavigateUrl = aNavigateUrl;
      this.ImageUrl = aImageUrl;
    }

    /// <summary>
    /// Stores empty text, but the Text getter still returns the localized separator text because
    /// IsSeparator is set afterwards.
    /// </summary>
    public DataMenuItem(bool isSeparator)
      : this(String.Empty, String.Empty, string.Empty, string.Empty, string.Empty)
    {
      this.IsSeparator = isSeparator;
    }

    /// <summary>
    /// Sets only the owning menu. Because NavControl is then non-null, the Items getter does not
    /// create a collection of its own.
    /// </summary>
    public DataMenuItem(WebDataMenu menu)
    {
      NavControl = menu;
    }

    #endregion Constructor

    #region Public Properties

    /// <summary>
    /// Gets or sets the cssClass.
    /// </summary>
    /// <value>The cssClass.</value>
    [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_DM_IP_CssClass"), DefaultValue("")]
    public string CssClass
    {
      get
      {
        return (string)GetValue(CssClassID, String.Empty);
      }
      set
      {
        SetValue(CssClassID, value);
      }
    }

    /// <summary>
    /// Gets or sets the Level for the item on the client.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int ClientLevel
    {
      get
      {
        // Until a value is stored, each read returns the current Level, so the fallback follows
        // the item's position in the tree.
        return (int)GetValue(DataMenuItemResourcesPropCount.ClientLevel, Level);
      }
      set
      {
        SetValue(DataMenuItemResourcesPropCount.ClientLevel, value);
      }
    }

    /// <summary>
    /// Gets or sets whether the menu item should be rendered as separator.
    /// </summary>
    [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), LocalizedCategory("LC_Appearance"), DefaultValue(false), LocalizedDescription("LD_DM_IP_IsSeparator")]
    public bool IsSeparator
    {
      get
      {
        return (bool)GetValue(DataMenuItemResourcesPropCount.IsSeparator, false);
      }
      set
      {
        SetValue(DataMenuItemResourcesPropCount.IsSeparator, value);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the item should be selected
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool Selected
    {
      get
      {
        // Selection is kept as a client UI flag rather than a numbered slot.
        return (bool)GetValue(ClientUIFlags.Selected, false, ClientUIFlagType.Boolean);
      }
      set
      {
        SetValue(ClientUIFlags.Selected, value);
        // Without a menu, only the flag changes. This is why DataMenuItemCollection.Add writes
        // Selected back to itself after assigning the menu: doing so pushes an existing selection
        // to the menu.
        if (NavControl != null)
        {
          // True makes this item the menu's SelectedItem. False calls ClearSelectedItem without
          // checking which item is currently selected.
          if (value)
          {
            ((WebDataMenu)NavControl).SelectedItem = this;
          }
          else
          {
            ((WebDataMenu)NavControl).ClearSelectedItem();
          }
        }
      }
    }

    /// <summary>
    /// Gets the WebDataMenu owning this item
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public WebDataMenu Menu
    {
      get
      {
        // Null when the item has no owner or the owner is not a WebDataMenu.
        return NavControl as WebDataMenu;
      }
    }

    /// <summary>
    /// Gets the previous menu item
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DataMenuItem PreviousItem
    {
      get
      {
        // Uses the parent's child collection, or the menu's top-level Items for a root item. Index
        // 0 gives null, and index 3 gives the item at 2.
        int index = this.Index;
        DataMenuItemCollection items;

        if (ParentItem != null)
        {
          items = ParentItem.Items;
        }
        else
        {
          items = NavControl.Items as DataMenuItemCollection;
        }

        if (index > 0)
          return items[index - 1];

        return null;
      }
    }

    /// <summary>
    /// Gets the next menu item
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DataMenuItem NextItem
    {
      get
      {
        int index = this.Index;
        DataMenuItemCollection items;

        if (ParentItem != null)
        {
          items = ParentItem.Items;
        }
        else
        {
          items = NavControl.Items as DataMenuItemCollection;
        }

        // With 5 siblings, index 4 gives null and index 2 gives the item at 3.
        if (index < items.Count - 1)
          return items[index + 1];

        return null;
      }
    }

    /// <summary>
    /// Gets the parent item for this item
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new DataMenuItem ParentItem
    {
      get
      {
        // Null for a root item, whose base parent is not a DataMenuItem.
        return base.ParentItem as DataMenuItem;
      }
    }

    /// <summary>
    /// Gets a <see cref="DataMenuItemCollection"/> containing <see cref="DataMenuItem"/>
    /// </summary>
    [PersistenceMode(PersistenceMode.InnerProperty), Browsable(false), LocalizedDescription("LD_DM_IP_Items"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new DataMenuItemCollection Items
    {
      get
      {
        // A collection is built here only while the item has no menu and none exists yet;
        // otherwise InnerItems is returned as it stands.
        if (NavControl == null && !InnerItemsInitialized)
        {
          DataMenuItemCollection items = new DataMenuItemCollection();
          InitializeReferences(items, NavControl, this);
          InnerItems = items;
        }

        return (DataMenuItemCollection)InnerItems;
      }
    }


    /// <summary>
    /// Contains the group settings of the item resources
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [LocalizedCategory("LC_Behavior")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [LocalizedDescription("LD_DM_P_groupSettings")]
    public DataMenuGroupSettings GroupSettings
    {
      get
      {
        if (_groupSettings == null)
        {
          // The item's FullAddress is read only once, when the settings object is created.
          _groupSettings = new DataMenuGroupSettings(this.FullAddress);
        }
        return _groupSettings;
      }

      // Private so that only Clone can swap in a copied settings object.
      private set
      {
        _groupSettings = value;
      }
    }

    /// <summary>
    /// Gets or sets the text of the item. Separator items return the designer separator text.
    /// </summary>
    [DefaultValue(""), Category("Data"), NotifyParentProperty(true), Bindable(true)]
    public override string Text
    {
      get
      {
        // The stored text is kept for separators, so clearing IsSeparator brings it back.
        if (!IsSeparator)
          return (string)GetValue(DataMenuItemResourcesPropCount.Text, String.Empty);

        return SR.GetString("LD_DM_DMI_Separator_Designer");
      }
      set
      {
        SetValue(DataMenuItemResourcesPropCount.Text, value);
      }
    }
    #endregion Public Properties

    #region Public Methods

    public void Remove()
    {
      // Removes from the parent's child collection, or from the menu's top-level Items for a root
      // item. Both collections clear the menu's selection when the removed item is the selected
      // one.
      if (ParentItem != null)
      {
        ParentItem.Items.Remove(this);
      }
      else
      {
        ((WebDataMenu)ControlMain).Items.Remove(this);
      }
    }

    /// <summary>
    /// Gives internal callers access to the protected LoadClientProperties, passing the values
    /// array through unchanged.
    /// </summary>
    internal void  CallLoadClientProperties(object[] values)
    {
        LoadClientProperties(values); 
    }

    /// <internalonly />
    protected internal override string FullAddress
    {
      get
      {
        return base.FullAddress;
      }
    }

    public override object Clone()
    {
      DataMenuItem item = new DataMenuItem(this.NavControl as WebDataMenu);

      item.NavControl = NavControl;

      item.Value = Value;
      item.Text = Text;
      item.IsSeparator = IsSeparator;
      item.ToolTip = ToolTip;
      item.Enabled = Enabled;
      item.NavigateUrl = NavigateUrl;
      item.Target = Target;
      item.CssClass = CssClass;

      item.DataItem = DataItem;
      item.DataPath = DataPath;
      item.Enabled = Enabled;
      item.ImageUrl = ImageUrl;
      item.ImageToolTip = ImageToolTip;
      item.Key = Key;
      item.NavigateUrl = NavigateUrl;
      // Copied only when true. Setting it on the clone, which already has the menu, makes the
      // clone the menu's selected item.
      if (Selected)
        item.Selected = Selected;
      item.Target = Target;
      item.TemplateId = TemplateId;
      item.Text = Text;
      item.ToolTip = ToolTip;
      item.Value = Value;
      ((System.Web.UI.IStateManager)(item)).TrackViewState();

      item.NavControl = this.NavControl;

      // Clones the group settings under the new item's own address, so the two items do not share
      // one settings object.
      item.GroupSettings = this.GroupSettings.Clone(item.FullAddress);

      return item;
    }

    public virtual DataMenuItem Clone(bool deepClone)
    {
      DataMenuItem item = (DataMenuItem)Clone();

      // Each child is cloned recursively and added to the copy's Items. The child's Owner is
      // pointed at the new collection, and the collection gets the copy's ControlMain.
      if (deepClone && HasChildren)
      {
        foreach (DataMenuItem child in Items)
        {
          DataMenuItem clone = (DataMenuItem)child.Clone(deepClone);

          item.Items.Add(clone);
          clone.Owner = item.Items;
          item.Items.ControlMain = item.ControlMain;
        }
      }

      return item;
    }
    #endregion Public Methods

    /// <summary>
    /// Ensures the flags.
    /// </summary>
    protected override void EnsureFlags()
    {
      // Runs the base flags first, then writes the Selected flag with its current value, true or
      // false.
      base.EnsureFlags();
      if (Selected)
        this.EnsureFlag(ClientUIFlags.Selected, true);
      else
        this.EnsureFlag(ClientUIFlags.Selected, false);
    }

        #region PropCount
    /// <summary>
    /// Used by the framework to control the number of slots needed for property values.
    /// </summary>
    protected override int PropCount
    {
      // Returns 14 so that slots up to IsSeparator (12) have storage.
      get { return DataMenuItemResourcesPropCount.PropCount; }
    }
    #endregion //PropCount
  }
}
