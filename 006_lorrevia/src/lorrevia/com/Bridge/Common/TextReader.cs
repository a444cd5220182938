using System.IO;
using System.Reflection;
using System.Text;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Reads an embedded resource line by line: while (Read()) { ... Line ... }.
    /// </summary>
    public class TextReader : DisposeBase
    {
        private StreamReader m_StreamReader;
        private string m_Line;

        static TextReader()
        {
            // Code-page encodings such as Shift_JIS are not built into .NET.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Throws FileNotFoundException when the assembly has no resource of that name.
        /// </summary>
        public TextReader(Assembly inAssembly, string inResourceName, TextEncode inEncode)
        {
            Stream aStream = inAssembly.GetManifestResourceStream(inResourceName);
            if (aStream == null)
            {
                throw new FileNotFoundException("Resource Not Found : " + inResourceName);
            }
            m_StreamReader = new StreamReader(aStream, Encoding.GetEncoding(inEncode.ToString()));
            AddRelease(m_StreamReader.Dispose);
        }

        /// <summary>
        /// Moves to the next line; false at the end of the text.
        /// </summary>
        public bool Read()
        {
            m_Line = m_StreamReader.ReadLine();
            return m_Line != null;
        }

        public string Line { get { return m_Line; } }
    }
}
