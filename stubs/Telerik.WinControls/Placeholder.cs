// Stand-in for Telerik UI for WinForms.
namespace Telerik.WinControls { }
