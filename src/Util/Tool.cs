/*
 * Creates the folder and any missing parents, and gives no error if the folder already exists.
 */
using System.IO;

namespace Util
{
    public class Tool
    {
        public static void createDirectory(string folder)
        {
            Directory.CreateDirectory(folder);
        }
    }
}
