/*
 * Holds four integer fields and copies them to and from an fcByteStream using the inherited
 * Serialize and Deserialize helpers. Deserialize has to read the fields in exactly the order
 * Serialize writes them.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

public class ActivityInfo : fcSerializedObject
{				
	public int activity_type;
	public int activity;
	public int activity_purchase_count;
	public int next_activity_update_second;

	public void Serialize(ref fcByteStream stream)
	{
		// This sequence is the stream layout, so a new field needs a line at the same position in
		// both methods.
		Serialize(ref stream, this.activity_type);
		Serialize(ref stream, this.activity);
		Serialize(ref stream, this.activity_purchase_count);
		Serialize(ref stream, this.next_activity_update_second);
	}

	public void Deserialize(ref fcByteStream stream)
	{
		// Each cast matches its field's declared type, so retyping a field means changing its cast
		// here too.
		this.activity_type = (int)Deserialize(ref stream, this.activity_type);
		this.activity = (int)Deserialize(ref stream, this.activity);
		this.activity_purchase_count = (int)Deserialize(ref stream, this.activity_purchase_count);
		this.next_activity_update_second = (int)Deserialize(ref stream, this.next_activity_update_second);
	}

}
