/*
 * Appends request and reply text to a daily log file, but only while Login.get.VerboseMode is on.
 * The two overloads differ only in whether a REQUEST line is written, and the GET methods in Api
 * use the shorter one.
 */
using System;
using System.IO;
using Entity;
using Util;

namespace ApiMercos.Utilities
{
    public class ToolMercos
    {
        public static void saveLogRequest(string url, string request, string response)
        {
            // Checked first so nothing touches the disk when verbose mode is off.
            if (!Login.get.VerboseMode) return;

            // Any failure inside, such as a locked file, is swallowed so logging never interrupts
            // a request.
            try
            {
                string folder = AppDomain.CurrentDomain.BaseDirectory + "\\log\\Mercos";

                Tool.createDirectory(folder);

                // One file per day in a log folder under the application base directory, named by
                // the date as yyyyMMdd and opened in append mode so entries accumulate.
                using (FileStream fileStream = File.Open(folder + "\\" + DateTime.Now.Date.ToString("yyyyMMdd") + ".txt", FileMode.Append))
                {
                    using (StreamWriter sw = new StreamWriter(fileStream))
                    {
                        sw.WriteLine($"DATA: {DateTime.Now}{Environment.NewLine}URL: {url}{Environment.NewLine}REQUEST: {request}{Environment.NewLine}RESPONSE: {response}{Environment.NewLine}");
                    }
                }
            }
            catch { }
        }
        public static void saveLogRequest(string url, string response)
        {
            if (!Login.get.VerboseMode) return;

            try
            {
                string folder = AppDomain.CurrentDomain.BaseDirectory + "\\log\\Mercos";

                Tool.createDirectory(folder);

                using (FileStream fileStream = File.Open(folder + "\\" + DateTime.Now.Date.ToString("yyyyMMdd") + ".txt", FileMode.Append))
                {
                    using (StreamWriter sw = new StreamWriter(fileStream))
                    {
                        sw.WriteLine($"DATA: {DateTime.Now}{Environment.NewLine}URL: {url}{Environment.NewLine}RESPONSE: {response}{Environment.NewLine}");
                    }
                }
            }
            catch { }
        }
    }
}
