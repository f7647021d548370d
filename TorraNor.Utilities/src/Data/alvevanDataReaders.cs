/*
 * Loads comma-delimited, tab-delimited, Excel and DBF files into DataSets through OLE DB, and
 * offers DbDataReader helpers that turn database NULL into defaults. ReadDelimitedFile picks the
 * reader by file extension; ReadTabbedFile puts a temporary Schema.ini beside the file and then
 * goes through ReadCSVSFile, so both text formats share one query path. Each name-based reader
 * overload resolves the ordinal with GetOrdinal and defers to its index overload, which holds the
 * NULL handling.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data;

namespace TorraNor.Utilities.Data
{
	public static class alvevanDataReaders
	{
		#region CSV-Like Files
		public static System.Data.DataSet ReadDelimitedFile(string filename) {
			return ReadDelimitedFile(filename, false);
		}
		public static System.Data.DataSet ReadDelimitedFile(string filename, Boolean includeHeaders) {

			// The comparison ignores case, so "DATA.CSV" takes the comma path; a file with no
			// extension fails with an empty extension in the message.
			if (System.IO.Path.GetExtension(filename).Equals(".csv", StringComparison.OrdinalIgnoreCase)) {
				return ReadCSVSFile(filename, includeHeaders);
			} else if (System.IO.Path.GetExtension(filename).Equals(".txt", StringComparison.OrdinalIgnoreCase)) {
				return ReadTabbedFile(filename, includeHeaders);
			} else {
				throw new Exception("'" + System.IO.Path.GetExtension(filename) + "' is not a supported extension."
				+ "   \r\nUse '.csv' for comma delimited files.\r\nUse '.txt' for tab delimited files.");
			}
		}

		public static System.Data.DataSet ReadTabbedFile(string filename) {
			return ReadTabbedFile(filename, false);
		}
		public static System.Data.DataSet ReadTabbedFile(string filename, Boolean includeHeaders) {
			//check for write access since we may be writing a schema.ini file
			var di = new System.IO.DirectoryInfo(System.IO.Path.GetDirectoryName(filename));
			// The Jet text driver looks for Schema.ini in the data folder, where a section named
			// after the file marks it TabDelimited; an existing Schema.ini is used as it is and
			// never overwritten.
			var schemaPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(filename), "Schema.ini");

			var remove = false;
			try {

				if (!System.IO.File.Exists(schemaPath)) {
					if (!di.Attributes.Has(System.IO.FileAttributes.ReadOnly)) {
						System.IO.File.WriteAllText(schemaPath, string.Format("[{0}]\r\nFormat=TabDelimited\r\n", System.IO.Path.GetFileName(filename)));
						// Set only once the write has succeeded, so the finally block deletes only
						// a Schema.ini that this call created.
						remove = true;
					} else {
						throw new Exception("A tab-delimited file cannot be read from from a read-only device w/o a matching 'schema.ini' file.");
					}
				}

				return ReadCSVSFile(filename, includeHeaders);
			} catch {
				throw;
			} finally {
				// Runs on failure too, so a failed read leaves no temporary Schema.ini behind.
				if (remove)	System.IO.File.Delete(schemaPath);	//delete INI and ignore if not present	
			}
		}

		public static System.Data.DataSet ReadCSVSFile(string fileName) {
			// Passes no HDR setting, which leaves header-row handling to the driver's default.
			return ReadCSVSFile(fileName, "Text;");
		}
		public static System.Data.DataSet ReadCSVSFile(string fileName, Boolean includeHeaders) {
			// With includeHeaders true the properties become "Text;HDR=Yes;", so the first row
			// supplies the column names instead of data.
			return ReadCSVSFile(fileName, String.Format("Text;HDR={0};", includeHeaders ? "Yes" : "No"));
		}
		public static System.Data.DataSet ReadCSVSFile(string fileName, string extendedProperties) {

			// The Data Source is the folder, and the file name becomes the table in the SELECT;
			// for C:\in\a.csv the query is SELECT * FROM [a.csv] against C:\in, with brackets
			// allowing dots and spaces.
			string connectionString = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=\"{1}\"",
			System.IO.Path.GetDirectoryName(fileName), extendedProperties);
			using (System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(connectionString)) {
				System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(
						string.Format("SELECT * FROM [{0}]", System.IO.Path.GetFileName(fileName)), conn);
				System.Data.OleDb.OleDbDataAdapter sa = new System.Data.OleDb.OleDbDataAdapter(cmd);

				conn.Open();
				DataSet ds = new DataSet();
				// Fill adds the rows as a new table in the DataSet, named "Table" by default.
				sa.Fill(ds);
				conn.Close();

				return ds;
			}
		}
		#endregion

		/// <summary>
		/// Excel 8.0 addresses .xls workbooks; the whole path is the data source here, unlike the
		/// text readers.
		/// </summary>
		public static System.Data.DataSet ReadExcelWorkSheet(string fileName, Int32 zeroBasedWorkSheetNumber) {
			using (System.Data.OleDb.OleDbConnection con = new System.Data.OleDb.OleDbConnection(
				"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties=Excel 8.0;")) {
				System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand();
				cmd.Connection = con;
				System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(cmd);
				con.Open();
				System.Data.DataTable sheet = con.GetOleDbSchemaTable(
					System.Data.OleDb.OleDbSchemaGuid.Tables, new Object[] { null, null, null, "TABLE" });
				// The sheet is chosen by its position among the schema rows of type TABLE, so the
				// order follows the provider's listing, and an index past the end throws
				// IndexOutOfRangeException.
				string firstSheetName = "[" + sheet.Rows[zeroBasedWorkSheetNumber]["TABLE_NAME"].ToString() + "]";
				DataSet ds = new DataSet();
				cmd.CommandText = "SELECT * FROM " + firstSheetName;
				// The adapter wraps the same command object, so setting CommandText after building
				// the adapter still takes effect.
				da.Fill(ds);
				con.Close();
				return ds;
			}
		}

		public static System.Data.DataSet ReadDBFFile(string filename) {
			DataSet ds = new DataSet();

			string folder = System.IO.Path.GetDirectoryName(filename);
			// For C:\data\cust.dbf the folder C:\data becomes the Data Source, written as
			// "C:\data\", and cust is the table queried.
			string tableName = System.IO.Path.GetFileNameWithoutExtension(filename);
			using (System.Data.OleDb.OleDbConnection con
				= new System.Data.OleDb.OleDbConnection("Provider=VFPOLEDB.1;Data Source=" + folder + "\\;")) {
				try {
					if (con.State == ConnectionState.Closed) {
						con.Open();
					}

					System.Data.OleDb.OleDbDataAdapter da
						= new System.Data.OleDb.OleDbDataAdapter("select * from " + tableName, con);
					da.Fill(ds);
					con.Close();

					Int32 rowCount = ds.Tables[0].Rows.Count;
				} catch (Exception ex) {
					// Writes the message to debug output, then rethrows with the original stack
					// trace.
					System.Diagnostics.Debug.WriteLine(ex.Message);
					throw;
				}
			}
			return ds;
		}

		#region Safe Readers/Converters
		/// <summary>
		/// GetOrdinal throws IndexOutOfRangeException for a column name the reader does not have.
		/// </summary>
		public static bool IsDBNull(DbDataReader reader, string colName) {
			var idx = reader.GetOrdinal(colName);
			return IsDBNull(reader, idx);
		}
		public static bool IsDBNull(DbDataReader reader, int index) {
			return reader.IsDBNull(index);
		}

		public static string ReadString(DbDataReader reader, string colName) {
			var idx = reader.GetOrdinal(colName);
			return ReadString(reader, idx);
		}
		/// <summary>
		/// NULL comes back as an empty string, so callers cannot tell NULL from a stored empty
		/// value.
		/// </summary>
		public static string ReadString(DbDataReader reader, int index) {
			if (reader.IsDBNull(index)) {
				return string.Empty;
			} else {
				return reader.GetString(index);
			}
		}

		public static Int32 ReadInt32(DbDataReader reader, string colName) {
			var idx = reader.GetOrdinal(colName);
			return ReadInt32(reader, idx);
		}
		/// <summary>
		/// NULL comes back as 0, the same as a stored zero; the Int16 and floating-point readers do
		/// likewise.
		/// </summary>
		public static Int32 ReadInt32(DbDataReader reader, int index) {
			if (reader.IsDBNull(index)) {
				return 0;
			} else {
				return reader.GetInt32(index);
			}
		}

		public static Int16 ReadInt16(DbDataReader reader, string colName) {
			var idx = reader.GetOrdinal(colName);
			return ReadInt16(reader, idx);
		}
		public static Int16 ReadInt16(DbDataReader reader, int index) {
			if (reader.IsDBNull(index)) {
				return 0;
			} else {
				return reader.GetInt16(index);
			}
		}

		public static Guid? ReadGuid(DbDataReader reader, string colName) {
			var idx = reader.GetOrdinal(colName);
			return ReadGuid(reader, idx);
		}
		/// <summary>
		/// Guid and date readers return null for NULL, so unlike the numeric readers they keep NULL
		/// distinct.
		/// </summary>
		public static Guid? ReadGuid(DbDataReader reader, int index) {
			if (reader.IsDBNull(index)) {
				return null;
			} else {
				return reader.GetGuid(index);
			}
		}
		public static Guid? ReadGuidFromString(DbDataReader reader, string colName) {
			var idx = reader.GetOrdinal(colName);
			return ReadGuidFromString(reader, idx);
		}
		public static Guid? ReadGuidFromString(DbDataReader reader, int index) {
			if (reader.IsDBNull(index)) {
				return null;
			} else {
				// new Guid throws FormatException when the stored text is not a valid Guid.
				return new Guid(reader.GetString(index));
			}
		}

		public static DateTime? ReadDate(DbDataReader reader, string colName) {
			var idx = reader.GetOrdinal(colName);
			return ReadDate(reader, idx);
		}
		public static DateTime? ReadDate(DbDataReader reader, int index) {
			if (reader.IsDBNull(index)) {
				return null;
			} else {
				return reader.GetDateTime(index);
			}
		}

		public static Double ReadDecimal(DbDataReader reader, string colName) {
			var idx = reader.GetOrdinal(colName);
			return ReadDecimal(reader, idx);
		}
		public static Double ReadDecimal(DbDataReader reader, int index) {
			if (reader.IsDBNull(index)) {
				return 0D;
			} else {
				// Converting decimal to double can drop digits beyond about 15 to 17 significant
				// places.
				return (Double)reader.GetDecimal(index);
			}
		}

		public static Double ReadFloat(DbDataReader reader, string colName) {
			var idx = reader.GetOrdinal(colName);
			return ReadFloat(reader, idx);
		}
		public static Double ReadFloat(DbDataReader reader, int index) {
			if (reader.IsDBNull(index)) {
				return 0D;
			} else {
				// The float is widened to double, so a stored 0.1f reads back as about
				// 0.100000001490116.
				return reader.GetFloat(index);
			}
		}

		public static Double ReadDouble(DbDataReader reader, string colName) {
			var idx = reader.GetOrdinal(colName);
			return ReadDouble(reader, idx);
		}
		public static Double ReadDouble(DbDataReader reader, int index) {
			if (reader.IsDBNull(index)) {
				return 0D;
			} else {
				return reader.GetDouble(index);
			}
		}

		/// <summary>
		/// Copies one column into a DataRow by the column's CLR type name, matched without case
		/// (Guid, String, Int16, Int32, Double); on NULL the row keeps its current value, and the
		/// column name must exist in both reader and table.
		/// </summary>
		public static void ReadValue(DbDataReader reader, string colName, DataRow row) {

			var idx = reader.GetOrdinal(colName);
			if (!reader.IsDBNull(idx)) {
				if (row.Table.Columns[colName].DataType.Name.Equals("Guid", StringComparison.OrdinalIgnoreCase)) {
					row[colName] = reader.GetGuid(idx);
				} else if (row.Table.Columns[colName].DataType.Name.Equals("string", StringComparison.OrdinalIgnoreCase)) {
					row[colName] = reader.GetString(idx);
				} else if (row.Table.Columns[colName].DataType.Name.Equals("int16", StringComparison.OrdinalIgnoreCase)) {
					row[colName] = reader.GetInt16(idx);
				} else if (row.Table.Columns[colName].DataType.Name.Equals("int32", StringComparison.OrdinalIgnoreCase)) {
					row[colName] = reader.GetInt32(idx);
				} else if (row.Table.Columns[colName].DataType.Name.Equals("double", StringComparison.OrdinalIgnoreCase)) {
					// For a Double column the provider's type name picks the getter: "float" and
					// "DBTYPE_R8" use GetDouble, "decimal" uses GetDecimal, and any other name
					// throws.
					switch (reader.GetDataTypeName(idx)) {
						case "float":
						case "DBTYPE_R8":
							row[colName] = reader.GetDouble(idx);
							break;
						case "decimal":
							row[colName] = reader.GetDecimal(idx);
							break;
						default:
							throw new DataException(string.Format("Unexpected data type in DSO.ReadValue {0}", reader.GetDataTypeName(idx)));
					}
				} else {
					// Any other column type, such as DateTime or Boolean, is rejected with a
					// DataException.
					throw new DataException(string.Format("Unexpected DataType in DSO.ReadValue {0}", row.Table.Columns[colName].DataType));
				}
			}
		}
		#endregion SafeReader

	}
}
