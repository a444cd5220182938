/*
 * Reads the command-line switches for creating a task instance on top of MyArgumentsBase2. The
 * AddArgumentDictionary override lists the switches to look for, and the constructor copies each
 * switch value into a read-only property. Missing or empty values become null. A schedule time is
 * parsed and rejected when it cannot be parsed or lies before the current time, so construction
 * throws on bad input instead of returning a partly set object.
 */
using System.Collections.Generic;
using lorrevia.com.Bridge.Common;
using lorrevia.com.LB4.Common;

namespace LB4CreateInstance
{
    public class MyArguments : MyArgumentsBase2
    {
        private const string c_ScheduleTime = "-st";
        /// <summary>
        /// Null when -st is not given; otherwise the parsed time, which was not earlier than the
        /// current time when it was parsed.
        /// </summary>
        private UTCDateTime m_ScheduleTime;
        public UTCDateTime ScheduleTime
        {
            get
            {
                return m_ScheduleTime;
            }
        }

        private const string c_Arguments = "-arg";
        public string AdditionalArguments{get;private set;}

        private const string c_ArgumentsChanges = "-argc";
        public string AdditionalArgumentsChanges{get;private set;}

        private const string c_EnvironmentVariables = "-ev";
        public string AdditionalEnvironmentVariables{get;private set;}

        private const string c_SelectNodes = "-node";
        public string AdditionalSelectNodes{get;private set;}

        private const string c_SelectTags = "-tag";
        public string AdditionalSelectTags{get;private set;}

        private const string c_QueryHint = "-qhint";
        public string QueryHint{get;private set;}


        /// <summary>
        /// The doGet calls run after the base constructor and each reads only its own key, so their
        /// order among themselves does not matter. doGetScheduleTime can throw, though, before the
        /// later properties are set.
        /// </summary>
        public MyArguments():base()
        {
            doGetScheduleTime(EXEArguments[c_ScheduleTime]);
            doGetArguments(EXEArguments[c_Arguments]);
            doGetArgumentsChanges(EXEArguments[c_ArgumentsChanges]);
            doGetEnvironmentVariables(EXEArguments[c_EnvironmentVariables]);
            doGetSelectNodes(EXEArguments[c_SelectNodes]);
            doGetSelectTags(EXEArguments[c_SelectTags]);
            doGetQueryHint(EXEArguments[c_QueryHint]);
        }


        /// <summary>
        /// Supplies the switch keys, including the inherited c_TaskCD. Dictionary.Add throws
        /// ArgumentException if a key is added twice, so a new switch needs a distinct constant.
        /// </summary>
        protected override void AddArgumentDictionary(Dictionary<string, string> inArgumentDictionary)
        {
            inArgumentDictionary.Add(c_TaskCD,string.Empty);
            inArgumentDictionary.Add(c_ScheduleTime,string.Empty);
            inArgumentDictionary.Add(c_Arguments,string.Empty);
            inArgumentDictionary.Add(c_ArgumentsChanges,string.Empty);
            inArgumentDictionary.Add(c_EnvironmentVariables,string.Empty);
            inArgumentDictionary.Add(c_SelectNodes,string.Empty);
            inArgumentDictionary.Add(c_SelectTags,string.Empty);
            inArgumentDictionary.Add(c_QueryHint,string.Empty);
        }

        /// <summary>
        /// Leaves m_ScheduleTime null for a missing or empty value. Otherwise it throws
        /// EXEArgumentsErrorException on text that will not parse or on a time earlier than
        /// UTCDateTime.NowDateTime. For example, a value one minute before the current time fails
        /// with "Invalid -st (in past)".
        /// </summary>
        private void doGetScheduleTime(string inValue)
        {
            if (string.IsNullOrEmpty(inValue))
            {
                m_ScheduleTime = null;
                return;
            }
            if (!UTCDateTime.TryParse(inValue,true,out m_ScheduleTime))
            {
                throw new EXEArgumentsErrorException("Invalid " + c_ScheduleTime);
            }
            // Compares the DateTime values of both sides; only strictly earlier times are
            // rejected, so a time equal to now passes.
            if (m_ScheduleTime.DateTime < UTCDateTime.NowDateTime.DateTime)
            {
                throw new EXEArgumentsErrorException("Invalid " + c_ScheduleTime + " (in past)");
            }
        }

        /// <summary>
        /// Turns an empty string into null so callers need to test only for null; the doGet methods
        /// below follow the same rule for their own property.
        /// </summary>
        private void doGetArguments(string inValue)
        {
            if (string.IsNullOrEmpty(inValue))
            {
                AdditionalArguments = null;
                return;
            }
            AdditionalArguments = inValue;
        }

        private void doGetArgumentsChanges(string inValue)
        {
            if (string.IsNullOrEmpty(inValue))
            {
                AdditionalArgumentsChanges = null;
                return;
            }
            AdditionalArgumentsChanges = inValue;
        }

        private void doGetEnvironmentVariables(string inValue)
        {
            if (string.IsNullOrEmpty(inValue))
            {
                AdditionalEnvironmentVariables = null;
                return;
            }
            AdditionalEnvironmentVariables = inValue;
        }

        private void doGetSelectNodes(string inValue)
        {
            if (string.IsNullOrEmpty(inValue))
            {
                AdditionalSelectNodes = null;
                return;
            }
            AdditionalSelectNodes = inValue;
        }

        private void doGetSelectTags(string inValue)
        {
            if (string.IsNullOrEmpty(inValue))
            {
                AdditionalSelectTags = null;
                return;
            }
            AdditionalSelectTags = inValue;
        }

        /// <summary>
        /// QueryHint is stored as given; doCreateInstance in Program copies it into the request
        /// only when it is non-empty.
        /// </summary>
        private void doGetQueryHint(string inValue)
        {
            if (string.IsNullOrEmpty(inValue))
            {
                QueryHint = null;
                return;
            }
            QueryHint = inValue;
        }
    }
}
