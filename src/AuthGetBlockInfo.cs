/*
 * Requests the block records for one account in one app and turns the response's account_blocks
 * list into BlockInfo objects held in Blocks. The constructor only fixes the GET path, and
 * Deserialize fills the list from the map it is given.
 */
using System;
using System.Collections.Generic;

public class AuthGetBlockInfo : WebApiValrelioServerManagerPacket
{
	public class BlockInfo {
		public BlockInfo (Int64 accountNo, Int16 type, Int16 reason, Int32 startTime, Int32 endTime) {
			AccountNo = accountNo;
			Type = type;
			Reason = reason;
			StartTime = startTime;
			EndTime = endTime;
		}
		
		public Int64 AccountNo {
			get;
			private set;
		}
		
		public Int16 Type {
			get;
			private set;
		}
		
		public Int16 Reason {
			get;
			private set;
		}
		
		public Int32 StartTime {
			get;
			private set;
		}
		
		public Int32 EndTime {
			get;
			private set;
		}
	}
	
	public List<BlockInfo> Blocks = new List<BlockInfo>();
	
	/// <summary>
	/// Account number comes before app id in the path: appId 3 and accountNo 1001 give
	/// /api/v1/accounts/1001/apps/3/block.
	/// </summary>
	public AuthGetBlockInfo(Int32 appId, Int64 accountNo) : base (WebApiPacket.MethodType.GET, string.Format("/api/v1/accounts/{0}/apps/{1}/block", accountNo, appId))
	{
	}
	
	
	public override void Deserialize (Dictionary<string, object> data)
	{
		object o;
		// A missing account_blocks key leaves Blocks unchanged, but inside each entry every key is
		// required. Rows are appended without clearing.
		if (data.TryGetValue ("account_blocks", out o)) {
			List<object> blockList = (List<object>)o;
			foreach (object dataRef in blockList) {
				
				Dictionary<string, object> dict = (Dictionary<string, object>)dataRef;
				Int64 accountNo = Convert.ToInt64 (dict ["account_no"]);
				// A type of 40000 does not fit Int16 and makes Convert throw OverflowException.
				Int16 type = Convert.ToInt16 (dict ["type"]);
				Int16 reason = Convert.ToInt16 (dict ["block_reason"]);
				Int32 startTime = Convert.ToInt32 (dict ["start_time"]);
				Int32 endTime = Convert.ToInt32 (dict ["end_time"]);

				Blocks.Add(new BlockInfo(accountNo, type, reason, startTime, endTime));
			}
		}
		
	}
}
