/*
 * Builds a "Configuración Entradas Mirror II" frame that sets up one input and three outgoing
 * links. Each link is a destination byte followed by one packed byte made from the output number
 * and the func, ack and sync flags. The payload is seven bytes: input, then dest1 and its packed
 * byte, dest2 and its packed byte, and dest3 and its packed byte. The route's Seguidilla is not
 * copied onto this message.
 */
using PRILEDOR.Communication.Base;
using PRILEDOR.Utils.Converters;

namespace PRILEDOR.Communication.Mensajes
{

    public class ConfigurationInputsMirrorII : LinkingMessage
    {
        public string HeaderName = "Configuración Entradas Mirror II";

        /// <summary>
        /// The parameter order per link is dest, ack, func, sync, output, but the packed byte lists
        /// its flags in a different order, so look at the array rather than the signature.
        /// </summary>
        public LinkingMessage Build(Route device, byte input, byte dest1, bool ack1, bool func1, bool sync1, byte output1, 
                                                byte dest2, bool ack2, bool func2, bool sync2, byte output2, 
                                                byte dest3, bool ack3, bool func3, bool sync3, byte output3
         )
        {
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            // For each link, only the first four entries from BinaryConverter.ToBoolArray(outputN)
            // are used, so any output bits beyond those four are dropped. After them come func,
            // ack, sync and a final bit that is always false. The array order matters because
            // BinaryConverter.ToByte turns position into bit place.
            Data.Data = new byte[] { input,

                                    dest1,
                                    /*Salida + ACK + FUNCION + SYNC*/
                                    BinaryConverter.ToByte(new[] {BinaryConverter.ToBoolArray(output1)[0], 
                                                                  BinaryConverter.ToBoolArray(output1)[1],
                                                                  BinaryConverter.ToBoolArray(output1)[2],
                                                                  BinaryConverter.ToBoolArray(output1)[3], 
                                                                  func1, 
                                                                  ack1, 
                                                                  sync1, 
                                                                  false//reservado para la ACK
                                                    }),

                                    dest2,
                                    /*Salida + ACK + FUNCION + SYNC*/
                                    BinaryConverter.ToByte(new[] {BinaryConverter.ToBoolArray(output2)[0], 
                                                                  BinaryConverter.ToBoolArray(output2)[1],
                                                                  BinaryConverter.ToBoolArray(output2)[2],
                                                                  BinaryConverter.ToBoolArray(output2)[3], 
                                                                  func2, 
                                                                  ack2, 
                                                                  sync2, 
                                                                  false//reservado para la ACK
                                                    }),

                                    dest3,
                                    /*Salida + ACK + FUNCION + SYNC*/
                                    BinaryConverter.ToByte(new[] {BinaryConverter.ToBoolArray(output3)[0], 
                                                                  BinaryConverter.ToBoolArray(output3)[1],
                                                                  BinaryConverter.ToBoolArray(output3)[2],
                                                                  BinaryConverter.ToBoolArray(output3)[3], 
                                                                  func3, 
                                                                  ack3, 
                                                                  sync3, 
                                                                  false//reservado para la ACK
                                                    })
            };
            return this;
        }
    }
}
