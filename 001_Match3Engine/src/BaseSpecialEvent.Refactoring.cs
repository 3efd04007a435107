using Assets.Scripts.UI.Tutorial;
using UI;
using CielaSpike;
using Match3Engine;
using Facebook.Unity;
using Assets.Scripts.Analytics;
using Assets.CrossPromo.AssetsLoader;
using Assets.CrossPromo.Models;
using Assets.Scripts.Analytics.Models;
using Assets.Scripts.Core;
using Assets.Scripts.ScripObjectData.BaseSpecialEvent;
using Core.Controller.ForcedSeq;
using Match3Engine.AnimationController;
using UI.BottomPanel;
using UI.Win_screen.New_win_screen_with_Photo;
using UnityEngine;
using UI.UITools;
using UnityEngine.UI;
using Core.Manager.Interface;
using ManagerLocator;
using Core.Manager;

public abstract class BaseData
{
    public virtual void Update() { }
    public virtual void Apply() { }
}
