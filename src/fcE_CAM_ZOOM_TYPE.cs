/// <summary>
/// Camera zoom modes: Auto (0), ZoomIn and ZoomOut.
/// </summary>
public enum fcE_CAM_ZOOM_TYPE
{
    Auto,
    ZoomIn,
    ZoomOut,
}
