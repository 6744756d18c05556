/*
 * Moves tabular data between files and DataTables. Spreadsheets are read either through EPPlus
 * (the first table in a workbook) or through the Jet OLE DB provider (a whole sheet with a header
 * row). DataTables are written into the fixed sheet Hoja1 of a copied template workbook, or into a
 * semicolon-separated CSV file. Both CSV directions use ISO-8859-1, and the CSV reader's default
 * separators include ';', so it can read what ExportDataTableToCSV writes. The readers swallow
 * every exception and return whatever DataTable they had built so far, possibly an empty one; the
 * writers wrap failures in a new Exception.
 */
using System;
using System.Text;
using System.Data.OleDb;
using OfficeOpenXml;
using System.Data;
using System.IO;

namespace PRILEDOR.Utils.Files
{
    public class Excel
    {
        /// <summary>
        /// Reads the defined table (not the whole sheet) of the worksheet at index 1 of the
        /// collection. Column names come from the table's columns, and data starts on the row after
        /// its header. For a table at C5:E9, data rows are 6 to 9, and a cell in column D (4) goes
        /// to DataTable column 4 - 3 = 1.
        /// </summary>
        public static DataTable ExportExcel2010ToDataTable(string file)
        {
            DataTable dataTable = new DataTable();

            try
            {
                using (ExcelPackage excelPackage = new ExcelPackage())
                {

                    using (FileStream fileStream = File.OpenRead(file))
                    {
                        excelPackage.Load(fileStream);
                    }
                    ExcelWorksheet workSheet = excelPackage.Workbook.Worksheets[1];

                    // Only the first table on the sheet is read. A sheet without tables throws
                    // here, and the empty DataTable is returned.
                    foreach (OfficeOpenXml.Table.ExcelTableColumn firstRowCell in workSheet.Tables[0].Columns)
                    {                        
                        dataTable.Columns.Add(firstRowCell.Name);
                    }

                    for (int rowNumber = workSheet.Tables[0].Address.Start.Row + 1; rowNumber <= workSheet.Tables[0].Address.End.Row; rowNumber++)
                    {
                        var selectedRange = workSheet.Cells[rowNumber, workSheet.Tables[0].Address.Start.Column, rowNumber, workSheet.Tables[0].Columns.Count + workSheet.Tables[0].Address.Start.Column - 1];
                        DataRow newRow = dataTable.Rows.Add();
                        foreach (var cell in selectedRange)
                        {
                            newRow[cell.Start.Column - workSheet.Tables[0].Address.Start.Column] = cell.Value;
                        }
                    }
                }
            }
            catch { }

            return dataTable;
        }

        /// <summary>
        /// Reads the whole first sheet the provider lists in its schema, using the first row as
        /// column names (HDR=Yes). The connection is closed after the schema lookup and reopened
        /// for the query.
        /// </summary>
        public static DataTable ExportExcelToDataTable(string file)
        {
            DataTable dataTable = new DataTable();
            try
            {
                string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file + @";Extended Properties=""Excel 8.0;Imex=2;HDR=Yes;""";

                using (OleDbConnection connExcel = new OleDbConnection(connStr))
                {

                    OleDbCommand cmdExcel = new OleDbCommand();

                    OleDbDataAdapter oda = new OleDbDataAdapter();

                    cmdExcel.Connection = connExcel;

                    //Get the name of First Sheet
                    connExcel.Open();
                
                    DataTable dtExcelSchema = connExcel.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    // If the schema lists no tables, Rows[0] throws and an empty DataTable is
                    // returned.
                    string SheetName = dtExcelSchema.Rows[0]["TABLE_NAME"].ToString();
                    connExcel.Close();

                    //Read Data from First Sheet
                    connExcel.Open();

                    cmdExcel.CommandText = "SELECT * From [" + SheetName + "]";
                    oda.SelectCommand = cmdExcel;
                    oda.Fill(dataTable);

                    connExcel.Close();
                }

            }
            catch
            {
            }

            return dataTable;
        }

