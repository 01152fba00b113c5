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
        public static void Main() { Application.Run(new MainForm()); }
    }
}
