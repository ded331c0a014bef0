/*
 * Runs the add, update, delete and browse operations of a screen for the CATRTBM table, whose rows
 * are keyed by CAT_CODE and carry the name CAT_NAME01. Initialize must run after the host sets
 * ZZLiveBlock, Trans and ZZLOGON_ID, because it copies them into the default, conversion,
 * permission and setting helpers that the other methods use. Each operation first checks a
 * document right for UID02104A, then validates input or builds criteria and reads or writes
 * CATRTBMEntity rows through the shared Trans. Permission and data problems are reported by adding
 * LogisticException entries to the entity's Exceptions list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Entity;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Every public method takes the screen entity, fills or annotates it and returns that same
	/// instance, so callers check its Exceptions list to learn whether the operation went through.
	/// </summary>
	public class UID02104AM : BLogic
	{
		private const string ZFILE_NAME = "UID02104AM";
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Update and Delete rebuild both of these at the start of each call, and Retrieves
		/// rebuilds objCondition, so no criteria carry over from one call to the next.
		/// </summary>
		private CriteriaRetrieve objRetrieveEntity;
		private Condition objCondition;
		private ZZDefault objDefault = new ZZDefault();
		private ZZDataPermission _DataPermission = new ZZDataPermission();
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		private ZZSetting _Setting = new ZZSetting();
		private XConvert _Convert = new XConvert();

		public UID02104AM()
		{
			// The screen code is fixed here, while the transaction, live block and user are wired
			// in only by Initialize.
			objDefault.UID_CODE = "UID02104A";
		}

		public void Initialize()
		{
			objDefault.ZZLiveBlock = this.ZZLiveBlock;
			objDefault.Trans = this.Trans;
			objDefault.ZZLOGON_ID = this.ZZLOGON_ID;
			_Convert.ZZLiveBlock = this.ZZLiveBlock;
			_Convert.Trans = this.Trans;
			_DataPermission.ZZLiveBlock = this.ZZLiveBlock;
			_DataPermission.Trans = this.Trans;
			_DataPermission.TABLE_NAME = "CATRTBM";
			_DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
			// DataAccessRight runs only after the table name, transaction and logon are set;
			// AddNew repeats the same pair of calls before it reads ACCESS_AUTH.
			_DataPermission.DataAccessRight();
			_DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
			_DocsPermission.Trans = this.Trans;
			_Setting.ZZLOGON_ID = this.ZZLOGON_ID;
			_Setting.Trans = this.Trans;
		}

			// VerifyEntity

		public UID02104AE Verify(UID02104AE _Entity)
		{
			// Trims CAT_CODE in place so the key used by AddNew and Update has no surrounding
			// spaces; a code made only of spaces becomes empty and is reported as DataMiss.
			// CAT_NAME01 is checked but not trimmed.
			_Entity.CAT_CODE = _Entity.CAT_CODE.Trim();
			if(Util.IsNullOrEmpty(_Entity.CAT_CODE)) _Entity.Exceptions.Add(new LogisticException("CAT_CODE", "DataMiss", ""));
			if(Util.IsNullOrEmpty(_Entity.CAT_NAME01)) _Entity.Exceptions.Add(new LogisticException("CAT_NAME01", "DataMiss", ""));
			return _Entity;
		}

		/// <summary>
		/// Validates each entity in input order and returns a new list holding the same instances;
		/// an empty input yields an empty list.
		/// </summary>
		public List<UID02104AE> Verify(List<UID02104AE> _Entitys)
		{
			List<UID02104AE> objRet = new List<UID02104AE>();
			foreach(UID02104AE _UID02104AE in _Entitys)
			{
				objRet.Add(this.Verify(_UID02104AE));
			}
			return objRet;
		}

		// DefaultEntity

		public UID02104AE Default(UID02104AE _Entity)
		{
			// Each field is passed to getDefault together with its current value, and the returned
			// value replaces it.
			_Entity.CAT_CODE = objDefault.getDefault("CAT_CODE", _Entity.CAT_CODE);
			_Entity.CAT_NAME01 = objDefault.getDefault("CAT_NAME01", _Entity.CAT_NAME01);
			return _Entity;
		}

		public List<UID02104AE> Default(List<UID02104AE> _Entitys)
		{
			List<UID02104AE> objRet = new List<UID02104AE>();
			foreach(UID02104AE _UID02104AE in _Entitys)
			{
				objRet.Add(this.Default(_UID02104AE));
			}
			return objRet;
		}

		// SearchEntity

		public UID02104AE Search(XEventArgs objEventArgs, UID02104AE _Entity)
		{
			// CHECK AccessRight
			if(!_DocsPermission.AccessRight("UID02104A", ZZLOGON_ID, "ACCESS"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02104A", "NotAccessRight", ""));
				return _Entity;
			}
		    ZZSQLStatement oZZSQLStatement = new ZZSQLStatement();
		    oZZSQLStatement.Trans = this.Trans;
		    oZZSQLStatement.UID_CODE = "UID02104A";
		    oZZSQLStatement.ZZLiveBlock = this.ZZLiveBlock;
		    // Fetches up to Top+1 rows, so with Top 20 the query returns at most 21 rows.
		    oZZSQLStatement.Restrict = objEventArgs.Top+1; // PAGE_ROW_CNT count
		    oZZSQLStatement.Process("QID02104A");
		    ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;
			// The three filter pairs T1/V1 to T3/V3 from the event data are added as extra where
			// clauses before Make builds the final SQL text.
			oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
			oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
			oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
			oZZQLite.Make();
		    QueryRows oQueryRows = new QueryRows(Trans);
		    oQueryRows.CommandText = oZZQLite.SQLStatement;
			oQueryRows.Top = objEventArgs.Top+1;
			oQueryRows.Open();
			Wxf oWxf = new Wxf();
			// All column declarations must be finished between XDeclareStart and XDeclareFinal
			// before any row is added, and they follow the order of AttributeMappings.
			oWxf.XDeclareStart();
			foreach (AttributeMapping oColumn in oZZQLite.AttributeMappings)
			{
				oWxf.XDeclare(oColumn);
			}
			oWxf.XDeclareFinal();

			ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
			objZZCOLUMN.Trans = Trans;
	        while (!oQueryRows.EOF)
	        {
				string strPK = "";
				oWxf.AddNew();
				int intIndex = 0;
				// Values are read by position, so the query's select list must line up with the
				// order of AttributeMappings.
				foreach (AttributeMapping oColumn in oZZQLite.AttributeMappings)
				{
					object oValue = oQueryRows[intIndex];
					oWxf[oColumn.Name] = oValue;
					objZZCOLUMN.getDefault(oColumn.TableName, oColumn.ColumnName);
					if(objZZCOLUMN.PK_COLUMN_BIT)
					{
						if(strPK != "") strPK += "|";
						// Key columns add Base64-encoded name=value pairs joined with '|'. For a
						// row keyed by CAT_CODE A01, PK_DATA holds the encoding of "CAT_CODE=A01",
						// and a second key column would append '|' plus its own encoded pair. A
						// row with no key columns gets an empty string.
						strPK += ZZGeneral.Base64Encoder(oColumn.ColumnName + "=" + oValue);
					}
					intIndex++;
				}
				oWxf.PK_DATA = strPK;
				oWxf.Update();
		        oQueryRows.MoveNext();
	        }
			oQueryRows.Close();
			_Entity.Wxf = oWxf;
			return _Entity;
		}

		public UID02104AE Retrieves(XEventArgs objEventArgs, UID02104AE _Entity)
		{
			// CHECK AccessRight
			if(!_DocsPermission.AccessRight("UID02104A", ZZLOGON_ID, "ACCESS"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02104A", "NotAccessRight", ""));
				return _Entity;
			}
			List<UID02104AE> _UID02104AEs = new List<UID02104AE>();

			CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(CATRTBMEntity));
			objRetrieveEntity.Top = objEventArgs.Top;
			objCondition = objRetrieveEntity.NewCondition();
			// The ZZOrderByAsc setting, read with "YES" as its second argument, gives the natural
			// sort direction. Every branch below orders by CAT_CODE relative to it, and LAST and
			// PREV reverse it.
			bool isORDER_BY_ASC = _Setting.getBoolean("ZZOrderByAsc", "YES");
			switch (objEventArgs.UDEF_CODE)
			{
				case "FIRST":
					// ORDER BY Replace with Condition
					objRetrieveEntity.OrderBy("CAT_CODE", isORDER_BY_ASC);
					break;
				case "LAST" :
					// ORDER BY Replace with Condition
					objRetrieveEntity.OrderBy("CAT_CODE", !isORDER_BY_ASC);
					break;
				case "NEXT":
					// A non-empty P_DATA replaces CAT_CODE as the starting key. With ascending
					// order and a current key of B02, the condition CAT_CODE > B02 sorted
					// ascending makes the first returned row the next record.
					if(_Entity.P_DATA == "")
					{
						if(isORDER_BY_ASC)
						{
							objCondition.GreaterThan("CAT_CODE", _Entity.CAT_CODE);
						}
						else
						{
							objCondition.LessThan("CAT_CODE", _Entity.CAT_CODE);
						}
					}
					else
					{
						if(isORDER_BY_ASC)
						{
							objCondition.GreaterThan("CAT_CODE", _Entity.P_DATA);
						}
						else
						{
							objCondition.LessThan("CAT_CODE", _Entity.P_DATA);
						}
					}
					objRetrieveEntity.OrderBy("CAT_CODE", isORDER_BY_ASC);
					break;
				case "PREV":
					// Looks for keys before the current one and sorts in reverse, so the first row
					// returned is the nearest preceding record. With ascending order and key B02
					// this becomes CAT_CODE < B02 sorted descending.
					if(isORDER_BY_ASC)
					{
						objCondition.LessThan("CAT_CODE", _Entity.CAT_CODE);
					}
					else
					{
						objCondition.GreaterThan("CAT_CODE", _Entity.CAT_CODE);
					}
					objRetrieveEntity.OrderBy("CAT_CODE", !isORDER_BY_ASC);
					break;
				case "CANCEL" :
					objRetrieveEntity.OrderBy("CAT_CODE", isORDER_BY_ASC);
					break;
				case "LOOKUP":
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
					string strLOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
					string strLOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];

					// LOOKUP_COLUMN_NAME can list several columns separated by ';'. A ';' is
					// appended before splitting, so "CAT_CODE;CAT_NAME01" splits into CAT_CODE,
					// CAT_NAME01 and a trailing empty entry, and each entry is passed to the loop
					// below.
					strLOOKUP_COLUMN_NAME = strLOOKUP_COLUMN_NAME + ";";
					char[] _Seperators = { ';' }; 
					string[] strColumns = strLOOKUP_COLUMN_NAME.Split(_Seperators);
					for(int strColumns_i = 0; strColumns_i < strColumns.Length; strColumns_i++)
					{
						string strColumn = strColumns[strColumns_i];
						// When the event data holds more than one entry, each column's expression
						// goes into a new sub-condition of objCondition; otherwise it is added to
						// objCondition directly. The same LOOKUP_DATA value is used for every
						// column.
						if(objEventArgs.Data.Count > 1)
						{
							Condition condition = objCondition.NewCondition();
							condition.Expression(strColumn, strLOOKUP_DATA);
						}
						else
						{
							objCondition.Expression(strColumn, strLOOKUP_DATA);
						}
					}
					objRetrieveEntity.OrderBy("CAT_CODE", isORDER_BY_ASC);
					break;
				case "ACTIVETAB" :
					// An empty CAT_CODE adds no key filter, so the first record in sort order is
					// returned.
					if(_Entity.CAT_CODE != "") objCondition.Equals("CAT_CODE", _Entity.CAT_CODE);
					objRetrieveEntity.OrderBy("CAT_CODE", isORDER_BY_ASC);
					break;
				default:
					if(_Entity.CAT_CODE != "") objCondition.Equals("CAT_CODE", _Entity.CAT_CODE);
					objRetrieveEntity.OrderBy("CAT_CODE", isORDER_BY_ASC);
					break;
			}

			// The permission rules are added after the mode filters, so every mode, LOOKUP
			// included, sees only rows that the permission condition lets through.
			_DataPermission.AccessCondition(objCondition);

			List<CATRTBMEntity> objDataContainer = this.Trans.RetrieveEntitys<CATRTBMEntity>(objRetrieveEntity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...["+objDataContainer.Count);
			// An empty result gives a status per mode: DataEOF for NEXT, DataBOF for PREV and
			// DataBlank for FIRST or LAST. LOOKUP and ACTIVETAB fall through and return the entity
			// unchanged. Any other mode returns at once, and CANCEL also marks the entity
			// Verified.
			if(objDataContainer.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
			{
				_Entity.Exceptions.Add(new LogisticException("CAT_CODE", "DataEOF", "DataEOF"));
				return _Entity;
			}
			else if(objDataContainer.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
			{
				_Entity.Exceptions.Add(new LogisticException("CAT_CODE", "DataBOF", "DataBOF"));
				return _Entity;
			}
			else if(objDataContainer.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST") )
			{
				_Entity.Exceptions.Add(new LogisticException("CAT_CODE", "DataBlank", "DataBlank"));
				return _Entity;
			}
			else if(objDataContainer.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP") // TABLE-LOOKUP
			{
				// Do.Nothing => tacker Add.Row
			}
			else if(objDataContainer.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
			{
				// Do.Nothing => tacker Add.Row
			}
			else if(objDataContainer.Count == 0)
			{     
				if(objEventArgs.UDEF_CODE == "CANCEL") _Entity.DATA_STATUS_CODE = "Verified";
				return _Entity;
			}
			else
			{
				// Only the first row is copied. For NEXT and PREV this is the neighbour nearest
				// the starting key because of the sort chosen above. Audit dates are converted
				// with ToDateTimeString, and the six security codes are copied as they are.
				CATRTBMEntity objCATRTBMEntity = objDataContainer[0];
				{
					_Entity.CAT_CODE = objCATRTBMEntity.CAT_CODE;
					_Entity.CAT_NAME01 = objCATRTBMEntity.CAT_NAME01;
					_Entity.UZADD_DATE = _Convert.ToDateTimeString(objCATRTBMEntity.ZADD_DATE);
					_Entity.UZADD_USER = objCATRTBMEntity.ZADD_USER;
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objCATRTBMEntity.ZCHG_DATE);
					_Entity.UZCHG_USER = objCATRTBMEntity.ZCHG_USER;
					_Entity.USECURITY_CODE1 = objCATRTBMEntity.ZSECURITY_CODE1;
					_Entity.USECURITY_CODE2 = objCATRTBMEntity.ZSECURITY_CODE2;
					_Entity.USECURITY_CODE3 = objCATRTBMEntity.ZSECURITY_CODE3;
					_Entity.USECURITY_CODE4 = objCATRTBMEntity.ZSECURITY_CODE4;
					_Entity.USECURITY_CODE5 = objCATRTBMEntity.ZSECURITY_CODE5;
					_Entity.USECURITY_CODE6 = objCATRTBMEntity.ZSECURITY_CODE6;
					_Entity.DATA_STATUS_CODE = "Verified";
				}
			}

			return _Entity;
		}

		// AddNewEntity

		public UID02104AE AddNew(UID02104AE _Entity)
		{
			// CHECK AccessRight
			if(!_DocsPermission.AccessRight("UID02104A", ZZLOGON_ID, "ADDNEW"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02104A", "NotAddnewRight", ""));
				return _Entity;
			}

			// The action code is recorded on the entity before validation, so it is set even when
			// the add is rejected.
			_Entity.ATVT_CODE = "ADDNEW";

			// Verify Input Field
			_Entity = this.Verify(_Entity);
			// Any validation exception stops the insert before the database is read.
			if(_Entity.Exceptions.Count > 0) return _Entity;

			CATRTBMEntity objCATRTBMEntity = new CATRTBMEntity();
			ZZHDKeyLib objZZHDKeyLib = new ZZHDKeyLib();
			objZZHDKeyLib.Trans = Trans;

			// Check Exist
			objCATRTBMEntity.CAT_CODE = _Entity.CAT_CODE;
			// Reads the row by the entered key. If a row is found (Verified), the add is rejected
			// as DataExist with the code as its message.
			this.Trans.RetrieveEntity(objCATRTBMEntity);
			if(objCATRTBMEntity.Verified)
			{
				_Entity.Exceptions.Add(new LogisticException("CAT_CODE", "DataExist", _Entity.CAT_CODE));
				return _Entity;
			}

			// Add DataAuthentication
			objCATRTBMEntity.ZADD_DATE = DateTime.Now;
			objCATRTBMEntity.ZADD_USER = this.ZZLOGON_ID;
			_DataPermission.TABLE_NAME = "CATRTBM";
			_DataPermission.DataAccessRight();
			objCATRTBMEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			objCATRTBMEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			objCATRTBMEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			objCATRTBMEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			objCATRTBMEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			objCATRTBMEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			objCATRTBMEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

			////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			_Entity.UZADD_DATE = _Convert.ToDateTimeString(objCATRTBMEntity.ZADD_DATE);
			_Entity.UZADD_USER = objCATRTBMEntity.ZADD_USER;
			_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objCATRTBMEntity.ZCHG_DATE);
			_Entity.UZCHG_USER = objCATRTBMEntity.ZCHG_USER;
			_Entity.USECURITY_CODE1 = objCATRTBMEntity.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2 = objCATRTBMEntity.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3 = objCATRTBMEntity.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4 = objCATRTBMEntity.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5 = objCATRTBMEntity.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6 = objCATRTBMEntity.ZSECURITY_CODE6;
			////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

			objCATRTBMEntity.CAT_CODE = _Entity.CAT_CODE;
			objCATRTBMEntity.CAT_NAME01 = _Entity.CAT_NAME01;

			// The entity is marked Verified only after SaveChanges returns.
			this.Trans.SaveChanges(objCATRTBMEntity);

			_Entity.DATA_STATUS_CODE = "Verified";

			return _Entity;
		}

		// UpdateEntity

		public UID02104AE Update(UID02104AE _Entity)
		{
			// CHECK AccessRight
			if(!_DocsPermission.AccessRight("UID02104A", ZZLOGON_ID, "UPDATE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02104A", "NotUpdateRight", ""));
				return _Entity;
			}

			_Entity.ATVT_CODE = "UPDATE";

			// PASS-ThroughCode
			// Verify Input Field
			if(_Entity.CAT_CODE == "")
			{
				_Entity.Exceptions.Add(new LogisticException("CAT_CODE", "DataMiss", ""));
			}

			// Verify Input Field
			_Entity = this.Verify(_Entity);
			// Returns before any lookup if either the empty-key check above or Verify added an
			// exception.
			if(_Entity.Exceptions.Count > 0) return _Entity;

			objRetrieveEntity = new CriteriaRetrieve(typeof(CATRTBMEntity));
			// Check Data Exist
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("CAT_CODE", _Entity.CAT_CODE);

			// RTTZUPDT
			_DataPermission.UpdateCondition(objCondition);

			// UpdateCondition adds permission limits to the key match. A row the user may not
			// update is therefore not returned and is reported as DataNotFd, the same as a missing
			// key.
			EntityObject objEntityObject = this.Trans.RetrieveEntity(objRetrieveEntity);

			if (objEntityObject != null)
			{
				CATRTBMEntity objCATRTBMEntity = (CATRTBMEntity) objEntityObject;
				// A null result and a returned object that is not Verified both produce DataNotFd.
				if (objCATRTBMEntity.Verified == true) 
				{
					// Only the change date, change user and name are set. The add audit fields and
					// security codes keep their stored values and are copied back to the entity
					// after the save.
					objCATRTBMEntity.ZCHG_DATE = DateTime.Now;
					objCATRTBMEntity.ZCHG_USER = base.ZZLOGON_ID;
	
					objCATRTBMEntity.CAT_CODE = _Entity.CAT_CODE;
					objCATRTBMEntity.CAT_NAME01 = _Entity.CAT_NAME01;
	
					this.Trans.SaveChanges(objCATRTBMEntity);

					////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
					_Entity.UZADD_DATE = _Convert.ToDateTimeString(objCATRTBMEntity.ZADD_DATE);
					_Entity.UZADD_USER = objCATRTBMEntity.ZADD_USER;
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objCATRTBMEntity.ZCHG_DATE);
					_Entity.UZCHG_USER = objCATRTBMEntity.ZCHG_USER;
					_Entity.USECURITY_CODE1 = objCATRTBMEntity.ZSECURITY_CODE1;
					_Entity.USECURITY_CODE2 = objCATRTBMEntity.ZSECURITY_CODE2;
					_Entity.USECURITY_CODE3 = objCATRTBMEntity.ZSECURITY_CODE3;
					_Entity.USECURITY_CODE4 = objCATRTBMEntity.ZSECURITY_CODE4;
					_Entity.USECURITY_CODE5 = objCATRTBMEntity.ZSECURITY_CODE5;
					_Entity.USECURITY_CODE6 = objCATRTBMEntity.ZSECURITY_CODE6;
					////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

					_Entity.DATA_STATUS_CODE = "Verified";
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("CAT_CODE", "DataNotFd", ""));
				}
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException("CAT_CODE", "DataNotFd", ""));
			}
			return _Entity;
		}

		// DeleteEntity

		public UID02104AE Delete(UID02104AE _Entity)
		{
			// CHECK AccessRight
			if(!_DocsPermission.AccessRight("UID02104A", ZZLOGON_ID, "DELETE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02104A", "NotDeleteRight", ""));
				return _Entity;
			}

			_Entity.ATVT_CODE = "DELETE";

			// CHECK Field

			if(_Entity.CAT_CODE == "")
			{
				_Entity.Exceptions.Add(new LogisticException("CAT_CODE", "DataMiss", ""));
				return _Entity;
			}

			objRetrieveEntity = new CriteriaRetrieve(typeof(CATRTBMEntity));
			// Check Data Exist
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("CAT_CODE", _Entity.CAT_CODE);

			// DELETE_PERMITED & RTTZUPDT
			_DataPermission.DeleteCondition(objCondition);

			// DeleteCondition adds the deletion permission limits to the key match, and a row
			// outside them is reported as DataNotFd.
			EntityObject objEntityObject = this.Trans.RetrieveEntity(objRetrieveEntity);

			if (objEntityObject != null)
			{
				if (objEntityObject.Verified == true) 
				{
					// On success the entity comes back with no new exception, and its
					// DATA_STATUS_CODE is left as it was.
					this.Trans.DeleteEntity(objEntityObject);
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("CAT_CODE", "DataNotFd", ""));
					return _Entity;
				}
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException("CAT_CODE", "DataNotFd", ""));
			}
			return _Entity;
		}

		// UserDefine

		public UID02104AE UserDefine(XEventArgs cMethod, UID02104AE _Entity)
		{
			// No custom action is defined, so the entity is returned unchanged.
			return _Entity;
		}
	}
}
