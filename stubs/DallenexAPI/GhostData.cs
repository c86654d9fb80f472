// Stand-in for the Dallenex online service SDK's recorded run with its data (no server).
namespace DallenexAPI
{
	public class GhostData
	{
		public Ghost ghost;
		public string data;
	}
}
