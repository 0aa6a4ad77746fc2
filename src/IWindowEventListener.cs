/*
 * Callbacks for a window that has opened and one that has closed.
 */
using UnityEngine;

public interface IWindowEventListener
{
	void OnWindowOpened ();
	void OnWindowClosed ();
}
