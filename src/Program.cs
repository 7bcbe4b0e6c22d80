/*
 * Starts the Windows Forms application with a single running instance: a named mutex keyed on the
 * product name is created, and if it already existed a notice is shown instead of opening the main
 * form.
 */
using System;
using System.Windows.Forms;

namespace SunlightParalleObservation
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool createNew;
            System.Threading.Mutex mutex = new System.Threading.Mutex(true, Application.ProductName, out createNew);
            if (createNew)
            {
                Application.Run(new FormMain());  
            }
            else
            {
                MessageBox.Show("日照平行观测软件已经启动，请勿重复开启！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Keeps the mutex reachable until Main returns, so it is not collected and its name
            // freed while the form is still running.
            GC.KeepAlive(mutex);
        }
    }
}
