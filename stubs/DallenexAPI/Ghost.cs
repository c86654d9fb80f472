// Stand-in for the Dallenex online service SDK's recorded run (no server).
namespace DallenexAPI
{
	public class Ghost
	{
		public int id;
		public int rating;
		public DallenexUser user;
	}
}
