// Stand-in for the Dallenex online service SDK's user manager (no server): holds the signed-in user.
namespace DallenexAPI
{
	public class UserManager
	{
		public DallenexUser localUser;
	}
}
