// Stand-in for a world (server) entry of the server manager; its load balancer is this machine's.
namespace GameServer
{
	public class World
	{
		public readonly short WorldNo;
		public readonly string GroupName;
		public readonly string WorldName;
		public bool Ready = true;
		public bool IsNew;
		public short IsCreateLimit;
		public bool Maintenance;

		public World(short worldNo, string groupName, string worldName)
		{
			WorldNo = worldNo;
			GroupName = groupName;
			WorldName = worldName;
		}
	}
}
