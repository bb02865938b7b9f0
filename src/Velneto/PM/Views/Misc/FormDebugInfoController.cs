/*
 * Supplies the text panels of FormDebugInfo and forwards typed navigate values to Navigate. It
 * formats the controller's State, the task session's "session-state" table and the "history" stack
 * as newline-separated lines.
 */
using System;
using System.Collections;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Misc
{
	/// <summary>
	/// Summary description for FormDebugInfoController.
	/// </summary>
	public class FormDebugInfoController : KioskFormController, FormDebugInfo.IController
	{
		
		LoggingHelper _logger;
		

		public FormDebugInfoController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormDebugInfoController");
		}


		public virtual void EnteringForm() {}

		
		public virtual string GetStateList()
		{
			StringBuilder sb = new StringBuilder();
			IDictionaryEnumerator myEnumerator = State.GetEnumerator();
			
			while (myEnumerator.MoveNext())
			{
				sb.Append(myEnumerator.Key.ToString());
				sb.Append("=");
				// A null value prints as "null", and any other value uses its own ToString. A
				// Stack stored under "history" therefore shows here only as
				// "history=System.Collections.Stack", while GetStackList lists its items.
				if (myEnumerator.Value == null)
				{
					sb.Append("null");
				}
				else
				{
					sb.Append(myEnumerator.Value.ToString());
				}
				
				sb.Append(Environment.NewLine);
			}

			return sb.ToString();
		}

		public virtual string GetTaskId()
		{
			return State.TaskId.ToString();
		}

		public virtual string GetNavGraph()
		{
			return State.NavigationGraph + " (" + State.NavigateValue + ")";
		}

		public virtual string GetSessionStateList()
		{
			StringBuilder sb = new StringBuilder();
			Hashtable ht;

			// The session is looked up by the task id held in State. A missing session and a
			// missing "session-state" object each return a fixed message instead of an empty list.
			ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);

			if (session == null)
			{
				return "no session for this task";
			} 

			// This is a direct cast, so an object of another type under that key throws
			// InvalidCastException rather than reaching the null check.
			ht = (Hashtable)session.GetBusinessObject("session-state");

			if (ht == null)
			{
				return "no uidata for this task";
			}
	

			IDictionaryEnumerator myEnumerator = ht.GetEnumerator();

			while (myEnumerator.MoveNext())
			{
				sb.Append(myEnumerator.Key.ToString());
				sb.Append("=");
				if (myEnumerator.Value == null)
				{
					sb.Append("null");
				}
				else
				{
					sb.Append(myEnumerator.Value.ToString());
				}
				
				sb.Append(Environment.NewLine);
			}

			return sb.ToString();
		}

		public virtual string GetStackList()
		{
			// The as cast turns both a missing entry and a non-Stack value into "(no stack)".
			Stack stack = State["history"] as Stack;

			if (stack == null)
			{
				return "(no stack)";
			}

			StringBuilder sb = new StringBuilder();
			IEnumerator myEnumerator = stack.GetEnumerator();
			
			// Stack enumeration runs from the most recently pushed item downward, so the top of
			// the history is the first line.
			while (myEnumerator.MoveNext())
			{
				sb.Append(myEnumerator.Current.ToString());
				sb.Append(Environment.NewLine);
			}

			return sb.ToString();
		}

		public void NavigateWith(string val)
		{
			this.Navigate(val);
		}
		
		
	}
}
