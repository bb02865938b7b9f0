using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Data;


namespace Velneto.RetailPlatform.BusinessObjects
{
	public static class SQLStringExtensions
	{
		/// <summary>
		/// Generate a string suitable for use as a format argument for String.Format using the original string
		/// as the format source.
		/// 
		/// Table name references following FROM (for a table named Table1) will be converted to [{0}],...[{n}]
		/// Table-qualified column references (Table1.Column1 or [Table1].Column1) will be converted to [{n}].Column1
		/// Quoted strings are copied intact, with their braces escaped.
		/// 
		/// This is useful for populating the source string once with the list of physical table/column names
		/// and then populating the actual table names later by simply calling String.Format
		/// </summary>
		/// <param name="tableNames">Output of list of table names in the order they must be passed to String.Format</param>
		public static string GenerateTableNameFormatString(this string source, out string[] tableNames)
		{
			List<string> tableNamesList = new List<string>();
			StringBuilder convertedString = new StringBuilder();
			int lastIndex = 0;
			int tableFormatIndex = 0;

			Regex propertyRegex = new Regex(@""""  // Quote character starting literal string
				 + @"(\\.|[^\\\r\n""])*"  // gruesome regex for identifying a quoted string in the where clause.
				 + @"""" // Quote character ending literal string - This is looking for a pair of quotes not an escaped quote
				 + @"|" + // or..
				 @"'"  // Quote character starting literal string
				 + @"(\\.|[^\\\r\n'])*"  // gruesome regex for identifying a quoted string in the where clause.
				 + @"\'" // Quote character ending literal string - This is looking for a pair of quotes not an escaped quote
				 + @"| FROM (\[[a-zA-Z][a-zA-Z0-9]*\]|[a-zA-Z][a-zA-Z0-9]*)" // withtable names bracketed or non-bracketed
				 + @"|([a-zA-Z][a-zA-Z0-9]*\.[a-zA-Z][a-zA-Z0-9]*|"
				 + @"\[[a-zA-Z][a-zA-Z0-9]*\]\.[a-zA-Z][a-zA-Z0-9]*)", // w/ column property names qualified by table names bracketed or not On both sides
				RegexOptions.IgnoreCase);
			foreach (Match theMatch in propertyRegex.Matches(source))
			{
				convertedString.Append(source.Substring(lastIndex, theMatch.Index - lastIndex));
				lastIndex = theMatch.Index + theMatch.Length;
				if (theMatch.Value.StartsWith("\"") || theMatch.Value.StartsWith("'"))
				{
					// This is quoted string so copy intact.
					convertedString.Append(theMatch.Value.Replace("{", "{{").Replace("}", "}}"));
				}
				else if (theMatch.Value.StartsWith(" FROM ", StringComparison.OrdinalIgnoreCase))
				{
					// Need to convert table name to format spec
					convertedString.Append(" FROM [{");
					convertedString.Append( GetFormatIndexForTableName(theMatch.Value.Substring(6), tableNamesList, ref tableFormatIndex) );
					convertedString.Append("}]");
				}
				else
				{
					// Need to get table and need to format it
					string[] splitProperty = theMatch.Value.Split('.');
					convertedString.Append("[{");
					convertedString.Append( GetFormatIndexForTableName(splitProperty[0], tableNamesList, ref tableFormatIndex) );
					convertedString.Append("}].");
					convertedString.Append(splitProperty[1]);
				}
			}
			convertedString.Append(source.Substring(lastIndex));	// Append trailing copy to end of string.

			tableNames = tableNamesList.ToArray();
			return convertedString.ToString();
		}

		private static int GetFormatIndexForTableName(string tableName, List<string> tableNamesList,
			ref int nextFormatIndex)
		{
			// Get rid of brackets
			if (tableName.EndsWith("]"))
			{
				tableName = tableName.Substring(tableName.LastIndexOf("[") + 1, tableName.Length - 2);
			}
			int formatIndex = tableNamesList.FindIndex(x => x.Equals(tableName, StringComparison.OrdinalIgnoreCase));
			if (formatIndex < 0)
			{
				formatIndex = nextFormatIndex;
				tableNamesList.Add(tableName);
				nextFormatIndex++;
			}
			return formatIndex;
		}

