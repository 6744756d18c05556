using System.Collections;
using System.Windows.Forms;

namespace PRILEDOR.Minci
{
    /// <summary>
    /// Esta clase define un array de controles ucSaltos. 
    /// </summary>
    public class RuteoArray : CollectionBase
    {
        /// <summary>
        /// The host form is fixed at construction and cannot be replaced later.
        /// </summary>
        private readonly Form HostForm;   // Form que aloja los controles

        /// <summary>
        /// Constructor para el array de controles
        /// </summary>
        /// <param name="host">Form que aloja los controles</param>
        public RuteoArray(Form host)
        {
            HostForm = host;
        }

        /// <summary>
        /// Agrega un control al Array de controles
        /// </summary>
        /// <param name="control">Control a agregar</param>
        public void Add(ucSaltos control)
        {
            // Items keep the order they were added in, so an item's position is its index for the
            // indexer.
            List.Add(control);
        }

        /// <summary>
        /// Devuelve el control con el índice indicado. 
        /// </summary>
        public ucSaltos this[int Index]
        {
            get
            {
                // The cast holds because this class only adds ucSaltos items. An index outside
                // 0..Count-1 throws ArgumentOutOfRangeException.
                return (ucSaltos)List[Index];
            }
        }
    }
}
