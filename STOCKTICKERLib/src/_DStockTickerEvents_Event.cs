using System.Runtime.InteropServices;
namespace STOCKTICKERLib
{
	/// <summary>
	/// The control's events as .NET events; the runtime hands their add and remove to
	/// _DStockTickerEvents_EventProvider.
	/// </summary>
	[ComEventInterface(typeof(_DStockTickerEvents), typeof(_DStockTickerEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface _DStockTickerEvents_Event
	{
		event _DStockTickerEvents_MouseDownEventHandler MouseDown;
		event _DStockTickerEvents_MouseUpEventHandler MouseUp;
		event _DStockTickerEvents_MouseMoveEventHandler MouseMove;
		event _DStockTickerEvents_ListSymbolEventHandler ListSymbol;
	}
}
