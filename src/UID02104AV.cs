/*
 * Builds and renders one web data-entry screen: a form with a code box and a name box, extra
 * fields defined per user by ZZCDF rows, permission-gated security and audit captions, a hidden
 * field, a column lookup and a paged list grid, all hosted by a Window. OnInit must run first. It
 * reads request state from _STATUS_DATA, opens the one StreamContext (Trans) that every helper
 * shares, and creates and adds all controls. setValue copies the edit boxes into the entity and
 * getValue copies the entity back to the controls. Render builds the toolbar, turns the lookup
 * option and text into a grid filter, stores the view codes back into status data and renders the
 * window.
 */
using System;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Fields are created at construction, but Trans stays null and the panels, captions and form
	/// are only set up in OnInit, so Render needs OnInit to have run on the same instance.
	/// </summary>
	public class UID02104AV
	{
		#region "Deep Object Declaration"
		//*--- XML Control Files ---*/
		private const string	ZFILE_NAME = "UID02104AV";
		
		//*--- Making Status ---*/
		private const string	IXLELIN_EDITION = "MIN";
		
		//*--- Deep Object Declaration ---*/
		private XForm oXForm;
		/// <summary>
		/// Created once in OnInit from DbName and handed to the converter, permissions, tab,
		/// settings, lookup, dependency, toolbar and grid helpers, so they all work through the
		/// same context.
		/// </summary>
		private StreamContext	Trans;
		/// <summary>
		/// OnInit replaces this instance with the panels built from the tab definition for
		/// UID_CODE.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels();
		private XEventArgs	objXEventArgs = new XEventArgs();
		/// <summary>
		/// Its AccessRight result in OnInit decides whether the security and audit captions join
		/// the form.
		/// </summary>
		private ZZDocsPermission	_DocsPermission = new ZZDocsPermission();
		/// <summary>
		/// Request-scoped key/value store: OnInit loads it from the HTTP context and reads event,
		/// view and logon entries from it, and Render writes the view codes back into it.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus();
		/// <summary>
		/// Text holds the search value; Render filters the grid only when both this text and
		/// _WebOption.Text are non-empty.
		/// </summary>
		private WebLookup	_WebLookup = new WebLookup();
		/// <summary>
		/// Text names the column or columns to search; Render handles a value containing ';', the
		/// ZZLOOKUP_ANY_COLUMN key and a single column in different ways.
		/// </summary>
		private WebOption	_WebOption = new WebOption();
		private Window			oWindow = new Window();
		private WebBTNS			objWebBTNS = new WebBTNS();
		/// <summary>
		/// Paged list grid, 15 rows per page, configured in OnInit and then filtered and processed
		/// in Render.
		/// </summary>
		private WebCellsPanel		_WebCellsPanel = new WebCellsPanel();

		/// <summary>
		/// Captions for the security codes, shown only when OnInit's permission check passes;
		/// getValue fills them from the entity either way.
		/// </summary>
		private WebCaption objCATRTBM_USECURITY_CODE1 = new WebCaption();
		private WebCaption objCATRTBM_USECURITY_CODE2 = new WebCaption();
		private WebCaption objCATRTBM_USECURITY_CODE3 = new WebCaption();
		private WebCaption objCATRTBM_USECURITY_CODE4 = new WebCaption();
		private WebCaption objCATRTBM_USECURITY_CODE5 = new WebCaption();
		private WebCaption objCATRTBM_USECURITY_CODE6 = new WebCaption();
		private WebCaption objCATRTBM_UZADD_DATE = new WebCaption();
		private WebCaption objCATRTBM_UZADD_USER = new WebCaption();
		private WebCaption objCATRTBM_UZCHG_DATE = new WebCaption();
		private WebCaption objCATRTBM_UZCHG_USER = new WebCaption();
		private WebCaption objCATRTBM_USECURITY_RIGHT = new WebCaption();
		/// <summary>
		/// Filled in Render from the view stage code, not from the entity.
		/// </summary>
		private WebCaption objCATRTBM_USTAGE_CODE = new WebCaption();
		/// <summary>
		/// Hidden field added to the form whatever the permission result.
		/// </summary>
		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
		/// <summary>
		/// Carries the fixed screen identifier as its text and is added through AuthObject outside
		/// the permission check.
		/// </summary>
		private WebCaption objCATRTBM_XUID_CODE = new WebCaption();
		
		//*--- Usage Occasion ---*/
		private System.Collections.Generic.List<AComponent> _ZZCDFElect = new System.Collections.Generic.List<AComponent>();

		//*--- Collection Exception for Code Compiling Debugging ---*/
		public	System.Collections.Generic.List<LogisticException> Exceptions = new System.Collections.Generic.List<LogisticException>();

		//*--- Fields Variables Used Externally At Top Screen ----*/
		private string		_ATVT_CODE = "";
		/// <summary>
		/// Screen key for captions, tabs, dependencies, toolbars and panel values; OnInit assigns
		/// the same value again.
		/// </summary>
		private string		UID_CODE = "UID02104A";
		private string		_DbName = "";
		/// <summary>
		/// Used only through the DATA_STATUS_CODE property; the toolbars in Render take the
		/// entity's DATA_STATUS_CODE instead.
		/// </summary>
		private string		_DATA_STATUS_CODE = "NONE";

		//*--- Fields Variables Used Externally At Bottom Screen ----*/
		private string		_LOGON_LANG = "";
		/// <summary>
		/// Key into XLiveManagement for the session values LOGON_ID and LOGON_LANG; OnInit fills it
		/// from status data.
		/// </summary>
		private string		_ZZLiveBlock = "";
		private string		_ZZEventOpts = "";
		/// <summary>
		/// OnInit reads this from status data and Render writes it back, so it carries over between
		/// requests.
		/// </summary>
		private string		_ZZVIEW_STATUS_CODE = "";
		private string		_ZZVIEW_STAGEU_CODE = "";
		private string		_ZZEventStatus = "";
		private string		_ZZEventStage = "";
		private string		_ZZEventArgs = "";
		private string		_ZZLOGON_ID = "";

		//*--- Fields Variables for Used Internally ---*/
		private XConvert	_Convert = new XConvert();
		/// <summary>
		/// OnInit replaces this with a fresh instance and calls LoadCaption before any Caption
		/// lookup.
		/// </summary>
		private ZZCaptions	_Captions = new ZZCaptions();
		/// <summary>
		/// Record shown on the screen; the Entity property can swap it, so setValue, getValue and
		/// Render act on the current instance.
		/// </summary>
		private UID02104AE		_UID02104AEntity = new UID02104AE();
		private WebTextBox objCATRTBM_CAT_CODE = new WebTextBox();
		private WebTextBox objCATRTBM_CAT_NAME01 = new WebTextBox();
		#endregion
		
		#region "Constructors and Deconstructors"
		//*--- Constructor ---*/
		public UID02104AV()
		{
		}
		#endregion
		
		#region "Section of Entity's Values"
		/// <summary>
		/// Data Values : UI --> Entity
		/// </summary>
		public	void setValue()
		{
			// The code is taken from the text box first. When the IsPostBack entry is empty and
			// XRequest returns a non-empty lnk_CATRTBM_CAT_CODE, that value wins, e.g. a request
			// carrying 'A001' sets the code to 'A001' even if the box is blank.
			_UID02104AEntity.CAT_CODE = _Convert.ToString(objCATRTBM_CAT_CODE.Text);
			if (_STATUS_DATA["IsPostBack"] == "") 
			{
				if (ZZGeneral.XRequest("lnk_CATRTBM_CAT_CODE") != "") 
				{
					_UID02104AEntity.CAT_CODE = ZZGeneral.XRequest("lnk_CATRTBM_CAT_CODE");
				}
			}
			_UID02104AEntity.CAT_NAME01 = _Convert.ToString(objCATRTBM_CAT_NAME01.Text);
		}

		/// <summary>
		/// Data Values : Entity --> UI
		/// </summary>
		public	void getValue()
		{
			// Besides the text box, the code is also stored in the panel store under this screen's
			// XCAT_CODE key.
			objWebPanels[UID_CODE, "XCAT_CODE"] = _Convert.ToString(_UID02104AEntity.CAT_CODE) ;
			objCATRTBM_CAT_CODE.Text = _Convert.ToString(_UID02104AEntity.CAT_CODE) ;
			objCATRTBM_CAT_NAME01.Text = _Convert.ToString(_UID02104AEntity.CAT_NAME01) ;
			// The security and audit values are assigned without _Convert; only USECURITY_RIGHT
			// needs ToString to become text.
			objCATRTBM_USECURITY_CODE1.Text = _UID02104AEntity.USECURITY_CODE1 ;
			objCATRTBM_USECURITY_CODE2.Text = _UID02104AEntity.USECURITY_CODE2 ;
			objCATRTBM_USECURITY_CODE3.Text = _UID02104AEntity.USECURITY_CODE3 ;
			objCATRTBM_USECURITY_CODE4.Text = _UID02104AEntity.USECURITY_CODE4 ;
			objCATRTBM_USECURITY_CODE5.Text = _UID02104AEntity.USECURITY_CODE5 ;
			objCATRTBM_USECURITY_CODE6.Text = _UID02104AEntity.USECURITY_CODE6 ;
			objCATRTBM_USECURITY_RIGHT.Text = _UID02104AEntity.USECURITY_RIGHT.ToString() ;
			objCATRTBM_UZADD_DATE.Text = _UID02104AEntity.UZADD_DATE ;
			objCATRTBM_UZADD_USER.Text = _UID02104AEntity.UZADD_USER ;
			objCATRTBM_UZCHG_DATE.Text = _UID02104AEntity.UZCHG_DATE ;
			objCATRTBM_UZCHG_USER.Text = _UID02104AEntity.UZCHG_USER ;
		}
		#endregion
		
		#region "Section of Controls' Events"
		/// <summary>
		/// This function is for handling controls' Events.
		/// Execution sequence : second
		/// </summary>
		public void 	OnInit(HttpContext objHttpContext)
		{
			//*--- Get Parameter is xForm's Identity ---*/
			UID_CODE = "UID02104A";
			// DbName must be set before Trans is built below, because StreamContext takes it as
			// its argument.
			DbName = ZZGeneral.DbName();

			// Status data must be loaded from the context before any entry is read; the next two
			// writes record this screen and its query code.
			_STATUS_DATA.OnInit(objHttpContext);
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE ;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02104A" ;
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			
			// Event Status
			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			// Event Stage
			ZZEventStage = _STATUS_DATA["ZZEventStage"];
			// Event Arguments
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			Trans = new StreamContext(DbName);
			
			// For Debug
			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
			
			XLiveManagement LiveManagement = XLiveManagement.getInstance();
			LiveManagement.DbName = DbName;
			// LOGON_ID always comes from the live block. LOGON_LANG falls back to the live block
			// only when status data gave an empty value.
			ZZLOGON_ID = LiveManagement[ZZLiveBlock].getValue("LOGON_ID");
			if (LOGON_LANG == "") 
			{
				LOGON_LANG = LiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}
			
			_Convert.ZZLiveBlock = ZZLiveBlock;
			
			_Convert.Trans = Trans;
			
			//*--- For Caption & Permission ---*/
			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			_DocsPermission.Trans = Trans;
			
			//*--- For Tab ---*/
			dbTab	objdbTab = new dbTab();
			// The tab definition for this screen yields the panels that objWebPanels points to
			// from here on.
			objdbTab.UID_CODE = UID_CODE;
			objdbTab.Trans = Trans;
			objdbTab.Create();
			objWebPanels = objdbTab.Panels;
			oWindow.AddPanels(objWebPanels);
			
			oWindow.Trans	= Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;
			
			//*--- For Seting ---*/
			ZZSetting objZZSetting = new ZZSetting();
			objZZSetting.Trans = Trans;
			// Captions must be loaded here, before the option list and the controls below call
			// Caption.
			_Captions.LoadCaption();
			
			//*--- For Lookup ---*/
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";
			// The setting defaults to YES. In that case the any-column entry is listed first and
			// the option's STATUS_CODE and VIEW_STAGEU_CODE switch to HIDDEN; otherwise the status
			// stays VIEW.
			bool bZZLOOKUP_ANY_COLUMN = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN" , "YES") ;
			if (bZZLOOKUP_ANY_COLUMN) 
			{
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";
			}
			// Option keys are table.column strings that Render passes to AddXWhereClause as they
			// are.
			_WebOption.Add("CATRTBM.CAT_CODE", _Captions.Caption(UID_CODE, "lbl_CAT_CODE"));
			_WebOption.Add("CATRTBM.CAT_NAME01", _Captions.Caption(UID_CODE, "lbl_CAT_NAME01"));
			_WebLookup.UGET_CODE = "QDD02104A";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp(_WebLookup);
			
			XOption	objXOption = new XOption();
			objXOption.UID_CODE = UID_CODE;
			objXOption.Trans = Trans;
			
			XDepend objXDepend = new XDepend();
			objXDepend.UID_CODE = UID_CODE;
			objXDepend.Trans = Trans;

			ZZCDF	objZZCDF = new ZZCDF();
			objZZCDF.UID_CODE = UID_CODE;
			objZZCDF.Trans = Trans;
			// Make and Load Form
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;
			// Code box: 8 characters, required, with STATUS_CODE listing only ADDNEW, while the
			// name box below lists ADDNEW,UPDATE.
			objCATRTBM_CAT_CODE.Name = "Txt_CATRTBM_CAT_CODE" ;
			objCATRTBM_CAT_CODE.OnBlurEvents = "" ;
			objCATRTBM_CAT_CODE.Length = 8 ;
			objCATRTBM_CAT_CODE.Height = 0 ;
			objCATRTBM_CAT_CODE.Decimal_Point = 0 ;
			objCATRTBM_CAT_CODE.STATUS_CODE = "ADDNEW" ;
			objCATRTBM_CAT_CODE.Compulsory = true ;
			objCATRTBM_CAT_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_CAT_CODE") ;
			objCATRTBM_CAT_CODE.COLSPAN = 1 ;
			objCATRTBM_CAT_CODE.ROWSPAN = 1 ;
			objCATRTBM_CAT_CODE.Index = 102000 ;
			objCATRTBM_CAT_CODE.NEW_LINE = true ;
			objCATRTBM_CAT_CODE.NEW_CELL = true ;
			objCATRTBM_CAT_CODE.LINE_REVEAL = false ;
			oXForm.AddObject(objCATRTBM_CAT_CODE);
			objCATRTBM_CAT_NAME01.Name = "Txt_CATRTBM_CAT_NAME01" ;
			objCATRTBM_CAT_NAME01.OnBlurEvents = "" ;
			objCATRTBM_CAT_NAME01.Length = 40 ;
			objCATRTBM_CAT_NAME01.Height = 0 ;
			objCATRTBM_CAT_NAME01.Decimal_Point = 0 ;
			objCATRTBM_CAT_NAME01.STATUS_CODE = "ADDNEW,UPDATE" ;
			objCATRTBM_CAT_NAME01.Compulsory = true ;
			objCATRTBM_CAT_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_CAT_NAME01") ;
			objCATRTBM_CAT_NAME01.COLSPAN = 1 ;
			objCATRTBM_CAT_NAME01.ROWSPAN = 1 ;
			objCATRTBM_CAT_NAME01.Index = 103000 ;
			objCATRTBM_CAT_NAME01.NEW_LINE = true ;
			objCATRTBM_CAT_NAME01.NEW_CELL = true ;
			objCATRTBM_CAT_NAME01.LINE_REVEAL = false ;
			oXForm.AddObject(objCATRTBM_CAT_NAME01);

			// User Variant UI Object
			objZZCDF.Process();
			// Each extra-field row picks its control by CDF_TP_CODE: D gives a date box, L a check
			// box, N a float box, and any other value, empty included, a text box. For example,
			// type N with CDF_CODE 'X1' gives a WebFloatBox named Txt_CDF_X1.
			foreach (VContexts objCDF in objZZCDF.ZZCDFS) 
			{
				AComponent objWebControl;
				if (objCDF.getValue("CDF_TP_CODE") == "D") 
				{
					objWebControl = new WebDateBox();
				}
				else if (objCDF.getValue("CDF_TP_CODE") == "L") 
				{
					objWebControl = new WebCheckBox();
				}
				else if (objCDF.getValue("CDF_TP_CODE") == "N") 
				{
					objWebControl = new WebFloatBox();
				}
				else 
				{
					objWebControl = new WebTextBox();
				}
				objWebControl.Name = "Txt_CDF_" + objCDF.getValue("CDF_CODE") ;
				objWebControl.Length =  objCDF.getInteger("CDF_LENGTH") ;
				objWebControl.Height = 1 ;
				objWebControl.Decimal_Point = objCDF.getInteger("DECIMAL_POINT") ;
				objWebControl.STATUS_CODE = objCDF.getValue("STATUS_CODE") ;
				// Required exactly when the column is not nullable.
				objWebControl.Compulsory = !objCDF.getBoolean("COLUMN_NULLABLE") ;
				// A LABEL_ID gives a translated caption; without one the row's CDF_NAME01 is shown
				// as is.
				if (objCDF.getValue("LABEL_ID") != "") 
				{
					objWebControl.Caption = _Captions.Caption(UID_CODE , objCDF.getValue("LABEL_ID") );
				}
				else 
				{
					objWebControl.Caption = objCDF.getValue("CDF_NAME01") ;
				}
				objWebControl.COLSPAN = 1 ;
				objWebControl.ROWSPAN = 1 ;
				// ORDINAL supplies the index, unlike the fixed 102000 and 103000 of the built-in
				// boxes.
				objWebControl.Index = objCDF.getInteger("ORDINAL") ;
				objWebControl.NEW_LINE = true ;
				objWebControl.NEW_CELL = true ;
				objWebControl.LINE_REVEAL = false ;
				// Each extra control is both kept in _ZZCDFElect and added to the form.
				_ZZCDFElect.Add(objWebControl) ;
				oXForm.AddObject(objWebControl);
			}

			// User Security Install..
			if (_DocsPermission.AccessRight(UID_CODE , ZZLOGON_ID, "SECURITY_CODE")) 
			{
				// Reached only when AccessRight grants SECURITY_CODE for this screen and logon id.
				// These captions go through AuthObject, not AddObject, and NEW_LINE is set on
				// codes 1, 3 and 5, so each of those starts a line followed by the next code.
				objCATRTBM_USECURITY_CODE1.NEW_LINE = true ;
				objCATRTBM_USECURITY_CODE1.Name = "Txt_CATRTBM_USECURITY_CODE1" ;
				objCATRTBM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE , "lbl_USECURITY_CODE1" ) ;
				oXForm.AuthObject(objCATRTBM_USECURITY_CODE1);
				objCATRTBM_USECURITY_CODE2.Name = "Txt_CATRTBM_USECURITY_CODE2" ;
				objCATRTBM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE , "lbl_USECURITY_CODE2" ) ;
				oXForm.AuthObject(objCATRTBM_USECURITY_CODE2);
				objCATRTBM_USECURITY_CODE3.NEW_LINE = true ;
				objCATRTBM_USECURITY_CODE3.Name = "Txt_CATRTBM_USECURITY_CODE3" ;
				objCATRTBM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE , "lbl_USECURITY_CODE3" ) ;
				oXForm.AuthObject(objCATRTBM_USECURITY_CODE3);
				objCATRTBM_USECURITY_CODE4.Name = "Txt_CATRTBM_USECURITY_CODE4" ;
				objCATRTBM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE , "lbl_USECURITY_CODE4" ) ;
				oXForm.AuthObject(objCATRTBM_USECURITY_CODE4);
				objCATRTBM_USECURITY_CODE5.NEW_LINE = true ;
				objCATRTBM_USECURITY_CODE5.Name = "Txt_CATRTBM_USECURITY_CODE5" ;
				objCATRTBM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE , "lbl_USECURITY_CODE5" ) ;
				oXForm.AuthObject(objCATRTBM_USECURITY_CODE5);
				objCATRTBM_USECURITY_CODE6.Name = "Txt_CATRTBM_USECURITY_CODE6" ;
				objCATRTBM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE , "lbl_USECURITY_CODE6" ) ;
				oXForm.AuthObject(objCATRTBM_USECURITY_CODE6);
				objCATRTBM_USECURITY_RIGHT.NEW_LINE = true ;
				objCATRTBM_USECURITY_RIGHT.Name = "Txt_CATRTBM_USECURITY_RIGHT" ;
				objCATRTBM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE , "lbl_USECURITY_RIGHT" ) ;
				oXForm.AuthObject(objCATRTBM_USECURITY_RIGHT);
				// NEW_LINE false keeps the stage caption on the same line as the security right
				// caption.
				objCATRTBM_USTAGE_CODE.NEW_LINE = false ;
				objCATRTBM_USTAGE_CODE.Name = "Txt_CATRTBM_USTAGE_CODE" ;
				objCATRTBM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE , "lbl_USTAGE_CODE" ) ;
				oXForm.AuthObject(objCATRTBM_USTAGE_CODE);
				objCATRTBM_UZADD_DATE.NEW_LINE = true ;
				objCATRTBM_UZADD_DATE.Name = "Txt_CATRTBM_UZADD_DATE" ;
				objCATRTBM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE , "lbl_UZADD_DATE" ) ;
				oXForm.AuthObject(objCATRTBM_UZADD_DATE);
				objCATRTBM_UZADD_USER.Name = "Txt_CATRTBM_UZADD_USER" ;
				objCATRTBM_UZADD_USER.Caption = _Captions.Caption(UID_CODE , "lbl_UZADD_USER" ) ;
				oXForm.AuthObject(objCATRTBM_UZADD_USER);
				objCATRTBM_UZCHG_DATE.NEW_LINE = true ;
				objCATRTBM_UZCHG_DATE.Name = "Txt_CATRTBM_UZCHG_DATE" ;
				objCATRTBM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE , "lbl_UZCHG_DATE" ) ;
				oXForm.AuthObject(objCATRTBM_UZCHG_DATE);
				objCATRTBM_UZCHG_USER.Name = "Txt_CATRTBM_UZCHG_USER" ;
				objCATRTBM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE , "lbl_UZCHG_USER" ) ;
				oXForm.AuthObject(objCATRTBM_UZCHG_USER);
			}

			// Hidden Object for Optional
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE" ;
			// Index 102002 sits between the code box (102000) and the name box (103000), and the
			// HIDDEN status keeps it out of view.
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE , "lbl_UXDIR_CODE" ) ;
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true ;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true ;
			objDATA_VFS_UXDIR_CODE.Index = 102002 ;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN" ;
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);

			// Hidden Object for Used Security
			objCATRTBM_XUID_CODE.NEW_LINE = true ;
			objCATRTBM_XUID_CODE.Name = "Txt_CATRTBM_XUID_CODE" ;
			objCATRTBM_XUID_CODE.Caption = _Captions.Caption(UID_CODE , "lbl_XUID_CODE" ) ;
			// The text is the fixed screen identifier, independent of any entity value.
			objCATRTBM_XUID_CODE.Text = "UID02104A" ;
			oXForm.AuthObject(objCATRTBM_XUID_CODE);

			_Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			// Dependencies are processed and then attached to the form, after all of its controls
			// exist.
			objXDepend.Process();
			oXForm.AddXDepend(objXDepend.Depends) ;

			// The form goes to the window only after every control and dependency has been added
			// to it.
			oWindow.AddWebForm(oXForm);
			
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02104A";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
			_WebCellsPanel.PageSize = 15;
			// The grid's OnInit runs after its query, status and page size are set; WxfLook_Up is
			// set afterwards.
			_WebCellsPanel.OnInit(objHttpContext);
			_WebCellsPanel.WxfLook_Up = true;
			// USQL_CODE is read again after the grid's own OnInit, and the grid is added to the
			// window only when it is non-empty.
			if (_WebCellsPanel.USQL_CODE != "") 
			{
				oWindow.AddWxfPanel(_WebCellsPanel);
			}
			oWindow.DbName = DbName;
			// The window's OnInit runs last, once panels, lookup, form and grid have all been
			// added.
			oWindow.OnInit(objHttpContext);
		}

		/// <summary>
		/// This function is for Rendering View Contents.
		/// Execution sequence : third
		/// </summary>
		public	void Render(HtmlTextWriter objTextWriter)
		{
			//*--- Field의 Panel의 View 상태Control ---*/
			objWebPanels.setValue(UID_CODE, "view_status", _WebCellsPanel.VIEW_STATUS);
			// Panel values are written before the toolbar and grid are built, taking the view
			// status from the grid and the stage from ZZVIEW_STAGEU_CODE.
			objWebPanels[UID_CODE, "stage"] = ZZVIEW_STAGEU_CODE;

			//*--- Making Toolbars of BasicToolbar ---*/
			dbToolbar objdbToolbar = new dbToolbar();
			objdbToolbar.BTNS_CODE = "BASIC;";
			objdbToolbar.UID_CODE = UID_CODE;
			objdbToolbar.Trans = Trans;
			// The toolbar buttons depend on the entity's data status, so setting the entity before
			// Render changes the toolbar.
			objdbToolbar.DATA_STATUS_CODE = _UID02104AEntity.DATA_STATUS_CODE;
			objdbToolbar.Process();
			
            // objWebBTNS is replaced by the basic toolbar's button set, and that set is what
            // AddToolBar receives below.
            objWebBTNS = objdbToolbar.XWebBTNS;
            ZZBTNS objZZBTNS = new ZZBTNS();
            objZZBTNS.BTNS_CODE = "UID02104A_FUNS;Basic_VFS";
            objZZBTNS.UID_CODE = UID_CODE;
            objZZBTNS.BTN_CLASS_CODE = "FUNS";
            objZZBTNS.Trans = Trans;
            objZZBTNS.DATA_STATUS_CODE = _UID02104AEntity.DATA_STATUS_CODE;
            objZZBTNS.Process();
            if (objZZBTNS.BTNS != null) 
            {
            }
            
            ZZBTNS objZZBTNPrint = new ZZBTNS();
            objZZBTNPrint.BTNS_CODE = "ADVANCE;UID02104A";
            objZZBTNPrint.UID_CODE = UID_CODE;
            objZZBTNPrint.BTN_CLASS_CODE = "PRINT";
            objZZBTNPrint.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            objZZBTNPrint.Trans = Trans;
            objZZBTNPrint.DATA_STATUS_CODE = _UID02104AEntity.DATA_STATUS_CODE;
            objZZBTNPrint.Process();
            if (objZZBTNPrint.BTNS != null) 
            {
            }

            oWindow.AddToolBar(objWebBTNS);
			// Stage is default
			objCATRTBM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE ;

			//*--- Seting ---*/
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			// The view codes go back into status data so the next request's OnInit reads them
			// again.
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.Trans = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			// The grid receives the entity's primary key data as its pointer value.
			_WebCellsPanel.Pointer_Value = _UID02104AEntity.PK_DATA;
			
			// Optional & List
			if (_WebCellsPanel.USQL_CODE != "") 
			{
				// A filter is added only when both option and search text are set. Option
				// 'CATRTBM.CAT_NAME01' with text 'abc' gives AddXWhereClause("",
				// "CATRTBM.CAT_NAME01", "abc"); option 'ZZLOOKUP_ANY_COLUMN' expands to
				// ';CATRTBM.CAT_CODE;CATRTBM.CAT_NAME01'; an option already containing ';' is
				// passed as is under the any-column key.
				if (_WebOption.Text != "") 
				{
					if (_WebLookup.Text != "") 
					{
						// for ZZLOOKUP_ANY_COLUMN
						string	Any_Column_Options = "";
						Any_Column_Options += ";CATRTBM.CAT_CODE";
						Any_Column_Options += ";CATRTBM.CAT_NAME01";
						// Logs the chosen option text through ZZTrace.Error on every filtered
						// render.
						ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
						if (_WebOption.Text.IndexOf(";") >= 0) 
						{
							_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
						}
						else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN") 
						{
							_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", Any_Column_Options, _WebLookup.Text);
						}
						else 
						{
							_WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
						}
					}
				}
			}
			// The grid is processed after any filter is added, so the filter applies to this
			// render.
			_WebCellsPanel.Process();
			
			//*--- For Authority ---*/
			oWindow.WindowsStatus = _STATUS_DATA;

			//*--- For Print ---*/
			oWindow.UID_CODE = "UID02104A" ;
			// The window renders last, after status data, screen id, Trans and the Exceptions list
			// are assigned.
			oWindow.Template = "" ;
			oWindow.Trans	= Trans;
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
		}
		#endregion
		
		#region "Section of Variables' Value among Page Screen"
		//*---- Indirectional XEntity Member for External ----*/
		public UID02104AE	Entity
		{
			// Replacing the entity changes what setValue, getValue and the toolbar status in
			// Render work on.
			get
			{
				return	_UID02104AEntity;
			}
			set
			{
				_UID02104AEntity = value;
			}
		}
		
		//*---- Indirectional WebLookup Member for External ----*/
		public string ZZLookup
		{
			// Reads and writes the lookup text that Render uses as the search value.
			get
			{
				return _WebLookup.Text;
			}
			set
			{
				_WebLookup.Text = value;
			}
		}
		
		//*---- Indirectional WebOption Member for External ----*/
		public string ZZWebOption
		{
			// Reads and writes the option text that Render uses to choose the filter columns.
			get
			{
				return _WebOption.Text;
			}
			set
			{
				_WebOption.Text = value;
			}
		}
		/// <summary>
		/// OnInit overwrites any value set here before it runs with the tab-built panels.
		/// </summary>
		public WebPanels	ZZPanels
		{
			get
			{
				return objWebPanels;
			}
			set
			{
				objWebPanels = value;
			}
		}
		/// <summary>
		/// OnInit overwrites any earlier value with ZZGeneral.DbName() before creating Trans.
		/// </summary>
		public string	DbName
		{
			get
			{
				return _DbName;
			}
			set
			{
				_DbName = value;
			}
		}
		/// <summary>
		/// OnInit overwrites this from the ZZLiveBlock entry of status data.
		/// </summary>
		public string	ZZLiveBlock
		{
			get
			{
				return _ZZLiveBlock;
			}
			set
			{
				_ZZLiveBlock = value;
			}
		}
		/// <summary>
		/// OnInit sets this from the live block's LOGON_ID before the permission check uses it.
		/// </summary>
		public string ZZLOGON_ID
		{
			get
			{
				return _ZZLOGON_ID;
			}
			set
			{
				_ZZLOGON_ID = value;
			}
		}
		public string ZZEventOpts
		{
			get
			{
				return	_ZZEventOpts;
			}
			set
			{
				_ZZEventOpts = value;
			}
		}
		/// <summary>
		/// A value set after OnInit and before Render is what Render stores in status data and
		/// passes to the window and grid.
		/// </summary>
		public string ZZVIEW_STATUS_CODE
		{
			get
			{
				return	_ZZVIEW_STATUS_CODE;
			}
			set
			{
				_ZZVIEW_STATUS_CODE = value;
			}
		}
		public string ZZVIEW_STAGEU_CODE
		{
			get
			{
				return	_ZZVIEW_STAGEU_CODE;
			}
			set
			{
				_ZZVIEW_STAGEU_CODE = value;
			}
		}
		public string ZZEventStatus
		{
			get
			{
				return	_ZZEventStatus;
			}
			set
			{
				_ZZEventStatus = value;
			}
		}
		public string ZZEventStage
		{
			get
			{
				return	_ZZEventStage;
			}
			set
			{
				_ZZEventStage = value;
			}
		}
		public string ZZEventArgs
		{
			get
			{
				return	_ZZEventArgs;
			}
			set
			{
				_ZZEventArgs = value;
			}
		}
		/// <summary>
		/// OnInit sets this from status data, or from the live block when that is empty, and passes
		/// it to the window.
		/// </summary>
		public string	LOGON_LANG
		{
			get
			{
				return _LOGON_LANG;
			}
			set
			{
				_LOGON_LANG = value;
			}
		}
		public string ATVT_CODE {
			set {
				_ATVT_CODE = value;
			}
			get {
				return _ATVT_CODE;
			}
		}
		/// <summary>
		/// Separate from the entity's DATA_STATUS_CODE, which the toolbars read.
		/// </summary>
		public string DATA_STATUS_CODE {
			set {
				_DATA_STATUS_CODE = value;
			}
			get {
				return _DATA_STATUS_CODE;
			}
		}
		#endregion  Indirectional Members
	}
}
