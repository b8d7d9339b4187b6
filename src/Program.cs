/*
 * Starts the Windows Forms application. It sets up rendering defaults, logs exceptions that reach
 * the top level, creates the main form and the controller, and links them both ways: the
 * controller gets the form as its view, and the form gets the controller. It then runs the message
 * loop until the form closes.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using NLog;

namespace Dispensaries
{
    static class Program
    {
        static Logger mLogger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Unhandled exceptions on the UI thread go to ThreadException and are only logged;
            // other threads go to the domain handler.
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            FormMain mainForm = new FormMain();
            mainForm.Text = "Dispensaries v." + Application.ProductVersion;
            MainController controller = new MainController();

            // Initialize must run before Application.Run, so the scrapers and history exist before
            // the form can start a fetch.
            controller.Initialize(mainForm);
            mainForm.MainController = controller;

            Application.Run(mainForm);
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            mLogger.Error("Unhandled exception: {0}", e.ExceptionObject.ToString());
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            mLogger.Error("Unhandled thread exception: {0}, {1}", e.Exception.Message, e.Exception.StackTrace);
        }
    }
}
