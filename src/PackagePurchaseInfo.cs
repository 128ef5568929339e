using UnityEngine;

/// <summary>
/// package purchase info
/// </summary>
public class PackagePurchaseInfo : fcSerializedObject
{
    public int product_type;
    public int remain_time;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="void"></param>
    /// <returns>none</returns>
    public PackagePurchaseInfo()
    {
    }

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Serialize(ref fcByteStream stream)
    {
        // product_type is written before remain_time, and Deserialize reads them in the same
        // order.
        Serialize(ref stream, product_type);
        Serialize(ref stream, remain_time);
    }

    /// <summary>
    /// Deserialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public void Deserialize(ref fcByteStream stream)
    {
        // Reads must mirror Serialize exactly, because the stream carries no field tags.
        product_type = (int)Deserialize(ref stream, product_type);
        remain_time = (int)Deserialize(ref stream, remain_time);
    }
}
