/*
 * Bridges .NET event subscriptions to the control's COM connection point for _DStockTickerEvents.
 * Each add_ call finds the connection point on first use, creates a new sink helper, advises it to
 * receive callbacks, keeps the returned cookie and stores the helper in a list. Each remove_ call
 * unadvises the first helper whose matching delegate equals the handler and drops it. When the
 * last helper goes, the connection point is released and the list is set to null, so the next add
 * starts over through Init. Every add and remove runs under a lock on the instance, and Dispose
 * unadvises whatever remains.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace STOCKTICKERLib
{
    internal sealed class _DStockTickerEvents_EventProvider : _DStockTickerEvents_Event, IDisposable
    {
        #region private members

        /// <summary>
        /// The source object passed to the constructor; it is only queried, in Init.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One sink helper per subscribed handler, each with its own cookie; null before the first
        /// add and again after the last remove or Dispose.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null before the first add and after the last removal; each add method tests it to decide
        /// whether Init must run first.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for the event interface and starts an empty helper list.
        /// It is called only from the add methods, inside their lock. A failing HRESULT from
        /// FindConnectionPoint surfaces as an exception, so the add stops before any sink is
        /// created.
        /// </summary>
        private void Init()
        {
            #region Initialize Connection Point
            // The IID of _DStockTickerEvents, so the control returns its event connection point.
            Guid tmpIID = typeof(_DStockTickerEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out m_ConnectionPoint);
            #endregion
            // Init runs only when the connection point is null, and every path in this class that
            // nulls the point also nulls the list, so no live helpers are discarded here.
            m_aEventSinkHelpers = new ArrayList();
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The cast queries the COM object for IConnectionPointContainer immediately, so a source
        /// without it throws InvalidCastException here; no connection point is requested until the
        /// first handler is added.
        /// </summary>
        public _DStockTickerEvents_EventProvider(object pContainer)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)pContainer;
        }

        #endregion

        #region _DStockTickerEvents_Event Members

        /// <summary>
        /// These explicit event implementations route += and -= through the public add_ and remove_
        /// methods below, one pair per event.
        /// </summary>
        event _DStockTickerEvents_MouseDownEventHandler _DStockTickerEvents_Event.MouseDown { add { add_MouseDown(value); } remove { remove_MouseDown(value); } }
        event _DStockTickerEvents_MouseUpEventHandler _DStockTickerEvents_Event.MouseUp { add { add_MouseUp(value); } remove { remove_MouseUp(value); } }
        event _DStockTickerEvents_MouseMoveEventHandler _DStockTickerEvents_Event.MouseMove { add { add_MouseMove(value); } remove { remove_MouseMove(value); } }
        event _DStockTickerEvents_ListSymbolEventHandler _DStockTickerEvents_Event.ListSymbol { add { add_ListSymbol(value); } remove { remove_ListSymbol(value); } }

        /// <summary>
        /// Every call makes its own sink and cookie, even for a delegate that was added before, so
        /// adding one handler twice gives two callbacks per event and needs two removes.
        /// </summary>
        public void add_MouseDown(_DStockTickerEvents_MouseDownEventHandler eventSink)
        {
            lock (this)
            {
                #region Advise To Sink
                if (m_ConnectionPoint == null)
                    Init();
                _DStockTickerEvents_SinkHelper tmpSink = new _DStockTickerEvents_SinkHelper();
                // Advise runs before the delegate is set, so if it throws, no helper is stored; an
                // event arriving in between finds a null delegate and the sink skips it.
                m_ConnectionPoint.Advise(tmpSink, out tmpSink.m_dwCookie);
                tmpSink.m_MouseDownDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSink);
                #endregion
            }
        }

        /// <summary>
        /// Removes only the first helper whose MouseDown delegate equals the handler. A handler
        /// never added, or added for another event, changes nothing, and a remove before any add
        /// returns at the null check.
        /// </summary>
        public void remove_MouseDown(_DStockTickerEvents_MouseDownEventHandler eventSink)
        {
            lock (this)
            {
                #region Unadvise From Sink
                if (m_aEventSinkHelpers == null)
                    return;
                int tmpCount = m_aEventSinkHelpers.Count;
                // The bound is the count before removal, but the loop breaks right after RemoveAt,
                // so the shifted indices are never read.
                for (int ii = 0; ii < tmpCount; ii++)
                {
                    _DStockTickerEvents_SinkHelper tmpHelper = (_DStockTickerEvents_SinkHelper)m_aEventSinkHelpers[ii];
                    if ((tmpHelper.m_MouseDownDelegate != null) && tmpHelper.m_MouseDownDelegate.Equals(eventSink))
                    {
                        m_aEventSinkHelpers.RemoveAt(ii);
                        m_ConnectionPoint.Unadvise(tmpHelper.m_dwCookie);
                        // tmpCount is the count from before RemoveAt, so a value of 1 or less
                        // means the list is now empty. For example, with one helper the count is
                        // 1; it is removed, the connection point is released, and the next add
                        // calls Init again.
                        if (tmpCount <= 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Same advise steps as add_MouseDown, with the handler stored in the helper's MouseUp
        /// slot.
        /// </summary>
        public void add_MouseUp(_DStockTickerEvents_MouseUpEventHandler eventSink)
        {
            lock (this)
            {
                #region Advise To Sink
                if (m_ConnectionPoint == null)
                    Init();
                _DStockTickerEvents_SinkHelper tmpSink = new _DStockTickerEvents_SinkHelper();
                m_ConnectionPoint.Advise(tmpSink, out tmpSink.m_dwCookie);
                tmpSink.m_MouseUpDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSink);
                #endregion
            }
        }

        /// <summary>
        /// Same matching and teardown as remove_MouseDown, comparing against the MouseUp slot.
        /// </summary>
        public void remove_MouseUp(_DStockTickerEvents_MouseUpEventHandler eventSink)
        {
            lock (this)
            {
                #region Unadvise From Sink
                if (m_aEventSinkHelpers == null)
                    return;
                int tmpCount = m_aEventSinkHelpers.Count;
                for (int ii = 0; ii < tmpCount; ii++)
                {
                    _DStockTickerEvents_SinkHelper tmpHelper = (_DStockTickerEvents_SinkHelper)m_aEventSinkHelpers[ii];
                    if ((tmpHelper.m_MouseUpDelegate != null) && tmpHelper.m_MouseUpDelegate.Equals(eventSink))
                    {
                        m_aEventSinkHelpers.RemoveAt(ii);
                        m_ConnectionPoint.Unadvise(tmpHelper.m_dwCookie);
                        if (tmpCount <= 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Same advise steps as add_MouseDown, with the handler stored in the helper's MouseMove
        /// slot.
        /// </summary>
        public void add_MouseMove(_DStockTickerEvents_MouseMoveEventHandler eventSink)
        {
            lock (this)
            {
                #region Advise To Sink
                if (m_ConnectionPoint == null)
                    Init();
                _DStockTickerEvents_SinkHelper tmpSink = new _DStockTickerEvents_SinkHelper();
                m_ConnectionPoint.Advise(tmpSink, out tmpSink.m_dwCookie);
                tmpSink.m_MouseMoveDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSink);
                #endregion
            }
        }

        /// <summary>
        /// Same matching and teardown as remove_MouseDown, comparing against the MouseMove slot.
        /// </summary>
        public void remove_MouseMove(_DStockTickerEvents_MouseMoveEventHandler eventSink)
        {
            lock (this)
            {
                #region Unadvise From Sink
                if (m_aEventSinkHelpers == null)
                    return;
                int tmpCount = m_aEventSinkHelpers.Count;
                for (int ii = 0; ii < tmpCount; ii++)
                {
                    _DStockTickerEvents_SinkHelper tmpHelper = (_DStockTickerEvents_SinkHelper)m_aEventSinkHelpers[ii];
                    if ((tmpHelper.m_MouseMoveDelegate != null) && tmpHelper.m_MouseMoveDelegate.Equals(eventSink))
                    {
                        m_aEventSinkHelpers.RemoveAt(ii);
                        m_ConnectionPoint.Unadvise(tmpHelper.m_dwCookie);
                        if (tmpCount <= 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Same advise steps as add_MouseDown, with the handler stored in the helper's ListSymbol
        /// slot.
        /// </summary>
        public void add_ListSymbol(_DStockTickerEvents_ListSymbolEventHandler eventSink)
        {
            lock (this)
            {
                #region Advise To Sink
                if (m_ConnectionPoint == null)
                    Init();
                _DStockTickerEvents_SinkHelper tmpSink = new _DStockTickerEvents_SinkHelper();
                m_ConnectionPoint.Advise(tmpSink, out tmpSink.m_dwCookie);
                tmpSink.m_ListSymbolDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSink);
                #endregion
            }
        }

        /// <summary>
        /// Same matching and teardown as remove_MouseDown, comparing against the ListSymbol slot.
        /// </summary>
        public void remove_ListSymbol(_DStockTickerEvents_ListSymbolEventHandler eventSink)
        {
            lock (this)
            {
                #region Unadvise From Sink
                if (m_aEventSinkHelpers == null)
                    return;
                int tmpCount = m_aEventSinkHelpers.Count;
                for (int ii = 0; ii < tmpCount; ii++)
                {
                    _DStockTickerEvents_SinkHelper tmpHelper = (_DStockTickerEvents_SinkHelper)m_aEventSinkHelpers[ii];
                    if ((tmpHelper.m_ListSymbolDelegate != null) && tmpHelper.m_ListSymbolDelegate.Equals(eventSink))
                    {
                        m_aEventSinkHelpers.RemoveAt(ii);
                        m_ConnectionPoint.Unadvise(tmpHelper.m_dwCookie);
                        if (tmpCount <= 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
                #endregion
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Unadvises every sink still registered; a second call finds the connection point null
            // and only clears the fields again.
            if (m_ConnectionPoint != null)
            {
                // Each helper is unadvised with its own cookie before the connection point itself
                // is released.
                foreach (_DStockTickerEvents_SinkHelper tmpHelper in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(tmpHelper.m_dwCookie);
                Marshal.ReleaseComObject(m_ConnectionPoint);
            }
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
            // With the container cleared, Init can no longer find a connection point, so the
            // provider must not receive new handlers after Dispose.
            m_ConnectionPointContainer = null;
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
