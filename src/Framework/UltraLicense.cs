/*
 * Implements a component license provider on top of System.ComponentModel licensing. The provider
 * first looks for a license attribute on the component type. At design time it picks the
 * best-status product from the attribute's product list and saves that product's key in the
 * license context; at run time it checks the saved key against the attribute's licensed products.
 * A successful result is an UltraLicense carrying the component name, the matching product info
 * and, for run-time licenses, the key that was checked. UltraProductInfoBase defines the status,
 * key and informational members each product supplies, and BetaProductInfo is one product whose
 * status depends on an expiration date.
 */
using System;

using System.ComponentModel;

using System.Reflection;

using Infragistics.Shared;

namespace Infragistics.Web.UI.Framework
{	
	/// <summary> Definitions for licensing the .NET Professional products.
    /// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class UltraLicense : License
	{
        private UltraProductInfoBase productInfo;
        private string key;
		private string componentName;

		internal UltraLicense( string componentName, UltraProductInfoBase productInfo ) 
		{
			this.productInfo = productInfo;
			this.componentName = componentName;
		}

		internal UltraLicense( string componentName, UltraProductInfoBase productInfo, string key ) 
		{
            this.productInfo = productInfo;
            this.key = key;
			this.componentName = componentName;
		}

        public UltraProductInfoBase ProductInfo
        {
            get
            {
                return this.productInfo;
            }
        }

        public string ComponentName
        {
            get
            {
                return this.componentName;
            }
        }

		public override string LicenseKey
		{
			get
			{
                // An explicitly supplied key, even an empty one, takes precedence over the
                // product's own key; run-time licenses pass in the key that was validated.
                if ( this.key != null )
                    return this.key;

                return this.productInfo.Key;
			}
		}

        /// <summary>
        /// Nothing to release, because the license holds only references.
        /// </summary>
        public override void Dispose( ) 
        {
        }
	}

    /// <summary>
    /// A License Provider class which is used by the .NET Professional product components.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class UltraLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// Static state shared by every provider instance. The flag limits the demo message box to
        /// one showing, and licenseDate records the day of the month of the last successful
        /// run-time license.
        /// </summary>
        private static bool hasDisplayedRuntimeDemoMsg = false;
        private static int licenseDate = 0;

        internal static UltraLicense GetLicense( object control )
		{
            // licenseDate starts at 0, which no DateTime.Day equals, so the first call always
            // validates. Afterwards validation is skipped, returning null, on any date whose day
            // of the month matches the recorded one.
            if ( DateTime.Now.Day != licenseDate )
                return LicenseManager.Validate( control.GetType(), control ) as UltraLicense;

            return null;
		}


		/// <summary> Interface function. </summary>
		/// <param name="context"> The context. </param>
		/// <param name="type"> The type. </param>
		/// <param name="instance"> The instance. </param>
		/// <param name="allowExceptions"> if set to <c>true</c> [allow exceptions]. </param>
		/// <returns> The license. </returns>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			UltraLicense license = null;

