using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Match3Engine;

[UIWindow("Match3GameFUE",true,UILayer.FUEAnimationType, "Match3Game")]
public class UIMatch3FUEAnimationWindow : UIBaseWindow
{
    public RectTransform gridTr;
    public RectTransform windowRect;
    public UIMatch3FUEAnimElement fueAnimElementBG;
    public Match3FUEAnimElement defAnimElement;
    public float scaleCoef;
    public Vector3 fixedPosition;
    public List<Match3FUEAnimElement> anims;
    public GameObject tourFuePrefab;

    public string _defTitleKey;
    public string _defOverviewKey;
    public string _defImageKey;
    public string _defIconKey;

    public GameObject arrowButLeft;
    public GameObject arrowButRight;

    private int _gridChildsCount;
    private Vector2 _originSize;
    private List<GameObject> _spawnedFues = new List<GameObject>();
    private List<string> CurrentlevelMechanics = new List<string>();
    private int _arrowCount = 1;

    protected override void CreateWindow()
    {
        base.CreateWindow();
        ReadLevelMechanics();
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        ControlAssistant.Instance.LockInput();
        _arrowCount = 1;

        _originSize = windowRect.sizeDelta;

        ReadLevelMechanics();
        SpawnFues();
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        ControlAssistant.Instance.UnlockInput();
        DeSpawnFues();
    }

    public override void OnWindowStateChanged()
    {
        base.OnWindowStateChanged();

        if (CurrentState == WindowState.Closed)
        {
            windowRect.sizeDelta = _originSize;
        }
    }

    public int GetLevelMechanicsCountToShow()
    {
        ReadLevelMechanics();
        return GetAnimsToSpawn().Count;
    }

    // Fetch all mechanics present on this level
    private void ReadLevelMechanics()
    {
        MechanicsCollector _mechanicsCollector = new MechanicsCollector();
        _mechanicsCollector.CollectMechanics(LevelLoadController.Instance.currFieldData);
        CurrentlevelMechanics = _mechanicsCollector.GetMechanics();

        if(ResourceManager.GetGeneralSettings().DebugMode)
            Debug.Log(_mechanicsCollector.MechanicsToString());
    }

    // fetch only gameplay animations (special mechanics animations)
    private List<Match3FUEAnimElement> GetAnimsToSpawn()
    {
        List<Match3FUEAnimElement> currentAnimationsList = new List<Match3FUEAnimElement>();     // list to keep animation wich have to be spawned

        for (int i = 0; i < anims.Count; i++)
        {
            for (int j = 0; j < CurrentlevelMechanics.Count; j++)
            {
                if(anims[i].mechanicNames.Contains(CurrentlevelMechanics[j]))
                {
                    currentAnimationsList.Add(anims[i]);
                    break;
                }
            }
                
        }

        return currentAnimationsList;
    }

