// Stand-in for the Dallenex online service SDK's run player (the SDK's client side, working): reads a recorded run back and raises each event once its time has passed, driven by the engine's frames.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace DallenexAPI
{
	public class TimedGhostPlayer<TData, THeader> where TData : IJSONEntity, new() where THeader : IJSONEntity, new()
	{
		public delegate void GhostEvent(TData data);

		public event GhostEvent OnEvent;

		public THeader header;

		private float startTime;
		private List<float> times = new List<float>();
		private List<TData> events = new List<TData>();
		private int next;

		// Reads the JSON that TimedGhostRecorder writes, then starts playing.
		public void Load(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				header = new THeader();
				header.PopulateFromJSON(new JSONWrapper(document.RootElement.GetProperty("header").GetRawText()));
				foreach (JsonElement element in document.RootElement.GetProperty("events").EnumerateArray())
				{
					TData data = new TData();
					data.PopulateFromJSON(new JSONWrapper(element.GetProperty("d").GetRawText()));
					times.Add(element.GetProperty("t").GetSingle());
					events.Add(data);
				}
			}
			startTime = Time.time;
			new GameObject("TimedGhostPlayer").AddComponent<TimedGhostPlayerRunner>().fireDueEvents = FireDueEvents;
		}

		// Raises every event whose time has come; true once none is left.
		private bool FireDueEvents()
		{
			while (next < events.Count && times[next] <= Time.time - startTime)
			{
				TData data = events[next];
				next++;
				if (OnEvent != null)
				{
					OnEvent(data);
				}
			}
			return next >= events.Count;
		}
	}
}
