/*
 * Holds one CATRTBM record in memory: the mapped CAT_CODE and CAT_NAME01 columns, plus status,
 * activity, security and audit values and a list of LogisticException for the calling code to
 * inspect. Every field has an initializer, so a new instance never has a null string. The UI
 * action in UID02104AUI reads DATA_STATUS_CODE and Exceptions.Count to decide whether a returned
 * instance replaces what the view shows. PK_DATA is computed on each read from CAT_CODE and has no
 * backing field.
 */
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Ixlelin.Framework;
using System.Collections.Generic;
using Ixlelin.Framework.Business;
using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// The constructor adds nothing, so the default values below come only from the field
    /// initializers.
    /// </summary>
    public class UID02104AE : EntityObject 
    {
        #region REGION --- BUSINESS PROPERTIES --- ///

        private string _CAT_CODE = "";
        /// <summary>
        /// In this class only CAT_CODE and CAT_NAME01 carry AttributeMapping, both naming table
        /// CATRTBM. No other property has a column mapping.
        /// </summary>
        [AttributeMapping(TableName="CATRTBM",ColumnName = "CAT_CODE")]
        public string CAT_CODE
        {
            get { return _CAT_CODE; }
            set { _CAT_CODE = value; }
        }

        private string _CAT_NAME01 = "";
        [AttributeMapping(TableName = "CATRTBM",ColumnName = "CAT_NAME01")]
        public string CAT_NAME01
        {
            get { return _CAT_NAME01; }
            set { _CAT_NAME01 = value; }

        }
        #endregion

        /// <summary>
        /// A public field that starts as an empty list. Callers treat Count == 0 as success:
        /// UID02104AUI commits and replaces the view entity only in that case.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();

        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }

        #region REGION --- Properties --- ///

        /// <summary>
        /// The default is "Unproven". UID02104AUI.OnRetrieve copies a retrieved instance into the
        /// view only when this equals "Verified".
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";

        private string _DATA_ATVT_CODE = "";

        public string DATA_ATVT_CODE
        {
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }

        private string _ATVT_CODE = "";

        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }

        private string _P_DATA = "";

        public string P_DATA
        {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }

        private Wxf _Wxf = new Wxf();

        public Wxf Wxf
        {
            get { return _Wxf; }
            set { _Wxf = value; }
        }

        #endregion

        #region REGION --- Properties for Master --- ///

        public string PK_DATA
        {
            get
            {
                // A read-only property that is rebuilt on every get. For CAT_CODE "A1", the string
                // "CAT_CODE=A1" goes to ZZGeneral.Base64Encoder. The key=value form matches what
                // the PICKUP branch of UID02104AUI splits on '=' to read CAT_CODE.
                return ZZGeneral.Base64Encoder("CAT_CODE=" + CAT_CODE);
            }
        }
        
        #endregion

        #region REGION --- Authorization Properties --- ///

        private string _USECURITY_CODE1 = "";
        public string USECURITY_CODE1
        {
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }

        private string _USECURITY_CODE2 = "";
        public string USECURITY_CODE2
        {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }

        private string _USECURITY_CODE3 = "";
        public string USECURITY_CODE3
        {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }

        private string _USECURITY_CODE4 = "";
        public string USECURITY_CODE4
        {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }

        private string _USECURITY_CODE5 = "";
        public string USECURITY_CODE5
        {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }

        private string _USECURITY_CODE6 = "";
        public string USECURITY_CODE6
        {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }

        /// <summary>
        /// This is the only non-string security value. It starts at 50, while the six code strings
        /// start empty.
        /// </summary>
        private int _USECURITY_RIGHT = 50;
        public int USECURITY_RIGHT
        {
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }


        #endregion

        #region REGION --- Audit Trail Properties --- ///

        /// <summary>
        /// The audit values are plain strings that default to empty. This class does not parse or
        /// format them as dates.
        /// </summary>
        private string _UZADD_DATE = "";

        public string UZADD_DATE
        {
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }

        private string _UZADD_USER = "";

        public string UZADD_USER
        {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }
        }

        private string _UZCHG_DATE = "";

        public string UZCHG_DATE
        {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }

        private string _UZCHG_USER = "";

        public string UZCHG_USER
        {
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }

        #endregion

        #region REGION --- Constructors --- ///

        public UID02104AE()
            : base()
        {

        }

        #endregion

    }
}
