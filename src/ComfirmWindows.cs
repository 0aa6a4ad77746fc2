/*
 * Singleton confirmation dialog that sets its text and image, stores one callback per button and
 * opens through WindowUIScript. Slingshot control is disabled while the dialog is open and enabled
 * again by either button.
 */
using UnityEngine;
using UnityEngine.UI;
using BRIVONOR;

public class ComfirmWindows : Singleton<ComfirmWindows>
{
	[Header ("UI Reference")]
	public Text txtDesciption;
	public Image extraImage;
	public Button btnOK;
	public Button btnCancel;

	private Callback OKCallback;
	private Callback CancelCallback;

	private WindowUIScript t_windowUIScript;

	public override void Awake ()
	{
		base.Awake ();

		t_windowUIScript = GetComponent<WindowUIScript> ();
		btnOK.onClick.AddListener (OnSelectOK);
		btnCancel.onClick.AddListener (OnSelectCancel);
	}

	/// <summary>
	/// Both callbacks are invoked without a null check, so callers pass non-null delegates for onOK
	/// and onCancel.
	/// </summary>
	public void ShowComfirmWindows (string strDescription, Callback onOK, Callback onCancel, Sprite extraSpr, string strOK = "OK", string strCancel = "Cancel")
	{
		Singleton<SlingshotControl>.instance.enabled = false;
		txtDesciption.text = strDescription;
		extraImage.sprite = extraSpr;
		OKCallback = onOK;
		CancelCallback = onCancel;
		t_windowUIScript.ActiveWindow ();
	}

	private void OnSelectOK ()
	{
		Singleton<SlingshotControl>.instance.enabled = true;
		t_windowUIScript.DeactiveWindow ();
		// The callback runs last, after the slingshot and window are reset, so nothing it changes
		// is undone by those two lines.
		OKCallback ();
	}

	public void OnSelectCancel ()
	{
		Singleton<SlingshotControl>.instance.enabled = true;
		t_windowUIScript.DeactiveWindow ();
		CancelCallback ();
	}

	// Update is called once per frame
	private void Update ()
	{
	}
}
