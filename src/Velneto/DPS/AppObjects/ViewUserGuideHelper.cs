/*
 * Reads one command record per configuration subkey under a fixed key, builds a ViewUGInfo for
 * each, and sorts the list by sort order through ViewUGInfo.CompareTo. The constructor does the
 * loading, so UGList is already filled once the helper exists.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// ViewUserGuideHelper：UG Help주메뉴 커맨드 관리.
	/// </summary>
	public class ViewUserGuideHelper
	{	
		private const string ViewUserGuideCfg = @"ViewUserGuidePrivate\Defs";

		private ArrayList _list; // 커맨드리스트
		
		// 생성자		
		public ViewUserGuideHelper()
		{
			loadConfigData();
		}

		// 커맨드리스트
		public ArrayList UGList
		{
			get{return _list;}
		}

		// 커맨드리스트읽기.
		private bool loadConfigData()
		{
			_list = new ArrayList();

			// Any exception ends the load silently, keeping the entries added so far (unsorted if
			// it came before the sort), and the method still returns true.
			try
			{
				string[] cmdList = Cfg.GetSubKeyNames(ViewUserGuideCfg);
				string strKeyCommand;
				ViewUGInfo cmdInfo;
				
				foreach(string cmd in cmdList)
				{
					// Same path as ViewUserGuideCfg with the subkey name appended; a subkey named
					// A gives ViewUserGuidePrivate\Defs\A.
					strKeyCommand = "ViewUserGuidePrivate\\Defs\\"+cmd;
                    cmdInfo = new ViewUGInfo();
					cmdInfo.CommandName			= PathAccessor.Qualify(Cfg.GetString(strKeyCommand, "commandName"));
					cmdInfo.SortOrder			= Cfg.GetInt(strKeyCommand, "sortOrder");
					cmdInfo.PleaseWaitEnabled	= Cfg.GetBool(strKeyCommand, "pleaseWaitEnabled", true);
					cmdInfo.PleaseWaitDuration	= Cfg.GetInt(strKeyCommand, "pleaseWaitDuration");
					cmdInfo.WindowWaitForExit	= Cfg.GetBool(strKeyCommand, "windowWaitForExit", true);
					_list.Add(cmdInfo);
				}
				
				// ArrayList.Sort calls ViewUGInfo.CompareTo, giving ascending sortOrder; the sort
				// is not stable, so entries with equal sortOrder may come out in any order.
				_list.Sort();
			}
			catch{}

			return true;
		}
	}	

	/// <summary>
	/// ViewUGInfo 뷰유저가이드 커맨드정보를 멤버로가짐.
	/// </summary>
	public class ViewUGInfo : IComparable
	{
		private string _commandName;
		private int	_sortOrder;
		private bool _pleaseWaitEnabled;
		private int  _pleaseWaitDuration;
		/// <summary>
		/// Reads true until a value is assigned.
		/// </summary>
		private bool _windowWaitForExit = true;
		
		#region 생성자
		// 생성자
		public ViewUGInfo()
		{
		}
		#endregion

		#region 프로퍼티
		// 커맨드명
		public string CommandName
		{
			get{return _commandName ;}
			set{_commandName = value;}
		}
		
		// 프로그레시브.
		public bool PleaseWaitEnabled
		{
			get{return _pleaseWaitEnabled ;}
			set{_pleaseWaitEnabled = value;}
		}

		// 프로그레시브 시간간격(초).
		public int PleaseWaitDuration
		{
			get{return _pleaseWaitDuration ;}
			set{_pleaseWaitDuration = value;}
		}


		// 정렬순번.
		public int SortOrder
		{
			get{return _sortOrder ;}
			set{_sortOrder = value;}
		}

		// 윈도우대기.
		public bool WindowWaitForExit
		{
			get{return _windowWaitForExit ;}
			set{_windowWaitForExit = value;}
		}
		#endregion

		#region IComparable 멤버
		//정렬방식 넘버로..
		public int CompareTo(Object obj)
		{
			try
            {
                if (obj is ViewUGInfo)
                {
                    ViewUGInfo tmp = (ViewUGInfo) obj;
                    return _sortOrder.CompareTo(tmp._sortOrder);
                }		
			}
			catch (System.Exception) 
			{
				// No action
			}
			// A null or non-ViewUGInfo argument compares as equal.
			return 0;
		}
		#endregion
	}	
}
