/// <summary>
/// Device request bases and one token update. The base reads the static BaseUrlAddress at
/// construction, and the credentials variant flags the request authorized with a Bearer value.
/// AuthUpdateDeviceTokens POSTs the device uuid, language and both tokens under an app and platform
/// path.
/// </summary>
public class WebApiValrelioDevice : WebApiPacket
{
    public static string BaseUrlAddress { get; set; }
    protected WebApiValrelioDevice(MethodType method, string path) : base(method, BaseUrlAddress, path) {}
}

public abstract class WebApiValrelioDeviceCredentials : WebApiValrelioDevice
{
    private readonly int _credentials;

    protected WebApiValrelioDeviceCredentials(MethodType method, int credentials, string path) : base(method, path)
    {
        this.Authorized = true;
        this._credentials = credentials;
    }

    public override string CreateAuthorizeParameter()
    {
        return "Bearer " + this._credentials.ToString();
    }
}

public class AuthUpdateDeviceTokens : WebApiValrelioDeviceCredentials
{
    /// <summary>
    /// platform becomes a path segment through ToString, and language is sent as a number.
    /// </summary>
    public AuthUpdateDeviceTokens(int credentials, int appId, byte platform, string deviceUuid, short language, string notificationToken, string advertisementToken) : base(MethodType.POST, credentials, "/api/v1/devices/apps/" + appId.ToString() + "/platforms/" + platform.ToString() + "/tokens")
    {
        this.Parameters.Add("device_uuid", deviceUuid);
        this.Parameters.Add("language", language);
        this.Parameters.Add("notification_token", notificationToken);
        this.Parameters.Add("advertisement_token", advertisementToken);
    }
}
