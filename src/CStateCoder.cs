public class CStateCoder
{
    // Boolean flags that the server sends as numbers.
    public enum eBoolean
    {
        False,
        True,
    }
}
