using System;
using System.Windows.Forms;

namespace XMMExporter
{
    static class Program
    {
        /// <summary>
        /// The entry point: runs the export form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new Main());
        }
    }
}
