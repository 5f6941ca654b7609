// Client type of the month calendar control (WebMonthCalendar), named by its script descriptor.
// It takes the descriptor's properties through the core base type.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebMonthCalendar = function (element)
{
	Infragistics.Web.UI.WebMonthCalendar.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebMonthCalendar.registerClass("Infragistics.Web.UI.WebMonthCalendar", Infragistics.Web.UI.ControlMain);
