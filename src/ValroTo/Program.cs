/*
 * Starts the desktop app. It points DataDirectory at a per-user folder, makes sure the database is
 * in place there, and opens the movements window only if that preparation succeeded.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ValroTo
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // La base se adjunta desde una carpeta del usuario con permiso de escritura, nunca la del programa.
            string dataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ValroTo");
            // This must be set before EnsureDatabase and before any connection, because a
            // |DataDirectory| in a connection string is resolved from this AppDomain value.
            AppDomain.CurrentDomain.SetData("DataDirectory", dataDir);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                DatabaseBootstrap.EnsureDatabase();
            }
            catch (Exception ex)
            {
                MessageBox.Show("No se pudo preparar la base de datos.\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Leaving Main here skips Application.Run, so the app closes once the error box is
                // dismissed.
                return;
            }
            Application.Run(new MovementsForm());
        }
    }
}
