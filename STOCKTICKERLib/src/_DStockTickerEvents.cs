using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace STOCKTICKERLib
{
	/// <summary>
	/// Declares the outgoing dispatch interface that the control calls to raise its events. Its
	/// Guid is the IID the event provider passes to FindConnectionPoint, and
	/// _DStockTickerEvents_SinkHelper implements it to receive those calls. The negative DispIds
	/// are the standard stock mouse-event ids, so hosts can recognise them as such.
	/// </summary>
	[ComImport()]
	[Guid("654BCA6A-DBEB-4E6D-B574-9BC9D384F8F8")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _DStockTickerEvents
	{
		[DispId(-605), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
		[DispId(-607), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void MouseUp(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
		[DispId(-606), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void MouseMove(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
		/// <summary>
		/// Carries the same symbol, price, volume, change and exchange values that AddEditSymbol
		/// takes.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
		void ListSymbol([MarshalAs(UnmanagedType.BStr)] string Symbol, double Price, int Volume, double Change, ExchangeType Exchange);
	}
}
