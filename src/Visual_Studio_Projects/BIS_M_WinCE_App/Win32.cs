/*
 * Binds Windows CE native calls that find a window by its caption and send it messages, along with
 * size-message constants.
 */
using System;
using System.Runtime.InteropServices;

namespace BIS_M_WinCE_App {

	/**
	 * Calls into the operating system
	 */
	public static class Win32 {
		
		/// <summary>
		/// IntPtr.Zero as className matches any window class, and a zero result means no window has
		/// that caption.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "FindWindowW", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern IntPtr FindWindowByCaption(IntPtr className, string caption);
		
		[DllImport("coredll.dll", EntryPoint = "SendMessageW", SetLastError = true)]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
	}
	
	/**
	 * Window messages and their parameters
	 */
	public static class WindowsMessages {
		public const int WM_SIZE = 0x0005;
		/// <summary>
		/// WM_SIZE's wParam value that marks the window as maximized.
		/// </summary>
		public const int SIZE_MAXIMIZED = 2;
	}
}
