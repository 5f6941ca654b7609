/*
 * Declares which product licenses cover a component. The abstract base keeps the component name.
 * On the first read of AllProducts, it flattens the products a subclass returns from
 * LicensedWithProducts into one list, adding each legacy entry's newer products right after it.
 * The sealed subclass builds one static table of product entries, with codes derived from a
 * version string, and returns that same array to every instance.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// Only classes may carry this attribute, and the base is hidden from editor member lists.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class UltraLicenseAttributeBase : System.Attribute
    {
        /// <summary>
        /// Stored by the constructor and returned unchanged by ComponentName.
        /// </summary>
        private string componentName;

        /// <summary>
        /// Flattened product list. It stays null until AllProducts first fills it and is then
        /// reused, so later results from LicensedWithProducts are not seen.
        /// </summary>
        private ArrayList products;

        public UltraLicenseAttributeBase(string componentName)
        {
            this.componentName = componentName;
        }

        public string ComponentName
        {
            get { return this.componentName; }
        }

        /// <summary>
        /// Products whose license covers the component; a null or empty array leaves AllProducts
        /// empty.
        /// </summary>
        public abstract UltraProductInfoBase[] LicensedWithProducts { get; }

        /// <summary>
        /// Each read returns a new array built from the cached list, so changing the result does
        /// not change the cache.
        /// </summary>
        internal UltraProductInfoBase[] AllProducts
        {
            get
            {
                if (this.products == null)
                {
                    // Assigned before loading so LoadProductArray can append to it; three is only
                    // a starting capacity.
                    this.products = new ArrayList(3);
                    this.LoadProductArray();
                }

                return (UltraProductInfoBase[])this.products.ToArray(typeof(UltraProductInfoBase));
            }
        }

        private void LoadProductArray()
        {
            UltraProductInfoBase[] sourceArray = this.LicensedWithProducts;

            // Nothing to add, so the cached list stays empty and is not rebuilt on later reads.
            if (sourceArray == null || sourceArray.Length == 0) return;

            // Input order is kept and nothing is removed, so an entry listed both directly and as
            // a newer product of another entry appears twice.
            foreach (UltraProductInfoBase productInfo in sourceArray)
            {
                // Only UltraProductInfo entries are expanded with their newer products; any other
                // UltraProductInfoBase is added alone.
                if (productInfo is UltraProductInfo)
                {
                    UltraProductInfo legacyProductInfo = (UltraProductInfo)productInfo;

                    this.products.Add(legacyProductInfo);

                    UltraProductInfoBase[] newerProducts = legacyProductInfo.AllNewerProducts;

                    // Newer products go right after the entry that lists them; a null or empty
                    // array adds nothing.
                    if (newerProducts != null && newerProducts.Length > 0)
                        this.products.AddRange(newerProducts);
                }
                else
                {
                    this.products.Add(productInfo);
                }
            }
        }

    }

    /// <summary>
    /// Applied to classes inside this assembly; every instance reports the same static product
    /// table.
    /// </summary>
    [AttributeUsage( AttributeTargets.Class )]
	internal sealed class UltraLicenseAttribute : UltraLicenseAttributeBase
	{
		/// <summary>
		/// Filled once by the static constructor and shared by all instances.
		/// </summary>
		private static readonly UltraProductInfoBase[] products;

		/// <summary>
		/// Runs once per application domain, before the type is first used. It derives a current
		/// and an older two-digit suffix from the version string and appends each one to fixed
		/// two-digit prefixes to form the product codes.
		/// </summary>
		static UltraLicenseAttribute( )
        {
            // Parsed as major 13 and minor 2; the build and revision parts are not used.
            System.Version CurrentVersion = new Version("13.2.20132.2187");
            // The byte casts keep only the low eight bits, which hold these values while the parts
            // stay below 256.
            byte CurrentMajor = (byte)CurrentVersion.Major;
            byte CurrentMinor = (byte)CurrentVersion.Minor;
            // With major 13 and minor 2: 13 * 2 + 2 - 23 + 14 = 19.
            int baseForNetAdv = (CurrentMajor * 2) + CurrentMinor - 23+14;

            // The "00" format pads to at least two digits, so 19 gives "19" and 7 would give "07".
            string CurrentMatchingUltimateVersion = baseForNetAdv.ToString("00");

            string oldProductVersionEndingDigits;

            ProductType productType;
            // Three below the current suffix: 19 - 3 = 16, giving "16".
            oldProductVersionEndingDigits = (baseForNetAdv-3).ToString( "00" );

            // Every entry in the table below uses this one product type.
            productType = ProductType.WebFormsComponent;
            // The table holds 28 entries, grouped by install path. Each path has one entry whose
            // code joins a prefix to the current suffix and one with a different prefix and the
            // older suffix, and both share the same identifier. With the values above, the first
            // entry's code is "9119" and the fourth's is "5216", for the same path. Every entry
            // also carries the flag true and the current major and minor.
            products = new UltraProductInfoBase[] {
                        new UltraProductInfo( "Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR2x", "91" + CurrentMatchingUltimateVersion, new Guid( "{b61e6cfb-cde6-4e42-9164-0fbcbaa8a7a9}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR3x", "91" + CurrentMatchingUltimateVersion, new Guid( "{0d4f3cec-1b84-4990-990b-8a4b8159a8b5}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR4x", "91" + CurrentMatchingUltimateVersion, new Guid( "{ff3f5058-c056-4108-a51a-c46e7473a380}") ,true,productType,CurrentMajor,CurrentMinor),
                        
                        new UltraProductInfo( "Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR2x", "52" + oldProductVersionEndingDigits, new Guid( "{b61e6cfb-cde6-4e42-9164-0fbcbaa8a7a9}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR3x", "52" + oldProductVersionEndingDigits, new Guid( "{0d4f3cec-1b84-4990-990b-8a4b8159a8b5}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR4x", "52" + oldProductVersionEndingDigits, new Guid( "{ff3f5058-c056-4108-a51a-c46e7473a380}") ,true,productType,CurrentMajor,CurrentMinor),

                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\Self\ASP.NET\CLR2x", "47" + CurrentMatchingUltimateVersion, new Guid( "{df412e84-7a79-4c9c-a778-d9a721de2d2f}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\Self\ASP.NET\CLR3x", "47" + CurrentMatchingUltimateVersion, new Guid( "{2504c93f-93a5-49bb-812a-4f8c9e339616}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\Self\ASP.NET\CLR4x", "47" + CurrentMatchingUltimateVersion, new Guid( "{35f6f8bc-92e0-4fc2-93da-1542e20f423f}") ,true,productType,CurrentMajor,CurrentMinor),

                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\Self\ASP.NET\CLR2x", "26" + oldProductVersionEndingDigits, new Guid( "{df412e84-7a79-4c9c-a778-d9a721de2d2f}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\Self\ASP.NET\CLR3x", "26" + oldProductVersionEndingDigits, new Guid( "{2504c93f-93a5-49bb-812a-4f8c9e339616}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\Self\ASP.NET\CLR4x", "26" + oldProductVersionEndingDigits, new Guid( "{35f6f8bc-92e0-4fc2-93da-1542e20f423f}") ,true,productType,CurrentMajor,CurrentMinor),
                       
                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR2x", "92" + CurrentMatchingUltimateVersion, new Guid( "{fcf31b8b-a325-4c88-9d25-889697b7902c}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR3x", "92" + CurrentMatchingUltimateVersion, new Guid( "{5debfedc-01ea-40c5-8e82-1bc473248e95}") ,true,productType,CurrentMajor,CurrentMinor),
                        
                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR2x", "53" + oldProductVersionEndingDigits, new Guid( "{fcf31b8b-a325-4c88-9d25-889697b7902c}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR3x", "53" + oldProductVersionEndingDigits, new Guid( "{5debfedc-01ea-40c5-8e82-1bc473248e95}") ,true,productType,CurrentMajor,CurrentMinor),
 
                        new UltraProductInfo( "Infragistics Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "93" + CurrentMatchingUltimateVersion, new Guid( "{65ff9bf3-d092-44ae-8df9-7538186926dd}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "93" + CurrentMatchingUltimateVersion, new Guid( "{99bec9da-fa15-4a26-8095-ec3cf1defa2a}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x", "93" + CurrentMatchingUltimateVersion, new Guid( "{0eaa6a3d-8e4f-40da-9876-6bfac3c9659d}") ,true,productType,CurrentMajor,CurrentMinor),

                        new UltraProductInfo( "Infragistics Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "54" + oldProductVersionEndingDigits, new Guid( "{65ff9bf3-d092-44ae-8df9-7538186926dd}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "54" + oldProductVersionEndingDigits, new Guid( "{99bec9da-fa15-4a26-8095-ec3cf1defa2a}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x", "54" + oldProductVersionEndingDigits, new Guid( "{0eaa6a3d-8e4f-40da-9876-6bfac3c9659d}") ,true,productType,CurrentMajor,CurrentMinor),

                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\Full\ASP.NET\CLR2x", "94" + CurrentMatchingUltimateVersion, new Guid( "{97a06d93-5b3b-47f6-9574-8e468cd26a79}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\Full\ASP.NET\CLR3x", "94" + CurrentMatchingUltimateVersion, new Guid( "{b3910be2-00a6-4bfa-adc3-7691ca93a38b}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\Full\ASP.NET\CLR4x", "94" + CurrentMatchingUltimateVersion, new Guid( "{a6864099-faeb-4d9f-be75-b88b4bf1423f}") ,true,productType,CurrentMajor,CurrentMinor),

                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\Full\ASP.NET\CLR2x", "55" + oldProductVersionEndingDigits, new Guid( "{97a06d93-5b3b-47f6-9574-8e468cd26a79}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\Full\ASP.NET\CLR3x", "55" + oldProductVersionEndingDigits, new Guid( "{b3910be2-00a6-4bfa-adc3-7691ca93a38b}") ,true,productType,CurrentMajor,CurrentMinor),
                        new UltraProductInfo( "Infragistics Professional", @"Infragistics\NetAdvantage\Net\Full\ASP.NET\CLR4x", "55" + oldProductVersionEndingDigits, new Guid( "{a6864099-faeb-4d9f-be75-b88b4bf1423f}") ,true,productType,CurrentMajor,CurrentMinor)
            };
		}
		
		/// <summary>
		/// The name is only stored by the base; the product table does not depend on it.
		/// </summary>
		internal UltraLicenseAttribute( string componentName ) : base( componentName ) {}

        public override UltraProductInfoBase[] LicensedWithProducts
        {
            // Returns the static array itself, so every instance and every caller sees the same
            // elements.
            get { return UltraLicenseAttribute.products; }
        }
    }
}
