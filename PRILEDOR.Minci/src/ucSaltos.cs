/*
 * An empty user control that declares no members of its own.
 */
using System.Windows.Forms;

namespace PRILEDOR.Minci
{
    public class ucSaltos : UserControl
    {
    }
}
