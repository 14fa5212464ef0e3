/*
 * Turns query conditions on model classes into SQL WHERE text, with every value written inline as
 * a literal. A Term maps a class and a property name to a double-quoted table and column through
 * the Table and Column mapping attributes. It then picks a DbType that decides how the value is
 * formatted, and renders one comparison chosen by its MatchMode. QueryTerms joins Terms and nested
 * groups with AND or OR, wrapping each item in parentheses, and adds "WHERE " only at the top
 * level. Nesting works through flags that are set when one object is added to another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Globalization;

namespace EvleVo.KMS.Clients
{
	#region QueryTerms

	/// <summary>
	/// 查询条件词组。
	/// </summary>
	public class QueryTerms : IEnumerable
	{
		/// <summary>
		/// Lets terms be listed in a collection initializer.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			// Yields only the Term keys. Nested groups added through Add(QueryTerms) are not
			// enumerated.
			return this.terms.Keys.GetEnumerator();
		}

		/// <summary>
		/// Each Term maps to the connector written before it: true for OR, false for AND. Term does
		/// not override Equals, so keys compare by reference, and adding the same Term instance
		/// twice makes Dictionary.Add throw.
		/// </summary>
		private Dictionary<Term, bool> terms        = new Dictionary<Term, bool>();
		/// <summary>
		/// Nested groups use the same scheme. ToString writes all of them after all plain terms,
		/// whatever order the Add calls came in.
		/// </summary>
		private Dictionary<QueryTerms, bool> queryTerms = new Dictionary<QueryTerms, bool>();

		public int Count
		{
			get
			{
				// Counts both dictionaries. ToString returns an empty string when the count is
				// zero.
				return this.terms.Count + this.queryTerms.Count;
			}
		}

        /// <summary>
        /// Set only when this instance is added to another QueryTerms. It removes the "WHERE "
        /// prefix.
        /// </summary>
        protected internal bool IsSubQuery { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="QueryTerms"/> class.
		/// </summary>
		public QueryTerms()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QueryTerms"/> class.
		/// </summary>
		/// <param name="term"></param>
		public QueryTerms(Term term)
		{
			// Stored with the AND flag, which has no effect when this is the first entry rendered.
			this.terms.Add(term, false);
		}

		/// <summary>
		/// Adds the specified term.
		/// </summary>
		/// <param name="term">The term.</param>
		public void Add(Term term)
		{
			this.terms.Add(term, false);
		}

		/// <summary>
		/// Adds the specified term.
		/// </summary>
		/// <param name="term">The term.</param>
		/// <param name="isOr">if set to <c>true</c> [is or].</param>
		public void Add(Term term, bool isOr)
		{
			// isOr chooses the connector written before this term. The flag on whichever entry is
			// rendered first is ignored.
			this.terms.Add(term, isOr);
		}

		/// <summary>
		/// Adds the specified query terms.
		/// </summary>
		/// <param name="queryTerms">The query terms.</param>
		public void Add(QueryTerms queryTerms)
		{
            // This changes the argument, so that instance renders without "WHERE " from now on,
            // even when rendered on its own.
            queryTerms.IsSubQuery = true;
			this.queryTerms.Add(queryTerms, false);
		}

		/// <summary>
		/// Adds the specified query terms.
		/// </summary>
		/// <param name="queryTerms">The query terms.</param>
		/// <param name="isOr">if set to <c>true</c> [is or].</param>
		public void Add(QueryTerms queryTerms, bool isOr)
		{
            queryTerms.IsSubQuery = true;
			this.queryTerms.Add(queryTerms, isOr);
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </returns>
		public override string ToString()
		{
			if (this.Count > 0)
			{
				bool isFirst = true;
                // Example: a top-level group gets term a, then term b with isOr true, then a
                // sub-group g with false. It renders "WHERE (a) OR (b) AND (g)", where each letter
                // is that item's own text. No extra parentheses group the connectors, so SQL's
                // usual precedence of AND over OR applies.
                StringBuilder where = new StringBuilder(this.IsSubQuery ? string.Empty : "WHERE ");

				foreach (KeyValuePair<Term, bool> pair in this.terms)
				{
					// isFirst is shared by both loops. A group that holds only sub-groups
					// therefore starts with its first sub-group and no connector.
					if (isFirst)
					{
						where.Append(string.Format("({0})", pair.Key.ToString()));
						isFirst = false;
					}
					else
					{
						where.Append(pair.Value ? " OR " : " AND ");
						where.Append(string.Format("({0})", pair.Key.ToString()));
					}
				}

				foreach (KeyValuePair<QueryTerms, bool> pair in this.queryTerms)
				{
					if (isFirst)
					{
						where.Append(string.Format("({0})", pair.Key.ToString()));
						isFirst = false;
					}
					else
					{
						where.Append(pair.Value ? " OR " : " AND ");
						where.Append(string.Format("({0})", pair.Key.ToString()));
					}
				}

				return where.ToString();
			}
			else
			{
				// An empty nested group shows up as "()" inside its parent, because the parent
				// wraps every item in parentheses.
				return string.Empty;
			}
		}
	}
	#endregion

	#region Term

	/// <summary>
	/// 查询条件。
	/// </summary>
	public class Term
	{
        /// <summary>
        /// The TableAttribute name on this class, or else the class name, becomes the table name.
        /// </summary>
        public Type Type { get; private set; }
        /// <summary>
        /// The ColumnAttribute name on this property, or else this name, becomes the column name.
        /// </summary>
        public string Field { get; private set; }
        /// <summary>
        /// Can be replaced after construction. A new value skips the constructor's enum and
        /// DateTime conversion and its sub-query linking, and columnType stays as derived from the
        /// original value.
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// Combined flags are also read: Equals | Lesser renders &lt;=, and Equals | Greater
        /// renders &gt;=.
        /// </summary>
        public MatchMode MatchMode { get; set; }

        /// <summary>
        /// Set when this Term is passed as another Term's value. It switches the templates to the
        /// SELECT form.
        /// </summary>
        protected internal bool IsSubQuery { get; private set; }

		private string tableName;
		/// <summary>
		/// The outer Term's column, copied in when this Term becomes its value. It is selected from
		/// this Term's own table, so that table needs a column with the same name.
		/// </summary>
		private string foreignKey;
		private string columnName;
		/// <summary>
		/// Decides the literal form: numeric types render unquoted, Boolean as 1 or 0, and anything
		/// else as a quoted string.
		/// </summary>
		private DbType columnType;

		/// <summary>
		/// Writes numbers in invariant culture, so the double 1.5 renders as "1.5" and never with a
		/// decimal comma. A string is first parsed as a decimal, which allows an exponent, so "1e3"
		/// renders as "1000". A string that is not a number throws FormatException.
		/// </summary>
		private static string FormatNumber(object value)
		{
			if (value is string)
			{
				return decimal.Parse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

        /// <summary>
        /// A condition on a property of a model class, named through its Table and Column
        /// attributes. A Term as the value is a sub-query selecting this column (used with In).
        /// </summary>
        /// <summary>
        /// A condition that the property equals the value.
        /// </summary>
        public Term(Type type, string field, object value)
            : this(type, field, value, MatchMode.Equals)
        {
        }

        /// <summary>
        /// Names and columnType are fixed first; the value is converted and any child Term linked
        /// afterwards. A bool value starts the type as Boolean; int, long, short or byte start it
        /// as Int32; anything else starts it as String. A ColumnAttribute can override that start.
        /// </summary>
        public Term(Type type, string field, object value, MatchMode matchMode)
        {
            this.Type = type;
            this.Field = field;
            this.MatchMode = matchMode;
            this.tableName = type.Name;
            // If there are several TableAttribute instances, the last one enumerated wins.
            foreach (Ixririo.EvleVo.Model.Mapping.TableAttribute attribute in type.GetCustomAttributes(typeof(Ixririo.EvleVo.Model.Mapping.TableAttribute), true))
            {
                this.tableName = attribute.Name;
            }
            this.columnName = field;
            this.columnType = value is bool ? DbType.Boolean : value is int || value is long || value is short || value is byte ? DbType.Int32 : DbType.String;
            System.Reflection.PropertyInfo property = type.GetProperty(field);
            if (property != null)
            {
                foreach (Ixririo.EvleVo.Model.Mapping.ColumnAttribute attribute in property.GetCustomAttributes(typeof(Ixririo.EvleVo.Model.Mapping.ColumnAttribute), true))
                {
                    // A ColumnAttribute without a name keeps the property name. A DbType of
                    // AnsiString leaves the type guessed from the value unchanged.
                    this.columnName = attribute.Name ?? field;
                    if (attribute.DbType != DbType.AnsiString)
                    {
                        this.columnType = attribute.DbType;
                    }
                }
            }
            // An enum becomes its Int64 number unless the column is a string column, where
            // ToString later gives its member name. For example, a member with value 2 on an Int32
            // column renders as "= 2".
            if (value is Enum && this.columnType != DbType.String)
            {
                value = Convert.ToInt64(value);
            }
            else if (value is DateTime)
            {
                // Dates become text, so they render as quoted strings on any column that is not
                // numeric or Boolean.
                value = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            }
            // Example: new Term(typeof(Outer), "Id", new Term(typeof(Inner), "Name", "x"),
            // MatchMode.In), with no mapping attributes on either class. It renders "Outer"."Id"
            // IN (SELECT "Id" FROM "Inner" WHERE "Inner"."Name" = 'x').
            Term child = value as Term;
            if (child != null)
            {
                child.IsSubQuery = true;
                child.foreignKey = this.columnName;
            }
            this.Value = value;
        }
        

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </returns>
		public override string ToString()
		{
			// foreignKey is filled in when ToString runs. pattern1 leaves the value bare, and
			// pattern2 wraps it in single quotes.
			string pattern1 = "SELECT \"" + this.foreignKey + "\" FROM \"{0}\" WHERE \"{0}\".\"{1}\" {2} {3}";
			string pattern2 = "SELECT \"" + this.foreignKey + "\" FROM \"{0}\" WHERE \"{0}\".\"{1}\" {2} '{3}'";

			// Any MatchMode without a case here falls to default.
			switch (this.MatchMode)
			{
                case MatchMode.Equals:
					{
						// This numeric list is repeated in each comparison case. A DbType added to
						// it renders unquoted through FormatNumber.
						if (this.columnType == DbType.Byte
							|| this.columnType == DbType.Currency
							|| this.columnType == DbType.Decimal
							|| this.columnType == DbType.Double
							|| this.columnType == DbType.Int16
							|| this.columnType == DbType.Int32
							|| this.columnType == DbType.Int64
							|| this.columnType == DbType.SByte
							|| this.columnType == DbType.Single
							|| this.columnType == DbType.UInt16
							|| this.columnType == DbType.UInt32
							|| this.columnType == DbType.UInt64
							|| this.columnType == DbType.VarNumeric)
						{
							return string.Format(
                                this.IsSubQuery ? pattern1 : "\"{0}\".\"{1}\" {2} {3}",
                                this.tableName,
                                this.columnName,
                                "=",
                                FormatNumber(this.Value));
						}
						else if (this.columnType == DbType.Boolean)
						{
							// Casts Value to bool, so Value must really be a bool. A Boolean
							// column given the int 1 throws InvalidCastException.
							return string.Format(
                                this.IsSubQuery ? pattern1 : "\"{0}\".\"{1}\" {2} {3}",
                                this.tableName,
                                this.columnName,
                                "=",
                                (bool)this.Value ? "1" : "0");
						}
						else
						{
							// Single quotes are doubled so the text stays one SQL literal, for
							// example it's becomes 'it''s'. Value must not be null here.
							return string.Format(
                                this.IsSubQuery ? pattern2 : "\"{0}\".\"{1}\" {2} '{3}'",
                                this.tableName,
                                this.columnName,
                                "=",
                                this.Value.ToString().Replace("'", "''"));
						}
					}
                // Same three formats as Equals, using <>.
                case MatchMode.Unequals:
					{
						if (this.columnType == DbType.Byte
							|| this.columnType == DbType.Currency
							|| this.columnType == DbType.Decimal
							|| this.columnType == DbType.Double
							|| this.columnType == DbType.Int16
							|| this.columnType == DbType.Int32
							|| this.columnType == DbType.Int64
							|| this.columnType == DbType.SByte
							|| this.columnType == DbType.Single
							|| this.columnType == DbType.UInt16
							|| this.columnType == DbType.UInt32
							|| this.columnType == DbType.UInt64
							|| this.columnType == DbType.VarNumeric)
						{
							return string.Format(
                                this.IsSubQuery ? pattern1 : "\"{0}\".\"{1}\" {2} {3}",
                                this.tableName,
                                this.columnName,
                                "<>",
                                FormatNumber(this.Value));
						}
						else if (this.columnType == DbType.Boolean)
						{
							return string.Format(
                                this.IsSubQuery ? pattern1 : "\"{0}\".\"{1}\" {2} {3}",
                                this.tableName,
                                this.columnName,
                                "<>",
                                (bool)this.Value ? "1" : "0");
						}
						else
						{
							return string.Format(
                                this.IsSubQuery ? pattern2 : "\"{0}\".\"{1}\" {2} '{3}'",
                                this.tableName,
                                this.columnName,
                                "<>",
                                this.Value.ToString().Replace("'", "''"));
						}
					}
                // Same three formats as Equals, using <. On string columns the comparison is
                // between quoted text.
                case MatchMode.Lesser:
					{
						if (this.columnType == DbType.Byte
							|| this.columnType == DbType.Currency
							|| this.columnType == DbType.Decimal
							|| this.columnType == DbType.Double
							|| this.columnType == DbType.Int16
							|| this.columnType == DbType.Int32
							|| this.columnType == DbType.Int64
							|| this.columnType == DbType.SByte
							|| this.columnType == DbType.Single
							|| this.columnType == DbType.UInt16
							|| this.columnType == DbType.UInt32
							|| this.columnType == DbType.UInt64
							|| this.columnType == DbType.VarNumeric)
						{
							return string.Format(
                                this.IsSubQuery ? pattern1 : "\"{0}\".\"{1}\" {2} {3}",
                                this.tableName,
                                this.columnName,
                                "<",
                                FormatNumber(this.Value));
						}
						else if (this.columnType == DbType.Boolean)
						{
							return string.Format(
                                this.IsSubQuery ? pattern1 : "\"{0}\".\"{1}\" {2} {3}",
                                this.tableName,
                                this.columnName,
                                "<",
                                (bool)this.Value ? "1" : "0");
						}
						else
						{
							return string.Format(
                                this.IsSubQuery ? pattern2 : "\"{0}\".\"{1}\" {2} '{3}'",
                                this.tableName,
                                this.columnName,
                                "<",
                                this.Value.ToString().Replace("'", "''"));
						}
					}
                // Same three formats as Equals, using >.
                case MatchMode.Greater:
					{
						if (this.columnType == DbType.Byte
							|| this.columnType == DbType.Currency
							|| this.columnType == DbType.Decimal
							|| this.columnType == DbType.Double
							|| this.columnType == DbType.Int16
							|| this.columnType == DbType.Int32
							|| this.columnType == DbType.Int64
							|| this.columnType == DbType.SByte
							|| this.columnType == DbType.Single
							|| this.columnType == DbType.UInt16
							|| this.columnType == DbType.UInt32
							|| this.columnType == DbType.UInt64
							|| this.columnType == DbType.VarNumeric)
						{
							return string.Format(
                                this.IsSubQuery ? pattern1 : "\"{0}\".\"{1}\" {2} {3}",
                                this.tableName,
                                this.columnName,
                                ">",
                                FormatNumber(this.Value));
						}
						else if (this.columnType == DbType.Boolean)
						{
							return string.Format(
                                this.IsSubQuery ? pattern1 : "\"{0}\".\"{1}\" {2} {3}",
                                this.tableName,
                                this.columnName,
                                ">",
                                (bool)this.Value ? "1" : "0");
						}
						else
						{
							return string.Format(
                                this.IsSubQuery ? pattern2 : "\"{0}\".\"{1}\" {2} '{3}'",
                                this.tableName,
                                this.columnName,
                                ">",
                                this.Value.ToString().Replace("'", "''"));
						}
					}
                // Case labels match exact values, so only this exact flag combination renders <=.
                case MatchMode.Equals | MatchMode.Lesser:
					{
						if (this.columnType == DbType.Byte
							|| this.columnType == DbType.Currency
							|| this.columnType == DbType.Decimal
							|| this.columnType == DbType.Double
							|| this.columnType == DbType.Int16
							|| this.columnType == DbType.Int32
							|| this.columnType == DbType.Int64
							|| this.columnType == DbType.SByte
							|| this.columnType == DbType.Single
							|| this.columnType == DbType.UInt16
							|| this.columnType == DbType.UInt32
							|| this.columnType == DbType.UInt64
							|| this.columnType == DbType.VarNumeric)
						{
							return string.Format(
                                this.IsSubQuery ? pattern1 : "\"{0}\".\"{1}\" {2} {3}",
                                this.tableName,
                                this.columnName,
                                "<=",
                                FormatNumber(this.Value));
						}
						else if (this.columnType == DbType.Boolean)
						{
							return string.Format(
                                this.IsSubQuery ? pattern1 : "\"{0}\".\"{1}\" {2} {3}",
                                this.tableName,
                                this.columnName,
                                "<=",
                                (bool)this.Value ? "1" : "0");
						}
						else
						{
							return string.Format(
                                this.IsSubQuery ? pattern2 : "\"{0}\".\"{1}\" {2} '{3}'",
                                this.tableName,
                                this.columnName,
                                "<=",
                                this.Value.ToString().Replace("'", "''"));
						}
					}
                // Only this exact combination renders >=.
                case MatchMode.Equals | MatchMode.Greater:
					{
						if (this.columnType == DbType.Byte
							|| this.columnType == DbType.Currency
							|| this.columnType == DbType.Decimal
							|| this.columnType == DbType.Double
							|| this.columnType == DbType.Int16
							|| this.columnType == DbType.Int32
							|| this.columnType == DbType.Int64
							|| this.columnType == DbType.SByte
							|| this.columnType == DbType.Single
							|| this.columnType == DbType.UInt16
							|| this.columnType == DbType.UInt32
							|| this.columnType == DbType.UInt64
							|| this.columnType == DbType.VarNumeric)
						{
							return string.Format(
                                this.IsSubQuery ? pattern1 : "\"{0}\".\"{1}\" {2} {3}",
                                this.tableName,
                                this.columnName,
                                ">=",
                                FormatNumber(this.Value));
						}
						else if (this.columnType == DbType.Boolean)
						{
							return string.Format(
                                this.IsSubQuery ? pattern1 : "\"{0}\".\"{1}\" {2} {3}",
                                this.tableName,
                                this.columnName,
                                ">=",
                                (bool)this.Value ? "1" : "0");
						}
						else
						{
							return string.Format(
								this.IsSubQuery ? pattern2 : "\"{0}\".\"{1}\" {2} '{3}'",
								this.tableName,
								this.columnName,
								">=",
								this.Value.ToString().Replace("'", "''"));
						}
					}
                // The value is always quoted, even on numeric columns. For example, ab becomes
                // LIKE 'ab%'.
                case MatchMode.StartsWith:
					{
						return string.Format(
                            this.IsSubQuery ? pattern2 : "\"{0}\".\"{1}\" {2} '{3}'",
                            this.tableName,
                            this.columnName,
                            "LIKE",
                            this.Value.ToString().Replace("'", "''") + "%");
					}
                // ab becomes LIKE '%ab'.
                case MatchMode.EndsWith:
					{
						return string.Format(
                            this.IsSubQuery ? pattern2 : "\"{0}\".\"{1}\" {2} '{3}'",
                            this.tableName,
                            this.columnName,
                            "LIKE",
                            "%" + this.Value.ToString().Replace("'", "''"));
					}
                // ab becomes LIKE '%ab%'.
                case MatchMode.Contains:
					{
						return string.Format(
							this.IsSubQuery ? pattern2 : "\"{0}\".\"{1}\" {2} '{3}'",
							this.tableName,
							this.columnName,
							"LIKE",
							"%" + this.Value.ToString().Replace("'", "''") + "%");
					}
                // Renders the plain column form even when IsSubQuery is set.
                case MatchMode.In:
					{
						// A collection is expanded into a list. Any other value, such as a child
						// Term or a string, is inserted as its ToString text without quotes,
						// because string is not an ICollection.
						if (this.Value is ICollection)
						{
							ICollection collection = (ICollection)this.Value;

							List<string> values = new List<string>();
							if (this.columnType == DbType.Byte
								|| this.columnType == DbType.Currency
								|| this.columnType == DbType.Decimal
								|| this.columnType == DbType.Double
								|| this.columnType == DbType.Int16
								|| this.columnType == DbType.Int32
								|| this.columnType == DbType.Int64
								|| this.columnType == DbType.SByte
								|| this.columnType == DbType.Single
								|| this.columnType == DbType.UInt16
								|| this.columnType == DbType.UInt32
								|| this.columnType == DbType.UInt64
								|| this.columnType == DbType.VarNumeric)
							{
								string patternValue = "{0}";
								foreach (object temp in collection)
								{
									// Elements are unboxed with an exact cast, so each must
									// already be the column's own CLR type. A List<long> on an
									// Int32 column throws InvalidCastException.
									switch (this.columnType)
									{
										case DbType.Byte:
											values.Add(string.Format(patternValue, (byte)temp));
											break;
										case DbType.SByte:
											values.Add(string.Format(patternValue, (sbyte)temp));
											break;
										case DbType.Int16:
											values.Add(string.Format(patternValue, (Int16)temp));
											break;
										case DbType.UInt16:
											values.Add(string.Format(patternValue, (UInt16)temp));
											break;
										case DbType.Int32:
											values.Add(string.Format(patternValue, (Int32)temp));
											break;
										case DbType.UInt32:
											values.Add(string.Format(patternValue, (UInt32)temp));
											break;
										case DbType.Int64:
											values.Add(string.Format(patternValue, (Int64)temp));
											break;
										case DbType.UInt64:
											values.Add(string.Format(patternValue, (UInt64)temp));
											break;
										// Currency, Decimal, Double, Single and VarNumeric go
										// through FormatNumber for invariant formatting.
										default:
											values.Add(string.Format(patternValue, FormatNumber(temp)));
											break;
									}
								}
							}
							else
							{
								string patternValue = "'{0}'";
								foreach (object temp in collection)
								{
									// Each element is quoted and its single quotes doubled. A null
									// element throws.
									values.Add(string.Format(patternValue, temp.ToString().Replace("'", "''")));
								}
							}
							// For example, 1, 2 and 3 on an Int32 column give "T"."C" IN (1,2,3).
							// An empty collection gives IN ().
							return string.Format(
								"\"{0}\".\"{1}\" {2} ({3})",
								this.tableName,
								this.columnName,
								"IN",
								string.Join(@",", values.ToArray()));
						}
						else
						{
							return string.Format(
								"\"{0}\".\"{1}\" {2} ({3})",
								this.tableName,
								this.columnName,
								"IN",
								this.Value.ToString());
						}
					}
                // Expands its values exactly as In does, using NOT IN.
                case MatchMode.NotIn:
					{
						if (this.Value is ICollection)
						{
							ICollection collection = (ICollection)this.Value;

							List<string> values = new List<string>();
							if (this.columnType == DbType.Byte
								|| this.columnType == DbType.Currency
								|| this.columnType == DbType.Decimal
								|| this.columnType == DbType.Double
								|| this.columnType == DbType.Int16
								|| this.columnType == DbType.Int32
								|| this.columnType == DbType.Int64
								|| this.columnType == DbType.SByte
								|| this.columnType == DbType.Single
								|| this.columnType == DbType.UInt16
								|| this.columnType == DbType.UInt32
								|| this.columnType == DbType.UInt64
								|| this.columnType == DbType.VarNumeric)
							{
								string patternValue = "{0}";
								foreach (object temp in collection)
								{
									switch (columnType)
									{
										case DbType.Byte:
											values.Add(string.Format(patternValue, (byte)temp));
											break;
										case DbType.SByte:
											values.Add(string.Format(patternValue, (sbyte)temp));
											break;
										case DbType.Int16:
											values.Add(string.Format(patternValue, (Int16)temp));
											break;
										case DbType.UInt16:
											values.Add(string.Format(patternValue, (UInt16)temp));
											break;
										case DbType.Int32:
											values.Add(string.Format(patternValue, (Int32)temp));
											break;
										case DbType.UInt32:
											values.Add(string.Format(patternValue, (UInt32)temp));
											break;
										case DbType.Int64:
											values.Add(string.Format(patternValue, (Int64)temp));
											break;
										case DbType.UInt64:
											values.Add(string.Format(patternValue, (UInt64)temp));
											break;
										default:
											values.Add(string.Format(patternValue, FormatNumber(temp)));
											break;
									}
								}
							}
							else
							{
								string patternValue = "'{0}'";
								foreach (object temp in collection)
								{
									values.Add(string.Format(patternValue, temp.ToString().Replace("'", "''")));
								}
							}
							return string.Format(
								"\"{0}\".\"{1}\" {2} ({3})",
								this.tableName,
								this.columnName,
								"NOT IN",
								string.Join(@",", values.ToArray()));
						}
						else
						{
							return string.Format(
								"\"{0}\".\"{1}\" {2} ({3})",
								this.tableName,
								this.columnName,
								"NOT IN",
								this.Value.ToString());
						}
					}
                // Ignores Value. In a sub-query, the null test goes into the WHERE of the SELECT
                // form.
                case MatchMode.IsNull:
					{
						return string.Format(
                            this.IsSubQuery ? pattern1 : "\"{0}\".\"{1}\" {2} {3}",
                            this.tableName,
                            this.columnName,
                            "IS",
                            "NULL");
					}
                // Ignores Value, like IsNull.
                case MatchMode.IsNotNull:
					{
						return string.Format(
                            this.IsSubQuery ? pattern1 : "\"{0}\".\"{1}\" {2} {3}",
                            this.tableName,
                            this.columnName,
                            "IS",
                            "NOT NULL");
					}
				default:
					// Inside a QueryTerms, this empty text appears as "()".
					return string.Empty;
			}
		}
	}

	#endregion
}
