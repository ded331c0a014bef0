// Stand-in for the framework's data layer (Dot.StreamObject), which is not here: only the members that the
// screen calls, working on SQLite through Mono.Data.Sqlite. Values always go in as parameters, and a column
// name is taken only where the entity or the query maps it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Ixlelin.Framework.Util;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
	public static class ZZTrace
	{
		public static bool IXLELIN_DEBUG_LOG = false;

		public static void Debug(string cFile, string cText, params object[] oArgs)
		{
			if (IXLELIN_DEBUG_LOG) Error(cFile, cText);
		}

		public static void Error(string cFile, string cText)
		{
			Console.Error.WriteLine(cFile + ": " + cText);
		}

		public static void Error(string cFile, Exception oException)
		{
			Error(cFile, oException.ToString());
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		public string TableName = "";
		public string ColumnName = "";
		public string Name = "";
	}

	public class EntityObject
	{
		public bool Verified;

		// The mapped properties of an entity type, by column
		internal static Dictionary<string, PropertyInfo> Columns(Type oType)
		{
			return oType.GetProperties().Where(p => p.IsDefined(typeof(AttributeMapping), true))
				.ToDictionary(p => p.GetCustomAttribute<AttributeMapping>().ColumnName);
		}

		internal static string Table(Type oType)
		{
			return oType.GetProperties().Select(p => p.GetCustomAttribute<AttributeMapping>()).First(a => a != null).TableName;
		}
	}

	public class StreamContext
	{
		private SqliteConnection _Connection;
		private bool _Writeable;
		// The values of the statement that ZZQLite made last, for the QueryRows that runs it
		internal List<object> Parameters = new List<object>();

		public StreamContext(string cDbName)
		{
			_Connection = new SqliteConnection(ZZGeneral.Settings.ConnectionStrings.ConnectionStrings[cDbName].ConnectionString);
			_Connection.Open();
		}

		public bool Writeable
		{
			get { return _Writeable; }
			set
			{
				if (value && !_Writeable) Execute("BEGIN");
				_Writeable = value;
			}
		}

		// The context stays usable after Commit and RollBack: a new transaction begins at once.
		public void Commit()
		{
			Execute("COMMIT");
			Execute("BEGIN");
		}

		public void RollBack()
		{
			Execute("ROLLBACK");
			Execute("BEGIN");
		}

		// Closing ends an open transaction without committing it
		public void Close()
		{
			_Connection.Close();
		}

		internal int Execute(string cSql, params object[] oValues)
		{
			using (SqliteCommand oCommand = Command(cSql, oValues)) return oCommand.ExecuteNonQuery();
		}

		// The rows of a statement as lists of values; iTop 0 reads them all
		internal List<object[]> Query(string cSql, IList<object> oValues, int iTop)
		{
			List<object[]> oRows = new List<object[]>();
			using (SqliteCommand oCommand = Command(cSql, oValues))
			using (SqliteDataReader oReader = oCommand.ExecuteReader())
			{
				while ((iTop <= 0 || oRows.Count < iTop) && oReader.Read())
				{
					object[] oRow = new object[oReader.FieldCount];
					oReader.GetValues(oRow);
					oRows.Add(oRow);
				}
			}
			return oRows;
		}

		// The rows of a statement as named values
		internal List<VContexts> Rows(string cSql, params object[] oValues)
		{
			List<VContexts> oRows = new List<VContexts>();
			using (SqliteCommand oCommand = Command(cSql, oValues))
			using (SqliteDataReader oReader = oCommand.ExecuteReader())
			{
				while (oReader.Read())
				{
					VContexts oRow = new VContexts();
					for (int i = 0; i < oReader.FieldCount; i++) oRow[oReader.GetName(i)] = Convert.ToString(oReader.GetValue(i), CultureInfo.InvariantCulture);
					oRows.Add(oRow);
				}
			}
			return oRows;
		}

		// The first value of a statement, null when it gives no row
		internal string Scalar(string cSql, params object[] oValues)
		{
			List<VContexts> oRows = Rows(cSql, oValues);
			return oRows.Count == 0 ? null : oRows[0].Values.First();
		}

		internal List<string> Keys(string cTable)
		{
			return Rows("SELECT name FROM pragma_table_info(@p0) WHERE pk > 0 ORDER BY pk", cTable).Select(r => r["name"]).ToList();
		}

		private SqliteCommand Command(string cSql, IList<object> oValues)
		{
			SqliteCommand oCommand = _Connection.CreateCommand();
			oCommand.CommandText = cSql;
			for (int i = 0; i < oValues.Count; i++) oCommand.Parameters.AddWithValue("@p" + i, oValues[i]);
			return oCommand;
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve oCriteria) where T : EntityObject
		{
			return Select(oCriteria, oCriteria.Top).Cast<T>().ToList();
		}

		public EntityObject RetrieveEntity(CriteriaRetrieve oCriteria)
		{
			return Select(oCriteria, 1).FirstOrDefault();
		}

		// Reads the entity by its primary key; Verified tells whether the row was there
		public void RetrieveEntity(EntityObject oEntity)
		{
			EntityObject oFound = RetrieveEntity(KeyCriteria(oEntity));
			if (oFound == null) return;
			foreach (PropertyInfo oProperty in EntityObject.Columns(oEntity.GetType()).Values) oProperty.SetValue(oEntity, oProperty.GetValue(oFound));
			oEntity.Verified = true;
		}

		// Inserts a new entity, updates one that was read from or written to the database
		public void SaveChanges(EntityObject oEntity)
		{
			Dictionary<string, PropertyInfo> oColumns = EntityObject.Columns(oEntity.GetType());
			List<object> oValues = oColumns.Values.Select(p => p.GetValue(oEntity)).ToList();
			string cTable = EntityObject.Table(oEntity.GetType());
			if (oEntity.Verified)
			{
				string cSet = string.Join(", ", oColumns.Keys.Select((c, i) => c + " = @p" + i));
				Execute("UPDATE " + cTable + " SET " + cSet + " WHERE " + KeyCriteria(oEntity).Condition.Make(oValues), oValues.ToArray());
			}
			else
			{
				Execute("INSERT INTO " + cTable + " (" + string.Join(", ", oColumns.Keys) + ") VALUES (" + string.Join(", ", oColumns.Keys.Select((c, i) => "@p" + i)) + ")", oValues.ToArray());
			}
			oEntity.Verified = true;
		}

		public void DeleteEntity(EntityObject oEntity)
		{
			List<object> oValues = new List<object>();
			Execute("DELETE FROM " + EntityObject.Table(oEntity.GetType()) + " WHERE " + KeyCriteria(oEntity).Condition.Make(oValues), oValues.ToArray());
			oEntity.Verified = false;
		}

		private CriteriaRetrieve KeyCriteria(EntityObject oEntity)
		{
			CriteriaRetrieve oCriteria = new CriteriaRetrieve(oEntity.GetType());
			Dictionary<string, PropertyInfo> oColumns = EntityObject.Columns(oEntity.GetType());
			foreach (string cKey in Keys(EntityObject.Table(oEntity.GetType()))) oCriteria.Condition.Equals(cKey, oColumns[cKey].GetValue(oEntity));
			return oCriteria;
		}

		private List<EntityObject> Select(CriteriaRetrieve oCriteria, int iTop)
		{
			Dictionary<string, PropertyInfo> oColumns = EntityObject.Columns(oCriteria.Type);
			List<object> oValues = new List<object>();
			string cWhere = oCriteria.Condition.Make(oValues);
			string cSql = "SELECT " + string.Join(", ", oColumns.Keys) + " FROM " + EntityObject.Table(oCriteria.Type)
				+ (cWhere == "" ? "" : " WHERE " + cWhere)
				+ (oCriteria.Orders.Count == 0 ? "" : " ORDER BY " + string.Join(", ", oCriteria.Orders))
				+ " LIMIT @p" + oValues.Count;
			oValues.Add(iTop > 0 ? iTop : -1);
			List<EntityObject> oEntitys = new List<EntityObject>();
			foreach (object[] oRow in Query(cSql, oValues, 0))
			{
				EntityObject oEntity = (EntityObject)Activator.CreateInstance(oCriteria.Type);
				int i = 0;
				foreach (PropertyInfo oProperty in oColumns.Values)
				{
					if (oRow[i] != DBNull.Value) oProperty.SetValue(oEntity, Convert.ChangeType(oRow[i], oProperty.PropertyType, CultureInfo.InvariantCulture));
					i++;
				}
				oEntity.Verified = true;
				oEntitys.Add(oEntity);
			}
			return oEntitys;
		}
	}

	public class CriteriaRetrieve
	{
		internal Type Type;
		internal Condition Condition;
		internal List<string> Orders = new List<string>();
		// 0 = no limit
		public int Top;

		public CriteriaRetrieve(Type oType)
		{
			Type = oType;
			Condition = new Condition(EntityObject.Columns(oType).Keys);
		}

		public Condition NewCondition()
		{
			return Condition;
		}

		public void OrderBy(string cColumn, bool bAscending)
		{
			Orders.Add(Condition.Column(cColumn) + (bAscending ? " ASC" : " DESC"));
		}
	}

	// Terms joined with AND; the groups made by NewCondition joined with OR among themselves
	public class Condition
	{
		private ICollection<string> _Columns;
		private List<string> _Terms = new List<string>();
		private List<object> _Values = new List<object>();
		private List<Condition> _Groups = new List<Condition>();

		internal Condition(ICollection<string> oColumns)
		{
			_Columns = oColumns;
		}

		public void Equals(string cColumn, object oValue)
		{
			Add(cColumn, " = ", oValue);
		}

		public void GreaterThan(string cColumn, object oValue)
		{
			Add(cColumn, " > ", oValue);
		}

		public void LessThan(string cColumn, object oValue)
		{
			Add(cColumn, " < ", oValue);
		}

		// The lookup match: the column contains the text
		public void Expression(string cColumn, string cText)
		{
			if (cColumn != "") Add(cColumn, " LIKE ", "%" + cText + "%");
		}

		public Condition NewCondition()
		{
			Condition oCondition = new Condition(_Columns);
			_Groups.Add(oCondition);
			return oCondition;
		}

		private void Add(string cColumn, string cOperator, object oValue)
		{
			_Terms.Add(Column(cColumn) + cOperator);
			_Values.Add(oValue);
		}

		// A mapped column, which may come table-qualified; any other name is refused
		internal string Column(string cColumn)
		{
			string cName = cColumn.Substring(cColumn.LastIndexOf('.') + 1);
			if (!_Columns.Contains(cName)) throw new ArgumentException("Column not mapped: " + cColumn);
			return cName;
		}

		// The SQL text of the condition, "" when it holds nothing; its values are added to oValues
		internal string Make(List<object> oValues)
		{
			List<string> oParts = new List<string>();
			for (int i = 0; i < _Terms.Count; i++)
			{
				oParts.Add(_Terms[i] + "@p" + oValues.Count);
				oValues.Add(_Values[i]);
			}
			List<string> oGroups = _Groups.Select(g => g.Make(oValues)).Where(c => c != "").ToList();
			if (oGroups.Count > 0) oParts.Add("((" + string.Join(") OR (", oGroups) + "))");
			return string.Join(" AND ", oParts);
		}
	}

	public class QueryRows
	{
		private StreamContext _Trans;
		private List<object[]> _Rows;
		private int _Index;
		public string CommandText = "";
		public int Top;

		public QueryRows(StreamContext oTrans)
		{
			_Trans = oTrans;
		}

		public void Open()
		{
			_Rows = _Trans.Query(CommandText, _Trans.Parameters, Top);
			_Index = 0;
		}

		public bool EOF
		{
			get { return _Index >= _Rows.Count; }
		}

		public object this[int iColumn]
		{
			get { return _Rows[_Index][iColumn]; }
		}

		public void MoveNext()
		{
			_Index++;
		}

		public void Close()
		{
			_Rows = null;
		}
	}
}
