// Stand-in for the stock-ticker ActiveX control, which these machines do not have. Compiled into
// AxSTOCKTICKERLib only off Windows, where the stand-in AxHost creates it by its CLSID. It keeps
// the quotes and settings, fires the control's events to the sinks advised on its connection
// point, and paints the quotes as plain text: nothing scrolls, the renderer is not rebuilt.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using STOCKTICKERLib;

namespace AxSTOCKTICKERLib
{
	[Guid("83163422-02C1-4A62-829E-301F54469A90")]
	internal sealed class StockTickerControl : Control, _DStockTicker, IConnectionPointContainer
	{
		private sealed class Quote
		{
			public string Symbol;
			public double Price;
			public int Volume;
			public double Change;
			public ExchangeType Exchange;
		}

		private readonly List<Quote> quotes = new List<Quote>();
		private readonly EventsConnectionPoint connectionPoint;

		public StockTickerControl()
		{
			connectionPoint = new EventsConnectionPoint(this);
		}

		public uint NYSEBackColor { get; set; } = 0xFFFFFF;
		public bool UseGradients { get; set; }
		public uint NASDAQBackColor { get; set; } = 0xFFFFFF;
		public short Speed { get; set; }
		public bool AllowGrabbing { get; set; }
		public short PixelsToScroll { get; set; }

		public void AddEditSymbol(string Symbol, double Price, int Volume, double Change, ExchangeType Exchange)
		{
			Quote quote = quotes.Find(q => q.Symbol == Symbol && q.Exchange == Exchange);
			if (quote == null)
			{
				quote = new Quote { Symbol = Symbol, Exchange = Exchange };
				quotes.Add(quote);
			}
			quote.Price = Price;
			quote.Volume = Volume;
			quote.Change = Change;
		}

		public void RemoveSymbol(string Symbol, ExchangeType Exchange)
		{
			quotes.RemoveAll(q => q.Symbol == Symbol && q.Exchange == Exchange);
		}

		public void UpdateTicker()
		{
			Invalidate();
		}

		public void ListSymbols()
		{
			foreach (Quote q in quotes.ToArray())
				connectionPoint.Fire(sink => sink.ListSymbol(q.Symbol, q.Price, q.Volume, q.Change, q.Exchange));
		}

		public void RemoveAllSymbols()
		{
			quotes.Clear();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int x = 0;
			foreach (Quote q in quotes)
			{
				string text = string.Format("{0} {1} {2:+0.##;-0.##;0} ({3}) ", q.Symbol, q.Price, q.Change, q.Volume);
				Size size = TextRenderer.MeasureText(text, Font);
				Color back = q.Exchange == ExchangeType.NYSE ? ColorTranslator.FromOle((int)NYSEBackColor) : q.Exchange == ExchangeType.NASDAQ ? ColorTranslator.FromOle((int)NASDAQBackColor) : BackColor;
				using (Brush brush = new SolidBrush(back))
					e.Graphics.FillRectangle(brush, x, 0, size.Width, Height);
				TextRenderer.DrawText(e.Graphics, text, Font, new Point(x, 0), ForeColor);
				x += size.Width;
			}
		}

		// The OLE stock mouse events: button 1 left, 2 right, 4 middle and shift 1 Shift, 2 Ctrl,
		// 4 Alt, which are MouseButtons' and Keys' flags shifted down.
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			connectionPoint.Fire(sink => sink.MouseDown(OleButton(e), OleShift(), e.X, e.Y));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			connectionPoint.Fire(sink => sink.MouseMove(OleButton(e), OleShift(), e.X, e.Y));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			connectionPoint.Fire(sink => sink.MouseUp(OleButton(e), OleShift(), e.X, e.Y));
		}

		private static short OleButton(MouseEventArgs e)
		{
			return (short)(((int)e.Button >> 20) & 7);
		}

		private static short OleShift()
		{
			return (short)(((int)ModifierKeys >> 16) & 7);
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Only _DStockTickerEvents has a connection point. It is handed out as a COM object, as a
		/// real control's is, since its takers release it with Marshal.ReleaseComObject.
		/// </summary>
		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			if (riid != typeof(_DStockTickerEvents).GUID)
				throw new COMException("No connection point for this interface.", unchecked((int)0x80040200));
			IntPtr unknown = Marshal.GetIUnknownForObject(connectionPoint);
			ppCP = (IConnectionPoint)Marshal.GetTypedObjectForIUnknown(unknown, Type.GetType("System.__ComObject"));
			Marshal.Release(unknown);
		}

		private sealed class EventsConnectionPoint : IConnectionPoint
		{
			private readonly IConnectionPointContainer container;
			private readonly SortedList<int, _DStockTickerEvents> sinks = new SortedList<int, _DStockTickerEvents>();
			private int lastCookie;

			public EventsConnectionPoint(IConnectionPointContainer container)
			{
				this.container = container;
			}

			public void Fire(Action<_DStockTickerEvents> call)
			{
				foreach (_DStockTickerEvents sink in new List<_DStockTickerEvents>(sinks.Values))
					call(sink);
			}

			public void GetConnectionInterface(out Guid pIID)
			{
				pIID = typeof(_DStockTickerEvents).GUID;
			}

			public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
			{
				ppCPC = container;
			}

			public void Advise(object pUnkSink, out int pdwCookie)
			{
				pdwCookie = ++lastCookie;
				sinks.Add(pdwCookie, (_DStockTickerEvents)pUnkSink);
			}

			public void Unadvise(int dwCookie)
			{
				sinks.Remove(dwCookie);
			}

			public void EnumConnections(out IEnumConnections ppEnum)
			{
				throw new NotImplementedException();
			}
		}
	}
}
