using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.ListControls;

[assembly: Infragistics.Web.UI.InfragisticsResourceBinding("Fensarix.WebUI.UI.Resources.HPStrings")]
[assembly: Infragistics.Web.UI.InfragisticsTypeLocalization("Infragistics.Web.UI.ListControls.WebImageViewer", "Infragistics.Web.UI.ListControls.ScrollAnimations")]
[assembly: Infragistics.Web.UI.InfragisticsTypeLocalization("Infragistics.Web.UI.ListControls.WebImageViewer", "Infragistics.Web.UI.ListControls.AnimationObject")]
[assembly: Infragistics.Web.UI.InfragisticsTypeLocalization("Infragistics.Web.UI.ListControls.WebImageViewer", "Infragistics.Web.UI.ListControls.ContinuousAnimation")]
[assembly: Infragistics.Web.UI.InfragisticsTypeLocalization("Infragistics.Web.UI.ListControls.WebImageViewer", "Infragistics.Web.UI.ListControls.NextItemAnimation")]
[assembly: Infragistics.Web.UI.InfragisticsTypeLocalization("Infragistics.Web.UI.ListControls.WebImageViewer", "Infragistics.Web.UI.ListControls.PageAnimation")]
