/*
 * Level picker that waits for the level loader singleton and then creates one numbered button per
 * level from a template. Clicking a button loads that level, shows the field and closes the
 * picker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISelectLevelWindow : UIBaseWindow
{
    public int LevelsCount;
    public GameObject LevelButtonTemplate;
    public Transform ChildsContainer;

    private readonly List<GameObject> createdButtons = new List<GameObject>();

    public override void OpenWindow()
    {
        StartCoroutine(WaitToLevelLoaderInit());
        base.OpenWindow();
    }

    private IEnumerator WaitToLevelLoaderInit()
    {
        // Polls once per frame until the loader exists, so buttons appear only after it is ready.
        while (!MonoSingleton<Match3Engine.LevelLoadController>.HasInstance)
        {
            yield return 0;
        }

        foreach (GameObject oldButton in createdButtons)
        {
            if (oldButton != null)
            {
                Destroy(oldButton);
            }
        }
        createdButtons.Clear();

		for (int i = 0; i < LevelsCount; i++)
		{
		    GameObject gO = Instantiate(LevelButtonTemplate);
		    createdButtons.Add(gO);
		    gO.transform.parent = ChildsContainer;
		    gO.GetComponent<Button>().onClick.AddListener(this.GetAction(i));
		    gO.GetComponentInChildren<TMPro.TMP_Text>().text = i.ToString();
		}
    }

    /// <summary>
    /// Captures levelNum per call so each button keeps its own number; labels and level numbers
    /// start at 0.
    /// </summary>
    private UnityEngine.Events.UnityAction GetAction(int levelNum)
    {
        return () => StartLevel(levelNum);
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
    }

    public void StartLevel(int levelNum)
    {
        MonoSingleton<Match3Engine.LevelLoadController>.Instance.LoadLevel(levelNum, null, false);
        MonoSingleton<Match3Engine.FieldCamera>.Instance.ShowField(null);
        CloseWindow();
    }
}
