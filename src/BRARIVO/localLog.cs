using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace BRARIVO
{
    public static class localLog
    {
        /// <summary>
        /// Appends one line to a per-day file named by today's date under C:\BRARIVO_Install\LOG.
        /// The folder must already exist; any I/O error is shown in a message box, not thrown.
        /// </summary>
        public static void localLogWrite(bool NextLine, string logstr)
        {
            try
            {
                string fileName = "C:\\BRARIVO_Install\\LOG\\" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
                using (StreamWriter OutputFile = new StreamWriter(fileName, true, System.Text.Encoding.Default))
                {
                    if (NextLine == true)
                    {
                        OutputFile.WriteLine("\r\n");
                        OutputFile.WriteLine("----------------------------------------------------------------------------------------------------");
                        OutputFile.WriteLine("\r\n");
                    }

                    // Hour, minute and second carry Korean unit suffixes, e.g. "[14시05분09초] "
                    // followed by the message.
                    OutputFile.WriteLine(System.DateTime.Now.ToString("[HH시mm분ss초] ") + logstr);
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }

    }
}
