/*
 * Binds values to ADO.NET command parameters and reads typed values back from data reader columns.
 * AddParameter either picks a DbType from the value's runtime type or takes one from the caller.
 * GetColumnValue turns a column's object into T. It returns a fallback on DBNull, parses string
 * columns into value types and enums, and maps numeric columns to enums. The DbDataReader and
 * IDataReader overloads share the same logic, and the two-argument forms use default(T) as the
 * fallback.
 */
using System;
using System.Data.Common;
using System.Data;

namespace EvleVo.Client.RSS.DbTool
{
	public static class DbTools
	{
		public static void AddParameter(this DbCommand cmd, string parameterName, object value)
		{
			DbParameter dbParameter = cmd.CreateParameter();
			dbParameter.ParameterName = parameterName;

			// The type tests match the exact boxed type. A long, short or decimal does not match
			// the int or double tests and falls through to the string fallback.
			if (value is Guid)
			{
				dbParameter.DbType = DbType.Guid;
			}
			else if (value is bool)
			{
				dbParameter.DbType = DbType.Boolean;
			}
			else if (value is int)
			{
				dbParameter.DbType = DbType.Int32;
			}
			else if (value is DateTime)
			{
				dbParameter.DbType = DbType.DateTime;
			}
			else if (value is double || value is float)
			{
				// A float gets DbType.Double, but the value is still stored as a float object.
				dbParameter.DbType = DbType.Double;
			}
			else if (value is byte[])
			{
				dbParameter.DbType = DbType.Binary;
			}
			else if (value is string)
			{
				dbParameter.DbType = DbType.String;
			}
			else if (value != null && value.GetType().IsEnum)
			{
				dbParameter.DbType = DbType.Int32;
			}
			else
			{
				// A null argument becomes an empty string, not DBNull. Other types are sent as
				// text, so 12L is stored as "12".
				dbParameter.DbType = DbType.String;
				if (value == null)
				{
					value = string.Empty;
				}
				else
				{
					value = value.ToString();
				}
			}

			dbParameter.Value = value;
			cmd.Parameters.Add(dbParameter);
		}

		/// <summary>
		/// The caller's DbType is used as given and the value is not converted, so null is passed
		/// through unchanged.
		/// </summary>
		public static void AddParameter(DbCommand cmd, string parameterName, object value, DbType dbType)
		{
			DbParameter dbParameter = cmd.CreateParameter();
			dbParameter.ParameterName = parameterName;
			dbParameter.DbType = dbType;
			dbParameter.Value = value;
			cmd.Parameters.Add(dbParameter);
		}

		public static T GetColumnValue<T>(DbDataReader dr, string columnName, T defaultValue)
		{
			object value = dr[columnName];
			if (value is System.DBNull)
			{
				return defaultValue;
			}
			else if (value is string)
			{
				// Enums are value types, but string columns read as enums are parsed by the enum
				// branch below. Any other value type not handled here returns defaultValue.
				if (typeof(T).IsValueType && !typeof(T).IsEnum)
				{
					// T is a value type here, so default(T) is non-null and these tests check T
					// itself. For a Nullable type, default(T) is null, every test fails and
					// defaultValue is returned. Parse failures throw, for example int.Parse("4x").
					if (default(T) is Guid)
					{
						return (T)(object)new Guid(value as string);
					}
					else if (default(T) is long)
					{
						return (T)(object)long.Parse(value as string);
					}
					else if (default(T) is int)
					{
						return (T)(object)int.Parse(value as string);
					}
					else if (default(T) is DateTime)
					{
						return (T)(object)DateTime.Parse(value as string);
					}
					else if (default(T) is double)
					{
						return (T)(object)double.Parse(value as string);
					}
					else if (default(T) is bool)
					{
						return (T)(object)bool.Parse(value as string);
					}
					else if (default(T) is Ixririo.EvleVo.Model.BibliographyType)
					{
						return (T)(Enum.Parse(typeof(T), value as string));
					}

					return defaultValue;
				}
				else if (typeof(T).IsEnum)
				{
					return (T)(Enum.Parse(typeof(T), value as string));
				}
				else
				{
					// This path handles string columns when T is a reference type. It succeeds
					// only when T is string or object; any other reference type throws
					// InvalidCastException.
					return (T)value;
				}
			}
			else if (typeof(T).IsEnum)
			{
				if (value is string)
				{
					return (T)(Enum.Parse(typeof(T), value as string));
				}
				else if (value is int)
				{
					// An int maps to the enum member with that number, even if no member is
					// defined for it: 2 becomes (T)2.
					return (T)Enum.ToObject(typeof(T), (int)value);
				}
				return (T)Enum.ToObject(typeof(T), value);
			}
			else return (T)value;
		}

		/// <summary>
		/// On DBNull this returns default(T), such as 0 for int or null for string.
		/// </summary>
		public static T GetColumnValue<T>(DbDataReader dr, string columnName)
		{
			return GetColumnValue(dr, columnName, default(T));
		}

		/// <summary>
		/// This overload follows the same steps as the DbDataReader version for any IDataReader.
		/// </summary>
		public static T GetColumnValue<T>(IDataReader dr, string columnName, T defaultValue)
		{
			object value = dr[columnName];
			if (value is System.DBNull)
			{
				return defaultValue;
			}
			else if (value is string)
			{
				if (typeof(T).IsValueType && !typeof(T).IsEnum)
				{
					if (default(T) is Guid)
					{
						return (T)(object)new Guid(value as string);
					}
					else if (default(T) is long)
					{
						return (T)(object)long.Parse(value as string);
					}
					else if (default(T) is int)
					{
						return (T)(object)int.Parse(value as string);
					}
					else if (default(T) is DateTime)
					{
						return (T)(object)DateTime.Parse(value as string);
					}
					else if (default(T) is double)
					{
						return (T)(object)double.Parse(value as string);
					}
					else if (default(T) is bool)
					{
						return (T)(object)bool.Parse(value as string);
					}
					else if (default(T) is Ixririo.EvleVo.Model.BibliographyType)
					{
						return (T)(Enum.Parse(typeof(T), value as string));
					}

					return defaultValue;
				}
				else if (typeof(T).IsEnum)
				{
					return (T)(Enum.Parse(typeof(T), value as string));
				}
				else
				{
					return (T)value;
				}
			}
			else if (typeof(T).IsEnum)
			{
				if (value is string)
				{
					return (T)(Enum.Parse(typeof(T), value as string));
				}
				else if (value is int)
				{
					return (T)Enum.ToObject(typeof(T), (int)value);
				}
				return (T)Enum.ToObject(typeof(T), value);
			}
			else return (T)value;
		}

		public static T GetColumnValue<T>(IDataReader dr, string columnName)
		{
			return GetColumnValue(dr, columnName, default(T));
		}

	}
}
