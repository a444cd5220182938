/*
 * Base class for the Excel wrappers that turns disposal into running registered ReleaseMethod
 * callbacks. Subclasses register callbacks in a managed list or an unmanaged list. Dispose runs
 * both lists and the finalizer runs only the unmanaged one, each from the last registered to the
 * first. The m_Released flag lets release happen once, and Dispose then suppresses finalization.
 */
using System;
using System.Collections.Generic;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.Bridge.ExcelOperation
{
	public abstract class DisposeBase_Excel : IDisposable
	{
		/// <summary>
		/// These callbacks run only from Dispose, never from the finalizer.
		/// </summary>
		private List<ReleaseMethod>  m_ManagedReleaseList;
		/// <summary>
		/// These callbacks run from both Dispose and the finalizer.
		/// </summary>
		private List<ReleaseMethod>  m_UnmanagedReleaseList;

		private bool  m_Released = false;



		/// <summary>
		/// This drops every managed registration without running any of them.
		/// </summary>
		protected void ClearRelease()
		{
			m_ManagedReleaseList = null;
		}

		/// <summary>
		/// Unlike AddRelease, this replaces any callbacks registered earlier, leaving only this
		/// one.
		/// </summary>
		protected void SetRelease( ReleaseMethod  inManagedRelease )
		{
			m_ManagedReleaseList = new List<ReleaseMethod>();
			m_ManagedReleaseList.Add( inManagedRelease );
		}

		protected void AddRelease( ReleaseMethod  inManagedRelease )
		{
			if( m_ManagedReleaseList == null )
			{
				m_ManagedReleaseList = new List<ReleaseMethod>();
			}
			m_ManagedReleaseList.Add( inManagedRelease );
		}

		/// <summary>
		/// Delegate == compares target and method, so a new delegate made from the same method on
		/// the same instance counts as found.
		/// </summary>
		protected bool FindRelease( ReleaseMethod  inManagedRelease )
		{
			if( m_ManagedReleaseList == null )	{ return false; }

			foreach( ReleaseMethod  aRelease in m_ManagedReleaseList )
			{
				if( aRelease == inManagedRelease )
				{
					return true;
				}
			}
			return false;
		}

		protected void RemoveRelease( ReleaseMethod  inManagedRelease )
		{
			// Removing from a list that was never created is reported as UserException_Excel, the
			// same as an unregistered callback.
			if( m_ManagedReleaseList == null )	{ throw(new UserException_Excel("ManagedRelease Object is not found")); }

			foreach( ReleaseMethod  aRelease in m_ManagedReleaseList )
			{
				if( aRelease == inManagedRelease )
				{
					m_ManagedReleaseList.Remove( inManagedRelease );
					// Returning right after Remove keeps the foreach from going on over a modified
					// list, which would throw.
					return;
				}
			}
			throw(new UserException_Excel("ManagedRelease Object is not found"));
		}





		protected void ClearUnmanagedRelease()
		{
			m_UnmanagedReleaseList = null;
		}

		protected void SetUnmanagedRelease( ReleaseMethod  inUnmanagedRelease )
		{
			m_UnmanagedReleaseList = new List<ReleaseMethod>();
			m_UnmanagedReleaseList.Add( inUnmanagedRelease );
		}

		protected void AddUnmanagedRelease( ReleaseMethod  inUnmanagedRelease )
		{
			if( m_UnmanagedReleaseList == null )
			{
				m_UnmanagedReleaseList = new List<ReleaseMethod>();
			}
			m_UnmanagedReleaseList.Add( inUnmanagedRelease );
		}

		protected bool FindUnmanagedRelease( ReleaseMethod  inUnmanagedRelease )
		{
			if( m_UnmanagedReleaseList == null ) { return false; }

			foreach( ReleaseMethod  aRelease in m_UnmanagedReleaseList )
			{
				if( aRelease == inUnmanagedRelease )
				{
					return true;
				}
			}
			return false;
		}

		protected void RemoveUnmanagedRelease( ReleaseMethod  inUnmanagedRelease )
		{
			// This mirrors RemoveRelease for the unmanaged list, with its own message.
			if( m_UnmanagedReleaseList == null )	{ throw(new UserException_Excel("UnmanagedRelease Object is not found")); }

			foreach( ReleaseMethod  aRelease in m_UnmanagedReleaseList )
			{
				if( aRelease == inUnmanagedRelease )
				{
					m_UnmanagedReleaseList.Remove( inUnmanagedRelease );
					return;
				}
			}
			throw(new UserException_Excel("UnmanagedRelease Object is not found"));
		}





		public bool  Released
		{
			get
			{
				return m_Released;
			}
		}



		public DisposeBase_Excel()
		{
			m_Released = false;
		}



		/// <summary>
		/// A second call returns here, so callbacks never run twice.
		/// </summary>
		public void  Dispose()
		{
			if( m_Released )
			{
				return;
			}

			doRelease(true);

			GC.SuppressFinalize(this);
		}


		

		private void  doRelease( bool  inDisposing )
		{
			// The flag is set before any callback runs, so a callback that re-enters Dispose
			// returns at once.
			m_Released = true;
			if( inDisposing )
			{
				doManagedRelease();
			}
			doUnmanagedRelease();
		}


		private void  doManagedRelease()
		{
			if( m_ManagedReleaseList == null ) { return; }

			// Callbacks run in reverse: with A then B registered, B runs first.
			for( int  loop = (m_ManagedReleaseList.Count - 1) ; loop > -1 ; loop-- )
			{
				m_ManagedReleaseList[loop]();
				//  Managedで確保したオブジェクトをReleaseする
			}
		}

		private void  doUnmanagedRelease()
		{
			if( m_UnmanagedReleaseList == null ) { return; }

			for( int  loop = (m_UnmanagedReleaseList.Count - 1) ; loop > -1 ; loop-- )
			{
				m_UnmanagedReleaseList[loop]();
				//  Unmanagedで確保したオブジェクトをReleaseする
			}
		}



		/// <summary>
		/// Passing false means only unmanaged callbacks run here. The flag check skips objects that
		/// were already disposed.
		/// </summary>
		~DisposeBase_Excel()
		{
			if( m_Released )
			{
				return;
			}

			doRelease(false);
		}
	}
}
