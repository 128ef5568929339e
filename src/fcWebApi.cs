public class fcWebApi
{
    // Sign-in provider sent to the web API as an int.
    public enum provider_type
    {
        android_device,
        ios_device,
        google,
        game_center_ios_active,
        facebook,
        naver,
        line,
    }
}
