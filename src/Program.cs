/*
 * Starts the calculator by running Form1 as the main window until it is closed.
 */
using System;
using System.Windows.Forms;

namespace MyCalc
{
    static class Program
    {
        //アプリケーションのメイン エントリ ポイント

        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
