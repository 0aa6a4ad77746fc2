/*
 * Pages through tutorial panels with next and previous buttons and a row of page knobs with a
 * focus marker. Start builds one knob per panel and then shows page 0, so the knob list exists
 * before SwitchTutorial reads it. The skip button stays locked until the gameplay tutorial flag is
 * saved, or until the last page is reached. Closing the window shows the level select button and,
 * only the first time, the level select tutorial, then saves the flag.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour, IWindowEventListener {

    [Header("Tutorial References")]
    public GameObject[] tutorialPanels;
    public GameObject btnLevelSelect;
    public GameObject btnNextTutorial;
    public GameObject btnPreviousTutorial;
    public GameObject levelSelectTutorial;
    public Button btnSkipTutorial;
    int currentTutorial = 0;

    [Header("Tutorial Knob")]
    public GameObject pageKnob;
    public float knobHorizontalDistance;
    public Transform rootKnob;
    public RectTransform pageKnobFocusImage;
    List<RectTransform> pageKnobs = new List<RectTransform>();

    void ArrangePageKnobs()
    {
        int numKnob = tutorialPanels.Length;
        // Centres the knob row on the root: with 4 panels and distance 100, the start is -150 and
        // the knobs sit at -150, -50, 50 and 150.
        float startKnobPosX = -(numKnob - 1) * (knobHorizontalDistance / 2);
        for(int i = 0; i < numKnob; i++)
        {
            CreatePageKnob(new Vector2(startKnobPosX + i * knobHorizontalDistance, 0));
        }

        pageKnobFocusImage.SetParent(rootKnob);
    }

    void Start()
    {
        ArrangePageKnobs();
        SwitchTutorial();

        if (!DataManager.LoadBool(GameDataID.Tutorial_Gameplay))
            btnSkipTutorial.interactable = false;
    }

    public void NextTutorial()
    {
        // Bounds guards keep currentTutorial between 0 and the last panel index.
        if (currentTutorial >= tutorialPanels.Length - 1)
            return;

        currentTutorial++;
        SwitchTutorial();
    }

    public void PreviousTutorial()
    {
        if (currentTutorial <= 0)
            return;

        currentTutorial--;
        SwitchTutorial();
    }

    void SwitchTutorial()
    {
        btnNextTutorial.SetActive(true);
        btnPreviousTutorial.SetActive(true);
        // With a single panel both conditions hold, so both navigation buttons are hidden.
        if (currentTutorial == tutorialPanels.Length - 1)
        {
            btnNextTutorial.SetActive(false);
            btnSkipTutorial.interactable = true;
        }

        if (currentTutorial == 0)
        {
            btnPreviousTutorial.SetActive(false);
        }

        for (int i = 0; i < tutorialPanels.Length; i++)
        {
            if (i == currentTutorial)
            {
                tutorialPanels[i].SetActive(true);
            }
            else
            {
                tutorialPanels[i].SetActive(false);
            }
        }

        // Copies the world position of the knob for the current page; this indexes pageKnobs, so
        // it needs ArrangePageKnobs to have run.
        pageKnobFocusImage.position = pageKnobs[currentTutorial].position;
    }

    void CreatePageKnob(Vector2 position)
    {
        RectTransform knob = Instantiate(pageKnob).GetComponent<RectTransform>();
        knob.SetParent(rootKnob);
        knob.anchoredPosition = position;
        // Resets the scale after reparenting, since SetParent keeps the world scale by default.
        knob.localScale = Vector2.one;

        pageKnobs.Add(knob);
    }

    public void EndTutorial()
    {
        TouchDetect.ActiveTouchDetect();
    }

    public void OnWindowOpened()
    {
        
    }

    public void OnWindowClosed()
    {
        btnLevelSelect.SetActive(true);
        // Only the first close shows the level select tutorial; saving the flag also unlocks skip
        // on later openings.
        if (!DataManager.LoadBool(GameDataID.Tutorial_Gameplay))
        {
            levelSelectTutorial.SetActive(true);
            DataManager.SaveBool(GameDataID.Tutorial_Gameplay, true);
        }
    }
}
