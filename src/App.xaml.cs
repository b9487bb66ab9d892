using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;

namespace SLClientMapsSimple
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;
            this.ApplicationLifetimeObjects.Add(new WebContext());

            // Handlers are attached before the XAML loads, so Startup and exceptions raised during
            // loading are already covered.
            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new MainPage();
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }
        private void Application_UnhandledException(object sender,
            ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the
            // exception using a browser exception mechanism. On IE this will
            // display it a yellow alert icon in the status bar and Firefox
            // will display a script error.
            if (!Debugger.IsAttached)
            {
                // This allows the application to continue running
                // after an exception has been thrown but not handled.
                e.Handled = true;
                Deployment.Current.Dispatcher.BeginInvoke(delegate
                    { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            // Errors while reporting are swallowed so that reporting can never raise a second
            // unhandled exception.
            try
            {
                string errorMsg = e.ExceptionObject.Message +
                                  e.ExceptionObject.StackTrace;
                // Quotes and line breaks are escaped because the message is placed inside a
                // double-quoted JavaScript string literal below.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");

                // Eval throwing in the page makes the browser show the error as a script error.
                HtmlPage.Window.Eval(
                    "throw new Error(\"Unhandled Error in Silverlight " +
                    "Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
