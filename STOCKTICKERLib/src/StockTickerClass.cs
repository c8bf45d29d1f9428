/*
 * Declares the managed COM class for the ticker control. Creating it makes the runtime create the
 * COM object by the CLSID. Every method, property accessor and event accessor is an extern with no
 * managed body, and the runtime forwards each one through the control's dispatch interface. The
 * class holds no state of its own; quotes and settings live in the control. InteropTests checks
 * that each DispId matches _DStockTicker and AxStockTicker, and that every public method carries
 * the Runtime, PreserveSig and InternalCall flags.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace STOCKTICKERLib
{
	/// <summary>
	/// Wrapper for the control's coclass; the Guid is the CLSID used on creation, and
	/// ComSourceInterfaces routes .NET event subscriptions to _DStockTickerEvents.
	/// </summary>
	[Guid("83163422-02C1-4A62-829E-301F54469A90")]
	[ComImport()]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces(typeof(_DStockTickerEvents))]
	public class StockTickerClass : _DStockTicker, StockTicker, _DStockTickerEvents_Event
	{
		/// <summary>
		/// These extern methods have no body; the runtime forwards each call through COM, so every
		/// DispId here must match the one in _DStockTicker.
		/// </summary>
		[DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void AddEditSymbol([MarshalAs(UnmanagedType.BStr)] string Symbol, double Price, int Volume, double Change, ExchangeType Exchange);
		/// <summary>
		/// Removes only the quote stored under this symbol on this exchange. The tests show that
		/// removing MSFT on AMEX leaves MSFT on NASDAQ in place.
		/// </summary>
		[DispId(8), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void RemoveSymbol([MarshalAs(UnmanagedType.BStr)] string Symbol, ExchangeType Exchange);
		/// <summary>
		/// The tests show that this makes the control repaint.
		/// </summary>
		[DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void UpdateTicker();
		/// <summary>
		/// Raises ListSymbol once for each stored quote before returning. Quotes come in the order
		/// they were first added, and an edit keeps a quote's place.
		/// </summary>
		[DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void ListSymbols();
		/// <summary>
		/// After this, ListSymbols raises no events.
		/// </summary>
		[DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void RemoveAllSymbols();
		/// <summary>
		/// OLE_COLOR keeps red in the low byte. For example, RGB 0x12, 0x34, 0x56 reads back as
		/// 0x563412.
		/// </summary>
		[DispId(1), ComAliasName("stdole.OLE_COLOR")]
		public virtual extern uint NYSEBackColor { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
		[DispId(2)]
		public virtual extern bool UseGradients { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
		[DispId(3), ComAliasName("stdole.OLE_COLOR")]
		public virtual extern uint NASDAQBackColor { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
		/// <summary>
		/// Speed and PixelsToScroll are 16-bit values, so the wrappers and the tests pass them as
		/// short.
		/// </summary>
		[DispId(4)]
		public virtual extern short Speed { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
		[DispId(5)]
		public virtual extern bool AllowGrabbing { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
		[DispId(6)]
		public virtual extern short PixelsToScroll { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
		/// <summary>
		/// Adding or removing a handler goes through the event provider for _DStockTickerEvents. A
		/// handler added twice is called twice and needs two removes.
		/// </summary>
		[method: MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern event _DStockTickerEvents_MouseDownEventHandler MouseDown;
		[method: MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern event _DStockTickerEvents_MouseUpEventHandler MouseUp;
		[method: MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern event _DStockTickerEvents_MouseMoveEventHandler MouseMove;
		[method: MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern event _DStockTickerEvents_ListSymbolEventHandler ListSymbol;
	}
}
