// Stand-in for the Dallenex online service SDK's user record (no server).
namespace DallenexAPI
{
	public class DallenexUser
	{
		public int id;
		public string facebookID;
		public string name;
		public UserProgress progress = new UserProgress();

		public string GetPresentableName()
		{
			return name;
		}
	}
}
