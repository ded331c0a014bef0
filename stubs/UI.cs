// Stand-in for the framework's web controls (Ixlelin.Framework.UI), which are not here: only the members that
// the screen calls, rendered as one plain HTML form. Captions, toolbar buttons, user-defined fields and list
// queries are rows of the stand-in's own tables (ZZFRAMEWORK.sql).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	public class AComponent
	{
		public string Name = "";
		public string Text = "";
		public string Caption = "";
		public string STATUS_CODE = "";
		public int Length;
		public int Height;
		public int Decimal_Point;
		public int COLSPAN;
		public int ROWSPAN;
		public int Index;
		public bool Compulsory;
		public bool NEW_LINE;
		public bool NEW_CELL;
		public bool LINE_REVEAL;
		protected string Kind = "text";

		internal void OnInit(HttpContext objHttpContext)
		{
			Text = objHttpContext.Request[Name] ?? Text;
		}

		// Editable where STATUS_CODE lists the view status, read-only elsewhere
		internal virtual void Render(HtmlTextWriter objTextWriter, string cViewStatus)
		{
			bool bEditable = STATUS_CODE.Split(',').Contains(cViewStatus);
			string cInput = "<input type=\"" + Kind + "\" name=\"" + Name + "\""
				+ (Kind == "checkbox" ? " value=\"YES\"" + (Text == "" ? "" : " checked") : " value=\"" + HttpUtility.HtmlEncode(Text) + "\"")
				+ (Kind == "number" ? " step=\"any\"" : "") + (Length > 0 ? " maxlength=\"" + Length + "\"" : "")
				+ (bEditable ? "" : Kind == "checkbox" ? " onclick=\"return false\"" : " readonly") + ">";
			objTextWriter.Write(Kind == "hidden" ? cInput : (NEW_LINE ? "<br>" : "") + "<label>" + HttpUtility.HtmlEncode(Caption) + (Compulsory ? " *" : "") + " " + cInput + "</label> ");
		}
	}

	public class WebTextBox : AComponent
	{
		public string OnBlurEvents = "";
	}

	public class WebDateBox : AComponent
	{
		public WebDateBox() { Kind = "date"; }
	}

	public class WebCheckBox : AComponent
	{
		public WebCheckBox() { Kind = "checkbox"; }
	}

	public class WebFloatBox : AComponent
	{
		public WebFloatBox() { Kind = "number"; }
	}

	public class WebHideBox : AComponent
	{
		public WebHideBox() { Kind = "hidden"; }
	}

	// Shows its text; nothing to post
	public class WebCaption : AComponent
	{
		internal override void Render(HtmlTextWriter objTextWriter, string cViewStatus)
		{
			objTextWriter.Write((NEW_LINE ? "<br>" : "") + "<label>" + HttpUtility.HtmlEncode(Caption) + " <span id=\"" + Name + "\">" + HttpUtility.HtmlEncode(Text) + "</span></label> ");
		}
	}

	public class XForm
	{
		public string UID_CODE = "";
		public string DbName = "";
		internal List<AComponent> Objects = new List<AComponent>();
		internal List<AComponent> AuthObjects = new List<AComponent>();

		public void AddObject(AComponent oComponent)
		{
			Objects.Add(oComponent);
		}

		public void AuthObject(AComponent oComponent)
		{
			AuthObjects.Add(oComponent);
		}

		public void AddXDepend(List<VContexts> oDepends) { }
	}

	// No field of this screen depends on another: nothing to load
	public class XDepend
	{
		public string UID_CODE = "";
		public StreamContext Trans;
		public List<VContexts> Depends = new List<VContexts>();

		public void Process() { }
	}

	public class XOption
	{
		public string UID_CODE = "";
		public StreamContext Trans;
	}

	// The screen's user-defined fields, rows of ZZCDF
	public class ZZCDF
	{
		public string UID_CODE = "";
		public StreamContext Trans;
		public List<VContexts> ZZCDFS = new List<VContexts>();

		public void Process()
		{
			ZZCDFS = Trans.Rows("SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
		}
	}

	public class ZZCaptions
	{
		public string DbName = "";
		private VContexts _Captions = new VContexts();

		public void LoadCaption()
		{
			StreamContext oTrans = new StreamContext(DbName);
			foreach (VContexts oRow in oTrans.Rows("SELECT UID_CODE || '.' || LABEL_ID AS ID, CAPTION FROM ZZCAPTION")) _Captions[oRow["ID"]] = oRow["CAPTION"];
			oTrans.Close();
		}

		public string Caption(string cUid, string cLabel)
		{
			string cCaption = _Captions[cUid + "." + cLabel];
			return cCaption == "" ? cLabel : cCaption;
		}
	}

	// The page's status values, posted back by the page as hidden fields
	public class XStatus : VContexts
	{
		private static readonly string[] NAMES = { "ZZLiveBlock", "LOGON_LANG", "ZZEventOpts", "ZZEventStatus", "ZZEventStage", "ZZEventArgs", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "IsPostBack" };

		public void OnInit(HttpContext objHttpContext)
		{
			foreach (string cName in NAMES) this[cName] = objHttpContext.Request[cName] ?? "";
		}
	}

	// Values kept in memory from one request to the next
	public class WebPanels
	{
		private static Dictionary<string, object> _Values = new Dictionary<string, object>();

		public string this[string cUid, string cKey]
		{
			get { object oValue; return _Values.TryGetValue(cUid + "." + cKey, out oValue) ? oValue as string ?? "" : ""; }
			set { _Values[cUid + "." + cKey] = value; }
		}

		public void setValue(string cUid, string cKey, VContexts oValue)
		{
			_Values[cUid + "." + cKey] = oValue;
		}

		public VContexts getVContexts(string cUid, string cKey)
		{
			object oValue;
			return _Values.TryGetValue(cUid + "." + cKey, out oValue) ? oValue as VContexts ?? new VContexts() : new VContexts();
		}
	}

	public class dbTab
	{
		public string UID_CODE = "";
		public StreamContext Trans;
		public WebPanels Panels;

		public void Create()
		{
			Panels = new WebPanels();
		}
	}

	// The column chooser: a select, or a hidden field where STATUS_CODE is HIDDEN
	public class WebOption
	{
		public string Name = "";
		public string Text = "";
		public string STATUS_CODE = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		internal List<string[]> Options = new List<string[]>();

		public void Add(string cValue, string cCaption)
		{
			Options.Add(new[] { cValue, cCaption });
		}
	}

	// The search text, posted as Txt_Quick_Value
	public class WebLookup
	{
		public string Text = "";
		public string UGET_CODE = "";
		public string DbName = "";
		public StreamContext Trans;
		public WebOption XWebOption;
	}

	// The rows of query USQL_CODE, PageSize to a page; the row whose key is Pointer_Value is marked and a
	// click on a row picks its record (PICKUP, its key in ZZEventOpts)
	public class WebCellsPanel
	{
		public string ZZMUKI_EDITION = "";
		public string Name = "";
		public string UID_CODE = "";
		public string USQL_CODE = "";
		public string STATUS_CODE = "";
		public string DbName = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public string ZZEventArgs = "";
		public string Pointer_Value = "";
		public bool IsRender;
		public bool WxfLook_Up;
		public int PageSize;
		public StreamContext Trans;
		public VContexts VIEW_STATUS = new VContexts();
		private int _Page;
		private List<string[]> _Clauses = new List<string[]>();
		private Wxf _Wxf = new Wxf();

		public void OnInit(HttpContext objHttpContext)
		{
			int.TryParse(objHttpContext.Request[Name + "_PAGE"], out _Page);
			_Page = Math.Max(_Page, 1);
		}

		public void AddXWhereClause(string cKind, string cColumns, string cText)
		{
			_Clauses.Add(new[] { cKind, cColumns, cText });
		}

		public void Process()
		{
			ZZSQLStatement oStatement = new ZZSQLStatement { Trans = Trans, UID_CODE = UID_CODE, Restrict = _Page * PageSize + 1 };
			oStatement.Process(USQL_CODE);
			ZZQLite oQLite = oStatement.oZZQLite;
			foreach (string[] cClause in _Clauses) oQLite.AddXWhereClause(cClause[0], cClause[1], cClause[2]);
			oQLite.Make();
			QueryRows oRows = new QueryRows(Trans) { CommandText = oQLite.SQLStatement };
			oRows.Open();
			List<string> oKeys = Trans.Keys(oQLite.AttributeMappings[0].TableName);
			_Wxf.XDeclareStart();
			oQLite.AttributeMappings.ForEach(_Wxf.XDeclare);
			for (; !oRows.EOF; oRows.MoveNext())
			{
				_Wxf.AddNew();
				List<string> oKey = new List<string>();
				for (int i = 0; i < oQLite.AttributeMappings.Count; i++)
				{
					AttributeMapping oColumn = oQLite.AttributeMappings[i];
					_Wxf[oColumn.Name] = oRows[i];
					if (oKeys.Contains(oColumn.ColumnName)) oKey.Add(ZZGeneral.Base64Encoder(oColumn.ColumnName + "=" + oRows[i]));
				}
				_Wxf.PK_DATA = string.Join("|", oKey);
				_Wxf.Update();
			}
			oRows.Close();
		}

		internal void Render(HtmlTextWriter objTextWriter)
		{
			if (!IsRender) return;
			objTextWriter.Write("<table id=\"" + Name + "\"><tr><th>" + string.Join("</th><th>", _Wxf.Columns) + "</th></tr>");
			foreach (VContexts oRow in _Wxf.Rows.Skip((_Page - 1) * PageSize).Take(PageSize))
			{
				objTextWriter.Write("<tr" + (oRow["PK_DATA"] == Pointer_Value ? " class=\"ZZPointer\" style=\"font-weight:bold\"" : "")
					+ " onclick=\"ZZPost('RETRIEVE;PICKUP','VIEW','" + oRow["PK_DATA"] + "')\"><td>"
					+ string.Join("</td><td>", _Wxf.Columns.Select(c => HttpUtility.HtmlEncode(oRow[c]))) + "</td></tr>");
			}
			objTextWriter.Write("</table><input type=\"hidden\" name=\"" + Name + "_PAGE\" value=\"" + _Page + "\">");
			if (_Page > 1) objTextWriter.Write(PageButton(_Page - 1, "&lt;"));
			if (_Wxf.Rows.Count > _Page * PageSize) objTextWriter.Write(PageButton(_Page + 1, "&gt;"));
		}

		private string PageButton(int iPage, string cCaption)
		{
			return "<button type=\"button\" onclick=\"this.form." + Name + "_PAGE.value=" + iPage + ";ZZPost('','','')\">" + cCaption + "</button>";
		}
	}

	// Toolbar buttons, rows of ZZBTN: each posts its EVENT_ARGS with the view status that follows
	// (EVENT_STATUS) and shows where SHOW_STATUS lists the view status
	public class WebBTNS : List<VContexts> { }

	public class ZZBTNS
	{
		public string BTNS_CODE = "";
		public string UID_CODE = "";
		public string BTN_CLASS_CODE = "";
		public string DATA_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public StreamContext Trans;
		// null when none are defined
		public WebBTNS BTNS;

		public void Process()
		{
			WebBTNS oButtons = new WebBTNS();
			foreach (string cCode in BTNS_CODE.Split(';')) oButtons.AddRange(Trans.Rows("SELECT * FROM ZZBTN WHERE BTNS_CODE = @p0 ORDER BY ORDINAL", cCode));
			BTNS = oButtons.Count > 0 ? oButtons : null;
		}
	}

	public class dbToolbar : ZZBTNS
	{
		public WebBTNS XWebBTNS
		{
			get { return BTNS ?? new WebBTNS(); }
		}
	}

	// Puts the screen on one HTML form, with the status values as hidden fields, and shows the exceptions
	public class Window
	{
		public StreamContext Trans;
		public string DbName = "";
		public string ZZLiveBlock = "";
		public string LOGON_LANG = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public string UID_CODE = "";
		public string Template = "";
		public XStatus WindowsStatus = new XStatus();
		public List<LogisticException> Exceptions = new List<LogisticException>();
		private WebPanels _Panels;
		private WebLookup _Lookup;
		private XForm _Form;
		private WebCellsPanel _WxfPanel;
		private WebBTNS _Buttons = new WebBTNS();

		public void AddPanels(WebPanels oPanels) { _Panels = oPanels; }
		public void AddLookUp(WebLookup oLookup) { _Lookup = oLookup; }
		public void AddWebForm(XForm oForm) { _Form = oForm; }
		public void AddWxfPanel(WebCellsPanel oPanel) { _WxfPanel = oPanel; }
		public void AddToolBar(WebBTNS oButtons) { _Buttons = oButtons; }

		// The controls, the lookup text and the column chooser take their posted values
		public void OnInit(HttpContext objHttpContext)
		{
			foreach (AComponent oComponent in _Form.Objects.Concat(_Form.AuthObjects)) oComponent.OnInit(objHttpContext);
			_Lookup.Text = objHttpContext.Request["Txt_Quick_Value"] ?? _Lookup.Text;
			_Lookup.XWebOption.Text = objHttpContext.Request[_Lookup.XWebOption.Name] ?? _Lookup.XWebOption.Text;
		}

		public void Render(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + UID_CODE + "</title></head><body><form method=\"post\" action=\"?\">"
				+ "<script>function ZZPost(a,s,o){var f=document.forms[0];f.ZZEventArgs.value=a;f.ZZEventStatus.value=s;f.ZZEventOpts.value=o;f.submit();}</script>");
			WindowsStatus["IsPostBack"] = "YES";
			foreach (KeyValuePair<string, string> oStatus in WindowsStatus) Hidden(objTextWriter, oStatus.Key, oStatus.Key.StartsWith("ZZEvent") ? "" : oStatus.Value);
			foreach (LogisticException oException in Exceptions) objTextWriter.Write("<p class=\"ZZException\">" + HttpUtility.HtmlEncode(oException.Message) + "</p>");
			foreach (VContexts oButton in _Buttons.Where(b => b["SHOW_STATUS"].Split(',').Contains(VIEW_STATUS_CODE)))
			{
				objTextWriter.Write("<button type=\"button\" onclick=\"ZZPost('" + oButton["EVENT_ARGS"] + "','" + oButton["EVENT_STATUS"] + "','')\">" + HttpUtility.HtmlEncode(oButton["CAPTION"]) + "</button>");
			}
			WebOption oOption = _Lookup.XWebOption;
			if (oOption.STATUS_CODE == "HIDDEN")
			{
				Hidden(objTextWriter, oOption.Name, oOption.Text == "" ? oOption.Options[0][0] : oOption.Text);
			}
			else
			{
				objTextWriter.Write("<select name=\"" + oOption.Name + "\">" + string.Concat(oOption.Options.Select(o => "<option value=\"" + o[0] + "\"" + (o[0] == oOption.Text ? " selected" : "") + ">" + HttpUtility.HtmlEncode(o[1]) + "</option>")) + "</select>");
			}
			objTextWriter.Write("<input name=\"Txt_Quick_Value\" value=\"" + HttpUtility.HtmlEncode(_Lookup.Text) + "\"><button type=\"button\" onclick=\"ZZPost('RETRIEVE;LOOKUP','VIEW','')\">Lookup</button>");
			foreach (AComponent oComponent in _Form.Objects.OrderBy(c => c.Index).Concat(_Form.AuthObjects)) oComponent.Render(objTextWriter, VIEW_STATUS_CODE);
			if (_WxfPanel != null) _WxfPanel.Render(objTextWriter);
			objTextWriter.Write("</form></body></html>");
		}

		private static void Hidden(HtmlTextWriter objTextWriter, string cName, string cValue)
		{
			objTextWriter.Write("<input type=\"hidden\" name=\"" + cName + "\" value=\"" + HttpUtility.HtmlEncode(cValue) + "\">");
		}
	}
}
