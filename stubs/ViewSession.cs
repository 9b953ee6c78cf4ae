// Stand-in for Awesome.Iiko's view session: its views are WPF windows inside iikoFront, which do not run here.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