    // process animation spawning
    private void SpawnFues()
    {
        // compile list of relevant animations
        List<Match3FUEAnimElement> mechanics = GetAnimsToSpawn();

        for (int i = 0; i < mechanics.Count; i++)
        {
            UIMatch3FUEAnimElement fue_element = Instantiate(fueAnimElementBG, gridTr, false);
            
            // set title and overview
            fue_element.SetTitle(mechanics[i].titleKey, "Match3");
            fue_element.SetOverview(mechanics[i].overviewKey, "Match3");

            // process icon
            if (mechanics[i].iconName)
            {
                fue_element.iconImg.sprite = mechanics[i].iconName;
            }

            // process image
            // if ImageName is set in Inspector, that mean we desire to use static image instead of gameplay-like animation
            if (!string.IsNullOrEmpty(mechanics[i].imageName))
            {
                Sprite sp = AssetBundlesLoader.Instance.GetBundleAssetByName<Sprite>("commonresources", mechanics[i].imageName, true);
                fue_element.SetImage(sp, true);
            }

            // use animation as an image, if value wasnt set in Inspector
            else
            {
                // in case we use animatedd image, spawn simple panel without any images
                fue_element.SetImage(null, false);

                // FuePrefab has to be inside respective panel prefab in hierarchy
                Match3FUEAnimElement spawnedFue = Instantiate(mechanics[i], fue_element.parentRect, false);
                spawnedFue.parentObj = fue_element.parentRect;
                spawnedFue.scaleToSet = scaleCoef;
                spawnedFue.fixedPosition = fixedPosition;
                spawnedFue.canSpamAdditional = true;
                spawnedFue.transform.localScale = new Vector3(scaleCoef, scaleCoef, scaleCoef);
                spawnedFue.transform.localPosition = fixedPosition;
            }

            _gridChildsCount++;

            // apply appropriate text side
            if (i % 2 != 0) 
                fue_element.ChangeSide();
            else
                fue_element.ActivateLine(true);

            _spawnedFues.Add(fue_element.gameObject);
        }

        // if the count is odd, add a default block to complete the 2 block group
        if (_spawnedFues.Count % 2 != 0)
        {
            UIMatch3FUEAnimElement fue_element = Instantiate(fueAnimElementBG, gridTr, false);
            fue_element.ChangeSide();
            fue_element.SetTitle(_defTitleKey, "Match3");
            fue_element.SetOverview(_defOverviewKey, "Match3");

            // Spawn default animation from prefab
            if (defAnimElement != null)
            {
                Match3FUEAnimElement spawnedFue = Instantiate(defAnimElement, fue_element.parentRect, false);
                spawnedFue.parentObj = fue_element.parentRect;
                spawnedFue.scaleToSet = scaleCoef;
                spawnedFue.fixedPosition = fixedPosition;
                spawnedFue.transform.localScale = new Vector3(scaleCoef, scaleCoef, scaleCoef);
                spawnedFue.transform.localPosition = fixedPosition;
            }

            // Spawn static picture and icon - used when there is no default animation to display
            else
            {
                Sprite sp = AssetBundlesLoader.Instance.GetBundleAssetByName<Sprite>("commonresources", _defImageKey, true);
                fue_element.SetImage(sp, true);

                Sprite icon = AssetBundlesLoader.Instance.GetBundleAssetByName<Sprite>("commonresources", _defIconKey, true);
                fue_element.iconImg.sprite = icon;
            }

            _spawnedFues.Add(fue_element.gameObject);
        }

        // spawn tourneys fue panel
        if (GameController.Instance.IsUserReadyForTournaments())
        {
            GameObject tournament_fue = Instantiate<GameObject>(tourFuePrefab, gridTr, false);
            _spawnedFues.Add(tournament_fue);
        }

        // disable all animation blocks execpt 1st page to show
        for(int i = 0; i < _spawnedFues.Count; i++)
        {
            var fue = _spawnedFues[i];
            fue.SetActive(i > 1 ? false : true);
        }

        SetArrows();

        if(_spawnedFues.Count == 2)
        {
            arrowButRight.SetActive(false);
            arrowButLeft.SetActive(false);
        }
    }

    // this called when either arrow is clicked
    public void SwitchHintWindow(int side)
    {
        _arrowCount = Mathf.Clamp(_arrowCount += side <= 0 ? -2 : 2, 1, _spawnedFues.Count % 2 == 0 ? _spawnedFues.Count - 1 : _spawnedFues.Count);

        if (_arrowCount != _spawnedFues.Count)
        {
            for(int i = 0; i < _spawnedFues.Count; i++)
            {
                _spawnedFues[i].SetActive(i == _arrowCount || i == _arrowCount - 1 ? true : false);
            }
        }
        else
        {
            for (int i = 0; i < _spawnedFues.Count; i++)
            {
                _spawnedFues[i].SetActive(i == _arrowCount - 1 ? true : false);
            }
        }

        SetArrows();
    }

    // based of currently active window block, set appropriate arrow button status
    private void SetArrows()
    {
        if (_arrowCount == _spawnedFues.Count || (_arrowCount == _spawnedFues.Count - 1 && _spawnedFues.Count % 2 == 0))
        {
            arrowButRight.SetActive(false);
            arrowButLeft.SetActive(true);
        }
        else if (_arrowCount == 1)
        {
            arrowButRight.SetActive(true);
            arrowButLeft.SetActive(false);
        }
        else
        {
            arrowButRight.SetActive(true);
            arrowButLeft.SetActive(true);
        }
    }

    // destroy all spawned elements on current FUE window
    private void DeSpawnFues()
    {
        foreach (var fue in _spawnedFues)
        {
            Destroy(fue);
        }

        _gridChildsCount = 0;
        _spawnedFues.Clear();
    }
}
