using System;

namespace SELVARIA.aamva_parser
{
	/// <summary>
	/// ParserException
	/// </summary>
	public class ParserException : Exception
	{
		private readonly string _reason;

		/// <summary>
		/// Reason
		/// </summary>
		public string Reason
		{
			get { return _reason; }
		}

		/// <summary>
		/// ParserException
		/// </summary>
		/// <param name="reason">Reason of the failure.</param>
		public ParserException(string reason)
		{
			// The reason is kept apart from Message, which the base constructor leaves at its
			// default.
			_reason = reason;
		}
	}
}
