// Stand-in for the framework's business and util parts (Ixlelin.Framework, .Business, .Util), which are not
// here: only the members that the screen calls. Settings, column defaults, screen rights, data rights, stored
// sessions and query definitions are rows of the stand-in's own tables (ZZFRAMEWORK.sql), read for real.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework
{
	public class LogisticException : Exception
	{
		public string Name;
		public string Logistic;
		public string Refx;

		public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + " " + cLogistic + " " + cRefx)
		{
			Name = cName;
			Logistic = cLogistic;
			Refx = cRefx;
		}
	}
}

namespace Ixlelin.Framework.Business
{
	public class BLogic
	{
		public StreamContext Trans;
		public string ZZLiveBlock = "";
		public string ZZLOGON_ID = "";
	}

	public class BaseAction
	{
		public StreamContext Trans;
		public string DbName = "";
		// The page posts its event as "ACTION;CODE": RETRIEVE;<code>, ADDNEW, UPDATE, DELETE, DEFAULT, or any
		// other action for OnUserDef. No event retrieves with an empty code.
		public string ZZEventArgs = "";
		public string ZZVIEW_STATUS_CODE = "";

		public virtual void OnInit(HttpContext objHttpContext) { }
		public virtual void Render(HtmlTextWriter objTextWriter) { }
		public virtual void OnRetrieve(string cDefined_Code) { }
		public virtual void OnDefault() { }
		public virtual void OnAddNew() { }
		public virtual void OnUpdate() { }
		public virtual void OnDelete() { }
		public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }

		public virtual void Process()
		{
			string[] cEvent = (ZZEventArgs + ";").Split(';');
			switch (cEvent[0])
			{
				case "":
				case "RETRIEVE": OnRetrieve(cEvent[1]); break;
				case "ADDNEW": OnAddNew(); break;
				case "UPDATE": OnUpdate(); break;
				case "DELETE": OnDelete(); break;
				case "DEFAULT": OnDefault(); break;
				default: OnUserDef(cEvent[0], cEvent[1]); break;
			}
		}
	}
}

namespace Ixlelin.Framework.Util
{
	public static class Util
	{
		public static bool IsNullOrEmpty(string cValue)
		{
			return string.IsNullOrEmpty(cValue);
		}
	}

	// A row of named values; "" for a missing name
	public class VContexts : Dictionary<string, string>
	{
		public new string this[string cName]
		{
			get { string cValue; return TryGetValue(cName, out cValue) ? cValue : ""; }
			set { base[cName] = value; }
		}

		public string getValue(string cName)
		{
			return this[cName];
		}

		public int getInteger(string cName)
		{
			int iValue;
			int.TryParse(this[cName], out iValue);
			return iValue;
		}

		public bool getBoolean(string cName)
		{
			return this[cName] == "YES";
		}
	}

	public class XEventArgs
	{
		public string UDEF_CODE = "";
		public string Events = "";
		public string STATUS_CODE = "";
		public string Sender = "";
		public int Top;
		public VContexts Data = new VContexts();
	}

	public class XConvert
	{
		public string ZZLiveBlock = "";
		public StreamContext Trans;

		public string ToString(object oValue)
		{
			return oValue == null ? "" : oValue.ToString();
		}

		public string ToDateTimeString(DateTime dValue)
		{
			return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy-MM-dd HH:mm:ss");
		}
	}

	public static class ZZGeneral
	{
		public static string Base64Encoder(string cText)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
		}

		public static string XRequest(string cName)
		{
			return HttpContext.Current == null ? "" : HttpContext.Current.Request[cName] ?? "";
		}

		public static string DbName()
		{
			return Settings.AppSettings.Settings["DbName"].Value;
		}

