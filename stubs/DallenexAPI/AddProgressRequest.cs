// Stand-in for the Dallenex online service SDK's request adding exp to the user (no server).
namespace DallenexAPI
{
	public class AddProgressRequest
	{
		public int exp;

		public AddProgressRequest(int exp)
		{
			this.exp = exp;
		}
	}
}
