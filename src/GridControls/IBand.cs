using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Defines the basic data structure used by the grid.
    /// </summary>
    public interface IBand
    {
        
        /// <summary>
        /// Gets or sets the CSS class name to apply to the cells in alternate data
        /// rows.
        /// </summary>
        /// <seealso cref="ItemCssClass" />
        string AltItemCssClass { get; set; }

        /// <summary>
        /// Specifies the CSS class to be applied to the cell containing the footer 
        /// caption. 
        /// </summary>
        /// <seealso cref="HeaderCaptionCssClass" />
        string FooterCaptionCssClass { get; set; }

        /// <summary>
        /// Gets or sets the CSS class name to apply to the cells in the header
        /// row(s).
        /// </summary>
        /// <seealso cref="ItemCssClass" />
        string HeaderCaptionCssClass { get; set; }

        /// <summary>
        /// Gets or sets the CSS class name applied to cells in the data row area.
        /// </summary>
        /// <seealso cref="AltItemCssClass" />
        /// <seealso cref="HeaderCaptionCssClass" />
        string ItemCssClass { get; set; }

        /// <summary>
        /// Gets or sets the CSS class name of the element that appears when you click the 
        /// expand area of a band.
        /// </summary>
        string ExpandableAreaCssClass { get; set; }

        /// <summary>
        /// Gets or sets the name of the CSS class applied to the area under 
        /// an expandable row in a hierarchical grid.
        /// </summary>
        string ExpansionColumnCss { get; set; }

        /// <summary>
        /// Gets or sets the number of pixels between adjacent cells. 
        /// </summary>
        int CellSpacing { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether the footer of the grid is
        /// displayed. 
        /// </summary>
        bool ShowFooter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the header of the band is displayed.
        /// </summary>
        bool ShowHeader { get; set; }

        /// <summary>
        /// Enables row islands to be displayed even if there are no child records in the database.
        /// </summary>
        bool EnableEmptyRowIslands { get; set; }

        /// <summary>
        /// Enables row islands to be displayed even if there are no child records in the database.
        /// </summary>
        bool EnableChildlessRowsPopulation { get; set; }

        /// <summary>
        /// Gets a boolean that indicates the grid has a band that is an empty row island
        /// </summary>
        bool HasEmptyRowIslandBands { get; }
        
        /// <summary>
        /// Gets the settings for the expand button in the grid.
        /// </summary>
        GridBehaviorsImageButton ExpandButton { get; }
        
        /// <summary>
        /// Gets the settings for the collapse button in the grid.
        /// </summary>
        GridBehaviorsImageButton CollapseButton { get; }
        
        /// <summary>
        /// Gets or sets an object that represents the height of the grid.
        /// </summary>
        System.Web.UI.WebControls.Unit Height { get; set; }
        
        /// <summary>
        /// Gets or sets an object that represents the width of the grid.
        /// </summary>
        System.Web.UI.WebControls.Unit Width { get; set; }

        /// <summary>
        /// Gets or sets the default width of the columns in the grid.
        /// </summary>
        System.Web.UI.WebControls.Unit DefaultColumnWidth { get; set; }

        /// <summary>
        /// Gets or sets the Key associated with the band.
        /// </summary>
        string Key { get; set; }
        
        /// <summary>
        /// Gets or sets the string that creates the relationship between
        /// a parent band and a child band in the grid. 
        /// </summary>
        string DataMember { get; set; }

        /// <summary>
        /// Gets or sets the key fields in a data source.
        /// </summary>
        string DataKeyFields { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether the given child band is a self reference or not
        /// </summary>
        bool IsSelfReference { get; set; }

        /// <summary>
        /// Specifies whether the grid displays columns in a table that are based on the structure 
        /// of the information contained in the data source or not.
        /// </summary>
        bool AutoGenerateColumns { get; set; }

        /// <summary>
        /// Gets a boolean value indicating whether the current band has any child bands.
        /// </summary>
        bool HasBands { get; }
        
        /// <summary>
        /// Gets a reference to a BandCollection.
        /// </summary>
        BandCollection Bands{ get; }

        /// <summary>
        /// Tells whether the band has columns, so a caller can check before reading Columns.
        /// </summary>
        bool HasColumns { get; }
        
        /// <summary>
        /// Gets a reference to the ColumnsCollection.
        /// </summary>
        GridFieldCollection Columns { get; }
        
        /// <summary>
        /// Gets a reference to the Behaviors collection.
        /// </summary>
        Behaviors Behaviors { get; }

        /// <summary>
        /// Returns a boolean value whether or not the band has Behaviors or not.
        /// </summary>
        bool BandHasBehaviors { get; }

        /// <summary>
        /// Gets a reference to the Grouping Settings collection.
        /// </summary>
        GroupingSettings GroupingSettings { get; }

        /// <summary>
        /// A text address that places this band within the band hierarchy.
        /// </summary>
        string BandIndexAddress { get; }

        /// <summary>
        /// The collection that owns this band, exposed as a non-generic list.
        /// </summary>
        System.Collections.IList OwnerCollection { get; }

        /// <summary>
        /// Called when the band loads.
        /// </summary>
        void OnLoad();

        /// <summary>
        /// Called when the band unloads.
        /// </summary>
        void OnUnLoad();
        
        /// <summary>
        /// The auto postback flags that apply to this band; read-only.
        /// </summary>
        DataGridAutoPostBackFlags AutoPostBackFlags { get; }


    }
}
