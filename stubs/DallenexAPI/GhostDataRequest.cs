// Stand-in for the Dallenex online service SDK's request for recorded runs by id (no server).
namespace DallenexAPI
{
	public class GhostDataRequest
	{
		public int[] ids;

		public GhostDataRequest(int[] ids)
		{
			this.ids = ids;
		}
	}
}
