using System;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// One console line "Title [#####-----]  50%" rewritten as the count grows toward the total;
    /// Dispose ends the line.
    /// </summary>
    public class ConsoleProgress : IDisposable
    {
        private const int c_BarWidth = 20;

        private string m_Title;
        private long m_Total;
        private long m_Current = 0;
        private int m_Percent = -1;

        /// <summary>
        /// inShowCount and inClearOnEnd are false at every call and are not read: the line shows
        /// no count and keeps its last state.
        /// </summary>
        public ConsoleProgress(bool inShowCount, string inTitle, long inTotal, bool inClearOnEnd)
        {
            m_Title = inTitle;
            m_Total = inTotal;
            doWrite();
        }

        public void AddCurrentCount(long inIncrement)
        {
            m_Current += inIncrement;
            doWrite();
        }

        /// <summary>
        /// Rewrites the line only when the percentage changes; a total of 0 shows 100%.
        /// </summary>
        private void doWrite()
        {
            int aPercent = m_Total <= 0 ? 100 : (int)Math.Min(100, m_Current * 100 / m_Total);
            if (aPercent == m_Percent)
            {
                return;
            }
            m_Percent = aPercent;
            int aDone = aPercent * c_BarWidth / 100;
            Console.Write("\r" + m_Title + " [" + new string('#', aDone) + new string('-', c_BarWidth - aDone) + "] " + aPercent.ToString().PadLeft(3) + "%");
        }

        public void Dispose()
        {
            Console.WriteLine();
        }
    }
}
