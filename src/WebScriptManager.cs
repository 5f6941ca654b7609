using System;
using System.Web;
using System.Web.UI;
using System.Reflection;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;
using System.Drawing;

namespace Infragistics.Web.UI
{
	/// <summary>
	/// WebScriptManager is necessary for the correct Infragistics ASP.NET controls and extenders to work. It initializes the embedded ASP.NET AJAX client-side library and loads the script files required by the controls on the page.
	/// </summary>
    [ToolboxData("<{0}:WebScriptManager runat=\"server\"></{0}:WebScriptManager>")]
	[ToolboxBitmap(typeof(WebScriptManager), "Framework.ScriptManager.WebScriptManager.png")]
    [UltraLicense("WebScriptManager")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [Designer("Infragistics.Web.UI.Design.WebScriptManagerDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	public class WebScriptManager : ScriptManager, IUltraLicensedComponent
	{
        #region Private Members
        private InfragisticsCDN _infragisticsCDN;
        #endregion Private Members

        #region Constructor
        /// <summary>
        ///  Constructor.
        /// </summary>
        public WebScriptManager()
        {
            // Runs only at design time. Each name in ReferencesList becomes a ScriptReference
            // resolved from this control's own assembly.
            if (ScriptManagerHelper.IsInDesignMode(this))
            {
                string assemblyName = this.GetType().Assembly.FullName;

                foreach (string name in ScriptManagerHelper.ReferencesList)
                    Scripts.Add(new ScriptReference(name, assemblyName));
            }

            // If GetLicense throws NullReferenceException, the exception is swallowed and license
            // stays null. Dispose and the License property both allow a null value.
            try
            {
                this.license = UltraLicenseProvider.GetLicense(this);
            }
            catch (NullReferenceException )
            {
            }

        }
        #endregion Constructor
		
		#region Properties

		#region Public Properties

		#region InfragisticsCDN
		/// <summary>
        /// Properties that specify the configuration for loading Infragistics client-side file references from the CDN. Optional.
        /// </summary>
        /// <remarks>
        /// <para class="note">
        /// <b>Note:</b> The <b>InfragisticsCDN</b> properties are relevant for the jQuery controls only.
        /// </para>
        /// <para>
        /// A typical scenario for modifying <b>InfragisticsCDN</b> properties is to configure an alternative path for the ISS CDN.
        /// This is especially useful in configurations with a firewall that doesn't allow external connections.
        /// </para>
		/// </remarks>
        [LocalizedDescription("LD_WSM_P_InfragisticsCDN")]
        [LocalizedCategory("LC_Behavior")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public InfragisticsCDN InfragisticsCDN
        {
            get
            {
                // Created on first read, so the getter never returns null. There is no setter, so
                // markup and the designer fill this existing instance as inner content.
                if (_infragisticsCDN == null)
                {
                    _infragisticsCDN = new InfragisticsCDN();
                }
                return _infragisticsCDN;
            }
        }
		#endregion //InfragisticsCDN
		#endregion Public Properties
		#endregion
		
		#region Overrides
        /// <summary>
        /// Called when the resolve script reference.
        /// </summary>
        /// <param name="e">The e.</param>
		protected override void OnResolveScriptReference(ScriptReferenceEventArgs e)
		{
            // Only forwards to the base, which raises ResolveScriptReference, so page handlers for
            // that event still run.
            base.OnResolveScriptReference( e );
		}
		#endregion Overrides

        #region Dispose
        /// <summary>
        /// Releases managed and unmanaged resources and removes the instance of the control from the Microsoft .NET Framework garbage collector.
        /// </summary>
        public override void Dispose()
        {
            // Nulling the field after disposing means a second Dispose call does not dispose the
            // licence again.
            if (license != null)
            {
                license.Dispose();
                license = null;
            }
            base.Dispose();
        }
        #endregion //Dispose

        #region IUltraLicensed
        Infragistics.Web.UI.Framework.UltraLicense license;
        /// <summary>
        /// Explicit implementation, reachable only through IUltraLicensedComponent. Returns null
        /// after Dispose or when licence lookup failed.
        /// </summary>
        UltraLicense IUltraLicensedComponent.License
        {
            get
            {
                return this.license;
            }
        }
        #endregion //IUltraLicensed

    }
}