			// A null context returns null without looking for the attribute.
			if ( context != null )
			{
				UltraLicenseAttributeBase licenseAttribute = this.GetLicenseAttribute(type, instance, allowExceptions);

				if ( licenseAttribute != null )
				{
					if ( context.UsageMode == LicenseUsageMode.Runtime )
					{
						string cachedKey;

						try
						{
							// The key saved in the context at design time is read back here; any
							// failure while reading it is treated as no saved key.
							cachedKey = context.GetSavedLicenseKey( type, null);
						}
						catch( Exception )
						{
							cachedKey = null;
						}

						license = this.GetRunTimeLicense(cachedKey, type, instance, allowExceptions, licenseAttribute );

						// Records the day of the month that GetLicense compares against.
						if ( license != null )
                            licenseDate = DateTime.Now.Day;

						return license;
					}
					else
					{
                        // Design-time use clears the recorded day, so the next static GetLicense
                        // call validates again.
                        licenseDate = 0;
						license = this.GetDesignTimeLicense( type, instance, allowExceptions, licenseAttribute );

						// Saves the key so that the run-time branch can read it later with
						// GetSavedLicenseKey.
						if ( license != null )
							context.SetSavedLicenseKey( type, license.LicenseKey );

						return license;
					}
				}
			}
			return license;
		}

        private UltraLicenseAttributeBase GetLicenseAttribute(Type type, object instance, bool allowExceptions)
        {
            UltraLicenseAttributeBase attribute = null;

            // Returns the first attribute declared on the type itself (inherited attributes are
            // excluded) that is an UltraLicenseAttributeBase. When there is none, it throws only
            // if exceptions are allowed and otherwise returns null.
            object[] licenseAttributes = type.GetCustomAttributes(false);
            if ( licenseAttributes != null )
            {
                for ( int i = 0; i < licenseAttributes.Length; i++ )
                {
                    attribute = licenseAttributes[i] as UltraLicenseAttributeBase;

                    if ( attribute != null )
                        break;
                }                        
            }
               
            if ( attribute == null )
            {
                if (allowExceptions)
                    throw new LicenseException(type, instance, "License attribute not found");
            }

            return attribute;
        }

        private UltraLicense GetDesignTimeLicense(Type type, object instance, bool allowExceptions, UltraLicenseAttributeBase licenseAttribute)
        {
            // A missing or empty product list yields no license and never throws.
            UltraProductInfoBase[] allProducts = licenseAttribute.AllProducts;

            if ( allProducts == null || allProducts.Length < 1 )
                return null;

            UltraProductInfoBase productInfo = null;

            // The first product is always taken. A later product replaces it only when its status
            // compares greater as an enum value, and the loop stops once the current pick is
            // Licensed.
            for ( int i = 0; i < allProducts.Length; i++ )
            {
                if (productInfo == null || productInfo.Status < allProducts[i].Status)
                    productInfo = allProducts[i];

                if (productInfo.Status == LicenseStatus.Licensed)
                    break;
            }

            if (productInfo == null)
            {
                if (allowExceptions)
                    throw new LicenseException(type, instance, SR.GetString("LicenseExceptionUnlicensed"));
            }
            else
            {
                // Valid statuses return a license. Each failure status listed below throws when
                // exceptions are allowed and otherwise falls through to return null, as does any
                // status not listed.
                switch (productInfo.Status)
                {
                    case LicenseStatus.BetaValid:
                    case LicenseStatus.TrialValid:
                    case LicenseStatus.ActivationGracePeriodValid:
                    case LicenseStatus.Licensed:
                    {
                        UltraProductInfo upi = productInfo as UltraProductInfo;
						if ( upi != null )
                        {
                            // The product's prompt is shown only when the caller allows
                            // exceptions.
                            if ( allowExceptions )
                                upi.DisplayPrompt();
                        }
                        
                        return new UltraLicense(licenseAttribute.ComponentName, productInfo);
                    }
                    case LicenseStatus.ActivationGracePeriodExpired:
                    {
                        if (allowExceptions)
                            throw new LicenseException(type, instance, SR.GetString("LicenseExceptionGracePeriodExpired", productInfo.ProductName, productInfo.Expiration));
                        break;
                    }
                    case LicenseStatus.BetaExpired:
                    {
                        if (allowExceptions)
                            throw new LicenseException(type, instance, SR.GetString("LicenseExceptionBetaExpired", productInfo.ProductName, productInfo.Expiration));
                        break;
                    }
                    case LicenseStatus.TrialExpired:
                    {
                        if (allowExceptions)
                            throw new LicenseException(type, instance, SR.GetString("LicenseExceptionTrialExpired", productInfo.ProductName, productInfo.Expiration));
                        break;
                    }
                    case LicenseStatus.CDKeyValid:
                    {
                        if (allowExceptions)
                            throw new LicenseException(type, instance, SR.GetString("LicenseExceptionIncomplete"));
                        break;
                    }
                    case LicenseStatus.CDKeyInvalid:
                    {
                        if (allowExceptions)
                            throw new LicenseException(type, instance, SR.GetString("LicenseExceptionInvalidCDKey"));
                        break;
                    }
                    case LicenseStatus.RegKeyNotFound:
                    {
                        if (allowExceptions)
                            throw new LicenseException(type, instance, SR.GetString("LicenseExceptionInformationNotFound"));
                        break;
                    }
                    case LicenseStatus.InsufficientSecurityPermissions:
                    {
                        if (allowExceptions)
                            throw new LicenseException(type, instance, SR.GetString("LicenseExceptionSecurityPermission"));
                        break;
                    }
                    case LicenseStatus.UnableToLocateLicenseAssembly:
                    {
                        if (allowExceptions)
                            throw new LicenseException(type, instance, "Unable to locate license assembly.");
                        break;
                    }
                }
            }

            return null;
        }

        private UltraLicense GetRunTimeLicense(string key, Type type, object instance, bool allowExceptions, UltraLicenseAttributeBase licenseAttribute)
        {
            // At run time only the attribute's licensed-with products are checked.
            UltraProductInfoBase[] licensedProducts = licenseAttribute.LicensedWithProducts;

            if ( licensedProducts == null )
                return null;

            // With no saved key, the first licensed product is licensed with an empty key, so
            // LicenseKey returns empty rather than the product's key.
            if ( key == null )
                return new UltraLicense(licenseAttribute.ComponentName, licensedProducts[0], string.Empty);

            bool hasWeb = false;
            // If any licensed product is a web forms component, the demo message box below is
            // never shown.
            for ( int i = 0; i < licensedProducts.Length; i++ )
            {
                if (licensedProducts[i].Type == ProductType.WebFormsComponent)
                {
                    hasWeb = true;
                    break;
                }
            }

            // The first product that accepts the key wins, and its license carries that key.
            for ( int i = 0; i < licensedProducts.Length; i++ )
            {
                if (licensedProducts[i].IsKeyValid(key))
                {
                    if ( !hasDisplayedRuntimeDemoMsg && hasWeb == false )
                    {
                        // The box appears only for the "{Trial}" key and only when exceptions are
                        // allowed. The flag is set before the attempt, so a failed showing is
                        // swallowed and not retried.
                        if (allowExceptions && key == "{Trial}")
                        {
                            try
                            {						
                                hasDisplayedRuntimeDemoMsg = true;										
                                string message = SR.GetString("LicenseExceptionUnlicensedProgram",licensedProducts[i].ProductName);		
                                string title = SR.GetString("LicensedProductPromptDialogTitle",licensedProducts[i].ProductName);										
                                System.Windows.Forms.MessageBox.Show(message, title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                            }
                            catch
                            {
                                //ignore..
                            }
                        }								
                    }						

                    return new UltraLicense(licenseAttribute.ComponentName, licensedProducts[i], key);
                }
            }

            // Reached when no licensed product accepted the key.
            if (allowExceptions)
                throw new LicenseException(type, instance, "Invalid license key");

            return null;
        }
	}

	/// <summary>
	/// Base class for describing a product and it's features.
	/// </summary>
	[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public abstract class UltraProductInfoBase
	{
        private string productName;
        private ProductType productType;

		/// <summary>
		/// Informational field - Gets the expiration date of the product.
		/// </summary>
		public abstract string Expiration
		{
			get;
		}

		/// <summary>
		/// Informational field - Gets a value determining if the product needs to be registered.
		/// </summary>
		public abstract bool RequiresActivation
		{
			get;
		}

		/// <summary>
		/// Informational field - Gets a value determining if the product is expired.
		/// </summary>
		public abstract bool Expired
		{
			get;
		}

		/// <summary>
		/// Informational field - Returns the license/key status for the product.
		/// </summary>
		public abstract LicenseStatus Status
		{
			get;
		}

		/// <summary>
		/// Informational field - Gets the key for the product.
		/// </summary>
		public abstract string Key
		{
			get;
		}
		
		/// <summary>
		/// Informational field - Gets the company name for the registered key.
		/// </summary>
		public abstract string CompanyName
		{
			get;
		}

		/// <summary>
		/// Informational field - Gets the user name for the registered key.
		/// </summary>
		public abstract string UserName
		{
			get;
		}

		/// <summary>
		/// Verifies that the given key is valid to unlock the object's features
		/// </summary>
		/// <param name="key"></param>
		/// <returns>True if key is valid otherwise false</returns>
		protected internal abstract bool IsKeyValid(string key);

        /// <summary>
        /// This constructor leaves the product type at its default value.
        /// </summary>
        internal UltraProductInfoBase( string productName )
        {
            this.productName = productName;
        }

        internal UltraProductInfoBase( string productName, ProductType productType )
        {
            this.productName = productName;
            this.productType = productType;
        }

        public string ProductName
        {
            get
            {
                return this.productName;
            }
        }

        /// <summary>
        /// Returns a rich formated text string for displaying the Key.
        /// </summary>
        /// <returns></returns>
        public virtual string GetKeyText()
        {
            return string.Empty;
        }

        public ProductType Type
        {
            get
            {
                return this.productType;
            }
        }
	}

	/// <summary>
	/// Provides information about a registered product.
	/// </summary>
	[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public sealed class BetaProductInfo : UltraProductInfoBase
	{
		/// <summary>
		/// Returns the date the Beta will time out.
		/// </summary>
		/// <returns>DateTime</returns>
		public static DateTime BetaTimeOutDate()
		{
            // RETURN THE CURRENT TIMEOUT DATE
            return new DateTime( 2008, 2, 29 );
		}
        private System.DateTime expirationDate;
		/// <summary>
		/// Each instance copies these characters into its own key string, and IsKeyValid compares
		/// against that string by value.
		/// </summary>
		internal static readonly char[] BETAKEY = "BETA_KEY_PLACEHOLDER".ToCharArray();
		private string key = new string( BETAKEY );

		public BetaProductInfo(string productName, DateTime expirationDate)
            : base( productName )
		{
			this.expirationDate = expirationDate;			
		}

		public BetaProductInfo(string productName, DateTime expirationDate, ProductType productType )
            : base( productName, productType )
		{
			this.expirationDate = expirationDate;			
		}

		public override string Expiration
		{
			get
			{
				// Formatted as a long date in the current culture.
				return this.expirationDate.ToLongDateString();
			}
		}

		public override bool RequiresActivation
		{
			get
			{
				return false; 
			}
		}

		public override LicenseStatus Status
		{
			get
			{
				// Status depends only on Expired, so a beta product is either BetaValid or
				// BetaExpired.
				if (this.Expired)
					return LicenseStatus.BetaExpired;
				
				return LicenseStatus.BetaValid;
			}
		}

		public override string Key
		{
			get
			{
				return this.key;
			}
		}

		public override string CompanyName
		{
			get
			{
				return string.Empty;
			}
		}

		public override string UserName
		{
			get
			{
				return string.Empty;
			}
		}

		protected internal override bool IsKeyValid(string key)
		{
			// A null key counts as valid; any other key must equal the beta key exactly, using the
			// ordinal, case-sensitive string equality.
			if ( key == null )
				return true;

			return key == this.key;
		}

		public override bool Expired
		{
			get
			{
				// DateTime.Today has no time part, so the product stays valid through the
				// expiration day itself and reports expired from the next day on.
				return DateTime.Today > this.expirationDate; //Beta product's expire at midnight
			}
		}
	}
}
