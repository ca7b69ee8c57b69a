// Stand-in for the Unity engine (UnityEngine.Analytics): Analytics.CustomEvent, printed instead of sent.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName) { return CustomEvent(customEventName, null); }

		/// <summary>
		/// This always returns Ok and sends nothing; Unity can return other results, such as when
		/// analytics is disabled.
		/// </summary>
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			StringBuilder sb = new StringBuilder(customEventName);
			if (eventData != null) {
				List<string> parts = new List<string>();
				foreach (KeyValuePair<string, object> kv in eventData) parts.Add(kv.Key + "=" + kv.Value);
				sb.Append(" {").Append(string.Join(", ", parts)).Append('}');
			}
			Host.Print("[analytics] ", sb.ToString());
			return AnalyticsResult.Ok;
		}
	}
}
