/*
 * Defines the protocol's frame table. Each named frame type maps to its header byte, an expected
 * length and, for requests, the header byte of the reply to wait for. The table is built once, on
 * the first read of HeaderList, and stored in the static field inherited from AbstractHeader, so
 * AbstractHeader.HeaderList returns it only after that first read. Message builders look entries
 * up by name through GetHeader and GetExpectedHeader. Names are Tramas member names with
 * underscores turned into spaces, or literal strings, and each entry's Description repeats its
 * key.
 */
using PRILEDOR.Communication.Base;
using System;
using System.Collections.Generic;

namespace PRILEDOR.Communication.Mensajes
{
    public class Headers : AbstractHeader
    {
        /// <summary>
        /// Hides the base property but shares its backing field. The field is assigned before any
        /// entry is added, so the GetHeader calls inside the initializers re-enter this getter and
        /// read the partly built dictionary instead of starting again. This makes order matter: an
        /// entry can only name an expected reply that was added above it, or GetHeader throws
        /// KeyNotFoundException. A duplicate key makes Add throw ArgumentException, and any
        /// exception here leaves a partial, non-null table that later reads return as it is.
        /// </summary>
        public new static Dictionary<string, AbstractHeader> HeaderList
        {
            get
            {
                if (headerList == null)
                {
                    headerList = new Dictionary<string, AbstractHeader>();
                    
                    // The reply frames for the configuration reads come first. They set no
                    // ExpectedHeaderResponse, so it stays 0.
                    headerList.Add(Tramas.Configuración_Entradas_Respuesta_Individual_ID.ToString().Replace("_", " "), new Headers() { Header = 0x25, Description = Tramas.Configuración_Entradas_Respuesta_Individual_ID.ToString().Replace("_", " "), Lenght = 18 });
                    headerList.Add(Tramas.Configuración_Entradas_Respuesta_Todas_ID.ToString().Replace("_", " "), new Headers() { Header = 0x26, Description = Tramas.Configuración_Entradas_Respuesta_Todas_ID.ToString().Replace("_", " "), Lenght = 18 });
                    headerList.Add(Tramas.Configuración_Salidas_Respuesta_Individual_OD.ToString().Replace("_", " "), new Headers() { Header = 0x27, Description = Tramas.Configuración_Salidas_Respuesta_Individual_OD.ToString().Replace("_", " "), Lenght = 15 });
                    headerList.Add(Tramas.Configuración_Salidas_Respuesta_Todas_OD.ToString().Replace("_", " "), new Headers() { Header = 0x28, Description = Tramas.Configuración_Salidas_Respuesta_Todas_OD.ToString().Replace("_", " "), Lenght = 15 });
                    headerList.Add(Tramas.Configuración_Ruta_Individual_Respuesta.ToString().Replace("_", " "), new Headers() { Header = 0x29, Description = Tramas.Configuración_Ruta_Individual_Respuesta.ToString().Replace("_", " "), Lenght = 15 });

                    headerList.Add(Tramas.Configuración_Rutas_Respuesta.ToString().Replace("_", " "), new Headers() { Header = 0x49, Description = Tramas.Configuración_Rutas_Respuesta.ToString().Replace("_", " "), Lenght = 15 });

                    // ACK sets neither Lenght nor an expected reply, so both are 0. Later entries
                    // reach it both by the literal "ACK" and by Tramas.ACK.ToString(), which
                    // requires that member's name to be exactly "ACK".
                    headerList.Add("ACK", new Headers() { Header = 0xFE, Description = "ACK" });
                    headerList.Add(Tramas.Bateria_Baja_ID2.ToString().Replace("_", " "), new Headers() { Header = 0x51, Description = Tramas.Bateria_Baja_ID2.ToString().Replace("_", " "), Lenght = 7, ExpectedHeaderResponse = GetHeader(Tramas.ACK.ToString()).Header });
                    headerList.Add(Tramas.Bateria_Baja_ID2_Low.ToString().Replace("_", " "), new Headers() { Header = 0x52, Description = Tramas.Bateria_Baja_ID2_Low.ToString().Replace("_", " "), Lenght = 1, ExpectedHeaderResponse = GetHeader(Tramas.ACK.ToString()).Header });
                    // Sync has Lenght 0, matching Sync.Build, which sets no payload. Enviar
                    // Comandos has Lenght 1, matching the single command byte SendCommand adds.
                    headerList.Add("Sync", new Headers() { Header = 0x01, Description = "Sync", Lenght = 0, ExpectedHeaderResponse = GetHeader("ACK").Header });
                    headerList.Add("Enviar Comandos", new Headers() { Header = 0x02, Description = "Enviar Comandos", Lenght = 1, ExpectedHeaderResponse = GetHeader("ACK").Header });

                    // From here on, pairs of names share a header byte (0x15, 0x16, 0x17, then
                    // 0x18, 0x19, 0x1a), so a byte does not identify a single entry; lookup is
                    // always by name.
                    headerList.Add("Configuración Entradas Mirror II", new Headers() { Header = 0x15, Description = "Configuración Entradas Mirror II", Lenght = 18, ExpectedHeaderResponse = GetHeader(Tramas.ACK.ToString()).Header });
                    headerList.Add(Tramas.Configuración_Entradas_ID.ToString().Replace("_", " "), new Headers() { Header = 0x15, Description = Tramas.Configuración_Entradas_ID.ToString().Replace("_", " "), Lenght = 18, ExpectedHeaderResponse = GetHeader(Tramas.ACK.ToString()).Header });
                    headerList.Add(Tramas.Configuración_Salidas_OD.ToString().Replace("_", " "), new Headers() { Header = 0x16, Description = Tramas.Configuración_Salidas_OD.ToString().Replace("_", " "), Lenght = 15, ExpectedHeaderResponse = GetHeader(Tramas.ACK.ToString()).Header });
                    headerList.Add(Tramas.Configuración_Salidas_Mirror_III.ToString().Replace("_", " "), new Headers() { Header = 0x16, Description = Tramas.Configuración_Salidas_Mirror_III.ToString().Replace("_", " "), Lenght = 15, ExpectedHeaderResponse = GetHeader(Tramas.ACK.ToString()).Header });
                    headerList.Add("Configuración Rutas Mirror II", new Headers() { Header = 0x17, Description = "Configuración Rutas Mirror II", Lenght = 15, ExpectedHeaderResponse = GetHeader(Tramas.ACK.ToString()).Header });
                    headerList.Add(Tramas.Configuración_Rutas.ToString().Replace("_", " "), new Headers() { Header = 0x17, Description = Tramas.Configuración_Rutas.ToString().Replace("_", " "), Lenght = 15, ExpectedHeaderResponse = GetHeader(Tramas.ACK.ToString()).Header });

                    
                    // The two 0x18 reads share a byte but wait for different replies: the Mirror
                    // II name expects 0x15, and the Tramas name expects 0x26.
                    headerList.Add("Lectura Configuración Entradas Mirror II", new Headers() { Header = 0x18, Description = "Lectura Configuración Entradas Mirror II", Lenght = 0, ExpectedHeaderResponse = GetHeader("Configuración Entradas Mirror II").Header });
                    headerList.Add(Tramas.Lectura_Configuración_Entradas_Todas_ID.ToString().Replace("_", " "), new Headers() { Header = 0x18, Description = Tramas.Lectura_Configuración_Entradas_Todas_ID.ToString().Replace("_", " "), Lenght = 0, ExpectedHeaderResponse = GetHeader(Tramas.Configuración_Entradas_Respuesta_Todas_ID.ToString().Replace("_", " ")).Header });

                    headerList.Add(Tramas.Lectura_Configuración_Salidas_Todas_OD.ToString().Replace("_", " "), new Headers() { Header = 0x19, Description = Tramas.Lectura_Configuración_Salidas_Todas_OD.ToString().Replace("_", " "), Lenght = 0, ExpectedHeaderResponse = GetHeader(Tramas.Configuración_Salidas_Respuesta_Todas_OD.ToString().Replace("_", " ")).Header });
                    // Under this name, 0x19 expects 0x16, the write header of the same frame type,
                    // rather than 0x28.
                    headerList.Add(Tramas.Lectura_Configuración_Salidas_Mirror_III.ToString().Replace("_", " "), new Headers() { Header = 0x19, Description = Tramas.Lectura_Configuración_Salidas_Mirror_III.ToString().Replace("_", " "), Lenght = 0, ExpectedHeaderResponse = GetHeader(Tramas.Configuración_Salidas_Mirror_III.ToString().Replace("_", " ")).Header });
                    
                    // In the same way, 0x1a expects 0x17 under the Mirror II name and 0x49 under
                    // Lectura_Configuración_Rutas.
                    headerList.Add("Lectura Configuración Rutas Mirror II", new Headers() { Header = 0x1a, Description = "Lectura Configuración Rutas Mirror II", Lenght = 0, ExpectedHeaderResponse = GetHeader("Configuración Rutas Mirror II").Header });
                    headerList.Add(Tramas.Lectura_Configuración_Rutas.ToString().Replace("_", " "), new Headers() { Header = 0x1a, Description = Tramas.Lectura_Configuración_Rutas.ToString().Replace("_", " "), Lenght = 0, ExpectedHeaderResponse = GetHeader(Tramas.Configuración_Rutas_Respuesta.ToString().Replace("_", " ")).Header });

                    headerList.Add(Tramas.Syncronismo_Transmisor.ToString().Replace("_", " "), new Headers() { Header = 0x21, Description = Tramas.Syncronismo_Transmisor.ToString().Replace("_", " "), Lenght = 2, ExpectedHeaderResponse = GetHeader(Tramas.ACK.ToString()).Header });
                    // The individual reads 0x22, 0x23 and 0x24 expect the reply entries 0x25, 0x27
                    // and 0x29 added at the top of the table.
                    headerList.Add(Tramas.Lectura_Configuración_Entradas_Individual_ID.ToString().Replace("_", " "), new Headers() { Header = 0x22, Description = Tramas.Lectura_Configuración_Entradas_Individual_ID.ToString().Replace("_", " "), Lenght = 1, ExpectedHeaderResponse = GetHeader(Tramas.Configuración_Entradas_Respuesta_Individual_ID.ToString().Replace("_", " ")).Header });
                    headerList.Add(Tramas.Lectura_Configuración_Salidas_Individual_OD.ToString().Replace("_", " "), new Headers() { Header = 0x23, Description = Tramas.Lectura_Configuración_Salidas_Individual_OD.ToString().Replace("_", " "), Lenght = 1, ExpectedHeaderResponse = GetHeader(Tramas.Configuración_Salidas_Respuesta_Individual_OD.ToString().Replace("_", " ")).Header });
                    headerList.Add(Tramas.Lectura_Configuración_Ruta_Individual.ToString().Replace("_", " "), new Headers() { Header = 0x24, Description = Tramas.Lectura_Configuración_Ruta_Individual.ToString().Replace("_", " "), Lenght = 1, ExpectedHeaderResponse = GetHeader(Tramas.Configuración_Ruta_Individual_Respuesta.ToString().Replace("_", " ")).Header });
                    
                    // Lenght 1 matches the single network byte NetworkAddressAssigner puts in its
                    // payload.
                    headerList.Add("Asignación de Dirección de Red", new Headers() { Header = 0x2a, Description = "Asignación de Dirección de Red", Lenght = 1, ExpectedHeaderResponse = GetHeader("ACK").Header });

                    headerList.Add("Configuración de Parámetros", new Headers() { Header = 0x2b, Description = "Configuración de Parámetros", Lenght = 7, ExpectedHeaderResponse = GetHeader("ACK").Header });
                    // This read expects a reply carrying the write frame's own header, 0x2b. The
                    // RELE time read below does the same with 0x2d.
                    headerList.Add("Lectura de Configuración", new Headers() { Header = 0x2c, Description = "Lectura de Configuración", Lenght = 0, ExpectedHeaderResponse = GetHeader("Configuración de Parámetros").Header });
                    
                    // Lenght 4 matches the two 2-byte times TimeRELEAssigner sends.
                    headerList.Add("Configuración de Tiempos RELE", new Headers() { Header = 0x2d, Description = "Configuración de Tiempos RELE", Lenght = 4, ExpectedHeaderResponse = GetHeader("ACK").Header });
                    headerList.Add("Lectura de Tiempos RELE", new Headers() { Header = 0x2e, Description = "Lectura de Tiempos RELE", Lenght = 0, ExpectedHeaderResponse = GetHeader("Configuración de Tiempos RELE").Header });

                    // Each state reply is added before its read request because the request looks
                    // up its reply by name. The reads use 0x2f, 0x31 and 0x33, and each expects
                    // the next byte up: 0x30, 0x32 and 0x34.
                    headerList.Add("Estados de Entradas", new Headers() { Header = 0x30, Description = "Estados de Entradas", Lenght = 1 });
                    headerList.Add("Lectura de Estados de Entradas", new Headers() { Header = 0x2f, Description = "Lectura de Estados de Entradas", Lenght = 0, ExpectedHeaderResponse = GetHeader("Estados de Entradas").Header });

                    headerList.Add("Estados de Salidas", new Headers() { Header = 0x32, Description = "Estados de Salidas", Lenght = 1 });
                    headerList.Add("Lectura de Estados de Salidas", new Headers() { Header = 0x31, Description = "Lectura de Estados de Salidas", Lenght = 0, ExpectedHeaderResponse = GetHeader("Estados de Salidas").Header });

                    headerList.Add("Estados de Entradas y Salidas", new Headers() { Header = 0x34, Description = "Estados de Entradas y Salidas", Lenght = 2 });
                    headerList.Add("Lectura de Estados de Entradas y Salidas", new Headers() { Header = 0x33, Description = "Lectura de Estados de Entradas y Salidas", Lenght = 0, ExpectedHeaderResponse = GetHeader("Estados de Entradas y Salidas").Header });

                    // Alarma and the other 5-byte event frames below list no expected reply, while
                    // Baja Control and Alta Control wait for ACK.
                    headerList.Add("Alarma", new Headers() { Header = 0x35, Description = "Alarma", Lenght = 5 });
                    headerList.Add("Baja Control", new Headers() { Header = 0x36, Description = "Baja Control", Lenght = 5, ExpectedHeaderResponse = GetHeader("ACK").Header });
                    headerList.Add("Alta Control", new Headers() { Header = 0x37, Description = "Alta Control", Lenght = 5, ExpectedHeaderResponse = GetHeader("ACK").Header });

                    // These error and completion frames carry no payload and expect no reply.
                    headerList.Add("Error de Memoria IC2", new Headers() { Header = 0x38, Description = "Error de Memoria IC2", Lenght = 0 });
                    headerList.Add("Error RX Marx", new Headers() { Header = 0x39, Description = "Error RX Marx", Lenght = 0 });
                    headerList.Add("Proceso Completado", new Headers() { Header = 0x3a, Description = "Proceso Completado", Lenght = 0 });

                    headerList.Add("Emergencia Médica", new Headers() { Header = 0x3b, Description = "Emergencia Médica", Lenght = 5 });
                    headerList.Add("Sensor 24 horas", new Headers() { Header = 0x3c, Description = "Sensor 24 horas", Lenght = 5 });
                    headerList.Add("Alarma Domiciliaria", new Headers() { Header = 0x3d, Description = "Alarma Domiciliaria", Lenght = 5 });

                    // Conectarse_Respuesta (0x47) is added first so that Conectarse (0x46) can
                    // take it as its expected reply.
                    headerList.Add(Tramas.Conectarse_Respuesta.ToString().Replace("_", " "), new Headers() { Header = 0x47, Description = Tramas.Conectarse_Respuesta.ToString().Replace("_", " "), Lenght = 0 });
                    headerList.Add(Tramas.Conectarse.ToString().Replace("_", " "), new Headers() { Header = 0x46, Description = Tramas.Conectarse.ToString().Replace("_", " "), Lenght = 0, ExpectedHeaderResponse = GetHeader(Tramas.Conectarse_Respuesta.ToString().Replace("_", " ")).Header });
                    headerList.Add(Tramas.Desconectarse.ToString().Replace("_", " "), new Headers() { Header = 0x48, Description = Tramas.Desconectarse.ToString().Replace("_", " "), Lenght = 0, ExpectedHeaderResponse = GetHeader(Tramas.ACK.ToString().Replace("_", " ")).Header });

                    headerList.Add(Tramas.ResetRutas.ToString().Replace("_", " "), new Headers() { Header = 0x4a, Description = Tramas.ResetRutas.ToString().Replace("_", " "), Lenght = 0, ExpectedHeaderResponse = GetHeader(Tramas.ACK.ToString().Replace("_", " ")).Header });
                    
                    headerList.Add(Tramas.Syncronismo_ID_1.ToString().Replace("_", " "), new Headers() { Header = 0x50, Description = Tramas.Syncronismo_ID_1.ToString().Replace("_", " "), Lenght = 4, ExpectedHeaderResponse = GetHeader(Tramas.ACK.ToString().Replace("_", " ")).Header });

                    headerList.Add("Asignación de Dirección de Equipo", new Headers() { Header = 0xfd, Description = "Asignación de Dirección de Equipo", Lenght = 1, ExpectedHeaderResponse = GetHeader("ACK").Header });

                }
                return headerList;
            }
        }

        /// <summary>
        /// Reading HeaderList builds the table on first use. An unknown name throws
        /// KeyNotFoundException.
        /// </summary>
        public static AbstractHeader GetHeader(string header)
        {
            return HeaderList[header];
        }

        /// <summary>
        /// Returns 0 for entries that list no reply, such as ACK or the state replies.
        /// </summary>
        public static byte GetExpectedHeader(string header)
        {
            return HeaderList[header].ExpectedHeaderResponse;
        }


    }
}
