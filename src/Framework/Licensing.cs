using System;
using System.ComponentModel;

namespace Infragistics.Web.UI.Framework
{
	/// <summary>
	/// The license or key status of a product. The values run from the worst to the best, so that
	/// comparing two statuses picks the better one; Licensed is the highest.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum LicenseStatus
	{
		InsufficientSecurityPermissions = 0,
		UnableToLocateLicenseAssembly,
		RegKeyNotFound,
		CDKeyInvalid,
		CDKeyValid,
		BetaExpired,
		TrialExpired,
		ActivationGracePeriodExpired,
		BetaValid,
		TrialValid,
		ActivationGracePeriodValid,
		Licensed
	}

	/// <summary>
	/// Describes a registered product line: its name, the registry path and product code under
	/// which its registration is kept, and the version it belongs to.
	/// </summary>
	/// <remarks>
	/// No registration is installed with this build, so no key is known for any product: every
	/// product reports <see cref="LicenseStatus.RegKeyNotFound"/> and accepts no key.
	/// </remarks>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class UltraProductInfo : UltraProductInfoBase
	{
		private string registryPath;
		private string productCode;
		private Guid productId;
		private bool requiresActivation;
		private byte majorVersion;
		private byte minorVersion;

		public UltraProductInfo(string productName, string registryPath, string productCode, Guid productId, bool requiresActivation, ProductType productType, byte majorVersion, byte minorVersion)
			: base(productName, productType)
		{
			this.registryPath = registryPath;
			this.productCode = productCode;
			this.productId = productId;
			this.requiresActivation = requiresActivation;
			this.majorVersion = majorVersion;
			this.minorVersion = minorVersion;
		}

		/// <summary>
		/// A registered product does not expire, so there is no date.
		/// </summary>
		public override string Expiration
		{
			get
			{
				return string.Empty;
			}
		}

		public override bool RequiresActivation
		{
			get
			{
				return this.requiresActivation;
			}
		}

		public override bool Expired
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// No registration is found for the product.
		/// </summary>
		public override LicenseStatus Status
		{
			get
			{
				return LicenseStatus.RegKeyNotFound;
			}
		}

		public override string Key
		{
			get
			{
				return string.Empty;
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

		/// <summary>
		/// The products of later versions that this product's registration also licenses; none
		/// are known.
		/// </summary>
		internal UltraProductInfoBase[] AllNewerProducts
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// No key is known, so none is valid.
		/// </summary>
		protected internal override bool IsKeyValid(string key)
		{
			return false;
		}

		/// <summary>
		/// Tells the designer's user that the product is not fully licensed (trial, beta or
		/// activation grace period); a licensed product needs no prompt.
		/// </summary>
		internal void DisplayPrompt()
		{
			LicenseStatus status = this.Status;
			if (status == LicenseStatus.Licensed)
				return;

			try
			{
				string message = SR.GetString("LicenseExceptionUnlicensedProgram", this.ProductName);
				string title = SR.GetString("LicensedProductPromptDialogTitle", this.ProductName);
				System.Windows.Forms.MessageBox.Show(message, title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			catch
			{
			}
		}
	}
}
