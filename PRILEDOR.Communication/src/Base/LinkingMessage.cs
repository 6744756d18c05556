/*
 * Builds one outgoing frame for a device. DataToSend and DataToSendwithCRC combine routing,
 * addressing and the DataMessage body into a length-prefixed byte array. Destination, network and
 * route come from Device when one is set; otherwise they come from the stored fields and from a
 * routing table loaded lazily from the XML file at RoutingXmlPath. The static MyAddress,
 * MyNetWorAddress and RoutingXmlPath are shared by every message and are written by Communicator's
 * setters.
 */
using PRILEDOR.Utils;
using PRILEDOR.Utils.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Xml;

namespace PRILEDOR.Communication.Base
{
    public class LinkingMessage
    {

        /// <summary>
        /// Shared by all instances and written as the source byte of every frame.
        /// </summary>
        public static byte MyAddress;
        /// <summary>
        /// Used as the frame's network byte whenever NetworkAddress resolves to 0.
        /// </summary>
        public static byte MyNetWorAddress = 0x00;

        Timer timer;
        public Timer Timer {
            get
            {
                return timer;
            }
            set
            {
                timer = value;
            }
        
        }
        
        Route device = null;
        public Route Device
        {
            get { return device; }
            set { device = value; }
        }

        private bool _waitResponse = true;
        public bool WaitResponse
        {
            get
            {
                return _waitResponse;
            }

            set
            {
                _waitResponse = value;
            }
        }

        byte _try = 0;
        public byte Try
        {
            get
            {
                return _try;
            }
            set
            {
                _try = value;
            }
        }

        byte tryTimes = 0;
        public byte TryTimes
        {
            get
            {
                return tryTimes;
            }
            set
            {
                tryTimes = value;
            }
        }
        

        private int timeout = 0;
        public int Timeout
        {
            // Order of precedence: a Device timeout above 0 overwrites the field; otherwise a
            // nonzero stored value is kept; otherwise the "Timeout" setting is read and cached.
            // Example: with Device.Timeout 0 and the field at 0, the setting is read once and
            // later reads return the cached number.
            get
            {
                if (Device !=null && Device.Timeout>0)
                    timeout =Device.Timeout;
                if (timeout == 0)
                    timeout = Convert.ToInt32(Setting.GetConfiguration("Timeout"));
                  
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }

        byte lenght;
        public byte Lenght
        {
            get
            {
                return lenght;
            }
            set
            {
                lenght = value;
            }

        }

        byte seguidilla = 0;
        public byte Seguidilla
        { 
            get
            {
                // A stored 0 is reported and saved as 1, so this getter never returns 0.
                if (seguidilla == 0)
                    seguidilla = 1;
                return seguidilla;
            } 
            set
            {
                seguidilla = value;
            } 
        }

        public byte Jumps
        { 
            get
            {
                byte res = 0;
                // With a Device, counts the nonzero bytes among the first three entries of
                // Device.Path, so Path needs at least three entries. For example, Path {4,7,0}
                // gives 2. Without a Device, the count is the length of the routing-table path for
                // DestinationAddress, or 0 if there is none.
                if (Device != null)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (Device.Path[i] > 0)
                            res++;

                    }
                }
                else
                    res = GetJumps(this.DestinationAddress);
                return res;
            } 
        }

        byte sourceAddress = 0;
        public byte SourceAddress
        { 
            get
            {
                return sourceAddress;
            } 
            set
            {
                sourceAddress = value;
            } 
        }

        byte destinationAddress = 0;
        public byte DestinationAddress
        { 
            get
            {
                // Device overrides the stored value and overwrites it on each read, so the setter
                // matters only while Device is null.
                if (Device != null)
                    destinationAddress = Device.Device;
                return destinationAddress;
            } 
            set
            {
                destinationAddress = value;
            } 
        }

        byte networkAddress = 0;
        public byte NetworkAddress
        {
            get
            {
                // Same rule as DestinationAddress: Device.Network wins whenever Device is set.
                if (Device != null)
                    networkAddress = Device.Network;
                return networkAddress;
            }
            set
            {
                networkAddress = value;
            }
        }

        byte[] route;
        public byte[] Route
        { 
            get
            {
                // Device.Path is returned as it is. Otherwise GetRoute builds a fresh 3-byte array
                // from the routing table.
                if (Device != null)
                    route = Device.Path;
                else
                    route = GetRoute(this.DestinationAddress);
                return route;
            } 
            set
            {
                route = value;
            } 
        }

        public byte RouteAmount
        { 
            get
            {
                byte res = 0;
                // Counts nonzero hops. Reading Route can trigger loading the routing table.
                foreach (var item in this.Route)
                {
                    if (item > 0)
                        res++;
                }

                return res;
            } 
        }



