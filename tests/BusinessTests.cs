/*
 * Checks the category business object directly against a fresh database. Each test seeds rows
 * through the base class's Sql and Category helpers and gets a UID02104AM from Logic. It then
 * calls AddNew, Update, Delete, Retrieves, Default or Search. Each test checks the returned
 * entity's Exceptions, turned into text by Errors, and the table contents read back with Sql.
 * Tests that read back a written row call Trans.Commit first.
 */
using System;
using System.Linq;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
	public class BusinessTests : Database
	{
		/// <summary>
		/// Only the key and name are set, and the name defaults to empty, so Entity("A") is enough
		/// for Delete and Retrieves, which only need the code.
		/// </summary>
		private static UID02104AE Entity(string cCode, string cName = "")
		{
			return new UID02104AE { CAT_CODE = cCode, CAT_NAME01 = cName };
		}

		/// <summary>
		/// Joins each exception as its Name and Logistic with commas, so an empty string means no
		/// exceptions and one missing code reads "CAT_CODE DataMiss".
		/// </summary>
		private static string Errors(UID02104AE oEntity)
		{
			return string.Join(",", oEntity.Exceptions.Select(e => e.Name + " " + e.Logistic));
		}

		private UID02104AE Retrieve(string cCode, string cEvent, string cLookupColumn = null, string cLookupData = null)
		{
			// UDEF_CODE chooses the move (FIRST, LAST, NEXT, PREV, CANCEL, LOOKUP or empty for the
			// given code), and the lookup keys are only filled when a column is passed.
			XEventArgs oArgs = new XEventArgs { UDEF_CODE = cEvent };
			if (cLookupColumn != null)
			{
				oArgs.Data["LOOKUP_COLUMN_NAME"] = cLookupColumn;
				oArgs.Data["LOOKUP_DATA"] = cLookupData;
			}
			UID02104AM oLogic = Logic();
			// The finally closes the transaction even when Retrieves throws, as the lookup test
			// expects for a refused column.
			try { return oLogic.Retrieves(oArgs, Entity(cCode)); }
			finally { oLogic.Trans.Close(); }
		}

		[Fact]
		public void AddNewStoresTheRowWithAuditAndTheLogonsSecurityCodes()
		{
			// The data right row gives ADMIN security code S1 and right 30, which AddNew is
			// expected to copy onto the new row.
			Sql("INSERT INTO ZZDATARIGHT (LOGON_ID, TABLE_NAME, SECURITY_CODE1, SECURITY_RIGHT) VALUES ('ADMIN', 'CATRTBM', 'S1', 30)");
			UID02104AM oLogic = Logic();
			// The code is padded with spaces, and the read-back below finds it under 'A', so
			// AddNew is expected to trim it.
			UID02104AE oEntity = oLogic.AddNew(Entity(" A ", "Art"));
			oLogic.Trans.Commit();

			Assert.Equal("", Errors(oEntity));
			Assert.Equal("Verified", oEntity.DATA_STATUS_CODE);
			Assert.Equal("Art", Sql("SELECT CAT_NAME01 FROM CATRTBM WHERE CAT_CODE = 'A'"));
			Assert.Equal("ADMIN", Sql("SELECT ZADD_USER FROM CATRTBM"));
			Assert.True(DateTime.Now - (DateTime)Sql("SELECT ZADD_DATE FROM CATRTBM") < TimeSpan.FromMinutes(1));
			Assert.Equal("S1", Sql("SELECT ZSECURITY_CODE1 FROM CATRTBM"));
			// ExecuteScalar returns SQLite integers as long, hence 30L.
			Assert.Equal(30L, Sql("SELECT ZSECURITY_RIGHT FROM CATRTBM"));
		}

		[Fact]
		public void AddNewRefusesMissingDataAnExistingCodeAndALogonWithoutTheRight()
		{
			Category("A", "Art");
			// VIEWER holds only an ACCESS entry for UID02104A, and the last call expects that to
			// be too little to add.
			Sql("INSERT INTO ZZDOCSRIGHT VALUES ('UID02104A', 'VIEWER', 'ACCESS')");

			// A code of only blanks counts as missing, like an empty name.
			Assert.Equal("CAT_CODE DataMiss", Errors(Logic().AddNew(Entity(" ", "Art"))));
			Assert.Equal("CAT_NAME01 DataMiss", Errors(Logic().AddNew(Entity("B", ""))));
			Assert.Equal("CAT_CODE DataExist", Errors(Logic().AddNew(Entity("A", "Other"))));
			Assert.Equal("UID02104A NotAddnewRight", Errors(Logic("VIEWER").AddNew(Entity("B", "Books"))));
			// Only the seeded A remains, so none of the four refused calls wrote a row.
			Assert.Equal(1L, Sql("SELECT COUNT(*) FROM CATRTBM"));
		}

		[Fact]
		public void UpdateChangesTheNameAndSetsTheChangeAudit()
		{
			Category("A", "Art");
			UID02104AM oLogic = Logic();
			Assert.Equal("", Errors(oLogic.Update(Entity("A", "Arts"))));
			oLogic.Trans.Commit();

			Assert.Equal("Arts", Sql("SELECT CAT_NAME01 FROM CATRTBM"));
			Assert.Equal("ADMIN", Sql("SELECT ZCHG_USER FROM CATRTBM"));
			Assert.IsType<DateTime>(Sql("SELECT ZCHG_DATE FROM CATRTBM"));
			Assert.Equal("CAT_CODE DataNotFd", Errors(Logic().Update(Entity("Z", "Zoo"))));
		}

		[Fact]
		public void DeleteRemovesTheRowAndRefusesAnUnknownCode()
		{
			Category("A", "Art");
			UID02104AM oLogic = Logic();
			Assert.Equal("", Errors(oLogic.Delete(Entity("A"))));
			oLogic.Trans.Commit();

			Assert.Equal(0L, Sql("SELECT COUNT(*) FROM CATRTBM"));
			Assert.Equal("CAT_CODE DataNotFd", Errors(Logic().Delete(Entity("A"))));
		}

		[Fact]
		public void DataRightsHideAndProtectRowsAboveTheLogonsRight()
		{
			Category("A", "Art", 10);
			Category("B", "Books", 90);
			// The logon right of 50 sits between A's 10 and B's 90, so LAST yields A and B acts as
			// absent for update and delete.
			Sql("INSERT INTO ZZDATARIGHT (LOGON_ID, TABLE_NAME, SECURITY_RIGHT) VALUES ('ADMIN', 'CATRTBM', 50)");

			Assert.Equal("A", Retrieve("", "LAST").CAT_CODE);
			Assert.Equal("CAT_CODE DataNotFd", Errors(Logic().Update(Entity("B", "Other"))));
			Assert.Equal("CAT_CODE DataNotFd", Errors(Logic().Delete(Entity("B"))));
		}

		[Fact]
		public void RetrievesWalksTheCategoriesInCodeOrder()
		{
			// On an empty table FIRST reports DataBlank on the code.
			Assert.Equal("CAT_CODE DataBlank", Errors(Retrieve("", "FIRST")));
			Category("A", "Art");
			Category("B", "Books");
			Category("C", "Cars");

			Assert.Equal("Art", Retrieve("", "FIRST").CAT_NAME01);
			Assert.Equal("C", Retrieve("", "LAST").CAT_CODE);
			Assert.Equal("B", Retrieve("A", "NEXT").CAT_CODE);
			Assert.Equal("B", Retrieve("C", "PREV").CAT_CODE);
			// CANCEL goes back to the first row, A, not to the code passed in.
			Assert.Equal("A", Retrieve("C", "CANCEL").CAT_CODE);
			Assert.Equal("Books", Retrieve("B", "").CAT_NAME01);
			Assert.Equal("Verified", Retrieve("", "").DATA_STATUS_CODE);
			// Moving past either end reports DataEOF or DataBOF instead of wrapping.
			Assert.Equal("CAT_CODE DataEOF", Errors(Retrieve("C", "NEXT")));
			Assert.Equal("CAT_CODE DataBOF", Errors(Retrieve("A", "PREV")));
		}

		[Fact]
		public void RetrievesFollowsTheStoredOrderSetting()
		{
			Category("A", "Art");
			Category("B", "Books");
			// A stored NO for ADMIN's ZZOrderByAsc setting reverses the walk, so FIRST yields B
			// and NEXT from B yields A.
			Sql("INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', 'ADMIN', 'NO')");

			Assert.Equal("B", Retrieve("", "FIRST").CAT_CODE);
			Assert.Equal("A", Retrieve("B", "NEXT").CAT_CODE);
		}

		[Fact]
		public void LookupFindsByOneColumnOrByAnyColumn()
		{
			Category("A", "Books");
			Category("B", "Art");

			// A lookup on the code column matches "b" to code B regardless of case.
			Assert.Equal("B", Retrieve("", "LOOKUP", "CATRTBM.CAT_CODE", "b").CAT_CODE);
			// With a column list, both rows match, A by its name Books and B by its code, and A is
			// the one returned.
			Assert.Equal("A", Retrieve("", "LOOKUP", ";CATRTBM.CAT_CODE;CATRTBM.CAT_NAME01", "b").CAT_CODE);
			// No match gives an Unproven entity rather than an exception.
			Assert.Equal("Unproven", Retrieve("", "LOOKUP", "CAT_NAME01", "zzz").DATA_STATUS_CODE);
			Assert.Throws<ArgumentException>(() => Retrieve("", "LOOKUP", "CATRTBM.ZZPASSWORD", "x"));
		}

		[Fact]
		public void DefaultFillsAFieldFromTheStoredDefault()
		{
			Sql("INSERT INTO ZZDEFAULT VALUES ('UID02104A', 'CAT_NAME01', 'New category')");
			UID02104AE oEntity = Logic().Default(Entity("A", "Typed"));

			Assert.Equal("New category", oEntity.CAT_NAME01);
			Assert.Equal("A", oEntity.CAT_CODE);
		}

		[Fact]
		public void SearchListsTheQueryRowsFilteredWithKeysThatSpliterReads()
		{
			Category("A", "Art");
			Category("B", "Books");
			Category("C", "Cooking books");
			// Eleven extra rows D0 to D10 bring the table to 14 rows.
			for (int i = 0; i < 11; i++) Category("D" + i, "Item");
			XEventArgs oArgs = new XEventArgs { Top = 9 };
			// T1 names the filter column and V1 its text, and only Books and Cooking books contain
			// "book".
			oArgs.Data["T1"] = "CATRTBM.CAT_NAME01";
			oArgs.Data["V1"] = "book";

			Wxf oRows = Logic().Search(oArgs, Entity("")).Wxf;
			Assert.Equal(new[] { "Books", "Cooking books" }, oRows.Rows.Select(r => r["CAT_NAME01"]));
			// PK_DATA holds the row key in a base64 form that Spliter decodes into named parts.
			Spliter oSpliter = new Spliter(oRows.Rows[1]["PK_DATA"]) { DecodeBase64 = true };
			oSpliter.Split();
			Assert.Equal("C", oSpliter["CAT_CODE"]);
			// Without a filter, Top 11 is expected to return 12 of the 14 rows.
			oArgs = new XEventArgs { Top = 11 };
			Assert.Equal(12, Logic().Search(oArgs, Entity("")).Wxf.Rows.Count);
		}
	}
}
