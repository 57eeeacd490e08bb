/*
 * Loads the keyset file from the working directory into the static Keyset before any form opens,
 * then runs MainForm. If opening or reading fails, it shows a message and exits without starting
 * the UI.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;

namespace MyLicenses
{
    static class LicenseStudio
    {
     
        /// <summary>
        /// Holds the keyset file's raw bytes and stays null until Main loads it.
        /// </summary>
        public static byte[] Keyset = null;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {

          try
           {
               System.IO.FileStream fs = new System.IO.FileStream("dotNetProtector.Keyset", System.IO.FileMode.Open,   System.IO.FileAccess.Read,  System.IO.FileShare.Read);
               Keyset = new byte[fs.Length];
               fs.Read(Keyset, 0, Keyset.Length);
               fs.Close();
             }
 
         catch
         {
             MessageBox.Show("Could not open the keyset file. Please export your extended keyset to License Studio's directory");
             return;
         }

         
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
