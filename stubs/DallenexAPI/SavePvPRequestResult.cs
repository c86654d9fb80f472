// Stand-in for the Dallenex online service SDK's answer to saving a run against another user (no server).
namespace DallenexAPI
{
	public class SavePvPRequestResult
	{
	}
}
