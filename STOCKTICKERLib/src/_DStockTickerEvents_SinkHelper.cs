/*
 * Receives the control's event calls as a _DStockTickerEvents implementation and forwards each
 * call to the delegate stored for that event. The event provider creates one helper per subscribed
 * handler, fills exactly one delegate field and records the Advise cookie in m_dwCookie. Calls for
 * events whose delegate is null return without doing anything.
 */
using System.Runtime.InteropServices;

namespace STOCKTICKERLib
{
    /// <summary>
    /// ClassInterfaceType.None exposes to COM only the event interface the class implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DStockTickerEvents_SinkHelper : _DStockTickerEvents
    {
        public _DStockTickerEvents_MouseDownEventHandler m_MouseDownDelegate = null;
        public _DStockTickerEvents_MouseUpEventHandler m_MouseUpDelegate = null;
        public _DStockTickerEvents_MouseMoveEventHandler m_MouseMoveDelegate = null;
        public _DStockTickerEvents_ListSymbolEventHandler m_ListSymbolDelegate = null;
        /// <summary>
        /// Written by Advise through the provider's out argument, and passed back to Unadvise to
        /// disconnect this helper.
        /// </summary>
        public int m_dwCookie = 0;

        internal _DStockTickerEvents_SinkHelper()
        {
        }

        #region _DStockTickerEvents Members

        public void MouseDown(short Button, short Shift, int x, int y)
        {
            if (m_MouseDownDelegate == null)
                return;
            m_MouseDownDelegate(Button, Shift, x, y);
        }

        public void MouseUp(short Button, short Shift, int x, int y)
        {
            if (m_MouseUpDelegate == null)
                return;
            m_MouseUpDelegate(Button, Shift, x, y);
        }

        public void MouseMove(short Button, short Shift, int x, int y)
        {
            if (m_MouseMoveDelegate == null)
                return;
            m_MouseMoveDelegate(Button, Shift, x, y);
        }

        public void ListSymbol(string Symbol, double Price, int Volume, double Change, ExchangeType Exchange)
        {
            if (m_ListSymbolDelegate == null)
                return;
            m_ListSymbolDelegate(Symbol, Price, Volume, Change, Exchange);
        }

        #endregion
    }
}
