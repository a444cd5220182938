using System;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Coloured console output and one-key answers.
    /// </summary>
    public static class ConsoleCommon
    {
        public static void WriteLine(string inText, ConsoleColor inColor)
        {
            Write(inText + Environment.NewLine, inColor);
        }

        public static void Write(string inText, ConsoleColor inColor)
        {
            Console.ForegroundColor = inColor;
            Console.Write(inText);
            Console.ResetColor();
        }

        /// <summary>
        /// Prints the prompt and reads the answer line from standard input (Console.In, so that a
        /// redirected or replaced input answers too): returns the index in inKeys of its first
        /// character, or -1 for any other answer and at the end of input.
        /// </summary>
        public static int WriteReadKey_Index(string inPrompt, char[] inKeys, bool inIgnoreCase)
        {
            Console.Write(inPrompt + " ");
            string aLine = Console.In.ReadLine();
            if (Console.IsInputRedirected)
            {
                Console.WriteLine(aLine);
            }
            aLine = (aLine ?? string.Empty).Trim();
            if (aLine.Length == 0)
            {
                return -1;
            }
            char aKey = aLine[0];
            for (int loop = 0; loop < inKeys.Length; loop++)
            {
                if (aKey == inKeys[loop] || (inIgnoreCase && char.ToUpperInvariant(aKey) == char.ToUpperInvariant(inKeys[loop])))
                {
                    return loop;
                }
            }
            return -1;
        }
    }
}
