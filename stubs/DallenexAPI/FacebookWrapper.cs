// Stand-in for the Dallenex online service SDK's Facebook wrapper (no sign-in service): nobody is a friend.
namespace DallenexAPI
{
	public static class FacebookWrapper
	{
		public static bool IsFriend(string facebookID)
		{
			return false;
		}
	}
}
