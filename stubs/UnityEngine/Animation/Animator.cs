// Stand-in for the Unity engine's Animator and its controller types: the animator keeps its parameters
// and the state it was told to play, and plays nothing. With no controller wired (none is written), it
// has no parameters, and a state's length is that of its controller's clip of the same name, if any.
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private string _state = "";
        internal PlayableGraph graph;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public PlayableGraph playableGraph { get { return graph; } }

        /// <summary>
        /// Always empty here, whereas Unity lists the parameters of the animator's controller.
        /// </summary>
        public AnimatorControllerParameter[] parameters { get { return new AnimatorControllerParameter[0]; } }

        /// <summary>
        /// Only records the name: Unity switches the layer to that state and runs its clip. Here
        /// nothing is evaluated and no StateMachineBehaviour callback is made.
        /// </summary>
        public void Play(string stateName) { _state = stateName ?? ""; }

        public void Rebind()
        {
            _values.Clear();
            _state = "";
        }

        public string GetLayerName(int layerIndex) { return layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex; }

        public void SetTrigger(string name) { _values[name] = true; }

        public void SetBool(string name, bool value) { _values[name] = value; }

        public bool GetBool(string name)
        {
            object v;
            return _values.TryGetValue(name, out v) && v is bool && (bool)v;
        }

        public void SetFloat(string name, float value) { _values[name] = value; }

        public void SetInteger(string name, int value) { _values[name] = value; }

        private AnimationClip StateClip()
        {
            if (runtimeAnimatorController == null) return null;
            foreach (var c in runtimeAnimatorController.animationClips)
                if (c != null && c.name == _state) return c;
            return null;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var clip = StateClip();
            return new AnimatorStateInfo(GetLayerName(layerIndex), _state, clip != null ? clip.length : 0f);
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            var clip = StateClip();
            return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo(clip) };
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string _layer;
        private readonly string _name;

        internal AnimatorStateInfo(string layer, string name, float length)
        {
            _layer = layer;
            _name = name;
            this.length = length;
        }

        public float length { get; }

        public bool IsName(string name)
        {
            return !string.IsNullOrEmpty(_name) && (name == _name || name == _layer + "." + _name);
        }
    }

    public struct AnimatorClipInfo
    {
        internal AnimatorClipInfo(AnimationClip clip) { this.clip = clip; }

        public AnimationClip clip { get; }
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public AnimatorOverrideController(RuntimeAnimatorController controller)
        {
            runtimeAnimatorController = controller;
            if (controller != null) animationClips = controller.animationClips;
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
