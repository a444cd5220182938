/*
 * Holds a task definition's fields; JsonTask derives from it and adds TaskID, so reading a stored
 * task gives back these same members.
 */
namespace lorrevia.com.LB4.Json
{
    /// <summary>
    /// Task definition as the "Task Define" sheet gives it.
    /// </summary>
    public class JsonTask_Insert
    {
        public string TaskCD { get; set; }
        public string TaskName { get; set; }
        public bool Enable { get; set; }
        public JsonSameTaskControlCode SameTaskControl { get; set; }
        public int PauseSettingTimeMinutes { get; set; }
        public JsonTaskBillingTypeCode TaskBillingType { get; set; }
        public string TaskDescription { get; set; }
        /// <summary>
        /// JsonVariable.GetJsonVariables reads these from NAME=VALUE cell text and throws when a
        /// name appears twice.
        /// </summary>
        public JsonVariable[] EnvironmentVariables { get; set; }
    }
}
