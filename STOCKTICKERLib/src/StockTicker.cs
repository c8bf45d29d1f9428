using System.Runtime.InteropServices;
namespace STOCKTICKERLib
{
	/// <summary>
	/// Coclass interface: new StockTicker() creates StockTickerClass, and the Guid is that of
	/// _DStockTicker.
	/// </summary>
	[ComImport()]
	[Guid("D1D1C3C8-74DD-4C06-AD7F-4CAFFC32F97E")]
	[CoClass(typeof(StockTickerClass))]
	public interface StockTicker : _DStockTicker, _DStockTickerEvents_Event
	{
	}
}
