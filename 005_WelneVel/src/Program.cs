using System;
using System.Windows.Forms;

namespace WelneVel
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada principal para la aplicación.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Returns once frmSync_Load ends the run by calling Application.Exit.
            Application.Run(new frmSync());
        }
    }
}
