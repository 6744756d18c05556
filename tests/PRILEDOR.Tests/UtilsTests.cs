/*
 * Tests check the utility library's settings store, serial-port settings, converters, CSV export
 * and import, and file logging. They run against a real configuration file, a temporary CSV file
 * and the log file named by the configuration. Each test reads back what the library wrote. The
 * settings test changes shared configuration and puts it back afterwards so that later runs still
 * see the expected defaults.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using PRILEDOR.Utils.Configuration;
using PRILEDOR.Utils.Converters;
using PRILEDOR.Utils.Files;
using Xunit;

namespace PRILEDOR.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void SettingsAreReadAndSavedToTheProgramsConfigFile()
        {
            // Saving the same key twice must overwrite it, so only the second value is read back.
            Setting.SaveConfiguration("Prueba", "uno");
            Setting.SaveConfiguration("Prueba", "dos");
            Assert.Equal("dos", Setting.GetConfiguration("Prueba"));
            // These expected values come from the configuration file shipped with the test
            // project, not from anything the test writes.
            Assert.Equal("1", Setting.GetConfiguration("MyAddress"));

            Assert.Equal("8", SerialPort.CommPort);
            Assert.Equal("9600", SerialPort.BaudRate);
            Assert.Equal("None", SerialPort.Parity);
            Assert.Equal(300, SerialPort.Timeout);
            try
            {
                SerialPort.BaudRate = "19200";
                SerialPort.SaveCommConfiguration();
                Assert.Equal("19200", Setting.GetConfiguration("BaudRate"));
            }
            finally
            {
                // The finally block puts the baud rate back to 9600, or the assertion above would
                // fail on the next run.
                SerialPort.BaudRate = "9600";
                SerialPort.SaveCommConfiguration();
            }
        }

        [Fact]
        public void ConvertersAsWritten()
        {
            Assert.Equal("a,b", ArrayConverters.ToString(new[] { "a", "b" }));
            // Each byte is written followed by a space, so the output keeps a trailing space; the
            // count overload on the next line writes only the first byte.
            Assert.Equal("1 2 ", ArrayConverters.ToString(new byte[] { 1, 2 }));
            Assert.Equal("1 ", ArrayConverters.ToString(new byte[] { 1, 2 }, 1));
            Assert.Equal("Hi", ArrayConverters.GetString(ArrayConverters.ToByteArray("Hi")));

            // Bit 0 first.
            Assert.Equal(new[] { true, false, true, false, false, false, false, false }, BinaryConverter.ToBoolArray((byte)5));
            Assert.True(BinaryConverter.ToBoolArray((byte)128)[7]);
            Assert.Equal(5, BinaryConverter.ToByte(new[] { true, false, true }));
            // This takes two elements starting at index 1 (true, true), giving 3.
            Assert.Equal(3, BinaryConverter.ToByte(new[] { false, true, true, false }, 1, 2));
            // 12 is 1100 in binary, so two bits starting at bit 2 are both set, giving 3.
            Assert.Equal(3, BinaryConverter.ToByte((byte)12, 2, 2));
            Assert.True(BinaryConverter.ToBool((byte)2, 1));
            // Unlike ToBoolArray, this string is most significant bit first: 65 is written
            // 01000001.
            Assert.Equal("01000001", BinaryConverter.ToBoolString('A'));

            // Bit strings are read 8 characters a byte, bit 0 first; a short tail is dropped.
            Assert.Equal("1 2", BinaryConverter.ToBytes("100000000100000011"));
            Assert.Equal(new byte[] { 1, 2 }, BinaryConverter.ToByteArray("1000000001000000"));
            Assert.Equal(new byte[] { 1, 2 }, BinaryConverter.ToByteList("1000000001000000").ToArray());
            // The second byte, 00001000 read bit 0 first, has only bit 4 set, so it is 16, shown
            // as hex 10.
            Assert.Equal("FF 10", BinaryConverter.ToHexa("1111111100001000"));
            Assert.Equal("Hi", BinaryConverter.ToASCII("000100101001011010110000"));

            Assert.Equal("1.2.3.4", IpConverter.ToString(new byte[] { 1, 2, 3, 4 }));
            // The first octet is the lowest byte: 0x04030201 is 67305985.
            Assert.Equal(67305985, IpConverter.ToInt("1.2.3.4"));
            Assert.Equal("1.2.3.4", IpConverter.ToString(67305985));

            Assert.Equal(12m, TypeConverter.ToDecimalFromCurrency("$ 12"));
            Assert.Equal(15m, TypeConverter.ToDecimalFromPercent("15 %"));

            // These cases expect the leading 0, the 15 mobile prefix, and the +54 9 country prefix
            // to be stripped, leaving ten digits.
            Assert.Equal("1144445555", Format.Celular("(011) 15-4444-5555"));
            Assert.Equal("1144445555", Format.Celular("+54 9 11 4444-5555"));
            Assert.Equal("3514445555", Format.Celular("0351 15 444 5555"));
            // A character outside ASCII becomes '?'.
            Assert.Equal("Canci?n", Format.UTF8ToAscii("Canción"));
        }

        [Fact]
        public void ConvertersEdgesAndErrors()
        {
            Assert.Equal("", ArrayConverters.ToString(new string[0]));
            Assert.Equal("", IpConverter.ToString((byte[])null));
            // An empty string gives zero rather than an exception.
            Assert.Equal(decimal.Zero, TypeConverter.ToDecimal(string.Empty));
            Assert.Throws<FormatException>(() => TypeConverter.ToDecimal("doce"));
            // 256 does not fit in a byte, so parsing that octet overflows.
            Assert.Throws<OverflowException>(() => IpConverter.ToInt("1.2.3.256"));

            Exception letters = Assert.Throws<Exception>(() => Format.Celular("11-4444-abcd"));
            Assert.Equal("El número de celular debe tener dígitos numéricos.", letters.Message);
            Exception shortNumber = Assert.Throws<Exception>(() => Format.Celular("0011 4444"));
            Assert.StartsWith("El número de celular debe tener al menos 8 dígitos.", shortNumber.Message);
            Assert.Throws<Exception>(() => Format.Celular("54 15 44 555"));
        }

        [Fact]
        public void CsvIsWrittenInLatin1AndReadBack()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Nombre");
            table.Columns.Add("Dirección");
            table.Rows.Add("José", "Peña 1");
            string file = Path.GetTempFileName();

            Excel.ExportDataTableToCSV(table, file);
            // Fields and headers end with a semicolon. Line breaks are normalized so the expected
            // text matches the platform's newline.
            Assert.Equal("Nombre;Dirección;\r\nJosé;Peña 1;\r\n".Replace("\r\n", Environment.NewLine), File.ReadAllText(file, Encoding.Latin1));
            // 0xE9 is é as a single Latin-1 byte, which would not appear if the file were UTF-8.
            Assert.Contains((byte)0xE9, File.ReadAllBytes(file));

            DataTable read = Excel.ExportCSVToDataTable(file);
            Assert.Equal(new[] { "Nombre", "Dirección" }, new[] { read.Columns[0].ColumnName, read.Columns[1].ColumnName });
            Assert.Equal(new object[] { "José", "Peña 1" }, read.Rows[0].ItemArray);
            // A missing file yields an empty table instead of throwing.
            Assert.Empty(Excel.ExportCSVToDataTable(file + ".falta", ';').Columns);
        }

        [Fact]
        public void LogLinesLandInTheFileThatTheConfigurationNames()
        {
            // A fresh GUID ties the assertions to this run's lines, not to lines left in the log
            // by earlier runs.
            string mark = Guid.NewGuid().ToString();
            PRILEDOR.Utils.Logs.File.Log4Info(GetType(), "info " + mark);
            PRILEDOR.Utils.Logs.File.Log4Error(GetType(), "error " + mark, new InvalidOperationException("causa"));

            // FileShare.ReadWrite lets the file be read while the logger may still hold it open
            // for writing.
            using (StreamReader reader = new StreamReader(new FileStream("PRILEDOR.Tests.log", FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                string log = reader.ReadToEnd();
                Assert.Contains("INFO  PRILEDOR.Tests.UtilsTests - info " + mark, log);
                Assert.Contains("ERROR PRILEDOR.Tests.UtilsTests - error " + mark, log);
                Assert.Contains("causa", log);
            }
        }
    }
}
