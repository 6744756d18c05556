using System;
using log4net;
using log4net.Config;

namespace PRILEDOR.Utils.Logs
{
    /// <summary>
    /// Escribe en el log que indica la sección log4net de la configuración del programa.
    /// </summary>
    public class File
    {
        /// <summary>
        /// The log4net section is read once, the first time any caller writes a line.
        /// </summary>
        static File()
        {
            XmlConfigurator.Configure(LogManager.GetRepository(typeof(File).Assembly));
        }

        public static void Log4Info(Type type, string message)
        {
            LogManager.GetLogger(type).Info(message);
        }

        public static void Log4Error(Type type, string message)
        {
            LogManager.GetLogger(type).Error(message);
        }

        public static void Log4Error(Type type, string message, Exception exception)
        {
            LogManager.GetLogger(type).Error(message, exception);
        }
    }
}
