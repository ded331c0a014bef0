/*
 * Base for the business and screen tests, giving every test instance its own SQLite file. Because
 * DataDirectory is set per application domain, parallel tests would overwrite each other's folder,
 * which is why parallelization is switched off.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Dot.StreamObject;
using Ixlelin.UserPanel;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
	// A fresh database per test, made by the start from the SQL files
	public abstract class Database
	{
		private readonly string _File;

		protected Database()
		{
			// The GUID in "N" form keeps folders unique, and the trailing slash is needed because
			// _File is joined by plain concatenation.
			string cDirectory = Path.Combine(Path.GetTempPath(), "uid02104a-" + Guid.NewGuid().ToString("N")) + "/";
			Directory.CreateDirectory(cDirectory);
			AppDomain.CurrentDomain.SetData("DataDirectory", cDirectory);
			_File = cDirectory + "UID02104A.db";
			Program.CreateDatabase();
		}

		protected object Sql(string cSql, params object[] oValues)
		{
			// Each call opens its own connection and binds the values in order as @p0, @p1 and so
			// on, returning the first column of the first row.
			using (SqliteConnection oConnection = new SqliteConnection("Data Source=" + _File))
			{
				oConnection.Open();
				SqliteCommand oCommand = oConnection.CreateCommand();
				oCommand.CommandText = cSql;
				for (int i = 0; i < oValues.Length; i++) oCommand.Parameters.AddWithValue("@p" + i, oValues[i]);
				return oCommand.ExecuteScalar();
			}
		}

		/// <summary>
		/// The right defaults to 0, the lowest value, which the data right tests compare against a
		/// logon's right.
		/// </summary>
		protected void Category(string cCode, string cName, int iRight = 0)
		{
			Sql("INSERT INTO CATRTBM (CAT_CODE, CAT_NAME01, ZSECURITY_RIGHT) VALUES (@p0, @p1, @p2)", cCode, cName, iRight);
		}

		// The business object as UID02104AUI.Process joins it
		protected UID02104AM Logic(string cLogonId = "ADMIN")
		{
			UID02104AM oLogic = new UID02104AM();
			oLogic.Trans = new StreamContext("UID02104A");
			oLogic.Trans.Writeable = true;
			oLogic.ZZLOGON_ID = cLogonId;
			oLogic.Initialize();
			return oLogic;
		}

		/// <summary>
		/// Returns the value of the first input whose name is followed directly by a value
		/// attribute, or an empty string when there is none.
		/// </summary>
		protected static string Field(string cHtml, string cName)
		{
			return Regex.Match(cHtml, "name=\"" + cName + "\" value=\"([^\"]*)\"").Groups[1].Value;
		}
	}
}
