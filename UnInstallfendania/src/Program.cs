/*
 * Starts the Windows Forms application on an STA thread and runs FormMain, so closing that form
 * ends the program.
 */
using System;
using System.Windows.Forms;

namespace UnInstallfendania
{
    internal static class Program
    {
        /// <summary>
        /// 해당 애플리케이션의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
