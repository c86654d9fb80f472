// Stand-in for the Dallenex online service SDK's request notifying another user (no server).
namespace DallenexAPI
{
	public class SendNotificationRequest
	{
		public int type;
		public int userId;
		public string text;

		public SendNotificationRequest(int type, int userId, string text)
		{
			this.type = type;
			this.userId = userId;
			this.text = text;
		}
	}
}
