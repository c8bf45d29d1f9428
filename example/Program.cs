/*
 * Runs the ticker in a small form and prints every event it raises to the console. Quotes from the
 * arguments are added only in the Shown handler, because the wrapper throws if it is called before
 * the control exists. After the quotes are added, UpdateTicker repaints the control and
 * ListSymbols echoes each quote through ListSymbol.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using AxSTOCKTICKERLib;
using STOCKTICKERLib;

namespace StockTickerExample
{
	/// <summary>
	/// Puts an AxStockTicker on a form, adds the quotes given as SYMBOL:PRICE:VOLUME:CHANGE:EXCHANGE,
	/// lists them once the form is shown, and prints each event it raises.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// ActiveX controls and Windows Forms need a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Form form = new Form { Text = "Stock ticker", Width = 640, Height = 80 };
			AxStockTicker ticker = new AxStockTicker { Dock = DockStyle.Fill };
			form.Controls.Add(ticker);
			ticker.ListSymbol += (sender, e) => Console.WriteLine("ListSymbol {0} {1} {2} {3} {4}", e.symbol, e.price, e.volume, e.change, e.exchange);
			ticker.MouseDownEvent += (sender, e) => Console.WriteLine("MouseDown button {0} shift {1} at {2},{3}", e.button, e.shift, e.x, e.y);
			ticker.MouseMoveEvent += (sender, e) => Console.WriteLine("MouseMove button {0} shift {1} at {2},{3}", e.button, e.shift, e.x, e.y);
			ticker.MouseUpEvent += (sender, e) => Console.WriteLine("MouseUp button {0} shift {1} at {2},{3}", e.button, e.shift, e.x, e.y);
			form.Shown += delegate
			{
				foreach (string arg in args)
				{
					// Each argument needs at least five fields, or the indexing below throws. For
					// example, "IBM:80.5:500:-1.5:nyse" gives IBM, 80.5, 500, -1.5 and NYSE.
					string[] field = arg.Split(':');
					// Price and change parse with the invariant culture, so "80.5" reads the same
					// in any locale. Volume uses the current culture. The exchange name matches
					// case-insensitively.
					ticker.AddEditSymbol(field[0], double.Parse(field[1], CultureInfo.InvariantCulture), int.Parse(field[2]),
						double.Parse(field[3], CultureInfo.InvariantCulture), (ExchangeType)Enum.Parse(typeof(ExchangeType), field[4], true));
				}
				ticker.UpdateTicker();
				ticker.ListSymbols();
			};
			Application.Run(form);
		}
	}
}
