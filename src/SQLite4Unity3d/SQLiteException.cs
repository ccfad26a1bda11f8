/*
 * Exception that carries a SQLite3 result code; callers build it through New because the
 * constructor is protected.
 */
using System;

namespace SQLite4Unity3d
{
	public class SQLiteException : Exception
	{
		public SQLite3.Result Result { get; private set; }

		protected SQLiteException (SQLite3.Result r,string message) : base(message)
		{
			Result = r;
		}

		public static SQLiteException New (SQLite3.Result r, string message)
		{
			return new SQLiteException (r, message);
		}
	}
}