		// The program's settings, read from its .config file: once a request runs, System.Web answers
		// ConfigurationManager's own calls and finds no web configuration
		internal static readonly Configuration Settings = ConfigurationManager.OpenMappedExeConfiguration(
			new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile }, ConfigurationUserLevel.None);
	}

	// Reads what PK_DATA and Search write: pairs separated by Separator, each Base64-encoded as a whole
	// where DecodeBase64 is set, then split on Separatorb into name and value
	public class Spliter
	{
		private string _Text;
		private VContexts _Values = new VContexts();
		public char Separator = '|';
		public char Separatorb = '=';
		public bool DecodeBase64;

		public Spliter(string cText)
		{
			_Text = cText;
		}

		public void Split()
		{
			foreach (string cPart in _Text.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
			{
				string cPair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPart)) : cPart;
				int iAt = cPair.IndexOf(Separatorb);
				if (iAt > 0) _Values[cPair.Substring(0, iAt)] = cPair.Substring(iAt + 1);
			}
		}

		public string this[string cName]
		{
			get { return _Values[cName]; }
		}
	}

	public class ZZDefault
	{
		public string UID_CODE = "";
		public string ZZLiveBlock = "";
		public string ZZLOGON_ID = "";
		public StreamContext Trans;

		public string getDefault(string cColumn, string cCurrent)
		{
			return Trans.Scalar("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cColumn) ?? cCurrent;
		}
	}

	public class ZZSetting
	{
		public string ZZLOGON_ID = "";
		public StreamContext Trans;

		// The logon's own setting before the one for every logon (LOGON_ID '')
		public bool getBoolean(string cName, string cDefault)
		{
			string cValue = Trans.Scalar("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_NAME = @p0 AND LOGON_ID IN ('', @p1) ORDER BY LOGON_ID DESC", cName, ZZLOGON_ID);
			return (cValue ?? cDefault) == "YES";
		}
	}

	public class ZZDocsPermission
	{
		public string ZZLiveBlock = "";
		public StreamContext Trans;

		public bool AccessRight(string cUid, string cLogonId, string cRight)
		{
			return Trans.Scalar("SELECT 1 FROM ZZDOCSRIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", cUid, cLogonId, cRight) != null;
		}
	}

	// A logon with a data right on the table reads, changes and deletes only the rows whose ZSECURITY_RIGHT
	// is at most its SECURITY_RIGHT; a logon without one is not narrowed.
	public class ZZDataPermission
	{
		public string ZZLiveBlock = "";
		public string TABLE_NAME = "";
		public string ZZLOGON_ID = "";
		public StreamContext Trans;
		public VContexts ACCESS_AUTH = new VContexts();

		public void DataAccessRight()
		{
			ACCESS_AUTH = Trans.Rows("SELECT * FROM ZZDATARIGHT WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, TABLE_NAME).FirstOrDefault() ?? new VContexts();
		}

		public void AccessCondition(Condition oCondition)
		{
			if (ACCESS_AUTH.Count > 0) oCondition.LessThan("ZSECURITY_RIGHT", ACCESS_AUTH.getInteger("SECURITY_RIGHT") + 1);
		}

		public void UpdateCondition(Condition oCondition)
		{
			AccessCondition(oCondition);
		}

		public void DeleteCondition(Condition oCondition)
		{
			AccessCondition(oCondition);
		}
	}

	// Stand-in for sign-on, which is not rebuilt: the session of a live block is a stored ZZLIVE row.
	public class XLiveManagement
	{
		private static XLiveManagement _Instance = new XLiveManagement();
		public string DbName = "";

		public static XLiveManagement getInstance()
		{
			return _Instance;
		}

		public VContexts this[string cLiveBlock]
		{
			get
			{
				StreamContext oTrans = new StreamContext(DbName);
				try { return oTrans.Rows("SELECT * FROM ZZLIVE WHERE LIVE_BLOCK = @p0", cLiveBlock).FirstOrDefault() ?? new VContexts(); }
				finally { oTrans.Close(); }
			}
		}
	}

	// A stored query (ZZSQL: its table and ";"-separated columns) made ready as a ZZQLite
	public class ZZSQLStatement
	{
		public StreamContext Trans;
		public string UID_CODE = "";
		public string ZZLiveBlock = "";
		public int Restrict;
		public ZZQLite oZZQLite;

		public void Process(string cQueryCode)
		{
			VContexts oQuery = Trans.Rows("SELECT * FROM ZZSQL WHERE USQL_CODE = @p0", cQueryCode).First();
			oZZQLite = new ZZQLite(Trans, oQuery["TABLE_NAME"], oQuery["COLUMN_NAMES"].Split(';'), Restrict);
		}
	}

	public class ZZQLite
	{
		private StreamContext _Trans;
		private string _Table;
		private int _Restrict;
		private List<Condition> _Clauses = new List<Condition>();
		public List<AttributeMapping> AttributeMappings;
		public string SQLStatement = "";

		internal ZZQLite(StreamContext oTrans, string cTable, string[] cColumns, int iRestrict)
		{
			_Trans = oTrans;
			_Table = cTable;
			_Restrict = iRestrict;
			AttributeMappings = cColumns.Select(c => new AttributeMapping { TableName = cTable, ColumnName = c, Name = c }).ToList();
		}

		// cKind "" searches one column, "ZZLOOKUP_ANY_COLUMN" any column of a ";"-list; clauses are joined with AND
		public void AddXWhereClause(string cKind, string cColumns, string cText)
		{
			if (cColumns == "" || cText == "") return;
			Condition oClause = new Condition(AttributeMappings.Select(a => a.ColumnName).ToList());
			foreach (string cColumn in cKind == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new[] { cColumns }) oClause.NewCondition().Expression(cColumn, cText);
			_Clauses.Add(oClause);
		}

		public void Make()
		{
			List<object> oValues = new List<object>();
			string cWhere = string.Join(" AND ", _Clauses.Select(c => c.Make(oValues)).Where(c => c != ""));
			string cColumns = string.Join(", ", AttributeMappings.Select(a => a.ColumnName));
			SQLStatement = "SELECT " + cColumns + " FROM " + _Table + (cWhere == "" ? "" : " WHERE " + cWhere)
				+ " ORDER BY " + cColumns + " LIMIT @p" + oValues.Count;
			oValues.Add(_Restrict > 0 ? _Restrict : -1);
			_Trans.Parameters = oValues;
		}
	}

	// A list of rows, each with its columns and PK_DATA
	public class Wxf
	{
		public List<string> Columns = new List<string>();
		public List<VContexts> Rows = new List<VContexts>();
		private VContexts _Row;

		public void XDeclareStart()
		{
			Columns.Clear();
		}

		public void XDeclare(AttributeMapping oColumn)
		{
			Columns.Add(oColumn.Name);
		}

		public void XDeclareFinal() { }

		public void AddNew()
		{
			_Row = new VContexts();
		}

		public object this[string cName]
		{
			get { return _Row[cName]; }
			set { _Row[cName] = Convert.ToString(value); }
		}

		public string PK_DATA
		{
			get { return _Row["PK_DATA"]; }
			set { _Row["PK_DATA"] = value; }
		}

		public void Update()
		{
			Rows.Add(_Row);
		}
	}

	public class ZZCOLUMN
	{
		public StreamContext Trans;
		public bool PK_COLUMN_BIT;

		public void getDefault(string cTable, string cColumn)
		{
			PK_COLUMN_BIT = Trans.Keys(cTable).Contains(cColumn);
		}
	}

	public class ZZHDKeyLib
	{
		public StreamContext Trans;
	}
}
