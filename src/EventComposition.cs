using UnityEngine;

/// <summary>
/// 1 event composition data
/// </summary>
public class EventComposition : fcSerializedObject
{
	public int			no;							//1 number
	public short		type;						//1 type
	/// <summary>
	/// Both arrays are fixed at 3 elements, and the loops below use Length, so the size is part of
	/// the wire layout. Changing it changes how many condition and reward blocks are read and
	/// written.
	/// </summary>
	public EventCondition[] conditions = new EventCondition[3];   //1 condition
	public EventReward[] rewards = new EventReward[3];		//1 reward


	/// <summary>
	/// ctor
	/// </summary>
	/// <param name="void"></param>
	/// <returns>none</returns>
	public EventComposition()
    {
        //condition init
        for (int i = 0; i < 3; ++i)
        {
            // Every slot is filled here so that Serialize and Deserialize can call into the
            // elements without a null check.
            conditions[i] = new EventCondition();
        }

		//Reward init
		for (int i = 0; i < 3; ++i)
		{
			rewards[i] = new EventReward();
		}
	}
	

	/// <summary>
	/// Serialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public void Serialize(ref fcByteStream stream)
    {
        // Fields are written in this order: no, type, three conditions, three rewards. Deserialize
        // must read them in the same order.
        Serialize(ref stream, no);
        Serialize(ref stream, type);
        for (int i = 0; i < conditions.Length; ++i)
        {
            conditions[i].Serialize(ref stream);
        }

		for (int i = 0; i < rewards.Length; ++i)
		{
			rewards[i].Serialize(ref stream);
		}
	}
	

	/// <summary>
	/// Deserialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public void Deserialize(ref fcByteStream stream)
    {
        no      = (int)Deserialize(ref stream, no);
        type    = (short)Deserialize(ref stream, type);
        // The existing element objects are reused and filled in place, not replaced.
        for (int i = 0; i < conditions.Length; ++i)
        {
            conditions[i].Deserialize(ref stream);
        }

		for (int i = 0; i < rewards.Length; ++i)
		{
			rewards[i].Deserialize(ref stream);
		}
	}
}
