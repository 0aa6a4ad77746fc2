/*
 * Shows pulsing notification icons on a button after the first win, until the player presses the
 * focus button, and remembers that press in saved data. Start stores each icon's original x scale,
 * hides every icon, subscribes to the win event and disables the component so Update does not run
 * yet. On the first win it unsubscribes; if the saved flag is already set it stops there,
 * otherwise it shows the icons, hooks the focus button and enables the component. Update then
 * swings one shared progress value between Expand and Shrink, scaling every icon around its own
 * original size. A click hides the icons, saves the flag and disables the component again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using BRIVONOR;

public class ButtonNotification : MonoBehaviour {

    [Header ("Notification icon reference")]
    public GameObject[] childNotificationIcon;
    public GameObject focusNotificationIcon;
    public Button focusNotificationButton;

    [Space]
    [Header ("Notification icon animation")]
    public float maxSizeRatio;
    public float minSizeRatio;
    public float animationSpeed;

    /// <summary>
    /// Holds the child icons followed by the focus icon, so one loop scales all of them by the same
    /// ratio.
    /// </summary>
    List<NotificationIcon> listNotificationIcon = new List<NotificationIcon>();
    NotificationState currentState;
    /// <summary>
    /// Runs from 0 to 1 and back; it is the interpolation factor between minSizeRatio and
    /// maxSizeRatio.
    /// </summary>
    float progress;

    void Start()
    {
        foreach(var icon in childNotificationIcon)
        {
            icon.SetActive(false);
            NotificationIcon notificationIcon = new NotificationIcon(icon.transform);
            listNotificationIcon.Add(notificationIcon);
        }

        focusNotificationIcon.SetActive(false);
        var notificationIconComponent = new NotificationIcon(focusNotificationIcon.transform);
        listNotificationIcon.Add(notificationIconComponent);

        Messenger.AddListener<LevelState>(GameEvent.Game_Win, ShowButtonNotification);
        this.enabled = false;
    }

    void ShowButtonNotification(LevelState unused)
    {
        // Unsubscribes before checking the flag, so this handler runs only once per Start even
        // when it returns early.
        Messenger.RemoveListener<LevelState>(GameEvent.Game_Win, ShowButtonNotification);

        if(DataManager.LoadBool(GameDataID.NotificationCheck_Leaderboard, false)) // skip if already click this button
        {
            return;
        }

        foreach (var icon in childNotificationIcon)
        {
            icon.SetActive(true);
        }
        focusNotificationIcon.SetActive(true);

        focusNotificationButton.onClick.AddListener(OnClickFocusButton);

        //enable notification icon animation
        this.enabled = true;
    }

    void OnClickFocusButton()
    {
        foreach (var icon in childNotificationIcon)
        {
            icon.SetActive(false);
        }
        focusNotificationIcon.SetActive(false);

        DataManager.SaveBool(GameDataID.NotificationCheck_Leaderboard, true);

        this.enabled = false;
    }

    void Update()
    {
        switch (currentState)
        {
            case NotificationState.Expand:
                ExpandIcon();
                break;
            case NotificationState.Shrink:
                ShrinkIcon();
                break;
        }
    }

    void ExpandIcon()
    {
        if(progress < 1)
        {
            // With animationSpeed 0.5 at 60 fps, each frame adds about 0.033, so one half of the
            // pulse takes about 30 frames. Progress can overshoot 1 by a fraction for one frame;
            // Mathf.Lerp clamps its factor, so the size never passes maxSizeRatio.
            progress += Time.deltaTime / animationSpeed;
        }
        else
        {
            progress = 1;
            currentState = NotificationState.Shrink;
        }
        SetNotificationIconSize(Mathf.Lerp(minSizeRatio, maxSizeRatio, progress));
    }

    void ShrinkIcon()
    {
        if (progress > 0)
        {
            progress -= Time.deltaTime / animationSpeed;
        }
        else
        {
            progress = 0;
            currentState = NotificationState.Expand;
        }
        SetNotificationIconSize(Mathf.Lerp(minSizeRatio, maxSizeRatio, progress));
    }

    void SetNotificationIconSize(float sizeRatio)
    {
        foreach(var icon in listNotificationIcon)
        {
            // Only the stored x scale is used for both axes, e.g. original 0.8 and ratio 1.2 give
            // 0.96 on x and y.
            icon.notificationIcon.SetScaleXY(icon.originalSize * sizeRatio, icon.originalSize * sizeRatio);
        }
    }

    enum NotificationState
    {
        Expand,
        Shrink
    }
    struct NotificationIcon
    {
        public Transform notificationIcon;
        public float originalSize;

        public NotificationIcon (Transform iconTransform)
        {
            notificationIcon = iconTransform;
            originalSize = iconTransform.localScale.x;
        }
    }
}
