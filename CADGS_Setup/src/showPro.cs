/*
 * Progress-display hooks that only record the last id passed to show; the other methods have empty
 * bodies, so calling them has no effect.
 */
namespace CADGS_Setup
{
    class showPro
    {
        static string pgid = "";
        public static void show(string pgid_)
        {
            showPro.pgid = pgid_;
        }
        public static void showDes(string pgid_, string desc)
        {
        }
        public static void showProgress(string pgid_, int pos)
        {

        }
        public static void showProgressMax(string pgid_, int pos)
        {

        }
        public static void close(string pgid_)
        {

        }

       

    }






}
