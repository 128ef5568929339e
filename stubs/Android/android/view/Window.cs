// Stand-in for android.view.Window and its decor View: holds the system UI flags that fcDisableSystemUI sets.
namespace android.view
{
    public class Window
    {
        readonly View _decorView = new View();

        public View getDecorView()
        {
            return _decorView;
        }
    }

    public class View
    {
        public int SystemUiVisibility { get; private set; }

        public void setSystemUiVisibility(int flags)
        {
            SystemUiVisibility = flags;
        }
    }
}
