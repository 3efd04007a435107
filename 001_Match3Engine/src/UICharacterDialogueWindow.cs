/*
 * Drives the cutscene dialogue overlay. It opens and closes the cutscene, shows or hides a
 * dialogue panel whose text is typed out by a tween, and manages character objects that are loaded
 * on first use, cached by name and destroyed on close. A cutscene runner calls OpenCutScene, then
 * ShowDialoguePanel, ShowDialogText and ShowAcceptButton for each line, and HideCutScene at the
 * end. The accept and skip buttons hand control back through the stored callback or
 * ActionManager.NextStage. Outside the Production environment, a fast-forward toggle is offered
 * during parent-quest cutscenes while the panel is hidden, and its two graphics cross-fade through
 * DOTween animations with the ids fadein and fadeout.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Assets.Scripts.Cutscene;

public class CharacterDialog : BaseDialog
{
	public Image characterImage;
	
	public Image secondCharacterImage;
	
	public Image backImage;
	
	public TMP_Text characterNameTextElement;
	
	public TMP_Text characterNameRightTextElement;
	
	public TMP_Text dialogueTextElement;
	
	public GameObject goCharacterNameLeft;
	
	public GameObject goCharacterNameRight;
	
	public GameObject goAcceptButton;

	public GameObject goSpeedupButton;
	
	public GameObject goSkipButton;
	
	public Transform dialogueObjectsRoot;

	public UIElementBaseAnimation cutSceneAnaimtion;
	
	public UIElementBaseAnimation dialogueAnimation;

	public float dialogueTextAnimDuration;

	/// <summary>
	/// Looked up from the GameUI window on every access rather than cached.
	/// </summary>
	public UIDialogueBubble DialogueBubble
	{
		get
		{ 
			return UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").dialogueBubble;
		}
	}

	[SerializeField]
	private Toggle _speedupToggle;
	[SerializeField]
	private GameObject speedupGO;
	[SerializeField]
	private GameObject normalSpeedGO;

	/// <summary>
	/// Set by ShowAcceptButton and cleared by HideAcceptButton; OnAcceptedButtonClick does nothing
	/// while it is null.
	/// </summary>
	private System.Action _acceptButtonClick;
	
	private Tweener _textTweener;

	/// <summary>
	/// Cache of dialogue objects keyed by the name used to load them; CreateDialogueGO fills it
	/// lazily and only ClearDialogueObjects empties it.
	/// </summary>
	private Dictionary<string, BaseDialogueGameObject> _dialogueObjects = new Dictionary<string, BaseDialogueGameObject>();
	
	private DOTweenAnimation[] _fastForwardTweeners;
	
	private DOTweenAnimation[] _normalSpeedTweeners;

	private DOTweenAnimation[] _toggleTweenAnimationsAll;

	private DOTweenAnimation[] _acceptButtonTweenAnimations;

	private bool _isDialoguePanelShown;
	private bool _isParentQuestCutscenePlaying;
	/// <summary>
	/// Guards EnableSpeedupToggle and DisableSpeedupToggle so repeated calls do not re-add
	/// listeners or replay fades.
	/// </summary>
	private bool _isRewindToggleEnabled;

	public bool IsDialoguePanelShown
	{
		get
		{
			return _isDialoguePanelShown;
		}
		// Showing the panel always hides the speedup toggle. While a parent-quest cutscene plays,
		// every assignment, true or false, also switches ActionManager speedup off.
		private set
		{
			_isDialoguePanelShown = value;

			if (value)
			{
				DisableSpeedupToggle();
			}

			if (_isParentQuestCutscenePlaying)
				ActionManager.Instance.SetSpeedupEnabled(false);
		}
	}

	public override void OnCreateDialog ()
	{
		base.OnCreateDialog ();
		
		// The tween arrays are gathered once here, and every later Stop/PlayAnimations call needs
		// them non-null, so this must run before the other methods.
		_fastForwardTweeners = speedupGO.GetComponentsInChildren<DOTweenAnimation>();
		_normalSpeedTweeners = normalSpeedGO.GetComponentsInChildren<DOTweenAnimation>();
		_toggleTweenAnimationsAll = _fastForwardTweeners.Concat(_normalSpeedTweeners).ToArray();
		_acceptButtonTweenAnimations = goAcceptButton.GetComponentsInChildren<DOTweenAnimation>();
		
		HideDialoguePanel (true);
	}
	
	public override void Close ()
	{
		base.Close ();
		
		DisableSpeedupToggle();
		HideDialoguePanel (true);
		ClearDialogueObjects ();
	}

	/// <summary>
	/// The back button acts as skip only on Android and only while the panel is up; otherwise it is
	/// ignored.
	/// </summary>
	public override void TryCloseWindowByEscapeButton()
	{
		if (IsDialoguePanelShown && Application.platform == RuntimePlatform.Android)
		{
			OnSkipButtonClick();
		}
	}
	
	public void OpenCutScene (bool isParentQuest)
	{
		_isParentQuestCutscenePlaying = isParentQuest;
		// The toggle appears only when a parent-quest cutscene starts with the panel hidden;
		// ShowDialoguePanel hides it again.
		if (!IsDialoguePanelShown && _isParentQuestCutscenePlaying)
		{
			EnableSpeedupToggle();
		}

		Open();

		// The accept button starts faded out and skip stays hidden until ShowAcceptButton is
		// called.
		StopAnimations(_acceptButtonTweenAnimations);
		PlayAnimations(_acceptButtonTweenAnimations, "fadeout");
		goSkipButton.SetActive(false);
	}
	
	public void ShowDialoguePanel()
	{
		dialogueAnimation.ShowElement(UIAnimationMode.Force);
		IsDialoguePanelShown = true;
	}
	
	public void HideCutScene ()
	{
		HideDialoguePanel (true);
		
		Close ();
	}
	
	public void HideDialoguePanel (bool immediately = false)
	{
		StopAnimations(_acceptButtonTweenAnimations);
		PlayAnimations(_acceptButtonTweenAnimations, "fadeout");
		dialogueAnimation.HideElement(immediately ? UIAnimationMode.Force : UIAnimationMode.Default);

		HideAllDialogueObjects ();
		
		// Going through the property lets the setter switch speedup off before the toggle is
		// offered again below.
		IsDialoguePanelShown = false;

		if (_isParentQuestCutscenePlaying)
		{
			EnableSpeedupToggle();
		}
	}
	
	public void ShowDialogText (string characterName, string textKey, DialogueNamePosition namePosition = DialogueNamePosition.Left)
	{
		SetNameText (characterName, namePosition);
		
		// The key is resolved in the Dialogues table, then user-input placeholders are substituted
		// before the text is typed out.
		var text = Language.Get(textKey, "Dialogues");
		text = TextUtils.ReplaceDialogueTextByUserInput(text);
		
		AnimateDialogueText (text);
	}
	
	public void ShowAcceptButton (System.Action acceptButtonClick)
	{
		StopAnimations(_acceptButtonTweenAnimations);
		PlayAnimations(_acceptButtonTweenAnimations, "fadein");
		goSkipButton.SetActive(true);

        _acceptButtonClick = acceptButtonClick;
	}

	public void HideAcceptButton ()
	{
		StopAnimations(_acceptButtonTweenAnimations);
		PlayAnimations(_acceptButtonTweenAnimations, "fadeout");
		goSkipButton.SetActive(false);

		_acceptButtonClick = null;
	}
	
	public void OnAcceptedButtonClick ()
	{
		if (_acceptButtonClick != null)
		{
			_acceptButtonClick();
		}
	}

	/// <summary>
	/// The flag is passed inverted: isOn true calls SetSpeedupEnabled(false) and isOn false calls
	/// SetSpeedupEnabled(true).
	/// </summary>
	public void OnSpeedupToggleValueChanged(bool isOn)
	{
		ShowSpeedupButtonGraphics(isOn);
		ActionManager.Instance.SetSpeedupEnabled(!isOn);
	}

	public void StopAnimations(DOTweenAnimation[] DOTweenAnimations)
	{
		// Complete(false) jumps each running tween to its end without firing callbacks, so a
		// following restart begins from a settled state instead of mixing with a half-finished
		// fade.
		foreach (DOTweenAnimation DOTAnim in DOTweenAnimations.Where(x => x.tween != null && x.tween.IsPlaying()))
		{
			DOTAnim.tween.Complete(false);
		}
	}

	private static bool IsProduction()
	{
		return ResourceManager.GetGeneralSettings().environment == GeneralSettings.Environment.Production;
	}

	public void EnableSpeedupToggle()
	{
		// In Production both toggle methods return at once, so the toggle is never shown there.
		if (IsProduction()) return;

		if (_isRewindToggleEnabled) return;

		_isRewindToggleEnabled = true;
		// isOn is set before the handler is attached, so this assignment does not reach
		// OnSpeedupToggleValueChanged from here. RemoveAllListeners leaves exactly one runtime
		// copy of the handler.
		_speedupToggle.isOn = true;
		_speedupToggle.gameObject.SetActive(true);
		ShowSpeedupButtonGraphics(true);
		_speedupToggle.onValueChanged.RemoveAllListeners();
		_speedupToggle.onValueChanged.AddListener(OnSpeedupToggleValueChanged);	
	}
	
	private void DisableSpeedupToggle()
	{
		if (IsProduction()) return;

		if (!_isRewindToggleEnabled) return;
		
		_isRewindToggleEnabled = false;
		HideSpeedupToggle();
		_speedupToggle.onValueChanged.RemoveListener(OnSpeedupToggleValueChanged);
	}
	
	/// <summary>
	/// Deactivates the toggle only if it is still disabled when the fade ends, so re-enabling
	/// during the fade keeps it active.
	/// </summary>
	public void OnSpeedToggleFadeComplete()
	{
		if (!_isRewindToggleEnabled)
		{
			_speedupToggle.gameObject.SetActive(false);
		}
	}

	private void ShowSpeedupButtonGraphics(bool show)
	{
		StopAnimations(_toggleTweenAnimationsAll);
		if (show)
		{
			PlayAnimations(_fastForwardTweeners, "fadein");
			PlayAnimations(_normalSpeedTweeners, "fadeout");
		}
		else
		{
			PlayAnimations(_fastForwardTweeners, "fadeout");
			PlayAnimations(_normalSpeedTweeners, "fadein");
		}
	}

	private void PlayAnimations(DOTweenAnimation[] tweeners, string animationID)
	{
		for (int i = 0; i < tweeners.Length; i++)
		{
			// DORestartById restarts only the tweens with the given id on each component, so the
			// fadein or fadeout id chooses the direction.
			tweeners[i].DORestartById(animationID);
		}
	}

	private void HideSpeedupToggle()
	{
		StopAnimations(_toggleTweenAnimationsAll);

		// Fades out only the graphic that is currently showing: the fast-forward one when isOn,
		// otherwise the normal-speed one.
		if (_speedupToggle.isOn)
		{
			PlayAnimations(_fastForwardTweeners, "fadeout");
		}
		else
		{
			PlayAnimations(_normalSpeedTweeners, "fadeout");
		}
	}

	public void OnSkipButtonClick()
	{
		StopAnimations(_acceptButtonTweenAnimations);
		PlayAnimations(_acceptButtonTweenAnimations, "fadeout");
		goSkipButton.SetActive(false);
		// Unlike accept, skip always advances the ActionManager to its next stage instead of
		// running the stored callback.
		ActionManager.Instance.NextStage();
	}
	
    public void PlayDialogueAnimationForceActive(string dialogueObjectName)
    {
        // If the name cannot be loaded this is null, no cached object matches it, and every
        // existing object is made passive.
        var dialogueObject = GetDialogueGO(dialogueObjectName);

        foreach (var go in _dialogueObjects.Values)
        {
            if (go == dialogueObject)
            {
                go.DoAction(DialogueObjectActionType.MakeActive, null);
            }
            else
            {
                go.DoAction(DialogueObjectActionType.MakePassive, null);

            }
        }
    }
    
	public void PlayDialogueAnimation (string dialogueObjectName, DialogueObjectActionType type, string actionValue)
	{
		var dialogueObject = GetDialogueGO (dialogueObjectName);
		
		if (dialogueObject == null)
		{
			return;
		}
		
		dialogueObject.DoAction (type, actionValue);
	}

	public void ChangeDialogueSprite (string dialogueObjectName, DialogueGameObjectSpriteType spriteType, string spriteName)
	{
		var dialogueObject = GetDialogueGO (dialogueObjectName);
		
		if (dialogueObject == null)
		{
			return;
		}
		
		// A prefab from the DialoguePrefabs resources is tried first, and the dialogue asset of
		// the same name is the fallback.
		var prefab = ResourceManager.GetResource<GameObject>("DialoguePrefabs", spriteName) ?? ResourceManager.GetDialogunAsset<GameObject>(spriteName);
		
		dialogueObject.ChangeCharacterImage (spriteType, prefab);
	}
	
	public bool IsAnimationPlaying (string dialogueObjectName)
	{
		BaseDialogueGameObject dialogueObject;
		
		// Only checks the cache: unlike GetDialogueGO it never loads a missing object, and it
		// returns false for one.
		bool dialogueObjectExists = _dialogueObjects.TryGetValue(dialogueObjectName, out dialogueObject);
		
		return dialogueObjectExists && dialogueObject.IsActionPlaying ();
	}
	
	private void AnimateDialogueText (string dialogueText)
	{
		if (_textTweener != null)
		{
			_textTweener.Kill ();
		}
		
		dialogueTextElement.text = string.Empty;
		
		// Duration scales with length: a 40-character line with dialogueTextAnimDuration 0.05
		// types out over 2 seconds. The previous tween is killed first so two lines never write to
		// the element at once.
		_textTweener = ((TextMeshProUGUI)dialogueTextElement).DOText (dialogueText, dialogueTextAnimDuration * dialogueText.Length);
	}
	
	private void SetNameText (string character, DialogueNamePosition namePosition = DialogueNamePosition.Left)
	{
		// Only one name plate is active at a time; a position other than Left or Right leaves both
		// plates untouched.
		switch (namePosition)
		{
			case DialogueNamePosition.Left:
				characterNameTextElement.text = GetLocalizedCharacterName (character);
				goCharacterNameLeft.SetActive (true);
				goCharacterNameRight.SetActive (false);
			break;
			
			case DialogueNamePosition.Right:
				characterNameRightTextElement.text = GetLocalizedCharacterName (character);
				goCharacterNameLeft.SetActive (false);
				goCharacterNameRight.SetActive (true);
			break;
		}
	}
	
	private string GetLocalizedCharacterName (string character)
	{
		var text = Language.Get(string.Format ("CharacterName.{0}", character), "Dialogues");
		text = TextUtils.ReplaceDialogueTextByUserInput(text);
		return text;
	}
	
	private BaseDialogueGameObject GetDialogueGO (string dialogueObjectName)
	{
		// Short-circuit: CreateDialogueGO runs only when the name is not yet cached, and a failed
		// load makes this return null.
		bool goExists = _dialogueObjects.ContainsKey (dialogueObjectName) || CreateDialogueGO (dialogueObjectName);
		
		return goExists ? _dialogueObjects[dialogueObjectName] : null;
	}
	
	private bool CreateDialogueGO (string dialogueObjectName)
	{
		// Prefabs are loaded from the Resources path DialogueGO/<name>, and the instance must
		// carry a BaseDialogueGameObject component.
		GameObject prefab = Resources.Load<GameObject> ("DialogueGO/" + dialogueObjectName);
		
		if (prefab == null)
		{
			Debug.LogError ("DIALOGUE GAMEOBJECT WITH NAME " + dialogueObjectName + " has not been found");
			
			return false;
		}
		
		var newDialogueGO = Instantiate (prefab).GetComponent<BaseDialogueGameObject> ();
		// worldPositionStays false keeps the prefab's local layout under the root.
		newDialogueGO.transform.SetParent (dialogueObjectsRoot, false);
		
		_dialogueObjects.Add (dialogueObjectName, newDialogueGO);

		SetRootDirty ();

		return true;
	}
	
	private void SetRootDirty ()
	{
		// Turning the root off and on runs OnDisable and OnEnable on it and its children after the
		// new child is added.
		dialogueObjectsRoot.gameObject.SetActive (false);
		dialogueObjectsRoot.gameObject.SetActive (true);
	}
	
	private void HideAllDialogueObjects ()
	{
		foreach (var dialogueObject in _dialogueObjects.Values)
		{
			// Objects are hidden but kept cached, so the next line reuses them; only Close
			// destroys them.
			dialogueObject.DoAction (DialogueObjectActionType.Hide, string.Empty);
		}
	}
	
	private void ClearDialogueObjects ()
	{
		foreach (var dialogueObject in _dialogueObjects.Values)
		{
			Destroy (dialogueObject.gameObject);
		}
		
		_dialogueObjects.Clear ();
	}
}
