/*
 * Drives the AxStockTicker wrapper on a real form. The tests check that methods, properties and
 * events reach the ActiveX control only once the form has been shown. Each test gets a fresh form
 * and ticker, and listed collects every ListSymbol event as formatted text. Dispose tears the form
 * down again. Parallel test runs are disabled, so only one form and control exist at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AxSTOCKTICKERLib;
using STOCKTICKERLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace STOCKTICKERLib.Tests
{
	public class AxStockTickerTests : IDisposable
	{
		private readonly Form form = new Form();
		private readonly AxStockTicker ticker = new AxStockTicker();
		private readonly List<string> listed = new List<string>();

		public AxStockTickerTests()
		{
			form.Controls.Add(ticker);
			// The text records whether sender is the wrapper rather than the inner control. For
			// example, a quote is recorded as "True IBM 80.5 500 -1.5 NYSE".
			ticker.ListSymbol += (sender, e) => listed.Add(string.Format("{0} {1} {2} {3} {4} {5}", sender == ticker, e.symbol, e.price, e.volume, e.change, e.exchange));
		}

		public void Dispose()
		{
			form.Dispose();
		}

		private _DStockTicker Ocx
		{
			// GetOcx returns null until the form is shown, so this cast is meaningful only after
			// Show.
			get { return (_DStockTicker)ticker.GetOcx(); }
		}

		internal static void Raise(object control, string method, MouseEventArgs e)
		{
			// Calls the protected Control.OnMouseDown, OnMouseMove or OnMouseUp by reflection. The
			// control then reacts as it would to real mouse input, without a window message.
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
		}

		[Fact]
		public void ShownTickerGetsItsControlAndLosesItsEventsWithItsWindow()
		{
			Assert.Null(ticker.GetOcx());
			form.Show();
			_DStockTicker ocx = Ocx;
			Assert.NotNull(ocx);
			ocx.AddEditSymbol("IBM", 80.5, 500, -1.5, ExchangeType.NYSE);
			ocx.ListSymbols();
			Assert.Single(listed);
			// Once the form is disposed, the kept control still lists its quotes, but no event
			// reaches listed any longer.
			form.Dispose();
			ocx.ListSymbols();
			Assert.Single(listed);
		}

		[Fact]
		public void AddEditKeepsOneQuotePerSymbolAndExchangeAndListsThemInOrder()
		{
			form.Show();
			ticker.AddEditSymbol("MSFT", 27.5, 1000, 0.25, ExchangeType.NASDAQ);
			ticker.AddEditSymbol("IBM", 80.5, 500, -1.5, ExchangeType.NYSE);
			ticker.AddEditSymbol("MSFT", 28, 1200, 0.75, ExchangeType.NASDAQ);
			ticker.AddEditSymbol("MSFT", 30, 7, 1, ExchangeType.AMEX);
			ticker.ListSymbols();
			// The second MSFT NASDAQ edit replaces the first in place, while MSFT on AMEX is
			// stored as a separate quote. Quotes are therefore keyed by symbol and exchange
			// together.
			Assert.Equal(new[] { "True MSFT 28 1200 0.75 NASDAQ", "True IBM 80.5 500 -1.5 NYSE", "True MSFT 30 7 1 AMEX" }, listed);
		}

		[Fact]
		public void RemoveSymbolTakesOnlyThatExchangesQuoteAndRemoveAllTakesEvery()
		{
			form.Show();
			ticker.AddEditSymbol("MSFT", 27.5, 1000, 0.25, ExchangeType.NASDAQ);
			ticker.AddEditSymbol("MSFT", 30, 7, 1, ExchangeType.AMEX);
			ticker.AddEditSymbol("IBM", 80.5, 500, -1.5, ExchangeType.NYSE);
			ticker.RemoveSymbol("MSFT", ExchangeType.AMEX);
			ticker.ListSymbols();
			Assert.Equal(new[] { "True MSFT 27.5 1000 0.25 NASDAQ", "True IBM 80.5 500 -1.5 NYSE" }, listed);
			listed.Clear();
			ticker.RemoveAllSymbols();
			ticker.ListSymbols();
			Assert.Empty(listed);
		}

		[Fact]
		public void UpdateTickerRepaintsTheControl()
		{
			form.Show();
			Control control = (Control)ticker.GetOcx();
			// Flushes any pending paint first, so that only the invalidation caused by
			// UpdateTicker can set painted.
			control.Update();
			bool painted = false;
			control.Paint += delegate { painted = true; };
			ticker.UpdateTicker();
			control.Update();
			Assert.True(painted);
		}

		[Fact]
		public void ColoursReachTheControlAsOleColoursAndReadBack()
		{
			form.Show();
			ticker.NYSEBackColor = Color.FromArgb(0x12, 0x34, 0x56);
			ticker.NASDAQBackColor = Color.FromArgb(0xAB, 0xCD, 0xEF);
			// These values show the OLE_COLOR byte order: the Color bytes 0x12, 0x34, 0x56 become
			// 0x563412.
			Assert.Equal(0x563412u, Ocx.NYSEBackColor);
			Assert.Equal(0xEFCDABu, Ocx.NASDAQBackColor);
			Assert.Equal(Color.FromArgb(0x12, 0x34, 0x56), ticker.NYSEBackColor);
			Assert.Equal(Color.FromArgb(0xAB, 0xCD, 0xEF), ticker.NASDAQBackColor);
		}

		[Fact]
		public void SettingsGoThroughToTheControlAndReadBack()
		{
			form.Show();
			ticker.UseGradients = true;
			ticker.Speed = 25;
			ticker.AllowGrabbing = true;
			ticker.PixelsToScroll = 3;
			Assert.Equal(new object[] { true, (short)25, true, (short)3 }, new object[] { Ocx.UseGradients, Ocx.Speed, Ocx.AllowGrabbing, Ocx.PixelsToScroll });
			Assert.Equal(new object[] { true, (short)25, true, (short)3 }, new object[] { ticker.UseGradients, ticker.Speed, ticker.AllowGrabbing, ticker.PixelsToScroll });
		}

		[Fact]
		public void MouseOnTheControlRaisesTheMouseEventsWithButtonShiftAndPosition()
		{
			List<string> events = new List<string>();
			ticker.MouseDownEvent += (sender, e) => events.Add(string.Format("down {0} {1} {2} {3}", e.button, e.shift, e.x, e.y));
			ticker.MouseMoveEvent += (sender, e) => events.Add(string.Format("move {0} {1} {2} {3}", e.button, e.shift, e.x, e.y));
			ticker.MouseUpEvent += (sender, e) => events.Add(string.Format("up {0} {1} {2} {3}", e.button, e.shift, e.x, e.y));
			form.Show();
			object control = ticker.GetOcx();
			Raise(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 20, 0));
			Raise(control, "OnMouseMove", new MouseEventArgs(MouseButtons.Right, 0, 11, 21, 0));
			Raise(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Middle, 1, 12, 22, 0));
			// The button codes are Left 1, Right 2 and Middle 4. Shift is 0 because no modifier
			// key is held, and the clicks count is not passed on.
			Assert.Equal(new[] { "down 1 0 10 20", "move 2 0 11 21", "up 4 0 12 22" }, events);
		}

		[Fact]
		public void UseBeforeTheControlExistsThrowsNamingTheMemberAndTheKindOfCall()
		{
			// The exception type is nested in the wrapper's base class and is reached only by
			// reflection.
			Type invalidState = typeof(AxStockTicker).BaseType.GetNestedType("InvalidActiveXStateException");
			Exception method = Record.Exception(() => ticker.AddEditSymbol("IBM", 1, 1, 1, ExchangeType.NYSE));
			Exception property = Record.Exception(() => ticker.Speed);
			Assert.IsType(invalidState, method);
			Assert.IsType(invalidState, property);
			Assert.Contains("AddEditSymbol", method.Message);
			// The message names both the member and the kind of call, for example AddEditSymbol
			// with MethodInvoke, or Speed with PropertyGet.
			Assert.Contains("MethodInvoke", method.Message);
			Assert.Contains("Speed", property.Message);
			Assert.Contains("PropertyGet", property.Message);
		}
	}
}
