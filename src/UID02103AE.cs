/*
 * Holds one CLASSTM row as the object passed between the screen's view, action and model layers.
 * CLASS_CODE and CLASS_NAME01 map to table columns through AttributeMapping. The other common
 * members carry status, security, audit and error data that callers read to decide what to do
 * next. Each string member starts as an empty string rather than null, DATA_STATUS_CODE starts as
 * "Unproven" and USECURITY_RIGHT starts at 50, so a new entity reports an unverified, error-free
 * state until someone sets it otherwise.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
namespace Ixlelin.UserPanel
{
#region "Entity Class"
	public class UID02103AE : EntityObject
	{
		/// <summary>
		/// CLASS_CODE is the key column: PK_DATA is built from it, and the UI's PICKUP and
		/// ACTIVETAB paths set only this member before a retrieve.
		/// </summary>
		[AttributeMapping(TableName = "CLASSTM", ColumnName = "CLASS_CODE")]
		public string CLASS_CODE
		{
		    get { return _CLASS_CODE; }
		    set { _CLASS_CODE = value; }
		}
		private string _CLASS_CODE = "";
		[AttributeMapping(TableName = "CLASSTM", ColumnName = "CLASS_NAME01")]
		public string CLASS_NAME01
		{
		    get { return _CLASS_NAME01; }
		    set { _CLASS_NAME01 = value; }
		}
		private string _CLASS_NAME01 = "";
		//---> ... * begin of FOR COMMON COLUMN ......
		public List<LogisticException> Exceptions = new List<LogisticException>();
		public string DATA_STATUS_CODE
		{
		    get { return _DATA_STATUS_CODE; }
		    set { _DATA_STATUS_CODE = value; }
		}
		private string _DATA_ATVT_CODE = "";
		/// <summary>
		/// A retrieve result is shown only when this reads exactly "Verified", so this default or
		/// any other value leaves the view unchanged.
		/// </summary>
		private string _DATA_STATUS_CODE = "Unproven";
		public string DATA_ATVT_CODE
		{
		    get { return _DATA_ATVT_CODE; }
		    set { _DATA_ATVT_CODE = value; }
		}
		public string ATVT_CODE
		{
		    get { return _ATVT_CODE; }
		    set { _ATVT_CODE = value; }
		}
		private string _ATVT_CODE = "";
		public string P_DATA
		{
		    get { return _P_DATA; }
		    set { _P_DATA = value; }
		}
		private string _P_DATA = "";
		public Wxf Wxf
		{
			get { return _Wxf; }
			set { _Wxf = value; }
		}
		// ... ... *** WxF Object ..... 
		private Wxf _Wxf = new Wxf();
        /// <summary>
        /// The code is prefixed with "CLASS_CODE=" and passed to ZZGeneral.Base64Encoder, so
        /// CLASS_CODE "A1" yields the encoding of "CLASS_CODE=A1". This key=value shape matches
        /// what the UI's PICKUP branch splits on.
        /// </summary>
        public string PK_DATA
        {
            get { return ZZGeneral.Base64Encoder("CLASS_CODE=" + CLASS_CODE); }
        }
        //---> ... * more for COMMON COLUMN ......
        public string USECURITY_CODE1
        {
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }
        private string _USECURITY_CODE1 = "";
        public string USECURITY_CODE2
        {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }
        private string _USECURITY_CODE2 = "";
        public string USECURITY_CODE3
        {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }
        private string _USECURITY_CODE3 = "";
        public string USECURITY_CODE4
        {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }
        private string _USECURITY_CODE4 = "";
        public string USECURITY_CODE5
        {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }
        private string _USECURITY_CODE5 = "";
        public string USECURITY_CODE6
        {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }
        private string _USECURITY_CODE6 = "";
        public int USECURITY_RIGHT
        {
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }
        private int _USECURITY_RIGHT = 50;
        public string UZADD_DATE
        {
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }
        private string _UZADD_DATE = "";
        public string UZADD_USER
        {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }
        }
        private string _UZADD_USER = "";
        public string UZCHG_DATE
        {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }
        private string _UZCHG_DATE = "";
        public string UZCHG_USER
        {
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }
        private string _UZCHG_USER = "";
        //<--- ... * end of FOR COMMON COLUMN ......
	}
#endregion
}
