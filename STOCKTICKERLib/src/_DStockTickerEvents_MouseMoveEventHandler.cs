/*
 * Delegate for MouseMove handlers, called with button, shift state and pixel position.
 */
using stdole;
using System.Runtime.InteropServices;
namespace STOCKTICKERLib
{
	[ComVisible(false)]
	public delegate void _DStockTickerEvents_MouseMoveEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
}
