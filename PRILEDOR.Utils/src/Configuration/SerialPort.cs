/*
 * Keeps the serial port settings (port, baud rate, data bits, parity, stop bit and timeout) in
 * static fields that are filled from the executable's appSettings on first use and can be written
 * back. Each property getter and setter checks its own field against an unloaded marker. If the
 * field still holds that marker, it calls GetCommConfiguration, which reloads all six fields at
 * once. SaveCommConfiguration then writes the current field values to the config file and
 * refreshes the cached section. All of this state is static and shared by the whole process.
 */
using System;
using System.Configuration;

namespace  PRILEDOR.Utils.Configuration
{
    public class SerialPort
    {
        /// <summary>
        /// An empty string is the unloaded marker for the string fields. A key missing from
        /// appSettings loads as null, which no longer matches the marker, so that field is not
        /// reloaded on later accesses.
        /// </summary>
        static string commPort = string.Empty;
        static string baudRate = string.Empty;
        static string dataBits = string.Empty;
        static string parity = string.Empty; // Values = Even, Odd, None, Mark, Space
        static string stopBit = string.Empty; // Values = None, One, OnePointFive, Two
        /// <summary>
        /// -1 plays the same role for the timeout. If the stored timeout is "-1", every Timeout
        /// access reloads all six fields.
        /// </summary>
        static int timeout = -1; // Timeout

        public static string CommPort
        {
            get
            {
                // A setting stored as an empty value keeps this check true. Each read of that
                // property then reloads every field and discards values assigned through the other
                // setters since the last load.
                if (commPort == string.Empty)
                    GetCommConfiguration();
                return SerialPort.commPort;
            }
            set
            {
                // The stored values are loaded first, so that reading another value later does not
                // reload them over this one.
                if (commPort == string.Empty)
                    GetCommConfiguration();
                SerialPort.commPort = value;
            }
        }

        public static string BaudRate
        {
            get
            {
                if (baudRate == string.Empty)
                    GetCommConfiguration();
                return SerialPort.baudRate;
            }
            set
            {
                if (baudRate == string.Empty)
                    GetCommConfiguration();
                SerialPort.baudRate = value;
            }
        }

        public static string DataBits
        {
            get
            {
                if (dataBits == string.Empty)
                    GetCommConfiguration();
                return SerialPort.dataBits;
            }
            set
            {
                if (dataBits == string.Empty)
                    GetCommConfiguration();
                SerialPort.dataBits = value;
            }
        }

        public static string Parity
        {
            get
            {
                if (parity == string.Empty)
                    GetCommConfiguration();
                return SerialPort.parity;
            }
            set
            {
                if (parity == string.Empty)
                    GetCommConfiguration();
                SerialPort.parity = value;
            }
        }

        public static string StopBit
        {
            get
            {
                if (stopBit == string.Empty)
                    GetCommConfiguration();
                return SerialPort.stopBit;
            }
            set
            {
                if (stopBit == string.Empty)
                    GetCommConfiguration();
                SerialPort.stopBit = value;
            }
        }

        public static int Timeout
        {
            get
            {
                if (timeout == -1)
                    GetCommConfiguration();
                return SerialPort.timeout;
            }
            set
            {
                if (timeout == -1)
                    GetCommConfiguration();
                SerialPort.timeout = value;
            }
        }

        /// <summary>
        /// Reads all six keys in one pass, with no per-key loading. Calling it directly therefore
        /// also overwrites values that were set through the properties and not yet saved.
        /// </summary>
        public static void GetCommConfiguration()
        {
        	try
        	{
                commPort = ConfigurationManager.AppSettings["CommPort"];
                baudRate = ConfigurationManager.AppSettings["BaudRate"];
                dataBits = ConfigurationManager.AppSettings["DataBits"];
                parity = ConfigurationManager.AppSettings["Parity"]; // Values = Even, Odd, None, Mark, Space
                stopBit = ConfigurationManager.AppSettings["StopBit"]; // Values = None, One, OnePointFive, Two
                // Convert.ToInt32 turns a missing key (null) into 0 and throws FormatException for
                // non-numeric text. The exception reaches the caller of whichever property
                // triggered the load.
                timeout = Convert.ToInt32(ConfigurationManager.AppSettings["Timeout"]); // Timeout
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// All six keys must already exist in the config file, because the indexer is used to
        /// update them. If no property was touched before the call, the unloaded markers themselves
        /// are written: empty strings and "-1".
        /// </summary>
        public static void SaveCommConfiguration()
        {
        	try
        	{
                System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                config.AppSettings.Settings["CommPort"].Value = commPort;
                config.AppSettings.Settings["BaudRate"].Value = baudRate;
                config.AppSettings.Settings["DataBits"].Value = dataBits;
                config.AppSettings.Settings["Parity"].Value = parity;
                config.AppSettings.Settings["StopBit"].Value = stopBit;
                config.AppSettings.Settings["Timeout"].Value = timeout.ToString();


                // Save the configuration file.
                config.Save(ConfigurationSaveMode.Modified);

                // Force a reload of the changed section. This 
                // makes the new values available for reading.
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


    }

    
}
