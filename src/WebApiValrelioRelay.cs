/// <summary>
/// Relay request base. Set BaseUrlAddress before constructing one, because its value is read then.
/// </summary>
public abstract class WebApiValrelioRelay : WebApiPacket
{
    public static string BaseUrlAddress { get; set; }
    protected WebApiValrelioRelay(MethodType method, string path) : base(method, BaseUrlAddress, path) {}
}
