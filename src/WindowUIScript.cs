using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A base class for UI. In A context such as games, we need to create multi UI and a class management to manage all UI window.
/// This class contains all UI Window custom event, and also a transition for animation between opening window and closing window.
/// You just need to attach this script into parent of each UI window.
/// 1 Scenes inspire my UI folder. Below are logo picture
///            o
///  o       / \
/// /|\     / | \
/// / \     / | \
/// Scene  Open   Close
/// </summary>
public class WindowUIScript : MonoBehaviour
{
    private IWindowEventListener[] listWindowEventListener;     
	private IWindowTransition t_windowsTransition;              
	private WindowUIScript nextWindow;                          

	public WindowsManager.WindowType windowType;				

	/// <summary>
	/// The first child must carry an IWindowTransition. IsOpening also judges by that child.
	/// </summary>
	private void Awake()
	{
		listWindowEventListener = GetComponents<IWindowEventListener>();
		t_windowsTransition = transform.GetChild(0).GetComponent<IWindowTransition>();
		t_windowsTransition.Initialize();
		t_windowsTransition.SetFadedOutCallback(CloseWindowComplete);
	}

	public void ActiveWindow()
	{
		WindowsManager.OpenWindow(this, windowType);
	}

	public void DeactiveWindow()
	{
		WindowsManager.CloseWindow();
	}

	/// <summary>
	/// Clears any pending next window, so a later plain close does not open it.
	/// </summary>
	public void OpenWindow()
	{
		if (listWindowEventListener != null)
		{
			foreach (var listener in listWindowEventListener) listener.OnWindowOpened();
		}

		nextWindow = null;

		// Run the show
		t_windowsTransition.FadeIn();
	}

	public void CloseWindow()
	{
		// Run the transition
		t_windowsTransition.FadeOut();
	}

	// Another choice is close and open new window
	public void CloseAndOpenNewWindow(WindowUIScript newWindow)
	{
		// Save new window
		nextWindow = newWindow;

		t_windowsTransition.FadeOut();
	}

	// The event call when close window is completed
	public void CloseWindowComplete()
	{
		if (listWindowEventListener != null)
		{
			foreach (var listener in listWindowEventListener) listener.OnWindowClosed();
		}

		if (nextWindow != null) nextWindow.OpenWindow();
	}

	// return true if this window is opening
	public bool IsOpening()
	{
		if (transform.GetChild(0).gameObject.activeInHierarchy) return true;
		return false;
	}
}
