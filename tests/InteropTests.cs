/*
 * Tests the COM event provider directly instead of going through the wrapper. The constructor
 * shows the form, stores one IBM quote, and builds the provider that the event interface names for
 * the control. Fire raises the three mouse events and then ListSymbols, and returns what the
 * handlers recorded. The last test checks that the coclass, the interface and the wrapper agree on
 * DispIds, and that the coclass has runtime-implemented methods.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using STOCKTICKERLib;
using Xunit;

namespace STOCKTICKERLib.Tests
{
	public class InteropTests : IDisposable
	{
		private readonly Form form = new Form();
		private readonly AxSTOCKTICKERLib.AxStockTicker ticker = new AxSTOCKTICKERLib.AxStockTicker();
		private readonly _DStockTickerEvents_Event events;
		private readonly List<string> heard = new List<string>();
		private readonly _DStockTickerEvents_MouseDownEventHandler down;
		private readonly _DStockTickerEvents_MouseDownEventHandler otherDown;
		private readonly _DStockTickerEvents_ListSymbolEventHandler list;

		public InteropTests()
		{
			form.Controls.Add(ticker);
			// The control exists only once the form is shown, and GetOcx is null until then.
			form.Show();
			((_DStockTicker)ticker.GetOcx()).AddEditSymbol("IBM", 80.5, 500, -1.5, ExchangeType.NYSE);
			// As the runtime does for a COM object's events: the provider that the event
			// interface names, made for the control.
			ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_DStockTickerEvents_Event), typeof(ComEventInterfaceAttribute));
			events = (_DStockTickerEvents_Event)Activator.CreateInstance(attribute.EventProvider, ticker.GetOcx());
			down = (button, shift, x, y) => heard.Add("down");
			otherDown = (button, shift, x, y) => heard.Add("other down");
			list = (symbol, price, volume, change, exchange) => heard.Add("list " + symbol);
		}

		public void Dispose()
		{
			// Releases the connection point: Mono crashes at exit on a COM wrapper still held.
			((IDisposable)events).Dispose();
			form.Dispose();
		}

		private string[] Fire()
		{
			// Clearing first means each result holds only the events of this one call.
			heard.Clear();
			object control = ticker.GetOcx();
			AxStockTickerTests.Raise(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
			AxStockTickerTests.Raise(control, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 2, 2, 0));
			AxStockTickerTests.Raise(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 3, 3, 0));
			((_DStockTicker)control).ListSymbols();
			return heard.ToArray();
		}

		[Fact]
		public void EachHandlerGetsOnlyItsOwnEventUntilItIsRemoved()
		{
			events.MouseDown += down;
			events.MouseMove += (button, shift, x, y) => heard.Add("move " + x);
			events.MouseUp += (button, shift, x, y) => heard.Add("up " + x);
			events.ListSymbol += list;
			// The order always follows Fire: down, move, up, then list.
			Assert.Equal(new[] { "down", "move 2", "up 3", "list IBM" }, Fire());
			events.MouseDown -= down;
			Assert.Equal(new[] { "move 2", "up 3", "list IBM" }, Fire());
		}

		[Fact]
		public void RemovingTheLastHandlerReleasesTheConnectionPointAndALaterAddStartsAgainUntilDisposed()
		{
			events.MouseDown += down;
			events.ListSymbol += list;
			events.ListSymbol -= list;
			events.MouseDown -= down;
			Assert.Empty(Fire());
			// When the last handler is removed, the provider drops its connection point, so this
			// private field reads back as null.
			Assert.Null(events.GetType().GetField("m_ConnectionPoint", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(events));
			events.ListSymbol += list;
			Assert.Equal(new[] { "list IBM" }, Fire());
			((IDisposable)events).Dispose();
			// After Dispose no handler is called, even though list is still added.
			Assert.Empty(Fire());
		}

		[Fact]
		public void AHandlerAddedTwiceNeedsTwoRemovesAndRemovingOneNeverAddedChangesNothing()
		{
			events.MouseDown += down;
			events.MouseDown += down;
			// Removing a handler that was never added, here otherDown or list, changes nothing and
			// does not throw.
			events.MouseDown -= otherDown;
			events.ListSymbol -= list;
			Assert.Equal(new[] { "down", "down" }, Fire());
			events.MouseDown -= down;
			Assert.Equal(new[] { "down" }, Fire());
			events.MouseDown -= down;
			Assert.Empty(Fire());
		}

		[Fact]
		public void CoclassDeclaresEveryMemberByTheDispIdsOfTheInterfaceAndTheWrapper()
		{
			Assert.Equal(typeof(StockTickerClass), ((CoClassAttribute)Attribute.GetCustomAttribute(typeof(StockTicker), typeof(CoClassAttribute))).CoClass);
			foreach (MemberInfo member in typeof(_DStockTicker).GetMembers())
			{
				// Property accessor methods are skipped, because each property is checked once
				// through its PropertyInfo.
				if (member is MethodInfo && ((MethodInfo)member).IsSpecialName)
					continue;
				int dispId = ((DispIdAttribute)Attribute.GetCustomAttribute(member, typeof(DispIdAttribute))).Value;
				Assert.Equal(dispId, ((DispIdAttribute)Attribute.GetCustomAttribute(typeof(StockTickerClass).GetMember(member.Name)[0], typeof(DispIdAttribute))).Value);
				if (member is PropertyInfo)
					Assert.Equal(dispId, ((DispIdAttribute)Attribute.GetCustomAttribute(typeof(AxSTOCKTICKERLib.AxStockTicker).GetProperty(member.Name), typeof(DispIdAttribute))).Value);
			}
			// DeclaredOnly still includes the property and event accessors, so every one of them
			// must carry all three flags.
			foreach (MethodInfo method in typeof(StockTickerClass).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				Assert.Equal(MethodImplAttributes.Runtime | MethodImplAttributes.PreserveSig | MethodImplAttributes.InternalCall, method.MethodImplementationFlags);
		}
	}
}
