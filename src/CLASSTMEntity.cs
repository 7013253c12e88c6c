/*
 * Carries the values of one row as plain get/set properties over private fields, with no checks,
 * conversion or change tracking in any of them. A new instance is never null-valued: each string
 * starts as "", both DateTime values start at DateTime.MinValue and the int starts at 0.
 */
using System;
using Dot.StreamObject;
namespace Ixlelin.Entity
{
	/// <summary>
	/// One row of the table CLASSTM as the data layer reads and writes it.
	/// </summary>
	public class CLASSTMEntity : EntityObject
	{
		public string CLASS_CODE
		{
		    get { return _CLASS_CODE; }
		    set { _CLASS_CODE = value; }
		}
		/// <summary>
		/// Every string field starts as "" rather than null, so a new instance can be compared or
		/// concatenated at once; the setter still accepts null, so that guarantee holds only until
		/// a null is assigned.
		/// </summary>
		private string _CLASS_CODE = "";
		public string CLASS_NAME01
		{
		    get { return _CLASS_NAME01; }
		    set { _CLASS_NAME01 = value; }
		}
		private string _CLASS_NAME01 = "";
		public DateTime ZADD_DATE
		{
		    get { return _ZADD_DATE; }
		    set { _ZADD_DATE = value; }
		}
		/// <summary>
		/// A DateTime cannot be null, so MinValue is what a new instance holds until a date is set;
		/// readers should test for MinValue, not null.
		/// </summary>
		private DateTime _ZADD_DATE = DateTime.MinValue;
		public string ZADD_USER
		{
		    get { return _ZADD_USER; }
		    set { _ZADD_USER = value; }
		}
		private string _ZADD_USER = "";
		public DateTime ZCHG_DATE
		{
		    get { return _ZCHG_DATE; }
		    set { _ZCHG_DATE = value; }
		}
		private DateTime _ZCHG_DATE = DateTime.MinValue;
		public string ZCHG_USER
		{
		    get { return _ZCHG_USER; }
		    set { _ZCHG_USER = value; }
		}
		private string _ZCHG_USER = "";
		public string ZSECURITY_CODE1
		{
		    get { return _ZSECURITY_CODE1; }
		    set { _ZSECURITY_CODE1 = value; }
		}
		private string _ZSECURITY_CODE1 = "";
		public string ZSECURITY_CODE2
		{
		    get { return _ZSECURITY_CODE2; }
		    set { _ZSECURITY_CODE2 = value; }
		}
		private string _ZSECURITY_CODE2 = "";
		public string ZSECURITY_CODE3
		{
		    get { return _ZSECURITY_CODE3; }
		    set { _ZSECURITY_CODE3 = value; }
		}
		private string _ZSECURITY_CODE3 = "";
		public string ZSECURITY_CODE4
		{
		    get { return _ZSECURITY_CODE4; }
		    set { _ZSECURITY_CODE4 = value; }
		}
		private string _ZSECURITY_CODE4 = "";
		public string ZSECURITY_CODE5
		{
		    get { return _ZSECURITY_CODE5; }
		    set { _ZSECURITY_CODE5 = value; }
		}
		private string _ZSECURITY_CODE5 = "";
		public string ZSECURITY_CODE6
		{
		    get { return _ZSECURITY_CODE6; }
		    set { _ZSECURITY_CODE6 = value; }
		}
		private string _ZSECURITY_CODE6 = "";
		public int ZSECURITY_RIGHT
		{
		    get { return _ZSECURITY_RIGHT; }
		    set { _ZSECURITY_RIGHT = value; }
		}
		/// <summary>
		/// The setter takes any int, negatives included, with no range check.
		/// </summary>
		private int _ZSECURITY_RIGHT = 0;
	}
}
