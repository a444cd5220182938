using System.Collections.Generic;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.LB4.Common
{
    /// <summary>
    /// Base of the command-line classes that call the service by ID. It is MyArgumentsBase (same
    /// switches, owner check and compatibility check) plus the owner looked up for OwnerID and,
    /// where the derived class registers -t, the task looked up for TaskID and TaskName.
    /// </summary>
    public abstract class MyArgumentsBase2 : MyArgumentsBase
    {
        private LB4APIControl m_LB4APIControl;
        public LB4APIControl LB4APIControl { get { return m_LB4APIControl; } }

        public string OwnerID { get { return JsonOwner.OwnerID; } }
        public string TaskID { get { return JsonTask?.TaskID; } }
        public string TaskName { get { return JsonTask?.TaskName; } }

        protected abstract void AddArgumentDictionary(Dictionary<string, string> inArgumentDictionary);

        protected sealed override void AddArguments(Dictionary<string, string> inArgumentDictionary)
        {
            AddArgumentDictionary(inArgumentDictionary);
        }

        public MyArgumentsBase2()
        {
            m_LB4APIControl = new LB4APIControl(UCSRestClient);
            GetJsonOwner();
            // TaskCD is null unless -t is registered; an unknown task is an error here, not a new task.
            if (TaskCD != null)
            {
                CheckTaskCD();
                GetJsonTask();
                if (JsonTask == null)
                {
                    throw new EXEArgumentsErrorException("Task Not Found");
                }
            }
        }
    }
}
