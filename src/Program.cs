using System;
using System.Windows.Forms;

namespace Net98Explore
{
    /// <summary>
    /// Starts the explorer window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main() {
            // A folder that cannot be read, or one gone since it was listed, is reported and the
            // window stays; unhandled, Mono ends the program.
            Application.ThreadException += (o, e) => MessageBox.Show(e.Exception.Message, "Explorer");
            Application.Run(new MainForm());
        }
    }
}