        DataMessage data;
        public DataMessage Data
        {
            get
            {
                // Created on first read. The DataMessage constructor takes the next value of the
                // shared message ID counter, so IDs follow the order in which bodies are created.
                if (data == null)
                    data = new DataMessage();
                return data;
            }
            set
            {
                data = value;
            }
        }

        public byte[] DataToSend
        {
            get
            {
                // Frame layout: length, hop byte, MyAddress, destination, network, route bytes,
                // then the header, two-byte message ID and payload from DataMessage.ToByteArray.
                List<byte> dataByte = new List<byte>();
                // The value is 128 + 9 × Jumps: the high bit set, plus the hop count in bits 3–5
                // and again in bits 0–2 for up to 7 hops. For example, 2 hops give 146 (0x92).
                // Convert.ToByte throws OverflowException above 14 hops.
                dataByte.Add(Convert.ToByte(128 + Jumps * 8 + Jumps));
                dataByte.Add(MyAddress);
                dataByte.Add(this.DestinationAddress);
                // A NetworkAddress of 0 falls back to the shared MyNetWorAddress.
                dataByte.Add(this.NetworkAddress == 0 ? MyNetWorAddress : this.NetworkAddress);
                dataByte.AddRange(this.Route);
                dataByte.AddRange(this.Data.ToByteArray());

               // The count is taken before the length byte is inserted, so the +1 makes it include
               // itself. For example, a 3-byte route and a 3-byte body give 10 bytes, so Lenght is
               // 11. Convert.ToByte throws OverflowException if the frame would exceed 255 bytes.
               // Reading this property also sets Lenght.
               this.Lenght = Convert.ToByte(dataByte.Count + 1);
                dataByte.Insert(0, this.Lenght);

                return dataByte.ToArray();
            }
        }

        public byte[] DataToSendwithCRC
        {
            
            get
            {
                List<byte> dataByte = new List<byte>();
                dataByte.Add(Convert.ToByte(128 + Jumps * 8 + Jumps));
                dataByte.Add(MyAddress);
                dataByte.Add(this.DestinationAddress);
                dataByte.Add(this.NetworkAddress == 0 ? MyNetWorAddress : this.NetworkAddress);
                dataByte.AddRange(this.Route);
                dataByte.AddRange(this.Data.ToByteArray());
                // Same layout as DataToSend, except that a CRC16 is appended before the length is
                // counted, so the length covers the CRC too. The CRC is computed over the body
                // alone (header, message ID, payload), not over the addressing bytes.
                dataByte.AddRange(PRILEDOR.Utils.CRC16.Get(this.Data.ToByteArray()));
                this.Lenght = Convert.ToByte(dataByte.Count + 1);
                dataByte.Insert(0, this.Lenght);

                return dataByte.ToArray();
            }
        }

        public static string RoutingXmlPath;
        static Dictionary<byte, byte[]> routing;
        public static Dictionary<byte, byte[]> Routing
        {
            get
            {
            
                // An empty table counts as not loaded, so after a failed or empty load every read
                // retries the XML file. Once entries exist, changing RoutingXmlPath has no effect.
                if (routing == null || routing.Count==0)
                    LoadRouting();
                return routing;
            }
        }

        static void LoadRouting()
        {
            // The table is replaced before parsing, so an error leaves only the entries added
            // before it.
            routing = new Dictionary<byte, byte[]>();
            try
            {
                DataSet dataSet = new DataSet();
                // DTD processing is ignored and no XmlResolver is set, so external entities in the
                // file are not fetched.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(RoutingXmlPath, settings))
                {
                    dataSet.ReadXml(reader);
                }
                // Rows of the first table give the device ID (column 0) and a key (column 1).
                // Every row of the third table whose column 1 equals that key contributes its
                // column 0 as a hop, in row order.
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    byte id = Convert.ToByte(row[0]);
                    List<byte> path = new List<byte>();

                    foreach (DataRow route in dataSet.Tables[2].Rows)
                    {
                        if (Convert.ToInt32(row[1]) == Convert.ToInt32(route[1]))
                            path.Add(Convert.ToByte(route[0]));
                    }
                    // A later entry with the same ID replaces the earlier one.
                    routing[id] = path.ToArray();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null RoutingXmlPath, is logged and not rethrown.
                Utils.Logs.File.Log4Error(typeof(LinkingMessage), "Error al cargar el archivo de ruteo.", ex);
            }
        }

        static byte GetJumps(byte p)
        {
            // Returns 0 when the destination has no entry.
            if (Routing.ContainsKey(p))
                return (byte)Routing[p].Length;
            else
                return 0;
        }

        static byte[] GetRoute(byte p)
        {
            // The result is always three bytes: shorter paths are padded with zeros and longer
            // ones are cut. For example, {5,9} becomes {5,9,0}.
            byte[] res = new byte[3];
            if (Routing.ContainsKey(p))
            {
                for (int i = 0; i < 3; i++)
                {
                    if (Routing[p].Length > i)
                        res[i] = Routing[p][i];
                }
            }

            return res;
        }
    }
}
