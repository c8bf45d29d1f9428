/*
 * Hosts a COM stock-ticker ActiveX control on a Windows Forms surface. It forwards typed
 * properties and methods to the control's dispatch interface and routes the control's COM events
 * back out as .NET events. AttachInterfaces caches that interface in ocx, and every property
 * accessor and method checks ocx and throws InvalidActiveXStateException while it is null.
 * CreateSink connects a multicaster that implements the COM event interface through a
 * connection-point cookie, and DetachSink disconnects it. Each incoming callback copies its
 * arguments into a small event object and hands it to the matching Raise method, which calls
 * subscribers with the host as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Design;

namespace AxSTOCKTICKERLib
{
	// Handles the connection between the OCX and the container.

	[DefaultEvent("ListSymbol")]
	[DesignTimeVisible(true)]
	[AxHost.ClsidAttribute("{83163422-02c1-4a62-829e-301f54469a90}")]
	public class AxStockTicker : AxHost
	{
		/// <summary>
		/// The class id is passed without braces; AxHost uses it to create the COM control, and
		/// until that has happened and AttachInterfaces has run, every member below throws.
		/// </summary>
		public AxStockTicker() : base("83163422-02c1-4a62-829e-301f54469a90")
		{
		}

		#region Property Support

		/// <summary>
		/// Hidden serialization keeps the designer from writing this value into form code. The
		/// getter converts the unsigned OLE color the control holds back into a
		/// System.Drawing.Color.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(1)]
		[ComAliasName("System.UInt32")]
		public virtual Color NYSEBackColor 
		{
			get { if (ocx == null) throw new AxHost.InvalidActiveXStateException("NYSEBackColor", AxHost.ActiveXInvokeKind.PropertyGet); return GetColorFromOleColor(ocx.NYSEBackColor);  }
			// GetOleColorFromColor gives back the OLE encoding as the uint that matches the
			// System.UInt32 alias the control declares for this property.
			set { if (ocx == null) throw new AxHost.InvalidActiveXStateException("NYSEBackColor", AxHost.ActiveXInvokeKind.PropertySet); ocx.NYSEBackColor = GetOleColorFromColor(value); }
		}

		/// <summary>
		/// Passed straight through; COM interop marshals the .NET bool to the control's boolean
		/// type.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(2)]
		public virtual Boolean UseGradients 
		{
			get { if (ocx == null) throw new AxHost.InvalidActiveXStateException("UseGradients", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.UseGradients;  }
			set { if (ocx == null) throw new AxHost.InvalidActiveXStateException("UseGradients", AxHost.ActiveXInvokeKind.PropertySet); ocx.UseGradients = value; }
		}

		/// <summary>
		/// Uses the same OLE color conversion in both directions as NYSEBackColor, on DispId 3.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(3)]
		[ComAliasName("System.UInt32")]
		public virtual Color NASDAQBackColor 
		{
			get { if (ocx == null) throw new AxHost.InvalidActiveXStateException("NASDAQBackColor", AxHost.ActiveXInvokeKind.PropertyGet); return GetColorFromOleColor(ocx.NASDAQBackColor);  }
			set { if (ocx == null) throw new AxHost.InvalidActiveXStateException("NASDAQBackColor", AxHost.ActiveXInvokeKind.PropertySet); ocx.NASDAQBackColor = GetOleColorFromColor(value); }
		}

		/// <summary>
		/// A 16-bit short to match the control's signature; this wrapper adds no range check of its
		/// own.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(4)]
		public virtual short Speed 
		{
			get { if (ocx == null) throw new AxHost.InvalidActiveXStateException("Speed", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.Speed;  }
			set { if (ocx == null) throw new AxHost.InvalidActiveXStateException("Speed", AxHost.ActiveXInvokeKind.PropertySet); ocx.Speed = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(5)]
		public virtual Boolean AllowGrabbing 
		{
			get { if (ocx == null) throw new AxHost.InvalidActiveXStateException("AllowGrabbing", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.AllowGrabbing;  }
			set { if (ocx == null) throw new AxHost.InvalidActiveXStateException("AllowGrabbing", AxHost.ActiveXInvokeKind.PropertySet); ocx.AllowGrabbing = value; }
		}

		/// <summary>
		/// Like Speed, the value is forwarded to the control unvalidated.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(6)]
		public virtual short PixelsToScroll 
		{
			get { if (ocx == null) throw new AxHost.InvalidActiveXStateException("PixelsToScroll", AxHost.ActiveXInvokeKind.PropertyGet); return ocx.PixelsToScroll;  }
			set { if (ocx == null) throw new AxHost.InvalidActiveXStateException("PixelsToScroll", AxHost.ActiveXInvokeKind.PropertySet); ocx.PixelsToScroll = value; }
		}

		#endregion

		#region Event Support
		/// <summary>
		/// The Event suffix keeps these apart from the MouseDown, MouseUp and MouseMove events that
		/// AxHost inherits from Control, which use different argument types.
		/// </summary>
		public event _DStockTickerEvents_MouseDownEventHandler MouseDownEvent;

		public event _DStockTickerEvents_MouseUpEventHandler MouseUpEvent;

		public event _DStockTickerEvents_MouseMoveEventHandler MouseMoveEvent;

		/// <summary>
		/// The class-level DefaultEvent attribute makes this the event the designer wires up by
		/// default.
		/// </summary>
		public event _DStockTickerEvents_ListSymbolEventHandler ListSymbol;
		#endregion

		#region Method Support

		/// <summary>
		/// All five arguments are forwarded unchanged, so a null symbol reaches the control as is.
		/// </summary>
		public virtual void AddEditSymbol(string symbol, double price, int volume, double change, STOCKTICKERLib.ExchangeType exchange)
		{
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("AddEditSymbol", AxHost.ActiveXInvokeKind.MethodInvoke);

			ocx.AddEditSymbol(symbol, price, volume, change, exchange);
		}

		public virtual void RemoveSymbol(string symbol, STOCKTICKERLib.ExchangeType exchange)
		{
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("RemoveSymbol", AxHost.ActiveXInvokeKind.MethodInvoke);

			ocx.RemoveSymbol(symbol, exchange);
		}

		public virtual void UpdateTicker()
		{
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("UpdateTicker", AxHost.ActiveXInvokeKind.MethodInvoke);

			ocx.UpdateTicker();
		}

		/// <summary>
		/// Any data the control sends back arrives through the ListSymbol event, which reaches
		/// subscribers only while the connection made in CreateSink is live.
		/// </summary>
		public virtual void ListSymbols()
		{
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ListSymbols", AxHost.ActiveXInvokeKind.MethodInvoke);

			ocx.ListSymbols();
		}

		public virtual void RemoveAllSymbols()
		{
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("RemoveAllSymbols", AxHost.ActiveXInvokeKind.MethodInvoke);

			ocx.RemoveAllSymbols();
		}
		#endregion

		#region Bridge Support
		/// <summary>
		/// Stays null until AttachInterfaces succeeds, and the null checks in every member depend
		/// on that.
		/// </summary>
		private STOCKTICKERLib._DStockTicker ocx = null;

		/// <summary>
		/// The multicaster has to exist before the cookie is built so the connection point has an
		/// object to call. If connecting throws, the exception is swallowed and none of the four
		/// events is ever raised.
		/// </summary>
		protected override void CreateSink()
		{
			try
			{
				eventMulticaster = new AxSTOCKTICKERLib.AxStockTickerEventMulticaster(this);
				cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(STOCKTICKERLib._DStockTickerEvents));
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Unsubscribes the multicaster from the control's connection point.
		/// </summary>
		protected override void DetachSink()
		{
			try
			{
				cookie.Disconnect();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Kept in fields so the multicaster stays referenced while COM holds it and DetachSink can
		/// reach the cookie later.
		/// </summary>
		private AxSTOCKTICKERLib.AxStockTickerEventMulticaster eventMulticaster;
		private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;

		protected override void AttachInterfaces()
		{
			try
			{
				// The cast throws if the object lacks the dispatch interface; that exception is
				// caught, ocx stays null, and every member then reports an invalid ActiveX state.
				ocx = (STOCKTICKERLib._DStockTicker) this.GetOcx();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The null check skips the call when nobody has subscribed, since invoking a null delegate
		/// would throw.
		/// </summary>
		internal void RaiseOnMouseDownEvent(object sender, _DStockTickerEvents_MouseDownEvent e)
		{
			if (MouseDownEvent != null) MouseDownEvent(sender, e);
		}

		internal void RaiseOnMouseUpEvent(object sender, _DStockTickerEvents_MouseUpEvent e)
		{
			if (MouseUpEvent != null) MouseUpEvent(sender, e);
		}

		internal void RaiseOnMouseMoveEvent(object sender, _DStockTickerEvents_MouseMoveEvent e)
		{
			if (MouseMoveEvent != null) MouseMoveEvent(sender, e);
		}

		internal void RaiseOnListSymbol(object sender, _DStockTickerEvents_ListSymbolEvent e)
		{
			if (ListSymbol != null) ListSymbol(sender, e);
		}

		#endregion
	}

	#region Delegates
	/// <summary>
	/// The handler signature for MouseDownEvent, taking the host as sender.
	/// </summary>
	public delegate void _DStockTickerEvents_MouseDownEventHandler(object sender, _DStockTickerEvents_MouseDownEvent e);
	#endregion

	#region EventArgs
	/// <summary>
	/// The constructor takes button and shift first, in the COM callback's order, and stores them
	/// in plain public fields.
	/// </summary>
	public class _DStockTickerEvents_MouseDownEvent
	{
		public int x;
		public int y;
		public short button;
		public short shift;

		public _DStockTickerEvents_MouseDownEvent(short button, short shift, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}
	#endregion

	#region Delegates
	public delegate void _DStockTickerEvents_MouseUpEventHandler(object sender, _DStockTickerEvents_MouseUpEvent e);
	#endregion

	#region EventArgs
	public class _DStockTickerEvents_MouseUpEvent
	{
		public int x;
		public int y;
		public short button;
		public short shift;

		public _DStockTickerEvents_MouseUpEvent(short button, short shift, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}
	#endregion

	#region Delegates
	public delegate void _DStockTickerEvents_MouseMoveEventHandler(object sender, _DStockTickerEvents_MouseMoveEvent e);
	#endregion

	#region EventArgs
	public class _DStockTickerEvents_MouseMoveEvent
	{
		public int x;
		public int y;
		public short button;
		public short shift;

		public _DStockTickerEvents_MouseMoveEvent(short button, short shift, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}
	#endregion

	#region Delegates
	public delegate void _DStockTickerEvents_ListSymbolEventHandler(object sender, _DStockTickerEvents_ListSymbolEvent e);
	#endregion

	#region EventArgs
	/// <summary>
	/// Carries one symbol's data, with the same five values and order as AddEditSymbol takes.
	/// </summary>
	public class _DStockTickerEvents_ListSymbolEvent
	{
		public STOCKTICKERLib.ExchangeType exchange;
		public string symbol;
		public double price;
		public int volume;
		public double change;

		public _DStockTickerEvents_ListSymbolEvent(string symbol, double price, int volume, double change, STOCKTICKERLib.ExchangeType exchange)
		{
			this.symbol = symbol;
			this.price = price;
			this.volume = volume;
			this.change = change;
			this.exchange = exchange;
		}
	}
	#endregion

	#region EventMulticaster
	/// <summary>
	/// ClassInterfaceType.None exposes only _DStockTickerEvents to COM, so the connection point
	/// calls these methods through that interface.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxStockTickerEventMulticaster : STOCKTICKERLib._DStockTickerEvents
	{
		private AxStockTicker parent;

		public AxStockTickerEventMulticaster(AxStockTicker parent) 
		{
			this.parent = parent;
		}

		/// <summary>
		/// Each callback builds a new event object and passes parent as sender, so handlers see the
		/// host control and not the multicaster.
		/// </summary>
		public virtual void MouseDown(short button, short shift, int x, int y)
		{
			_DStockTickerEvents_MouseDownEvent e = new _DStockTickerEvents_MouseDownEvent(button, shift, x, y);
			parent.RaiseOnMouseDownEvent(parent, e);
		}

		public virtual void MouseUp(short button, short shift, int x, int y)
		{
			_DStockTickerEvents_MouseUpEvent e = new _DStockTickerEvents_MouseUpEvent(button, shift, x, y);
			parent.RaiseOnMouseUpEvent(parent, e);
		}

		public virtual void MouseMove(short button, short shift, int x, int y)
		{
			_DStockTickerEvents_MouseMoveEvent e = new _DStockTickerEvents_MouseMoveEvent(button, shift, x, y);
			parent.RaiseOnMouseMoveEvent(parent, e);
		}

		/// <summary>
		/// The arguments are copied into the event object in their callback order before the event
		/// is raised on the host.
		/// </summary>
		public virtual void ListSymbol(string symbol, double price, int volume, double change, STOCKTICKERLib.ExchangeType exchange)
		{
			_DStockTickerEvents_ListSymbolEvent e = new _DStockTickerEvents_ListSymbolEvent(symbol, price, volume, change, exchange);
			parent.RaiseOnListSymbol(parent, e);
		}
	}
	#endregion
}