		/// <summary>
		/// Replace literal values in comparisons (single quoted strings and integers) with SqlParameter
		/// references and add the matching parameters to the given collection.
		/// 
		/// All existing parameter references in the source will be passed through unchanged.
		/// </summary>
		/// <param name="parameters">The collection that receives the generated parameters</param>
		public static string Parameterize(this string source, SqlParameterCollection parameters)
		{
			if (string.IsNullOrEmpty(source))
			{
				return source;
			}

			StringBuilder convertedString = new StringBuilder();
			string[] comparisonTokens = new string[] { "<>", "<=", ">=", "=", "<", ">" };
			int lastIndex = 0;

			Regex propertyRegex = new Regex(
				// For matching number arguments
				@"(\w+)\s*([=<>]+)(\s)*(\d)+\b(?!\.\d)(?!(AND|OR)\b)" + "|" // column name, comparison, optional spaces, number
				+ @"\[(\w+)\]\s*([=<>]+)(\s)*(\d)+\b(?!\.\d)(?!(AND|OR)\b)" + "|" // [column name], comparison, optional spaces, number

				// For matching single quoted string arguments
				+ @"(\w+)\s*(([=<>])+)(((?!\b(\s)*(AND|OR)\b).)+)'" + "|" // column name, =, single space, quoted string of any characters that doesn't contain a  '
				+ @"\[(\w+)\]\s*(([=<>])+)(((?!\b(\s)*(AND|OR)\b).)+)'", // [column name], =, single space, quoted string of any characters that doesn't contain a  '
				RegexOptions.IgnoreCase);

			foreach (Match theMatch in propertyRegex.Matches(source))
			{
				string[] splitProperty = theMatch.Value.Split(comparisonTokens, 2, StringSplitOptions.None);
				if (splitProperty.Length == 2)
				{
					object argValue = null;
					string arg = splitProperty[1].Trim();
					if (arg.Length > 1 && arg.StartsWith("'") && arg.EndsWith("'"))
					{
						// This is quoted string arg so cast it directly.
						argValue = arg.Substring(1, arg.Length - 2).Replace("''", "'");
					}
					else
					{
						int intArgValue;
						if (int.TryParse(arg, out intArgValue))
						{
							argValue = intArgValue;
						}
					}
					if (argValue != null)
					{
						// Need to replace column reference with param reference and append param

						// First trim the column off the front of the arg so it doesn't get anonymously parameterized
						string propertyName = splitProperty[0].Trim().Replace("[", "").Replace("]", "");
						SqlParameter newParam = new SqlParameter(string.Format("@{0}{1}", propertyName, parameters.Count + 1), argValue);

						if (newParam.SqlDbType == SqlDbType.NVarChar)
						{
							newParam.Size = 4000;
						}
						else if (newParam.SqlDbType == SqlDbType.VarChar)
						{
							newParam.Size = 8000;
						}
						parameters.Add(newParam);
						convertedString.Append(source.Substring(lastIndex, theMatch.Index - lastIndex));
						lastIndex = theMatch.Index + theMatch.Length;
						// Replace only the argument, not text in the column name that equals it
						int argIndex = theMatch.Value.LastIndexOf(arg);
						convertedString.Append(theMatch.Value.Substring(0, argIndex));
						convertedString.Append(newParam.ParameterName);
						convertedString.Append(theMatch.Value.Substring(argIndex + arg.Length));
					}
				}
			}
			convertedString.Append(source.Substring(lastIndex));	// Append trailing copy to end of string.

			return convertedString.ToString();
		}

		/// <summary>
		/// Swaps the sort order for each column in a sort string from/to ASC/DESC, meaning that a sort
		/// string of "Column1 ASC,Column2 DESC,Column3" will be swapped to "Column1 DESC, Column2 ASC, Column3 DESC"
		/// </summary>
		/// <param name="sortOrder">The comma separated sort string</param>
		public static string ReverseSortOrder(this string sortOrder)
		{
			if (string.IsNullOrEmpty(sortOrder))
			{
				return sortOrder;
			}

			// Split sorts on comma
			string[] sorts = sortOrder.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

			string returnValue = "";

			// For each column sort, flip the sort direction then re-combine in output string
			for (int i = 0; i < sorts.Length; i++)
			{
				string nextReplacement = "";
				string nextSort = sorts[i].Trim();
				if (nextSort.Length != 0)
				{
					string direction = nextSort.Substring(nextSort.LastIndexOf(' ') + 1);
					// Sort has no ASC/DESC
					if (!direction.Equals("ASC", StringComparison.OrdinalIgnoreCase) && !direction.Equals("DESC", StringComparison.OrdinalIgnoreCase))
					{
						nextReplacement = nextSort + " DESC";
					}
					else if (direction.Equals("ASC", StringComparison.OrdinalIgnoreCase))
					{
						nextReplacement = nextSort.Substring(0, nextSort.Length - 3) + "DESC";
					}
					else if (direction.Equals("DESC", StringComparison.OrdinalIgnoreCase))
					{
						nextReplacement = nextSort.Substring(0, nextSort.Length - 4) + "ASC";
					}
					returnValue += returnValue.Length > 0 ? ", " : "";
					returnValue += nextReplacement;
				}
			}
			return returnValue;
		}
	}
}
