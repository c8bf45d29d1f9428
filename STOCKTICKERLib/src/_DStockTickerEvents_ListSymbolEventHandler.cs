/*
 * Delegate a ListSymbol handler must match; the sink helper invokes it with the event's values.
 */
using System.Runtime.InteropServices;
namespace STOCKTICKERLib
{
	[ComVisible(false)]
	public delegate void _DStockTickerEvents_ListSymbolEventHandler([MarshalAs(UnmanagedType.BStr)] string Symbol, double Price, int Volume, double Change, ExchangeType Exchange);
}