        /// <summary>
        /// The "$" is appended here, so sheetName is the plain name: "Hoja1" queries [Hoja1$].
        /// </summary>
        public static DataTable ExportExcelToDataTable(string file, string sheetName)
        {
            DataTable dataTable = new DataTable();
            try
            {
                string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file + @";Extended Properties=""Excel 8.0;Imex=2;HDR=Yes;""";

                using (OleDbConnection connExcel = new OleDbConnection(connStr))
                {

                    connExcel.Open();

                    OleDbCommand cmdExcel = new OleDbCommand("SELECT * FROM [" + sheetName + "$]", connExcel);

                    OleDbDataAdapter oda = new OleDbDataAdapter();
                    oda.SelectCommand = cmdExcel;
                    oda.Fill(dataTable);

                    connExcel.Close();

                    oda.Dispose();
                    connExcel.Dispose();
                }

            }
            catch
            {
            }

            return dataTable;
        }

        /// <summary>
        /// Always reads the sheet Hoja1. DISTINCT drops any row that equals another row in every
        /// column.
        /// </summary>
        public static DataTable ExportExcelToDistinctDataTable(string file)
        {
            DataTable dataTable = new DataTable();

            try
            {
                string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file + @";Extended Properties=""Excel 8.0;Imex=2;HDR=Yes;""";

                using (OleDbConnection connExcel = new OleDbConnection(connStr))
                {

                    connExcel.Open();

                    OleDbCommand cmdExcel = new OleDbCommand("SELECT DISTINCT * FROM [Hoja1$]", connExcel);

                    OleDbDataAdapter oda = new OleDbDataAdapter();

                    oda.SelectCommand = cmdExcel;
                    oda.Fill(dataTable);

                    connExcel.Close();

                    oda.Dispose();
                    connExcel.Dispose();
                }

            }
            catch
            {
            }

            return dataTable;
        }

