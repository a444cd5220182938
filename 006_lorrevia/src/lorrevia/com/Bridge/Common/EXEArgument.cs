/*
 * Holds one named argument: a lower-cased ID, a found flag and a fallback value. Code in the same
 * assembly sets IsFound and RealParameter, and Parameter then returns the set value or the
 * fallback.
 */
using System;

namespace lorrevia.com.Bridge.Common
{
    public class EXEArgument
    {
        private string m_ID;
        private Boolean m_IsFound;
        private string m_Default;
        private string m_Parameter;

        public EXEArgument(string inID, string inDefault)
        {
            // A null inID throws here, because ToLower is called on it.
            m_ID = inID.ToLower();
            m_IsFound = false;
            m_Default = inDefault;
            m_Parameter = null;
        }

        public string ID
        {
            get { return m_ID; }
        }

        public Boolean IsFound
        {
            get { return m_IsFound; }
            internal set { m_IsFound = value; }
        }

        public string Default
        {
            get { return m_Default; }
        }

        internal string RealParameter
        {
            get { return m_Parameter; }
            set { m_Parameter = value; }
        }

        public string Parameter
        {
            get 
            {
                // Only null falls back to the default; an empty string set through RealParameter
                // is returned as is.
                if(m_Parameter == null)
                {
                    return m_Default;
                }
                else
                {
                    return m_Parameter;
                }
            }
        }
    }
}
