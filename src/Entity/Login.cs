/*
 * Creates one shared instance the first time Login.get is read. That instance holds only the
 * VerboseMode flag.
 */
namespace Entity
{
    public class Login
    {
        static Login instance;

        public static Login get
        {
            get
            {
                if (instance == null)
                    instance = new Login();
                return instance;
            }
        }

        public bool VerboseMode { get; set; }
    }
}
