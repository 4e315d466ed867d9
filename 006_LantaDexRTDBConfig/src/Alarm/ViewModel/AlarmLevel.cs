/*
 * Keeps two shared, lazily created lookups: alarm level numbers mapped to resource text, and a
 * list of doubles. Each getter builds its default on first read, and a setter may replace it or
 * pass null to have the default rebuilt.
 */
using System.Collections.Generic;

namespace LantaDex.RTDB.Config.Alarm.ViewModel
{
	public static class AlarmLevel
	{
		private static Dictionary<int, string> _alarmLevel;

		private static List<double> _fixValueList;

		public static Dictionary<int, string> AlarmLevelDictionary
		{
			get
			{
				Dictionary<int, string> alarmLevel;
				// A null field rebuilds the five-entry default table keyed 0, 200, 400, 600, 800.
				if ((alarmLevel = AlarmLevel._alarmLevel) == null)
				{
					alarmLevel = (AlarmLevel._alarmLevel = new Dictionary<int, string>
					{
						{
							0,
							LantaDex.RTDB.Config.Resources.Resource.Slight
						},
						{
							200,
							LantaDex.RTDB.Config.Resources.Resource.Light
						},
						{
							400,
							LantaDex.RTDB.Config.Resources.Resource.General
						},
						{
							600,
							LantaDex.RTDB.Config.Resources.Resource.Heavy
						},
						{
							800,
							LantaDex.RTDB.Config.Resources.Resource.Serious
						}
					});
				}
				return alarmLevel;
			}
			set
			{
				AlarmLevel._alarmLevel = value;
			}
		}

		public static List<double> FixValueList
		{
			get
			{
				// Starts as an empty list rather than null.
				return AlarmLevel._fixValueList ?? (AlarmLevel._fixValueList = new List<double>());
			}
			set
			{
				AlarmLevel._fixValueList = value;
			}
		}
	}
}
