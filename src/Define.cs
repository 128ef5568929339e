/// <summary>
/// Values for the last argument of fcGameObject.FindComponent: whether inactive objects are searched.
/// </summary>
public static class Define
{
    public const bool ContainInactive = true;
    public const bool NotContainInactive = false;
}
