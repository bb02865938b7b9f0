/*
 * Forwards events from the _IEKGenericMovieCreatorEvents interface to delegate fields. Each
 * interface method checks its matching field and calls it with the same argument, and does nothing
 * when that field is null. The fields are public and start empty, so whoever holds an instance
 * decides which events reach a handler. The constructor is internal, so only this assembly can
 * create instances. ClassInterfaceType.None stops COM from being given an automatic class
 * interface, so only the implemented event interface is exposed.
 */
using System.Runtime.InteropServices;
namespace GenericMovieCreatorLib
{
	/// <summary>
	/// FHidden marks the type as hidden in the type library.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IEKGenericMovieCreatorEvents_SinkHelper : _IEKGenericMovieCreatorEvents
	{
		/// <summary>
		/// Each handler field stays null until assigned, and a null field means its event is
		/// ignored.
		/// </summary>
		public _IEKGenericMovieCreatorEvents_CreateMovieProgressEventHandler m_CreateMovieProgressDelegate;

		public _IEKGenericMovieCreatorEvents_CreateMovieCompletedEventHandler m_CreateMovieCompletedDelegate;

		public _IEKGenericMovieCreatorEvents_CreateMovieCanceledEventHandler m_CreateMovieCanceledDelegate;

		public _IEKGenericMovieCreatorEvents_CreateMovieFailedEventHandler m_CreateMovieFailedDelegate;

		public _IEKGenericMovieCreatorEvents_AnalysisProgressEventHandler m_AnalysisProgressDelegate;

		public _IEKGenericMovieCreatorEvents_AnalysisCompletedEventHandler m_AnalysisCompletedDelegate;

		public _IEKGenericMovieCreatorEvents_AnalysisCanceledEventHandler m_AnalysisCanceledDelegate;

		public _IEKGenericMovieCreatorEvents_AnalysisFailedEventHandler m_AnalysisFailedDelegate;

		public _IEKGenericMovieCreatorEvents_PreviewCompletedEventHandler m_PreviewCompletedDelegate;

		/// <summary>
		/// The constructor sets this to 0, and no method here reads it.
		/// </summary>
		public int m_dwCookie;

		public void CreateMovieProgress(int a)
		{
			if (m_CreateMovieProgressDelegate != null)
			{
				m_CreateMovieProgressDelegate(a);
				return;
			}
		}

		public void CreateMovieCompleted()
		{
			if (m_CreateMovieCompletedDelegate != null)
			{
				m_CreateMovieCompletedDelegate();
				return;
			}
		}

		public void CreateMovieCanceled()
		{
			if (m_CreateMovieCanceledDelegate != null)
			{
				m_CreateMovieCanceledDelegate();
				return;
			}
		}

		public void CreateMovieFailed(int a)
		{
			if (m_CreateMovieFailedDelegate != null)
			{
				m_CreateMovieFailedDelegate(a);
				return;
			}
		}

		public void AnalysisProgress(int a)
		{
			if (m_AnalysisProgressDelegate != null)
			{
				m_AnalysisProgressDelegate(a);
				return;
			}
		}

		public void AnalysisCompleted()
		{
			if (m_AnalysisCompletedDelegate != null)
			{
				m_AnalysisCompletedDelegate();
				return;
			}
		}

		public void AnalysisCanceled()
		{
			if (m_AnalysisCanceledDelegate != null)
			{
				m_AnalysisCanceledDelegate();
				return;
			}
		}

		public void AnalysisFailed(int a)
		{
			if (m_AnalysisFailedDelegate != null)
			{
				m_AnalysisFailedDelegate(a);
				return;
			}
		}

		/// <summary>
		/// Unlike the other completion events, preview completion passes an int through to its
		/// handler.
		/// </summary>
		public void PreviewCompleted(int a)
		{
			if (m_PreviewCompletedDelegate != null)
			{
				m_PreviewCompletedDelegate(a);
				return;
			}
		}

		/// <summary>
		/// Setting the fields to null and zero here gives the same values the runtime already
		/// assigns to fields by default.
		/// </summary>
		internal _IEKGenericMovieCreatorEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_CreateMovieProgressDelegate = null;
			m_CreateMovieCompletedDelegate = null;
			m_CreateMovieCanceledDelegate = null;
			m_CreateMovieFailedDelegate = null;
			m_AnalysisProgressDelegate = null;
			m_AnalysisCompletedDelegate = null;
			m_AnalysisCanceledDelegate = null;
			m_AnalysisFailedDelegate = null;
			m_PreviewCompletedDelegate = null;
		}
	}
}
