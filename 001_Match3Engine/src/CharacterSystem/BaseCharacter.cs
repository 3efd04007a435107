/*
 * Central component for a scene character. Awake collects its animator controller, movement
 * controller and optional AI, and the component exposes position, rotation and enable state to
 * callers. It manages a set of skin GameObjects: switching skins hides every skin and then shows
 * one. SetCharacterSkin records the chosen id, while the preview variant shows a skin without
 * recording it. TrySetSkin also clears the applied flag on the shop entry of the skin being
 * replaced.
 */
using Assets.Scripts.Core.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CharacterSystem
{
    [RequireComponent(typeof(CharacterAnimatorController), typeof(MovementController))]
    public class BaseCharacter : MonoBehaviour, ICachedCharacter
    {
        public string characterName;
        public Vector3 dialogueOffset;
        public CharacterAnimatorController AnimController;
        public MovementController MovementController;
        public MainCharacterAI CharacterAI;
        /// <summary>
        /// Skins are identified by their GameObject names, and those names are the skin ids used by
        /// every skin method here.
        /// </summary>
        public List<GameObject> Skins;

        public bool removeFromScene;

        [SerializeField]
        private Transform _cameraPoint;
        [SerializeField]
        private bool _ignoreSave;
        [SerializeField]
        private CharacterDialogueType _dialogueType;

        /// <summary>
        /// Cached in Awake; before that, GetPosition returns Vector3.zero and GetTransform returns
        /// null.
        /// </summary>
        private Transform _transform;

        public bool IsDisabledOnScene { get; set; }

        public bool IgnoreSave
        {
            get { return _ignoreSave; }
            set { _ignoreSave = value; }
        }

        public CharacterDialogueType DialogueType
        {
            get { return _dialogueType; }
        }

        /// <summary>
        /// Id of the last skin set through SetCharacterSkin, or of the skin found active at Awake;
        /// previews leave it unchanged.
        /// </summary>
        private string _currentSkinId;


        public List<string> SkinOptions
        {
            get 
            { 
                return Skins.Select(x => x.name).ToList();
            }
        }

        /// <summary>
        /// Falls back to the character's own transform when no dedicated camera point is assigned.
        /// </summary>
        public Transform CameraPoint
        {
            get
            {
                if (_cameraPoint != null)
                {
                    return _cameraPoint;
                }
                return transform;
            }

            set { _cameraPoint = value; }
        }

        protected virtual void Awake()
        {
            if (characterName == "Alice")
            {
                Debug.Log("trunb");
            }


            // The first skin already active in the scene becomes the recorded skin, so
            // GetCurrentCharacterSkin reports it before any skin is set.
            var activeSkin = Skins.FirstOrDefault(x => x.activeSelf);
            if (activeSkin != null)
            {
                _currentSkinId = activeSkin.name;
            }
            // Serialized references take precedence; components are fetched from this GameObject
            // only when the fields are left empty.
            if (AnimController == null)
            {
                AnimController = GetComponent<CharacterAnimatorController>();
            }
            if (MovementController == null)
            {
                MovementController = GetComponent<MovementController>();
            }

            if (CharacterAI == null)
            {
                CharacterAI = GetComponent<MainCharacterAI>();
            }
            _transform = transform;
            tag = "Character";

            // A character with AI has obstacle checks turned off on its movement controller, and
            // gets ChangeSpeed(true) when the AI's FastGoFromCamera is set.
            if (CharacterAI != null)
            {
                this.MovementController.CheckObstacle = false;
                if (CharacterAI.FastGoFromCamera)
                {
                    this.MovementController.ChangeSpeed(true);
                }
            }

         
        }

        public Vector3 GetPosition()
        {
            if (_transform == null)
            {
                return Vector3.zero;
            }

            return _transform.position;
        }

        public Transform GetTransform()
        {
            return _transform;
        }

        public Vector3 GetRotation()
        {
            return transform.eulerAngles;
        }

        public void SetPosition(Vector3 pos)
        {
            _transform.position = pos;
        }

        public void SetRotation(Vector3 rot)
        {
            _transform.rotation = Quaternion.Euler(rot);
        }

        /// <summary>
        /// Without a skin list, the first SkinnedMeshRenderer under the character is used, falling
        /// back to a MeshRenderer; with skins, the first skin that carries a SkinnedMeshRenderer
        /// and is itself active wins, and null comes back when none qualifies.
        /// </summary>
        public Renderer GetActiveSkinMesh()
        {
            if (Skins.Count == 0)
            {
                var r = transform.GetComponentInChildren<SkinnedMeshRenderer>() as Renderer;
                if (r == null)
                {
                    r = transform.GetComponentInChildren<MeshRenderer>();
                }
                return r;
            }
            SkinnedMeshRenderer sr = null;
            for (int i = 0; i < Skins.Count; i++)
            {
                SkinnedMeshRenderer skin = Skins[i].GetComponent<SkinnedMeshRenderer>();
                if (skin != null && skin.gameObject.activeSelf)
                {
                    sr = skin;
                    break;
                }
            }
            return sr;
        }

        /// <summary>
        /// Returns true only when the requested skin differs from the active one and the active
        /// skin has a shop entry whose applied flag gets cleared; SetCharacterSkin is called
        /// whenever CheckCharacterSkin passes, whatever the result. Example: with red active and a
        /// shop entry for red, requesting blue gives true, while requesting red gives false but
        /// reapplies red.
        /// </summary>
        public bool TrySetSkin(string skinId)
        {
            bool result = false;
            if (CheckCharacterSkin(skinId))
            {
                var activeSkin = GetActiveSkinName();
                if (activeSkin != skinId)
                {
                    var shopElement = GameController.Instance.MagicBox.GetShopElementById(activeSkin);
                    if (shopElement != null)
                    {
                        shopElement.skinApplied = false;
                        result = true;
                    }
                }
                SetCharacterSkin(skinId);
            }
            return result;
        }

        /// <summary>
        /// Nothing changes when the id is empty or matches no skin name exactly; null entries are
        /// skipped.
        /// </summary>
        public void SetCharacterSkin(string id)
        {
            if (Skins == null || string.IsNullOrEmpty(id))
            {
                return;
            }

            for (int i = 0; i < Skins.Count; i++)
            {
                if (Skins[i] == null)
                {
                    continue;
                }

                if (Skins[i].name == id)
                {
                    DisableAllSkins();
                    Skins[i].SetActive(true);
                    _currentSkinId = id;
                    return;
                }
            }
        }

        /// <summary>
        /// Uses the same lookup as SetCharacterSkin but leaves the recorded skin id untouched.
        /// </summary>
        public void SetCharacterSkinPreview(string id)
        {
            if (Skins == null || string.IsNullOrEmpty(id))
            {
                return;
            }

            for (int i = 0; i < Skins.Count; i++)
            {
                if (Skins[i] == null)
                {
                    continue;
                }

                if (Skins[i].name == id)
                {
                    DisableAllSkins();
                    Skins[i].SetActive(true);
                    return;
                }
            }
        }

        public string GetCurrentCharacterSkin()
        {
            return !string.IsNullOrEmpty(_currentSkinId) ? _currentSkinId : string.Empty;
        }

        /// <summary>
        /// Matches by substring, so red is accepted when a skin is named red_hat, whereas
        /// SetCharacterSkin needs the exact name.
        /// </summary>
        public bool CheckCharacterSkin(string skinId)
        {
            if (Skins == null || string.IsNullOrEmpty(skinId))
            {
                return false;
            }
            for (int i = 0; i < Skins.Count; i++)
            {
                if (Skins[i].name.Contains(skinId))
                {
                    return true;
                }
            }
            return false;
        }

        private void DisableAllSkins()
        {
            for (int i = 0; i < Skins.Count; i++)
            {
               Skins[i].SetActive(false);
            }
        }

        public virtual void OnBuildingClick(EatState state)
        {

        }

        public string GetCharacterName()
        {
            return characterName;
        }

        public string GetPrefabName()
        {
            return gameObject.name;
        }

        public bool IsIdleEnabled()
        {
            return CharacterAI != null && CharacterAI.IsEnabled;
        }

        public string GetAnimBoolParam()
        {
            return !AnimController ? string.Empty : AnimController.GetCurrentBoolParameter();
        }

        public void Disable()
        {
            gameObject.SetActive(false);
        }

        public void Enable()
        {
            gameObject.SetActive(true);
        }

        public bool IsEnabled()
        {
            return gameObject.activeSelf;
        }

        /// <summary>
        /// Reports the name of the GameObject holding the active renderer; with a skin list this is
        /// the skin id, and without one it may be the name of a child object.
        /// </summary>
        public string GetActiveSkinName()
        {
            Renderer activeSkin = GetActiveSkinMesh();
            return activeSkin != null ? activeSkin.gameObject.name : string.Empty;
        }
    }
}
