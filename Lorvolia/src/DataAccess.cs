/*
 * Declares two exception types that add nothing beyond a message, which each passes unchanged to
 * the base Exception constructor.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;
using Lorvolia;

namespace Lorvolia
{
	#region "Exceptions"

	class DataManagerNotReadyException : Exception
	{
		public DataManagerNotReadyException(string Message) : base(Message){}
	}

	class DataAccessException : Exception
	{
		public DataAccessException(string Message) : base(Message){}
	}
	#endregion
}
