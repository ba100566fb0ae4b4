// Stand-in for the Flurry analytics service: it logs the session and the events it is given.
using UnityEngine;

namespace Analytics {

	public enum LogLevel { None, Error, Warn, Info, Debug, All }

	public interface IAnalytics {
		void SetLogLevel(LogLevel level);
		void StartSession(string iOSApiKey, string androidApiKey);
		void LogEvent(string eventName);
	}

	public sealed class Flurry : IAnalytics {
		public static readonly Flurry Instance = new Flurry();

		private LogLevel _level = LogLevel.None;

		public void SetLogLevel(LogLevel level) { _level = level; }

		public void StartSession(string iOSApiKey, string androidApiKey) {
			Debug.Log("[analytics] session started, log level " + _level);
		}

		public void LogEvent(string eventName) {
			Debug.Log("[analytics] event: " + eventName);
		}
	}
}
