/*
 * Holds one CATRTBM row as a plain entity: each property carries an AttributeMapping that ties it
 * to a column of that table, and each property name matches its column name.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// One row of the category master table CATRTBM.
	/// </summary>
	public class CATRTBMEntity : EntityObject
	{
		/// <summary>
		/// Every string property starts as "" rather than null, so a new entity holds empty text in
		/// all ten of its string columns until they are set.
		/// </summary>
		[AttributeMapping(TableName = "CATRTBM", ColumnName = "CAT_CODE")]
		public string CAT_CODE { get; set; } = "";

		[AttributeMapping(TableName = "CATRTBM", ColumnName = "CAT_NAME01")]
		public string CAT_NAME01 { get; set; } = "";

		/// <summary>
		/// Left unset, this property and ZCHG_DATE both hold DateTime.MinValue, the default of a
		/// DateTime.
		/// </summary>
		[AttributeMapping(TableName = "CATRTBM", ColumnName = "ZADD_DATE")]
		public DateTime ZADD_DATE { get; set; }

		[AttributeMapping(TableName = "CATRTBM", ColumnName = "ZADD_USER")]
		public string ZADD_USER { get; set; } = "";

		[AttributeMapping(TableName = "CATRTBM", ColumnName = "ZCHG_DATE")]
		public DateTime ZCHG_DATE { get; set; }

		[AttributeMapping(TableName = "CATRTBM", ColumnName = "ZCHG_USER")]
		public string ZCHG_USER { get; set; } = "";

		[AttributeMapping(TableName = "CATRTBM", ColumnName = "ZSECURITY_CODE1")]
		public string ZSECURITY_CODE1 { get; set; } = "";

		[AttributeMapping(TableName = "CATRTBM", ColumnName = "ZSECURITY_CODE2")]
		public string ZSECURITY_CODE2 { get; set; } = "";

		[AttributeMapping(TableName = "CATRTBM", ColumnName = "ZSECURITY_CODE3")]
		public string ZSECURITY_CODE3 { get; set; } = "";

		[AttributeMapping(TableName = "CATRTBM", ColumnName = "ZSECURITY_CODE4")]
		public string ZSECURITY_CODE4 { get; set; } = "";

		[AttributeMapping(TableName = "CATRTBM", ColumnName = "ZSECURITY_CODE5")]
		public string ZSECURITY_CODE5 { get; set; } = "";

		[AttributeMapping(TableName = "CATRTBM", ColumnName = "ZSECURITY_CODE6")]
		public string ZSECURITY_CODE6 { get; set; } = "";

		/// <summary>
		/// An int rather than a string, so in a new entity it starts at 0, not "".
		/// </summary>
		[AttributeMapping(TableName = "CATRTBM", ColumnName = "ZSECURITY_RIGHT")]
		public int ZSECURITY_RIGHT { get; set; }
	}
}