        /// <summary>
        /// The template fileOriginal is copied only when file does not exist yet, so an existing
        /// target is written into as it is. Columns named "0", "1" and so on are added to Hoja1,
        /// one per DataTable column in order, and every row is inserted as text.
        /// </summary>
        public static void ExportDataTableToExcel(DataTable dt, string file, string fileOriginal)
        {
            try
            {
                if (!File.Exists(file))
            		File.Copy(fileOriginal, file);
            		
                string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file + @";Extended Properties=""Excel 8.0;Imex=2;HDR=Yes;""";

                using (OleDbConnection connExcel = new OleDbConnection(connStr))
                {

                    connExcel.Open();

                    OleDbCommand cmdExcel = new OleDbCommand();
    				cmdExcel.Connection = connExcel;

    				//Creo las columnas
    				string insert = "INSERT INTO [Hoja1$] (";
    				int i = 0;
    				foreach (DataColumn dc in dt.Columns)
    				{
    					// i numbers the columns, so the target sheet's column names are column
    					// positions, not the DataTable's column names.
    					cmdExcel.CommandText = "ALTER TABLE [Hoja1$] ADD [" + i.ToString() + "] string";
    					cmdExcel.ExecuteNonQuery();
    					insert = insert + "[" + i.ToString() + "],";
    					i++;
    				}
				
    				// With two columns, the prefix is now "INSERT INTO [Hoja1$] ([0],[1]) VALUES
    				// (".
    				insert = insert.Substring(0, insert.Length - 1) + ") VALUES (";
    				//Cargo los datos
    				foreach (DataRow dr in dt.Rows)
    				{                  
                        // The command is reused for every row, so both its text and its parameter
                        // list are reset first. Without Clear, the parameters of earlier rows
                        // would pile up behind the new placeholders.
                        cmdExcel.CommandText = insert;
                        cmdExcel.Parameters.Clear();

                        foreach (DataColumn dc in dt.Columns)
                        {
                            cmdExcel.CommandText = cmdExcel.CommandText + "?,";
                            // OLE DB matches '?' placeholders by position, so the order of
                            // AddWithValue calls must follow the column order; the names only need
                            // to be distinct. dr[dc].ToString() turns DBNull into "".
                            cmdExcel.Parameters.AddWithValue("@p" + cmdExcel.Parameters.Count.ToString(), dr[dc].ToString());
                        }
                    
                        // The last comma is replaced by ")", which completes the statement, for
                        // example "... VALUES (?,?)".
                        cmdExcel.CommandText = cmdExcel.CommandText.Substring(0, cmdExcel.CommandText.Length - 1) + ")";
                        cmdExcel.ExecuteNonQuery();
    				}  

                    connExcel.Close();

                    connExcel.Dispose();
                }


            }
            catch (Exception ex)
            {            	
                throw new Exception("Error al exportar la tabla a Excel.", ex);
            }
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file. Every field, including the last one in a
        /// line, is followed by ';', and fields are written without quoting.
        /// </summary>
        public static void ExportDataTableToCSV(DataTable dt, string file)
        {
            try
            {
                Encoding iso88591 = Encoding.GetEncoding("iso-8859-1");
                Encoding utf8 = Encoding.UTF8;
                using (StreamWriter writer = new StreamWriter(new FileStream(file, FileMode.Create), iso88591))
                {

                    //Creo las columnas
                    StringBuilder sb = new StringBuilder();
                    foreach (DataColumn dc in dt.Columns)
                    {
                        // The text is passed through ISO-8859-1 before it is written, so
                        // characters outside that set come out as '?'.
                        byte[] utf8bytes = utf8.GetBytes(dc.ColumnName);
                        byte[] iso8859Bytes = Encoding.Convert(utf8, iso88591, utf8bytes);
                        string s = iso88591.GetString(iso8859Bytes);
                    
                        sb.Append(s + ";");
                    }
                    writer.WriteLine(sb.ToString());

                    //Cargo los datos
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        sb = new StringBuilder();
                        foreach (DataColumn dc in dt.Columns)
                        {
                            byte[] utf8bytes = utf8.GetBytes(dr[dc].ToString());
                            byte[] iso8859Bytes = Encoding.Convert(utf8, iso88591, utf8bytes);
                            string s = iso88591.GetString(iso8859Bytes);

                        
                            sb.Append(s + ";");
                        }
                        writer.WriteLine(sb.ToString());
                    }

                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error al exportar la tabla a CSV.", ex);
            }
        }

        /// <summary>
        /// The first line gives the column names, split on any of the separators and trimmed, and
        /// blank names are skipped. Each following line becomes one row: fields are stored
        /// untrimmed, fields beyond the header are ignored, and missing fields stay DBNull.
        /// </summary>
        public static DataTable ExportCSVToDataTable(string file, char[] separators)
        {
            DataTable dt = new DataTable();

            try
            {
                Encoding iso88591 = Encoding.GetEncoding("iso-8859-1");

                using (StreamReader sr = new StreamReader(file, iso88591))
                {

                    //Creo las columnas
                    string line = sr.ReadLine();
                    // In an empty file, ReadLine returns null, so Split throws and an empty table
                    // is returned. A repeated header name makes Columns.Add throw, which leaves
                    // the columns added so far and no rows.
                    string[] headers = line.Split(separators);
                    foreach (string column in headers)
                    {
                        if (column.Trim() != string.Empty)
                            dt.Columns.Add(column.Trim());
                    }

                    //Cargo los datos
                    while (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        DataRow dr = dt.NewRow();
                        // i counts fields in the line and j counts DataTable columns; they differ
                        // once a blank header has been skipped. With header "a;;b;" the columns
                        // are a and b, and the line "1;x;2;" stores 1 in a, skips x, stores 2 in b
                        // and skips the final empty field.
                        int i = 0, j = 0;
                        foreach (string column in line.Split(separators))
                        {
                            // A field under an empty header is skipped, as its header was.
                            if (i < headers.Length && headers[i].Trim() != string.Empty)
                            {
                                dr[j] = column;
                                j++;
                            }

                            i++;
                        }
                        dt.Rows.Add(dr);
                    }
                    sr.Close();
                }
            }
            catch
            {
            }

            return dt;
        }

        public static DataTable ExportCSVToDataTable(string file, char separator)
        {
            return ExportCSVToDataTable(file, new char[]{ separator });
        }

        public static DataTable ExportCSVToDataTable(string file)
        {
            // The default set also splits on commas, so a value such as "1,5" in a file written by
            // ExportDataTableToCSV is read as two fields. Pass ';' to read such files.
            return ExportCSVToDataTable(file, new char[] { ',', ';', '\t' });
        }
    }
}
