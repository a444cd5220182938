/*
 * Builds the flat list of export rows from an owner's tasks, each task's schedules and each
 * schedule's times, read through the LB4 REST API. One request fetches the task list and one more
 * per task fetches its schedules. The nested loops keep the row order as task, then schedule, then
 * time, and ScheduleWorkBook writes the rows in that order.
 */
using lorrevia.com.Bridge.Common;
using lorrevia.com.LB4.Json;
using System.Collections.Generic;

namespace LB4ScheduleExport
{
	public class DataMember
	{
		private static Dictionary<string, string> s_CalendarDictionary;
		public static DataMember[] GetDataMembers(MyArguments inMyArguments)
		{
			s_CalendarDictionary = new Dictionary<string, string>();//ここでは何もしてないけど

			List<DataMember> aDataMemberList = new List<DataMember>();
			// Two tasks with three schedules each, every schedule holding four times, yield 24
			// rows with ExpandTime on and 6 rows with it off.
			foreach (JsonTask aJsonTask in doGetTasks(inMyArguments))
			{
				foreach (JsonSchedule aJsonSchedule in doGetSchedules(inMyArguments, aJsonTask))
				{
					foreach (string aTime in doGetTimes(inMyArguments, aJsonSchedule))
					{
						aDataMemberList.Add(new DataMember(inMyArguments, aJsonTask, aJsonSchedule, aTime));
					}
				}
			}
			return aDataMemberList.ToArray();
		}
		private static JsonTask[] doGetTasks(MyArguments inMyArguments)
		{
			return JsonMembers<JsonTask>.GetMembers(inMyArguments.UCSRestClient, string.Format("/lb4api/2019-01-10/Owners/cd@{0}/Tasks", inMyArguments.OwnerCD));
		}
		private static JsonSchedule[] doGetSchedules(MyArguments inMyArguments, JsonTask inJsonTask)
		{
			return JsonMembers<JsonSchedule>.GetMembers(inMyArguments.UCSRestClient, string.Format("/lb4api/2019-01-10/Owners/cd@{0}/Tasks/{1}/Schedules", inMyArguments.OwnerCD, inJsonTask.TaskID));
		}
		private static string[] doGetTimes(MyArguments inMyArguments, JsonSchedule inJsonSchedule)
		{
			// With ExpandTime off, a schedule gives one row whose Time is its whole CSV list of
			// times.
			if (inMyArguments.ExpandTime)
			{
				return Code_LB4Times.ExpandTimes(inJsonSchedule.Times);
			}
			return new string[] { inJsonSchedule.Times_CSVString };
		}
		public MyArguments MyArguments { get; private set; }
		public JsonTask JsonTask { get; private set; }
		public JsonSchedule JsonSchedule { get; private set; }
		public string Time { get; private set; }
		public DataMember(MyArguments inMyArguments, JsonTask inJsonTask, JsonSchedule inJsonSchedule, string inTime)
		{
			MyArguments = inMyArguments;
			JsonTask = inJsonTask;
			JsonSchedule = inJsonSchedule;
			Time = inTime;
		}
	}
}
