/*
 * Builds a "Bateria Baja ID2" frame, taking its header name from the enum member with underscores
 * turned into spaces. The payload is seven bytes: two ushort counters, one flag byte, then
 * tiempoDespierto and vrcon.
 */
using PRILEDOR.Communication.Base;
using System;
using System.Collections.Generic;
using PRILEDOR.Utils.Converters;


namespace PRILEDOR.Communication.Mensajes
{

    public class BateriaBajaID2 : LinkingMessage
    {

        public string HeaderName = Tramas.Bateria_Baja_ID2.ToString().Replace("_", " ");

        /// <summary>
        /// Build returns this, so the call can be chained straight into a send.
        /// </summary>
        public LinkingMessage Build(Route device, ushort cantTx, ushort limiteTx, bool energia, bool avisoBit1, bool avisoBit0, byte tiempoDespierto, byte vrcon)
        {
            Seguidilla = device.Seguidilla;
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            
            List<byte> lst = new List<byte>();
            // BitConverter follows the machine's byte order, which is little-endian on common
            // hardware. For example, cantTx = 300 writes 0x2C and then 0x01.
            lst.AddRange(BitConverter.GetBytes(cantTx));
            lst.AddRange(BitConverter.GetBytes(limiteTx));
            // The flags are packed in the order listed: avisoBit0, avisoBit1, energia, then five
            // reserved bits that are always false.
            lst.Add(BinaryConverter.ToByte(new[] { avisoBit0,
                                                   avisoBit1, 
                                                   energia, 
                                                   false, //reservado
                                                   false, //reservado
                                                   false, //reservado
                                                   false, //reservado
                                                   false //reservado
            }));
            lst.Add(tiempoDespierto);
            lst.Add(vrcon);
            Data.Data = lst.ToArray();
            
            return this;
        }
    }


}
