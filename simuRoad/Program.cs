using System;
using System.Windows.Forms;

namespace simuRoad
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada principal de la aplicación.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Blocks until Form1 closes; STAThread is required by Windows Forms.
            Application.Run(new Form1());
        }
    }
}
