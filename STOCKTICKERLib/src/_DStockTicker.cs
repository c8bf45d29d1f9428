/*
 * Declares the ticker control's dispatch interface: its properties and methods are reached
 * late-bound through IDispatch, by the DispId on each member rather than by declaration order. The
 * Guid matches the one on StockTicker, so code holding the coclass type uses these members on the
 * same COM object. Colors travel as OLE_COLOR values held in a uint, and symbols cross as BSTRs
 * paired with an ExchangeType.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace STOCKTICKERLib
{
	[Guid("D1D1C3C8-74DD-4C06-AD7F-4CAFFC32F97E")]
	[ComImport()]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _DStockTicker
	{
		/// <summary>
		/// The OLE_COLOR alias marks the uint as a packed COM color value rather than a plain
		/// number.
		/// </summary>
		[DispId(1), ComAliasName("stdole.OLE_COLOR")]
		uint NYSEBackColor { get; set; }
		[DispId(2)]
		bool UseGradients { get; set; }
		[DispId(3), ComAliasName("stdole.OLE_COLOR")]
		uint NASDAQBackColor { get; set; }
		[DispId(4)]
		short Speed { get; set; }
		[DispId(5)]
		bool AllowGrabbing { get; set; }
		[DispId(6)]
		short PixelsToScroll { get; set; }
		/// <summary>
		/// These five values match, in order and type, what the ListSymbol event in
		/// _DStockTickerEvents delivers.
		/// </summary>
		[DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AddEditSymbol([MarshalAs(UnmanagedType.BStr)] string Symbol, double Price, int Volume, double Change, ExchangeType Exchange);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(8)]
		void RemoveSymbol([MarshalAs(UnmanagedType.BStr)] string Symbol, ExchangeType Exchange);
		[DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void UpdateTicker();
		[DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ListSymbols();
		[DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void RemoveAllSymbols();
	}
}
