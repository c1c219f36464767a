/*
 * Loads saved settings, then runs the remote window until it closes.
 */
using System;
using System.Windows.Forms;

namespace EldaLin
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Settings.Load();
            Application.Run(new Remote());
        }
    }
}
