/// <summary>
/// Base classes for board requests. Each reads the static BaseUrlAddress when it is constructed, so
/// the address must be set first. The credentials variant adds an authorized Bearer value built
/// from an integer.
/// </summary>
public abstract class WebApiValrelioBoard : WebApiPacket
{
    public static string BaseUrlAddress { get; set; }
    protected WebApiValrelioBoard(MethodType method, string path) : base(method, BaseUrlAddress, path) {}
}

public abstract class WebApiValrelioBoardCredentials : WebApiValrelioBoard
{
    private readonly int _credentials;

    protected WebApiValrelioBoardCredentials(MethodType method, int credentials, string path) : base(method, path)
    {
        this.Authorized = true;
        this._credentials = credentials;
    }

    public override string CreateAuthorizeParameter()
    {
        return "Bearer " + this._credentials.ToString();
    }
}
