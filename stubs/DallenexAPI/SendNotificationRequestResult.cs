// Stand-in for the Dallenex online service SDK's answer to a notification (no server).
namespace DallenexAPI
{
	public class SendNotificationRequestResult
	{
	}
}
