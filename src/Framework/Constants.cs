namespace Infragistics.Web.UI
{
	/// <summary>
	/// Version parts of this assembly and the name of the design assembly built with it, for the
	/// type names that designer and editor attributes give as strings.
	/// </summary>
	internal static class AssemblyVersion
	{
		internal const string Major = "13";
		internal const string Minor = "2";
		internal const string Version = "13.2.20132.2187";
		internal const string PublicKey = "7dd5c3163f2cd0cb";

		/// <summary>
		/// The simple name of the design assembly.
		/// </summary>
		internal const string AssemblyShort = "Fensarix.Web.Design.v" + Major + "." + Minor;

		/// <summary>
		/// The full display name of the design assembly.
		/// </summary>
		internal const string DesignAssemblyName = AssemblyShort + ", Version=" + Version + ", Culture=neutral, PublicKeyToken=" + PublicKey;
	}

	/// <summary>
	/// Design assembly names in the forms that the designer and editor attributes append to a
	/// type name.
	/// </summary>
	internal static class AssemblyRef
	{
		/// <summary>
		/// The full name of the design assembly, for "TypeName," + DesignAssemblyRef.
		/// </summary>
		internal const string DesignAssemblyRef = AssemblyVersion.DesignAssemblyName;
		internal const string DesignAssembly = AssemblyVersion.DesignAssemblyName;
		internal const string IgDesign = AssemblyVersion.DesignAssemblyName;
		internal const string InfragisticsWebUIDesign = AssemblyVersion.DesignAssemblyName;

		/// <summary>
		/// The full name of the design assembly with its leading separator, for "TypeName" + Design.
		/// </summary>
		internal const string Design = ", " + AssemblyVersion.DesignAssemblyName;
	}

	/// <summary>
	/// Assembly-qualified names of the design-time types that the controls' attributes name.
	/// </summary>
	internal static class DesignerConstants
	{
		internal const string ClientSideEventEditorTypeRef = "Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyVersion.DesignAssemblyName;
	}
}
