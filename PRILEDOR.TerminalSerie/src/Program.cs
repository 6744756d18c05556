/*
 * Starts the serial terminal's Windows Forms application with Form2 as its main window.
 */
using System;
using System.Windows.Forms;

namespace PRILEDOR.TerminalSerie
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form2());
        }
    }
}
