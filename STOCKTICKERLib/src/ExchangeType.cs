/*
 * Identifies the exchange a symbol belongs to in ticker calls and events.
 */
using System;
using System.Runtime.InteropServices;
namespace STOCKTICKERLib
{
	[Guid("F24289D5-3AD6-436D-9555-91EF3CCE00A1")]
	public enum ExchangeType
	{
		NYSE,
		NASDAQ,
		AMEX
	}
}
