//////////////////////////////////////////////////// 요청한 Packet
using System.Security.Cryptography.X509Certificates;

public abstract class WebApiValrelioServerManagerPacket : WebApiPacket
{
    protected WebApiValrelioServerManagerPacket(MethodType method, string path)
        : base(method, BaseUrlAddress, path)
    {
    }

    /// <summary>
    /// Shared by every server manager request and read in each constructor, so it must be set
    /// before such a request is created.
    /// </summary>
    public static string BaseUrlAddress
    {
        get;
        set;
    }
}
