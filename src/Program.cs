using System;
using System.Windows.Forms;

namespace Jade_C
{
    internal static class Program
    {
        // The main window creates the HAL state and the board handle, and frees them on exit.
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
