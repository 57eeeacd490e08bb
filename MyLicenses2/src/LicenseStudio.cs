/*
 * Entry point that loads the keyset file from the working directory into Keyset, then runs
 * MainForm. If the file can't be read, it shows a message and exits before any window opens.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MyLicenses
{
    static class LicenseStudio
    {
        /// <summary>
        /// Static so the rest of the program can reach the raw keyset bytes; it is filled before
        /// MainForm is created.
        /// </summary>
        public static byte[] Keyset = null;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Any exception, such as a missing file or denied access, falls into the catch and
            // ends the program.
            try
            {
                FileStream fs = new FileStream("dotNetProtector.Keyset", FileMode.Open, FileAccess.Read, FileShare.Read);
                Keyset = new byte[fs.Length];
                fs.Read(Keyset, 0, Keyset.Length);
                fs.Close();
            }
            catch
            {
                MessageBox.Show("Could not open the keyset file. Please export your extended keyset to License Studio's directory");
                return;
            }
            // These calls must come before the first window is created, so they follow the keyset
            // load.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
