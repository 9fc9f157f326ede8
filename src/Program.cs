/*
 * Runs Form1 as the main window until that form closes.
 */
using System;
using System.Windows.Forms;

namespace csharp_snmp
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
