/*
 * One button in the level-select grid, styled from the level's stored state. The styles are home
 * for level 0, a special button after the final level, locked, and one look per grade. Pressing it
 * broadcasts the start of a level move and closes the select panel. Through the screen flash
 * callback it then switches level and broadcasts that the move has ended and the level is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using BRIVONOR;

public class LevelButton : BaseMonoBehaviour
{
	[System.Serializable]
	public class UILevelButton
	{
		public Sprite sprNormal;
		public Sprite sprPressed;
		public Color textColor;
		public Sprite icon;
	}

	[Header ("UI Reference")]
	public Text txtLevel;
	public Button t_button;
	public Image imgIcon;

	[Space ()]
	[Header ("Button UI")]
	public UILevelButton homeButton;
	public UILevelButton lastLevelButton;
	public UILevelButton lockedButton;
	public UILevelButton normalButton;
	public UILevelButton goodButton;
	public UILevelButton perfectButton;
	public UILevelButton incredibleButton;

	public int twoFontSize;
	public int threeFontSize;

	private int levelIndex;

	public override void Awake ()
	{
		base.Awake ();

		t_button.onClick.AddListener (OnPressLevelButton);
	}

	public void SetLevelButton (int level)
	{
		// Only one slot past the final level is used: with 30 levels, index 31 stays visible and
		// 32 and above are hidden.
		if (level > LevelDataHelper.GetNumTotalevel () + 1)
		{
			t_gameObject.SetActive (false);
			return;
		}
		else
		{
			t_gameObject.SetActive (true);
		}

		levelIndex = level;

		//Home Button
		if (level == 0)
		{
			SetLevelButton (homeButton);
			t_button.interactable = true;
			return;
		}

		//Last Level
		if (level == LevelDataHelper.GetNumTotalevel () + 1 &&
			DataManager.LoadLevelState (level - 1) != LevelState.LOCKED &&
			DataManager.LoadLevelState (level - 1) != LevelState.UNLOCKED
		   )
		{
			// Reached for index total + 1 only when the final level is neither LOCKED nor
			// UNLOCKED. With 30 levels and level 30 at GOOD, button 31 takes this look; if level
			// 30 is UNLOCKED, button 31 goes to the state switch below.
			SetLevelButton (lastLevelButton);
			t_button.interactable = true;
			return;
		}

		LevelState levelState = DataManager.LoadLevelState (levelIndex);
		// Reset on every call so a button that was locked before becomes clickable again; only the
		// LOCKED case turns it off.
		t_button.interactable = true;
		switch (levelState)
		{
			case LevelState.LOCKED:
				t_button.interactable = false;
				SetLevelButton (lockedButton);
				break;
			case LevelState.UNLOCKED:
				SetLevelButton (normalButton);
				break;
			case LevelState.GOOD:
				SetLevelButton (goodButton);
				break;
			case LevelState.PERFECT:
				SetLevelButton (perfectButton);
				break;
			case LevelState.INCREDIBLE:
				SetLevelButton (incredibleButton);
				break;
		}

		//Set number
		txtLevel.text = level.ToString ();

		//Change font size for difference levels
		if (level <= 99)
		{
			// Levels up to 99 use twoFontSize and 100 to 999 use threeFontSize; larger numbers
			// keep the current size.
			txtLevel.fontSize = twoFontSize;
		}
		else if (level <= 999)
		{
			txtLevel.fontSize = threeFontSize;
		}
	}

	private void SetLevelButton (UILevelButton levelButton)
	{
		SpriteState spriteState = new SpriteState ();
		spriteState.pressedSprite = levelButton.sprPressed;
		// The disabled sprite is the style's normal sprite, so a locked, non-interactable button
		// shows lockedButton.sprNormal when the Button swaps sprites.
		spriteState.disabledSprite = levelButton.sprNormal;
		t_button.spriteState = spriteState;
		t_button.image.sprite = levelButton.sprNormal;
		txtLevel.color = levelButton.textColor;

		// A style with an icon shows the icon in place of the number.
		if (levelButton.icon != null)
		{
			imgIcon.gameObject.SetActive (true);
			txtLevel.gameObject.SetActive (false);
			imgIcon.sprite = levelButton.icon;
		}
		else
		{
			txtLevel.gameObject.SetActive (true);
			imgIcon.gameObject.SetActive (false);
		}
	}

	private void OnPressLevelButton ()
	{
		Messenger.Broadcast (GameEvent.LevelControl_StartMoveLevel);
		// The level switch runs in the flash's callback, while the panel-close broadcast goes out
		// right after the flash starts.
		FlashScreen.instance.Flash (ChangeLevel);
		Messenger.Broadcast (GameEvent.UIControl_CloseLevelSelectPanel);
	}

	private void ChangeLevel ()
	{
		LevelTransition.instance.ChangeLevel (levelIndex);
		Messenger.Broadcast (GameEvent.LevelControl_EndMoveLevel);
		// ReadyLevel is sent after the switch; IncrediblePoint listens for it to reset its points.
		Messenger.Broadcast (GameEvent.LevelControl_ReadyLevel);
	}
}
