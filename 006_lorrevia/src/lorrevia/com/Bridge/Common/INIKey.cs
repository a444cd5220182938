namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// The value lines of one name of an INI file.
    /// </summary>
    public class INIKey
    {
        private string[] m_Params;

        internal INIKey(string[] inParams)
        {
            m_Params = inParams;
        }

        /// <summary>
        /// Every value line; empty when the name is absent.
        /// </summary>
        public string[] Params { get { return (string[])m_Params.Clone(); } }

        /// <summary>
        /// The first value, or inDefault when the name is absent.
        /// </summary>
        public string GetStringSingleValue(string inDefault)
        {
            return m_Params.Length == 0 ? inDefault : m_Params[0];
        }

        /// <summary>
        /// The first value as an integer, or inDefault when the name is absent or not a number.
        /// </summary>
        public int GetIntSingleValue(int inDefault)
        {
            int aValue;
            return int.TryParse(GetStringSingleValue(null), out aValue) ? aValue : inDefault;
        }
    }
}
