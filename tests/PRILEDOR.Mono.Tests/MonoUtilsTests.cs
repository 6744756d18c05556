/*
 * Tests the Utils helpers and the Minci control arrays, with no serial line involved. Validator
 * cases cover each base's digit counts, the single space between bytes, and the 0 to 255 range.
 * Serializer cases check that values come back equal through BinaryConverter and through
 * Serialize, and that a type without [Serializable] is refused. The Excel case builds a workbook
 * with EPPlus in a temporary file and reads it back through Excel.ExportExcel2010ToDataTable. It
 * then checks what the .xls reader and the export do on this platform.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using OfficeOpenXml;
using PRILEDOR.Minci;
using PRILEDOR.Utils.Converters;
using PRILEDOR.Utils.Files;
using PRILEDOR.Utils.Validations;
using Xunit;

namespace PRILEDOR.Mono.Tests
{
    public class MonoUtilsTests
    {
        [Fact]
        public void ValidatorsTakeBytesSeparatedBySpacesInTheirBase()
        {
            // Each value passes or fails the pattern that requires one to three digits per byte
            // and single spaces between them.
            Assert.True(TextValidator.DecimalValidator("0 12 255"));
            // "256" matches the pattern and is rejected only by the check that each value is at
            // most 255.
            Assert.False(TextValidator.DecimalValidator("256"));
            // Two spaces fail, because the pattern allows exactly one space between bytes.
            Assert.False(TextValidator.DecimalValidator("1  2"));
            Assert.False(TextValidator.DecimalValidator("-1"));
            Assert.True(TextValidator.BinaryValidator("1 01100110"));
            Assert.False(TextValidator.BinaryValidator("012"));
            // Nine binary digits exceed the limit of one to eight digits per byte.
            Assert.False(TextValidator.BinaryValidator("111100001"));
            Assert.True(TextValidator.HexadecimalValidator("0a FF f"));
            Assert.False(TextValidator.HexadecimalValidator("G"));
            // Three hexadecimal digits exceed the limit of two per byte.
            Assert.False(TextValidator.HexadecimalValidator("100"));
            // Empty text fails in every base, because each pattern requires at least one digit.
            Assert.False(TextValidator.DecimalValidator(""));
            Assert.False(TextValidator.BinaryValidator(""));
            Assert.False(TextValidator.HexadecimalValidator(""));
        }

        [Fact]
        public void MinciArraysHoldTheirControlsInTheOrderAdded()
        {
            // Each array is given the form that hosts its controls.
            Form host = new Form();
            RuteoArray saltos = new RuteoArray(host);
            ucConfDestinoArray destinos = new ucConfDestinoArray(host);
            ucSalidaArray salidas = new ucSalidaArray(host);
            ucSaltos primero = new ucSaltos(), segundo = new ucSaltos();
            ucConfDestino destino = new ucConfDestino();
            ucSalida salida = new ucSalida();
            saltos.Add(primero);
            saltos.Add(segundo);
            destinos.Add(destino);
            salidas.Add(salida);

            // The indexer returns the same instances, in the order they were added.
            Assert.Same(primero, saltos[0]);
            Assert.Same(segundo, saltos[1]);
            Assert.Same(destino, destinos[0]);
            Assert.Same(salida, salidas[0]);
            // An index equal to the count throws ArgumentOutOfRangeException in every array.
            Assert.Throws<ArgumentOutOfRangeException>(() => saltos[2]);
            Assert.Throws<ArgumentOutOfRangeException>(() => destinos[1]);
            Assert.Throws<ArgumentOutOfRangeException>(() => salidas[1]);
        }

        [Fact]
        public void SerializedObjectsComeBackEqual()
        {
            List<string> list = new List<string> { "uno", "dos" };
            // The round trip through BinaryConverter produces a list equal element by element to
            // the original.
            Assert.Equal(list, (List<string>)BinaryConverter.DeserializeData(BinaryConverter.SerializeData(list)));
            Assert.Equal(new[] { 1, 2 }, (int[])Serialize.ByteArrayToObject(Serialize.ObjectToByteArray(new[] { 1, 2 })));
            // A null object produces a null array instead of an exception.
            Assert.Null(Serialize.ObjectToByteArray(null));

            // A caller's own [Serializable] class comes back through both pairs with equal fields.
            Equipo equipo = new Equipo { Nombre = "Peña", Direccion = 42, Ruta = new List<byte> { 1, 2, 255 }, Alta = new DateTime(2024, 5, 17, 10, 30, 0, DateTimeKind.Utc) };
            // The same object goes through each serializer pair, and each copy must match it field
            // by field.
            foreach (Equipo copia in new[] { (Equipo)BinaryConverter.DeserializeData(BinaryConverter.SerializeData(equipo)),
                                             (Equipo)Serialize.ByteArrayToObject(Serialize.ObjectToByteArray(equipo)) })
            {
                // Each copy is a new instance, yet its string, int, list and date fields are equal
                // and its date keeps DateTimeKind.Utc.
                Assert.NotSame(equipo, copia);
                Assert.Equal(equipo.Nombre, copia.Nombre);
                Assert.Equal(equipo.Direccion, copia.Direccion);
                Assert.Equal(equipo.Ruta, copia.Ruta);
                Assert.Equal(equipo.Alta, copia.Alta);
                Assert.Equal(DateTimeKind.Utc, copia.Alta.Kind);
            }

            // A class without [Serializable] is refused when it is written.
            Assert.Throws<SerializationException>(() => BinaryConverter.SerializeData(new SinSerializable()));
        }

        /// <summary>
        /// Mixes a non-ASCII string, an int, a list holding 255 and a UTC date, so each kind of
        /// field is checked after the round trip.
        /// </summary>
        [Serializable]
        class Equipo
        {
            public string Nombre;
            public int Direccion;
            public List<byte> Ruta;
            public DateTime Alta;
        }

        /// <summary>
        /// Without [Serializable], this class is the refused case.
        /// </summary>
        class SinSerializable { }

        [Fact]
        public void Excel2010ReadsTheFirstTableOfTheFirstSheet()
        {
            // A temporary name with .xlsx appended, since the reader is given the path of an .xlsx
            // workbook.
            string file = Path.GetTempFileName() + ".xlsx";
            using (ExcelPackage package = new ExcelPackage(new FileInfo(file)))
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets.Add("Hoja1");
                sheet.Cells["B2"].Value = "Equipo";
                sheet.Cells["C2"].Value = "Red";
                sheet.Cells["B3"].Value = "5";
                sheet.Cells["C3"].Value = "1";
                sheet.Cells["B4"].Value = "6";
                sheet.Cells["C4"].Value = "2";
                // The table spans B2:C4, so row 2 is the header and rows 3 and 4 are its data; a
                // second sheet follows it.
                sheet.Tables.Add(sheet.Cells["B2:C4"], "Equipos");
                package.Workbook.Worksheets.Add("Hoja2").Cells["A1"].Value = "otra";
                package.Save();
            }

            DataTable table = Excel.ExportExcel2010ToDataTable(file);
            // Column names come from the header row, and the data rows keep the strings written
            // into the cells.
            Assert.Equal("Red", table.Columns[1].ColumnName);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(new object[] { "6", "2" }, table.Rows[1].ItemArray);

            // Jet (.xls) is a Windows provider: without it the table comes back empty.
            Assert.Empty(Excel.ExportExcelToDataTable(file).Columns);
            // An export that writes nothing says so.
            Exception error = Assert.Throws<Exception>(() => Excel.ExportDataTableToExcel(table, file + ".xls", file + ".falta"));
            // The export's failure surfaces as a plain Exception whose inner exception is the
            // FileNotFoundException for the missing path.
            Assert.IsType<FileNotFoundException>(error.InnerException);
        }

    }
}
