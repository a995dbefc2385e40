using System.IO;

namespace Util
{
    public class Tool
    {
        public static void createDirectory(string folder)
        {
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);
        }
    }
}
