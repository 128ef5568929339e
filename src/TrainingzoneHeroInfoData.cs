using UnityEngine;

/// <summary>
/// trainingzone hero info data
/// </summary>
public class TrainingzoneHeroInfoData : fcSerializedObject
{
	public short		battle_uid;
	public short		team_id;
	

	/// <summary>
	/// ctor
	/// </summary>
	/// <param name="void"></param>
	/// <returns>none</returns>
	public TrainingzoneHeroInfoData()
	{
	}
	
	/// <summary>
	/// Serialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public void Serialize(ref fcByteStream stream)
	{
		// Two shorts are written in the order battle_uid, then team_id. Deserialize reads them in
		// the same order.
		Serialize(ref stream, battle_uid);
		Serialize(ref stream, team_id);
	}
	
	/// <summary>
	/// Deserialize
	/// </summary>
	/// <param name="stream"></param>
	/// <returns>none</returns>
	public void Deserialize(ref fcByteStream stream)
	{
		battle_uid = (short)Deserialize(ref stream, battle_uid);
		team_id = (short)Deserialize(ref stream, team_id);
		
	}
}
