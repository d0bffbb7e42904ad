using System;
using System.Runtime.InteropServices;
using DirectShowLib;


namespace Seltator
{
	internal sealed class Win32Interop : IDisposable
	{
		private bool m_bDisposed;
		private const int ERROR_CLASS_ALREADY_EXISTS = 0x582;
		private IntPtr m_hWnd;
		// the window class keeps calling this procedure after the constructor returns, so the delegate stays referenced
		private static readonly WNDPROC s_wndProc = new WNDPROC(WndProc);


		public Win32Interop(string className)
		{
			if (className == null) 
			{
				throw new Exception("The class Name cannot be null");
			}
			if (className == string.Empty) 
			{
				throw new Exception("The class Name is zero length");
			}
			//构造窗口类的结构
			WNDCLASSW ws = new WNDCLASSW();
			ws.clsName = className;
			ws.wndProc = s_wndProc;
			ushort atomClass = RegisterClassW(ref ws);
			int hr = Marshal.GetLastWin32Error();
			if (atomClass == 0 && hr != 0x582) 
			{ 
				throw new Exception("Could not register window class");
			}

			//we are not interested in a window name

			//WS_OVERLAPPEDWINDOW 
				m_hWnd = CreateWindowExW(0, className, string.Empty, (uint)WindowStyles.WS_OVERLAPPEDWINDOW, 
					0, 0, 100, 100, 
					IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);

		}	

		/// <summary>
		/// Window Procedure Callback.  called by Windows.
		/// </summary>
		/// <param name="hWnd">The window handle</param>
		/// <param name="msg">The current message</param>
		/// <param name="wParam">The wParam</param>
		/// <param name="lParam">The lParam</param>
		/// <returns>The result of the default window procedure</returns>
		private static IntPtr WndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
		{ 
	        return DefWindowProc(hWnd, msg, wParam, lParam);
		}
		#region IDisposable Members

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		/// <summary>
		/// If disposing equals true, the method has been called directly
		/// or indirectly by a user's code. Managed and unmanaged resources
		/// can be disposed.
		/// If disposing equals false, the method has been called by the
		/// runtime from inside the finalizer and you should not reference
		/// other objects. Only unmanaged resources can be disposed.
		/// </summary>
		/// <param name="disposing"></param>
		private void Dispose(bool disposing)
		{
			// free our native resources
			if (!m_bDisposed)
			{
				if (m_hWnd !=IntPtr.Zero)
				{
					bool bResult = DestroyWindow(m_hWnd);
					m_hWnd = IntPtr.Zero;
				}
			}
		}

		#region Win32 Structs and Delagates

		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		private struct WNDCLASSW
		{
			public uint           style;
			public WNDPROC        wndProc;
			public int            clsExtra;
			public int            wndExtra;
			public IntPtr         hInstance;
			public IntPtr         hIcon;
			public IntPtr         hCursor;
			public IntPtr         hbrBackground;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string         menuName;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string         clsName;
		}

		private delegate IntPtr WNDPROC(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		#endregion


		#region Win32 Function Linkers

		[DllImport("user32.dll", EntryPoint = "RegisterClassW", SetLastError = true, ExactSpelling = true, PreserveSig = true, CharSet = CharSet.Unicode)]
        private static extern ushort RegisterClassW([In] ref WNDCLASSW lpWndClass);

		[DllImport("user32.dll", EntryPoint = "CreateWindowExW", SetLastError = true, ExactSpelling = true, PreserveSig = true, CharSet = CharSet.Unicode)]
		private static extern IntPtr CreateWindowExW(uint dwExStyle, 
			[MarshalAs(UnmanagedType.LPWStr)] string lpClassName, 
			[MarshalAs(UnmanagedType.LPWStr)] string lpWindowName, 
			uint dwStyle, int x, int Y, int nWidth, int nHeight, 
			IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);
		//DefWindowProc

		[DllImport("user32.dll", EntryPoint = "DefWindowProcW", SetLastError = true, ExactSpelling = true, PreserveSig = true, CharSet = CharSet.Unicode)]
		private static extern IntPtr DefWindowProc(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint="DestroyWindow", SetLastError=true, ExactSpelling=true, 
			 PreserveSig=true, CharSet=CharSet.Unicode)]
		private static extern bool DestroyWindow(IntPtr hWnd);

		#endregion

        private enum WindowStyles : uint
        {
            WS_OVERLAPPED = 0x00000000,
            WS_POPUP = 0x80000000,
            WS_CHILD = 0x40000000,
            WS_MINIMIZE = 0x20000000,
            WS_VISIBLE = 0x10000000,
            WS_DISABLED = 0x08000000,
            WS_CLIPSIBLINGS = 0x04000000,
            WS_CLIPCHILDREN = 0x02000000,
            WS_MAXIMIZE = 0x01000000,
            WS_CAPTION = 0x00C00000,
            WS_BORDER = 0x00800000,
            WS_DLGFRAME = 0x00400000,
            WS_VSCROLL = 0x00200000,
            WS_HSCROLL = 0x00100000,
            WS_SYSMENU = 0x00080000,
            WS_THICKFRAME = 0x00040000,
            WS_TABSTOP = 0x00010000,
            WS_MINIMIZEBOX = 0x00020000,
            WS_MAXIMIZEBOX = 0x00010000,
            WS_OVERLAPPEDWINDOW = WS_OVERLAPPED | WS_CAPTION | WS_SYSMENU |
                                  WS_THICKFRAME | WS_MINIMIZEBOX | WS_MAXIMIZEBOX,
            WS_POPUPWINDOW = WS_POPUP | WS_BORDER | WS_SYSMENU,
            WS_CHILDWINDOW = WS_CHILD,
            WS_DISABLEDWINDOW = WS_POPUP | WS_DISABLED
        }
    }
}
