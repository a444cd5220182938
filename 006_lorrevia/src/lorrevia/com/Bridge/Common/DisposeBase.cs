using System;
using System.Collections.Generic;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Runs the registered release callbacks once on Dispose, last registered first.
    /// </summary>
    public abstract class DisposeBase : IDisposable
    {
        private List<ReleaseMethod> m_ReleaseList = new List<ReleaseMethod>();
        private bool m_Released = false;

        protected void AddRelease(ReleaseMethod inRelease)
        {
            m_ReleaseList.Add(inRelease);
        }

        public void Dispose()
        {
            if (m_Released)
            {
                return;
            }
            // Marked first, so a callback that disposes this object again returns at once.
            m_Released = true;
            for (int loop = m_ReleaseList.Count - 1; loop > -1; loop--)
            {
                m_ReleaseList[loop]();
            }
        }
    }
}
