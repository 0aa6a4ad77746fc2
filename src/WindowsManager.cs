/*
 * Keeps a stack of open windows: opening pushes an entry and closing pops one. An overlay window
 * opens on top of the current one. A replace window takes the current top's place through
 * CloseAndOpenNewWindow. Closing a replace window hands over to the entry beneath it. Escape
 * closes the top window, or asks GameManager to confirm exit when none is open.
 */
using System.Collections.Generic;
using BRIVONOR;
using UnityEngine;

/// <summary>
/// This class manages the WindowsUI in game. 
/// Note: there are (2) types of WindowUI. One is overlay windows, the other one is replace windows.
/// </summary>

public class WindowsManager : Singleton<WindowsManager> {
    public enum WindowType {
        WINDOW_OVERLAY, WINDOW_REPLACE
    }

    private List<WindowEntity> listWindows = new List<WindowEntity>();

    private void CloseCurrentWindow () {
        if (listWindows.Count <= 0)
            return;

        var currentWindowEntity = listWindows.Pop();
        // The popped entry's type decides whether the window below it is shown again.
        switch (currentWindowEntity.type) {
			case WindowType.WINDOW_OVERLAY:
				currentWindowEntity.window.CloseWindow ();
				break;
			case WindowType.WINDOW_REPLACE:
				// A replace window with nothing beneath simply closes. Otherwise it closes while
				// opening the window now on top.
				if (listWindows.Count <= 0)
					currentWindowEntity.window.CloseWindow ();
				else {
					var latestEntity = listWindows.GetPop ();
					currentWindowEntity.window.CloseAndOpenNewWindow (latestEntity.window);
				}
				break;
        }
    }

    private void OpenNewWidow (WindowUIScript window, WindowType type) {
		WindowEntity newWindow = new WindowEntity(window, type);
		switch (type) {
			case WindowType.WINDOW_OVERLAY:
				// An overlay opens without touching the window beneath it.
				window.OpenWindow ();
	            break;
	        case WindowType.WINDOW_REPLACE:
                if (listWindows.Count <= 0) {
                    window.OpenWindow();
                }
                else {
                    var currentWindow = listWindows.GetPop();
                    if(currentWindow != null)
                        currentWindow.window.CloseAndOpenNewWindow(window);
                }
	            break;
		}
        // The new entry is pushed in every case, so the next close pops it.
        listWindows.Push(newWindow);
	}

	#region Public method
	public static void OpenWindow(WindowUIScript window, WindowType type) {
        instance.OpenNewWidow (window, type);
    }

    public static void CloseWindow () {
        instance.CloseCurrentWindow ();
    }
	#endregion

	private void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (listWindows.Count > 0)
				WindowsManager.CloseWindow ();
			else
				GameManager.instance.ComfirmExitGame ();
		}
	}

	/// <summary>
	/// Stores how each window was opened so that closing it can reverse the same way.
	/// </summary>
	private class WindowEntity {
        public WindowType type;
        public WindowUIScript window;

		public WindowEntity (WindowUIScript window, WindowType type) {
			this.window = window;
			this.type = type;
		}
	}
}
