/*
 * Drives one web panel for a CATRTBM record: it connects the view object UID02104AV, which holds
 * the entity, panel state and exceptions, to UID02104AM, which performs the retrieve, default,
 * update, insert, delete and user-defined operations. OnInit must run before Process, because
 * Process opens its StreamContext with the DbName that OnInit copies from the view. Process hands
 * the same transaction to UID02104AM and then calls base.Process. It rolls back only when an
 * exception is thrown and always closes the transaction. The Default, Update, AddNew and Delete
 * handlers commit only when the returned entity has no exceptions. Every handler passes the
 * returned exception list to the view. Render pulls values with getValue before writing markup.
 */
using System;
using System.Web;
using System.Web.UI;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
    public class UID02104AUI : BaseAction
    {
        /// <summary>
        /// This constant is the source tag passed to every ZZTrace call in this class.
        /// </summary>
        private const string ZFILE_NAME = "UID02104AC";

        private const string IXLELIN_EDITION = "MIN";

        //--- Standard Objects ---//

        private XEventArgs _XEventArgs = new XEventArgs();
        /// <summary>
        /// This object receives Trans and ZZLiveBlock in Process and ZZLOGON_ID in OnInit. Every
        /// data operation here goes through it.
        /// </summary>
        private UID02104AM _UID02104AM = new UID02104AM();
        private WebLookup objWebLookup = new WebLookup();
        private WebOption objWebOption = new WebOption();
        /// <summary>
        /// Only the ACTIVETAB branch of OnRetrieve touches this panel, by setting VIEW_STATUS from
        /// stored panel state.
        /// </summary>
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();

        //--- Web Properties ---//

        private ZZCaptions _Captions = new ZZCaptions();
        private UID02104AV _UID02104AV = new UID02104AV();

        public UID02104AUI()
        {
        }

        #region override OnRetrieve(string cDefined_Code)

        /// <summary>
        /// cDefined_Code chooses at most one preparation branch. Other codes, such as "NEXT" from
        /// OnDelete, skip all three branches and pass the current view entity to Retrieves
        /// unchanged, with UDEF_CODE set to that code.
        /// </summary>
        public override void OnRetrieve(string cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;

            // The CAT_CODE values set on this entity in PICKUP and ACTIVETAB are the key that
            // Retrieves receives.
            UID02104AE oUID02104AE = _UID02104AV.Entity;

            #region 1.LOOKUP

            if (cDefined_Code == "LOOKUP")
            {
                // There are three lookup cases. An empty web option searches CAT_CODE. A named
                // column is passed through unchanged. "ZZLOOKUP_ANY_COLUMN" is replaced by a list
                // of qualified columns.
                if (_UID02104AV.ZZWebOption != "")
                {
                    if (_UID02104AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02104AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02104AV.ZZWebOption;

                        // The lookup text and column are stored under panel key "UID02104A", so a
                        // later ACTIVETAB call can restore them.
                        _UID02104AV.ZZPanels["UID02104A", "lookup"] = _UID02104AV.ZZLookup;
                        _UID02104AV.ZZPanels["UID02104A", "column"] = _UID02104AV.ZZWebOption;
                    }
                    else
                    {
                        string cColumns = "";

                        // The list starts with a separator, so it becomes
                        // ";CATRTBM.CAT_CODE;CATRTBM.CAT_NAME01".
                        cColumns += ";" + "CATRTBM.CAT_CODE";
                        cColumns += ";" + "CATRTBM.CAT_NAME01";

                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02104AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cColumns;
                        
                        _UID02104AV.ZZPanels["UID02104A", "lookup"] = _UID02104AV.ZZLookup;
                        // Panel state keeps the marker rather than the expanded list, so ACTIVETAB
                        // restores ZZWebOption as "ZZLOOKUP_ANY_COLUMN".
                        _UID02104AV.ZZPanels["UID02104A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02104AV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "CAT_CODE";

                    _UID02104AV.ZZPanels["UID02104A", "lookup"] = _UID02104AV.ZZLookup;
                    _UID02104AV.ZZPanels["UID02104A", "column"] = "CAT_CODE";
                }
            }

            #endregion

            #region 2.PICKUP

            if (cDefined_Code == "PICKUP")
            {
                // ZZEventOpts is split into entries on '|' and into name and value on '=', with
                // DecodeBase64 set. Only the CAT_CODE entry is used.
                Spliter oSpliter = new Spliter(_UID02104AV.ZZEventOpts);
                oSpliter.Separator = '|';
                oSpliter.Separatorb = '=';
                oSpliter.DecodeBase64 = true;
                oSpliter.Split();

                oUID02104AE.CAT_CODE = oSpliter["CAT_CODE"];
            }

            #endregion

            #region 3.ACTIVETAB

            if (cDefined_Code == "ACTIVETAB")
            {
                // This restores lookup, column and stage from the values saved under "UID02104A".
                // The record key comes from the "XCAT_CODE" entry.
                _UID02104AV.ZZLookup = _UID02104AV.ZZPanels["UID02104A", "lookup"];
                _UID02104AV.ZZWebOption = _UID02104AV.ZZPanels["UID02104A", "column"];
                _UID02104AV.ZZEventStage = _UID02104AV.ZZPanels["UID02104A", "stage"];

                oWebWxfPanel.VIEW_STATUS = _UID02104AV.ZZPanels.getVContexts("UID02104A", "view_status");

                oUID02104AE.CAT_CODE = _UID02104AV.ZZPanels["UID02104A", "XCAT_CODE"];
            }

            #endregion

            // The ZZTrace calls here only log and do not change the result.
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");

            // The returned entity, not oUID02104AE, decides the outcome: its DATA_STATUS_CODE
            // controls the view update and its Exceptions go to the view.
            UID02104AE oTempUID02104AE = _UID02104AM.Retrieves(_XEventArgs, oUID02104AE);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oTempUID02104AE.DATA_STATUS_CODE);

            foreach (LogisticException oException in oTempUID02104AE.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oException.Name +" - "+ oException.Logistic +" - "+ oException.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oTempUID02104AE.Exceptions.Count);
            ZZTrace.Debug(ZFILE_NAME, oTempUID02104AE.CAT_CODE);


            // For LOOKUP and for every other code, the view entity and view status/stage are
            // replaced only when the result is "Verified". Otherwise the view keeps its previous
            // entity.
            if (cDefined_Code == "LOOKUP")
            {
                if (oTempUID02104AE.DATA_STATUS_CODE == "Verified")
                {
                    _UID02104AV.Entity = oTempUID02104AE;

                    _UID02104AV.ZZVIEW_STATUS_CODE = _UID02104AV.ZZEventStatus;
                    _UID02104AV.ZZVIEW_STAGEU_CODE = _UID02104AV.ZZEventStage;
                }
            }
            else
            {
                if (oTempUID02104AE.DATA_STATUS_CODE == "Verified")
                {
                    _UID02104AV.Entity = oTempUID02104AE;

                    _UID02104AV.ZZVIEW_STATUS_CODE = _UID02104AV.ZZEventStatus;
                    _UID02104AV.ZZVIEW_STAGEU_CODE = _UID02104AV.ZZEventStage;
                }
            }

            // The exceptions are assigned whether or not the record was verified, so messages from
            // a failed retrieve still reach the view.
            _UID02104AV.Exceptions = oTempUID02104AE.Exceptions;
        }

        #endregion

        #region override OnDefault()

        /// <summary>
        /// OnDefault() merupakan sebuah virtual method yang berasal dari BaseAction.
        /// </summary>
        public override void OnDefault()
        {
            // The transaction is committed only when there are no exceptions. Otherwise this
            // method neither commits nor rolls back, and Process then closes Trans in its finally
            // block.
            UID02104AE oTempUID02104AE = _UID02104AM.Default(_UID02104AV.Entity);

            if (oTempUID02104AE.Exceptions.Count == 0)
            {
                Trans.Commit();

                _UID02104AV.Entity = oTempUID02104AE;

                _UID02104AV.ZZVIEW_STATUS_CODE = _UID02104AV.ZZEventStatus;
                _UID02104AV.ZZVIEW_STAGEU_CODE = _UID02104AV.ZZEventStage;
            }

            _UID02104AV.Exceptions = oTempUID02104AE.Exceptions;
        }

        #endregion

        #region override OnUpdate()

        /// <summary>
        /// OnUpdate() merupakan sebuah virtual method yang berasal dari BaseAction.
        /// Di method ini Anda bisa mengimplementasikan logic pada saat
        /// dilakukan UPDATE data.
        /// </summary>
        public override void OnUpdate()
        {

            // The handling matches OnAddNew: trace, then commit and update the view only when the
            // Exceptions list is empty.
            UID02104AE oTempUID02104AE = _UID02104AM.Update(_UID02104AV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oTempUID02104AE.DATA_STATUS_CODE);

            foreach (LogisticException oException in oTempUID02104AE.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oException.Name + " - " + oException.Logistic + " - " + oException.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oTempUID02104AE.Exceptions.Count);

            if (oTempUID02104AE.Exceptions.Count == 0)
            {
                Trans.Commit();

                _UID02104AV.Entity = oTempUID02104AE;

                _UID02104AV.ZZVIEW_STATUS_CODE = _UID02104AV.ZZEventStatus;
                _UID02104AV.ZZVIEW_STAGEU_CODE = _UID02104AV.ZZEventStage;
            }

            _UID02104AV.Exceptions = oTempUID02104AE.Exceptions;
        }

        #endregion

        #region override OnAddNew()

        /// <summary>
        /// OnAddNew() merupakan sebuah virtual method yang berasal dari BaseAction.
        /// Di method ini Anda bisa mengimplementasikan logic pada saat
        /// dilakukan INSERT data.
        /// </summary>
        public override void OnAddNew()
        {
            // The record is committed and the view entity replaced only when AddNew returns no
            // exceptions.
            UID02104AE oTempUID02104AE = _UID02104AM.AddNew(_UID02104AV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oTempUID02104AE.DATA_STATUS_CODE);

            foreach (LogisticException oException in oTempUID02104AE.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oException.Name + " - " + oException.Logistic + " - " + oException.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oTempUID02104AE.Exceptions.Count);

            if (oTempUID02104AE.Exceptions.Count == 0)
            {
                Trans.Commit();

                _UID02104AV.Entity = oTempUID02104AE;

                _UID02104AV.ZZVIEW_STATUS_CODE = _UID02104AV.ZZEventStatus;
                _UID02104AV.ZZVIEW_STAGEU_CODE = _UID02104AV.ZZEventStage;
            }

            _UID02104AV.Exceptions = oTempUID02104AE.Exceptions;
        }

        #endregion

        #region override OnDelete()

        /// <summary>
        /// OnDelete() merupakan sebuah virtual method yang berasal dari BaseAction.
        /// Di method ini Anda bisa mengimplementasikan logic pada saat
        /// dilakukan DELETE data.
        /// </summary>
        public override void OnDelete()
        {
            // After a successful delete and commit, OnRetrieve("NEXT") runs with no preparation
            // branch, so Retrieves gets the view's current entity. That call sets the view's
            // exceptions, but the assignment at the end of this method overwrites them with the
            // delete's list.
            UID02104AE oTempUID02104AE = _UID02104AM.Delete(_UID02104AV.Entity);

            if (oTempUID02104AE.Exceptions.Count == 0)
            {
                Trans.Commit();

                OnRetrieve("NEXT");

                _UID02104AV.ZZVIEW_STATUS_CODE = _UID02104AV.ZZEventStatus;
                _UID02104AV.ZZVIEW_STAGEU_CODE = _UID02104AV.ZZEventStage;
            }

            _UID02104AV.Exceptions = oTempUID02104AE.Exceptions;
        }

        #endregion

        #region override OnUserDef(string cAction_Code, string cDefined_Code)

        /// <summary>
        /// OnUserDef(string cAction_Code, string cDefined_Code) 
        /// merupakan sebuah virtual method yang berasal dari BaseAction.
        /// Di method ini Anda bisa mengimplementasikan logic
        /// pada proses yang bersifat Mandatory/System.
        /// </summary>
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {
            // The event args carry the action, the defined code, the view's current status and the
            // sender "UID02104A". Unlike the other handlers, this one never calls Trans.Commit.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;

            _XEventArgs.STATUS_CODE = _UID02104AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02104A";


            UID02104AE oTempUID02104AE = _UID02104AM.UserDefine(_XEventArgs, _UID02104AV.Entity);

            if (oTempUID02104AE.Exceptions.Count == 0)
            {
                _UID02104AV.Entity = oTempUID02104AE;

                _UID02104AV.ZZVIEW_STATUS_CODE = _UID02104AV.ZZEventStatus;
                _UID02104AV.ZZVIEW_STAGEU_CODE = _UID02104AV.ZZEventStage;

                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);

            }

            _UID02104AV.Exceptions = oTempUID02104AE.Exceptions;
        }

        #endregion

        #region override Process()

        /// <summary>
        /// Process() merupakan sebuah virtual method yang berasal dari BaseAction.
        /// Di method ini Anda bisa mengimplementasikan alur atau logic pada saat
        /// self instance atau UI Action ini dieksekusi. Contohnya kita menyediakan
        /// Database Context.
        /// </summary>
        public override void Process()
        {
            try
            {
                // DbName comes from OnInit. UID02104AM gets this same Trans, so the handlers'
                // Trans.Commit covers the work UID02104AM performs.
                Trans = new StreamContext(this.DbName);
                Trans.Writeable = true;

                _UID02104AM.Trans = Trans;
                _UID02104AM.ZZLiveBlock = _UID02104AV.ZZLiveBlock;
                _UID02104AM.Initialize();

                base.Process();

                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException oException)
            {
                // A LogisticException is added to the view's exceptions so that it can be shown. A
                // failure during rollback is logged and swallowed.
                _UID02104AV.Exceptions.Add(oException);

                ZZTrace.Error(ZFILE_NAME, oException);

                try { Trans.RollBack(); }
                catch (Exception oRollEx) { ZZTrace.Error(ZFILE_NAME, oRollEx); }
            }
            catch (Exception oEx)
            {
                // Other exceptions are logged and rolled back but are not added to the view's
                // exceptions.
                ZZTrace.Error(ZFILE_NAME, oEx);

                try { Trans.RollBack(); }
                catch (Exception oRollEx) { ZZTrace.Error(ZFILE_NAME, oRollEx); }
            }
            finally
            {
                // The transaction is closed on every path, whether or not an exception was caught.
                Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        #endregion

        #region public override void OnInit(HttpContext objHttpContext)

        /// <summary>
        /// OnInit(HttpContext objHttpContext) merupakan sebuah method yang dibutuhkan
        /// untuk menginisialisasi UI Variable seperti ZZEventArgs, ZZVIEW_STATUS_CODE,
        /// Entity dan lainnya.
        /// </summary>
        public override void OnInit(HttpContext objHttpContext)
        {
            // The view is initialized first because DbName, ZZEventArgs, ZZVIEW_STATUS_CODE and
            // ZZLOGON_ID are read from it. setValue runs last, after those values are copied.
            _UID02104AV.OnInit(objHttpContext);

            base.DbName = _UID02104AV.DbName;
            base.ZZEventArgs = _UID02104AV.ZZEventArgs;

            base.ZZVIEW_STATUS_CODE = _UID02104AV.ZZVIEW_STATUS_CODE;
            
            _UID02104AM.ZZLOGON_ID = _UID02104AV.ZZLOGON_ID;
            _UID02104AV.setValue();

        }

        #endregion

        #region public override void Render(HtmlTextWriter objTextWriter)

        /// <summary>
        /// Render(HtmlTextWriter objTextWriter) merupakan method yang menampilkan
        /// Markup HTML. Disini Anda bisa memeberikan CSS Style, Java Script dan HTML
        /// </summary>
        /// <param name="objTextWriter"></param>
        public override void Render(HtmlTextWriter objTextWriter)
        {
            // getValue runs before Render so that the view renders its current values.
            _UID02104AV.getValue();
            _UID02104AV.Render(objTextWriter);
        }

        #endregion


    }
}
