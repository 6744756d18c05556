/*
 * Lists the header codes that the byte at offset 8 of a frame can carry, from 0x00 to 0x35 with no
 * gaps. A byte read from LinkingResponse.Data.Header can be cast to this enum and compared with
 * its members.
 */
namespace PRILEDOR.Communication.Mensajes
{
    /// <summary>
    /// The underlying type is int, but every value fits in a byte, so casting between a header byte
    /// and a member loses nothing. The 54 members run in order, each one greater than the one
    /// before.
    /// </summary>
    public enum Tramas
    {
        /// <summary>
        /// Code zero, so a zeroed header byte compares equal to this member.
        /// </summary>
        ACK = 0x00,
        Sync = 0x01,
        Enviar_Comandos = 0x02,
        Configuración_Entradas_Mirror_II = 0x03,
        Lectura_Configuración_Entradas_Mirror_II = 0x04,
        Configuración_Rutas_Mirror_II = 0x05,
        Lectura_Configuración_Rutas_Mirror_II = 0x06,
        Lectura_Configuración_Ruta_Individual = 0x07,
        Lectura_Configuración_Rutas = 0x08,
        Configuración_Ruta_Individual_Respuesta = 0x09,
        Configuración_Rutas_Respuesta = 0x0A,
        Configuración_Rutas = 0x0B,
        Asignación_de_Dirección_de_Red = 0x0C,
        Configuración_de_Parámetros = 0x0D,
        Lectura_de_Configuración = 0x0E,
        Configuración_de_Tiempos_RELE = 0x0F,
        Lectura_de_Tiempos_RELE = 0x10,
        Estados_de_Entradas = 0x11,
        Lectura_de_Estados_de_Entradas = 0x12,
        Estados_de_Salidas = 0x13,
        Lectura_de_Estados_de_Salidas = 0x14,
        Estados_de_Entradas_y_Salidas = 0x15,
        Lectura_de_Estados_de_Entradas_y_Salidas = 0x16,
        Alarma = 0x17,
        Baja_Control = 0x18,
        Alta_Control = 0x19,
        Error_de_Memoria_IC2 = 0x1A,
        Error_RX_Marx = 0x1B,
        Proceso_Completado_ = 0x1C,
        Emergencia_Médica = 0x1D,
        Sensor_24_horas = 0x1E,
        Alarma_Domiciliaria = 0x1F,
        Asignación_de_Dirección_de_Equipo = 0x20,
        Syncronismo_Transmisor = 0x21,
        Lectura_Syncronismo_Transmisor = 0x22,
        Configuración_Salidas_OD = 0x23,
        Configuración_Salidas_Respuesta_Individual_OD = 0x24,
        Configuración_Salidas_Respuesta_Todas_OD = 0x25,
        Lectura_Configuración_Salidas_Individual_OD = 0x26,
        Lectura_Configuración_Salidas_Todas_OD = 0x27,
        Configuración_Entradas_ID = 0x28,
        Configuración_Entradas_Respuesta_Individual_ID = 0x29,
        Configuración_Entradas_Respuesta_Todas_ID = 0x2A,
        Lectura_Configuración_Entradas_Individual_ID = 0x2B,
        Lectura_Configuración_Entradas_Todas_ID = 0x2C,
        Configuración_Salidas_Mirror_III = 0x2D,
        Lectura_Configuración_Salidas_Mirror_III = 0x2E,
        Conectarse = 0x2F,
        Conectarse_Respuesta = 0x30,
        Desconectarse = 0x31,
        ResetRutas = 0x32,
        Syncronismo_ID_1 = 0x33,
        Bateria_Baja_ID2 = 0x34,
        /// <summary>
        /// Highest code; a header byte above 0x35 casts to an unnamed value.
        /// </summary>
        Bateria_Baja_ID2_Low = 0x35,
    }
}
