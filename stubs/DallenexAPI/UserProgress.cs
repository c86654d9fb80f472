// Stand-in for the Dallenex online service SDK's user progress (no server).
namespace DallenexAPI
{
	public class UserProgress
	{
		public int rank = 1;
		public int exp;
	}
}
