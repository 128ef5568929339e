using UnityEngine;


/// <summary>
/// stamina
/// </summary>
public class ReveiveStaminaInfo : fcSerializedObject
{
	/// <summary>
	/// 	1	number  근원이 되는 strbase reveive_time
	/// </summary>
	public int receive_time;
	public int add_stamina;
	public int restrict_time;

	/// <summary>
	/// ctor
	/// </summary>
	/// <param name="void"></param>
	/// <returns>none</returns>
	public ReveiveStaminaInfo()
	{
	}

	/// <summary>
	/// Serialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public void Serialize(ref fcByteStream stream)
	{
		// The order is receive_time, add_stamina, restrict_time, and Deserialize reads them back
		// in the same order.
		Serialize(ref stream, receive_time);
		Serialize(ref stream, add_stamina);
		Serialize( ref stream, restrict_time );
	}

	/// <summary>
	/// Deserialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public void Deserialize(ref fcByteStream stream)
	{
		// Each call passes the field's current value and casts the returned object back to the
		// field's type. The cast must match the type that was written, or the read fails.
		receive_time = (int) Deserialize(ref stream, receive_time);
		add_stamina = (int) Deserialize(ref stream, add_stamina);
		restrict_time = (int) Deserialize( ref stream, restrict_time );
	}

}
