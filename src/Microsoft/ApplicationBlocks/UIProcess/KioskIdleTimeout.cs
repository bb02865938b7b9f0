using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Class that provides a way to monitor the mouse location.  If the mouse has
	/// not moved in the specified interval, an event is raised.
	/// </summary>
	public class KioskIdleTimeout
	{
		// Structs can't be declared private
		[ StructLayout( LayoutKind.Sequential ) ]
		public class POINT
		{
			public int x;
			public int y;
		}
		[ StructLayout( LayoutKind.Sequential ) ]
		public class MouseHookStruct
		{
			public POINT pt;
			public int hwnd;
			public int wHitTestCode;
			public int dwExtraInfo;
		}

		static int hHook = 0;

		const int WH_MOUSE = 7;
		const int HC_ACTION = 0;
		const int WM_MOUSEMOVE = 0x0200;
		public delegate int HookProc( int nCode, IntPtr wParam, IntPtr lParam );

		static Timer			_timeout;
		static HookProc			_mouseHookProcedure;
		static POINT			_lastMousePosition;
		public static event EventHandler IdleTimeout;

		[DllImport( "user32.dll",
             CharSet = CharSet.Auto,
           CallingConvention = CallingConvention.StdCall )]
		public static extern int SetWindowsHookEx( int idHook, HookProc lpfn,
										IntPtr hInstance, int threadId );

		[DllImport( "user32.dll",
			 CharSet = CharSet.Auto,
         CallingConvention = CallingConvention.StdCall )]
		public static extern bool UnhookWindowsHookEx( int idHook );

		[DllImport( "user32.dll",
			 CharSet = CharSet.Auto,
		 CallingConvention = CallingConvention.StdCall )]
		public static extern int CallNextHookEx( int idHook, int nCode, IntPtr wParam, IntPtr lParam );

		/// <summary>
		/// Constructor.  Do initial setup stuff.
		/// </summary>
		static KioskIdleTimeout()
		{
			_lastMousePosition = new POINT();
			CreateTimer();
			HookMouseEvents();
		}

		/// <summary>
		/// If the user input idle has been occurring, the idle condition is
		/// considered to be satisfied. This value is taken into account only
		/// when reading, not when setting.
		/// </summary>
		public static bool Enabled
		{
			// If the mouse has not moved in the specified _timeout, the event handler
			// will be called.  Nice and clean and easy.
			set
			{
				if( value == true )
					_timeout.Start();
				else
					_timeout.Stop();
			}
			get
			{
				return _timeout.Enabled;
			}
		}

		/// <summary>
		/// Set the minimum idle condition interval (in milliseconds) to wait before 
		/// checking the user input idle condition. This value is taken
		/// into account only when reading, not when setting.
		/// </summary>
		public static int Interval
		{
			// This is how long we wait before telling the user that the timeout has
			// occurred.
			set
			{
				_timeout.Interval = CheckInterval( value );
			}
			get
			{
				return _timeout.Interval;
			}
		}

		/// <summary>
		/// Resets the _timeout.
		/// </summary>
		public static void Restart()
		{
			// _timeout should already reset itself, but this is something that can
			// be used if you want _timeout to start all over again.
			if( _timeout.Enabled )
			{
				_timeout.Stop();
				_timeout.Start();
			}
		}

		static private int CheckInterval( int interval )
		{
			// Private method to check if an interval has been set.  Since the _timeout
			// object cannot wait if the interval is 0, I set it to shut down the timer
			// and set the interval to a meaningless value.
			if( interval <= 0 )
			{
				_timeout.Stop();
				interval = 1000;
			}
			return interval;
		}

		static private void CreateTimer()
		{
			// This creates the _timeout object and sets the _timeout / timer properties.
			if( _timeout == null )
			{
				_timeout = new Timer();
				_timeout.Interval = 600000;
				_timeout.Tick += new EventHandler( _timeout_Tick );
				_timeout.Enabled = false;
			}
		}

		static private void HookMouseEvents()
		{
			if( hHook == 0 )
			{
				_mouseHookProcedure = new HookProc( MouseHookProc );
				try
				{
					hHook = SetWindowsHookEx( WH_MOUSE, _mouseHookProcedure, (IntPtr)0, AppDomain.GetCurrentThreadId() );
				}
				catch( EntryPointNotFoundException )
				{
					// Mono on Linux has no Windows hooks: the idle time then runs without the mouse hook
				}
			}
		}

		/// <summary>
		/// Remove the mouse handler
		/// </summary>
		private void UnHookMouseEvents()
		{
			bool ret;

			if( hHook != 0 )
			{
				ret = UnhookWindowsHookEx( hHook );
				if( ret == false )
					return;
				else
					hHook = 0;
			}
		}

		// This is the method that is called for mouse events.
		static private int MouseHookProc( int nCode, IntPtr wParam, IntPtr lParam )
		{
			MouseHookStruct mouseInfo;

			if( nCode == HC_ACTION )
			{
				// set a flag if the mouse has been moved
				if( wParam.ToInt32() == WM_MOUSEMOVE )
				{
					mouseInfo = (MouseHookStruct)Marshal.PtrToStructure( lParam, typeof(MouseHookStruct) );
					if( mouseInfo.pt.x != _lastMousePosition.x || 
						mouseInfo.pt.y != _lastMousePosition.y ) 
					{
						// after hooking, Windows seems to call us with
						// WM_MOUSEMOVE whenever the mouse enters our application,
						// regardless of whether or not it has moved.  The
						// requirements say that if that happens, we should not
						// interpret it as mouse movement.  So we'll keep track
						// of the last mouse position we saw.
						Restart(); // _timeout resetter
					}
					_lastMousePosition = mouseInfo.pt;
				}
				else
				{
					Restart(); // _timeout resetter
				}
			}
			return CallNextHookEx( hHook, nCode, wParam, lParam );
		}

		// This is the method that is called when the _timeout object's Tick event is
		// raised.  I want _timeout to be an event that other classes / apps can subscribe to
		// so I raise an event from here.
		static private void _timeout_Tick( object sender, EventArgs e )
		{
			Enabled = false;
			if( IdleTimeout != null )
				IdleTimeout( sender, e );

			// Restart _timeout - interface might want to popup a msg box, so we can't
			// restart until they're done with everything.
			Enabled = true;
		}
	}
}
