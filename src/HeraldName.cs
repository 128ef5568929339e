using UnityEngine;

/// <summary>
/// heraldname
/// </summary>
public class HeraldName : fcSerializedObject
{   
    /// <summary>
    ///  1 string[17]  name
    /// </summary>
    public char[] name = new char[17];

	/// <summary>
	/// ctor
	/// </summary>
	/// <param name="void"></param>
	/// <returns>none</returns>
	public HeraldName()
	{
	}

    /// <summary>
	/// Serialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
    public virtual void Serialize(ref fcByteStream stream)
    {
        // The name is a 17-element char array. Every Herald subclass writes its base fields first,
        // so this is always the first field on the wire.
        Serialize(ref stream, name);
    }

	/// <summary>
	/// Deserialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public virtual void Deserialize(ref fcByteStream stream)
	{
		// The returned array replaces the field, so any earlier reference to the old array stops
		// seeing updates.
		name = (char[])Deserialize(ref stream, name);
	}
}


/// <summary>
/// Adds object_key after the name. The layout is name, then object_key.
/// </summary>
public class HeraldObject : HeraldName
{
	/// <summary>
	/// object key
	/// </summary>
	public int object_key;
	
	public HeraldObject()
	{
	}

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public override void Serialize(ref fcByteStream stream)
	{
        // The base call must come first because the receiver reads the name before object_key.
        base.Serialize(ref stream);
        Serialize(ref stream, object_key);
    }

	/// <summary>
	/// Deserialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public override void Deserialize(ref fcByteStream stream)
	{
        base.Deserialize(ref stream);
        object_key = (int)Deserialize(ref stream, object_key);
    }
}


/// <summary>
/// Layout is name, object_key, subject_key. Each level of the hierarchy appends its field after the
/// base fields.
/// </summary>
public class HeraldSubjectObject : HeraldObject
{
	/// <summary>
	/// 주어
	/// </summary>
	public int subject_key;

	public HeraldSubjectObject()
	{
	}

    /// <summary>
    /// Serialize
    /// </summary>
    /// <param name="stream"></param>
    /// <returns>none</returns>
    public override void Serialize(ref fcByteStream stream)
	{
        // Calling base first keeps subject_key after object_key on the wire.
        base.Serialize(ref stream);
        Serialize(ref stream, subject_key);
	}

	/// <summary>
	/// Deserialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public override void Deserialize(ref fcByteStream stream)
	{
        base.Deserialize(ref stream);
        subject_key = (int)Deserialize(ref stream, subject_key);
    }
}

/// <summary>
/// Layout is name, object_key, subject_key, count. The count field is always last.
/// </summary>
public class HeraldSubjectObjectCount : HeraldSubjectObject
{
	public int count;

	public HeraldSubjectObjectCount()
	{
	}
	
	/// <summary>
	/// Serialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public override void Serialize(ref fcByteStream stream)
	{
		// The base chain writes name, object_key and subject_key before count.
		base.Serialize(ref stream);
        Serialize(ref stream, count);
	}
	
	/// <summary>
	/// Deserialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public override void Deserialize(ref fcByteStream stream)
	{
        base.Deserialize(ref stream);
        count = (int)Deserialize(ref stream, count);
	}
}
