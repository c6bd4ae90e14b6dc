using System;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
	/// <summary>
	/// One allocation of a payment against an invoice or a credit. Only the numbers, amount and
	/// date are serialised.
	/// </summary>
	[Serializable]
	public class PaymentAllocation : BaseObject
	{
		/// <summary>
		/// The number of the invoice we're allocating the payment against.
		/// </summary>
		public int InvoiceNumber
		{
			// Defaults to 0 when not set, because this is not nullable.
			get { return _invoiceNumber; }
			set { _invoiceNumber = value; }
		}

		/// <summary>
		/// The number of the credit we're allocating the payment against.
		/// </summary>
		public int CreditNumber
		{
			get { return _creditNumber; }
			set { _creditNumber = value; }
		}

		/// <summary>
		/// The amount of the allocation we are performing.
		/// </summary>
		public Double Amount
		{
			get { return _amount; }
			set { _amount = value; }
		}

		/// <summary>
		/// The date of the allocation we are performing.
		/// </summary>
		public DateTime Date
		{
			// Defaults to DateTime.MinValue when not set.
			get { return _date; }
			set { _date = value; }
		}

		/// <summary>
		/// If the allocation succeeded.
		/// </summary>
		[XmlIgnore]
		public bool Success
		{
			// An outcome kept in memory only, and never sent in the XML.
			get { return _success; }
			set { _success = value; }
		}

		/// <summary>
		/// An optional log message.
		/// </summary>
		[XmlIgnore]
		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

		/// <summary>
		/// The number of the invoice we're allocating the payment against.
		/// </summary>
		private int _invoiceNumber;

		/// <summary>
		/// The number of the credit we're allocating the payment against.
		/// </summary>
		private int _creditNumber;

		/// <summary>
		/// The amount of the allocation we are performing.
		/// </summary>
		private double _amount;

		/// <summary>
		/// The date of the allocation we are performing.
		/// </summary>
		private DateTime _date;

		/// <summary>
		/// If the allocation succeeded.
		/// No need to serialize as Connect has nothing to do with this.
		/// </summary>
		private bool _success;

		/// <summary>
		/// An optional log message.
		/// No need to serialize as Connect has nothing to do with this.
		/// </summary>
		private string _message;
	}
}
