// Stand-in for the Dallenex online service SDK's run recorder (the SDK's client side, working): keeps each event with its time since Start and writes them as JSON.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace DallenexAPI
{
	public class TimedGhostRecorder<TData, THeader> where TData : IJSONEncodable where THeader : IJSONEncodable, new()
	{
		public THeader header = new THeader();

		private float startTime;
		private List<float> times = new List<float>();
		private List<TData> events = new List<TData>();

		public void Start()
		{
			startTime = Time.time;
		}

		public void Record(TData data)
		{
			times.Add(Time.time - startTime);
			events.Add(data);
		}

		// {"header":<header>,"events":[{"t":<seconds since Start>,"d":<event>},...]}
		public string ConvertToJSON()
		{
			StringBuilder json = new StringBuilder();
			json.Append("{\"header\":").Append(header.ConvertToJSON()).Append(",\"events\":[");
			for (int i = 0; i < events.Count; i++)
			{
				if (i > 0)
				{
					json.Append(",");
				}
				json.Append("{\"t\":").Append(times[i].ToString("R", CultureInfo.InvariantCulture)).Append(",\"d\":").Append(events[i].ConvertToJSON()).Append("}");
			}
			json.Append("]}");
			return json.ToString();
		}
	}
}
