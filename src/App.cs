/*
 * Runs the app as a single instance: Main opens a semaphore named after the app, and only the
 * process that created it builds the App, shows the main window on startup and runs the message
 * loop.
 */
using System;



using System.Threading;



using System.Windows;

namespace MangaBook
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        static string g_AppName = "MangaBook";
        [STAThread]
        public static void Main()
        {
            bool result = false;

            using (var semaphore = new Semaphore(initialCount: 1, maximumCount: 1, name: g_AppName, createdNew: out result))
            {
                // createdNew is false when another process already holds the name; the semaphore
                // stays open until Run returns.
                if (!result)
                {
                    MessageBox.Show("すでに実行中です。同時に1つしか起動できません。", g_AppName, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                start();
            } // semaphore.Dispose() が呼ばれる
        }
        static void App_Startup(object sender, StartupEventArgs e)
        {
            Views.MainWindow w = new Views.MainWindow();

            w.Show();
        }
        static void start()
        {
            App app = new App();
            app.InitializeComponent();
            app.Startup += App_Startup;
            app.Run();
        }
    }
}
