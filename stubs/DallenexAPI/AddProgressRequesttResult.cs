// Stand-in for the Dallenex online service SDK's answer to adding exp (no server).
namespace DallenexAPI
{
	public class AddProgressRequesttResult
	{
	}
}
