/*
 * Plays the piggy-bank reward animation that follows a match-3 win: coins fly along a path, the
 * reward label multiplies and flies off, and the bank balance counts up on the character. Init
 * caches the event parts and the starting layout, and OpenWindow computes the balance before this
 * reward. When this window opens it subscribes to the Alice window's state. When that window
 * reports Open, one shared DOTween sequence is built from three steps and played. CloseWindow and
 * OnDestroy finish or kill the recorded tweens, and CloseWindow also restores the layout for the
 * next showing.
 */
using DG.Tweening;
using Match3Engine;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UIPiggyBankMatch3Part : UIEventWindow
{
    [SerializeField]
    protected TMP_Text coinsBalanceText = default;
    [SerializeField]
    protected RectTransform coinsBalanceContainer = default;
    [SerializeField]
    protected TMP_Text coisnRewardText = default;

    [SerializeField]
    protected FlyPath flyPath;
    [SerializeField]
    protected RectTransform coinsPrefab;
    [SerializeField]
    protected int maxFlyCoinsCount = 10;
    [SerializeField]
    protected float coinFlyDuration = 1.0f;
    [SerializeField]
    protected float coinDelayDuration = 0.1f;
    [SerializeField]
    protected RectTransform root;

    const string ALICE_ANIMATION_NAME = "safe_action";
    const string ALICE_ANIMATION_IDLE_NAME = "safe_idle";
    
    /// <summary>
    /// Balance before this reward, computed in OpenWindow and shown again when the window closes.
    /// </summary>
    protected int startCoins;
    protected int coinsReward;
    /// <summary>
    /// Copied from the active IAP part during Init, so a later change to that part's value is not
    /// seen here.
    /// </summary>
    protected int multipler;


    /// <summary>
    /// Tweens started by the three animation steps, kept so that closing or destroying the window
    /// can force them to finish.
    /// </summary>
    protected List<Tweener> tweeners = new List<Tweener>();
    protected Sequence sequence;

    protected PiggyBankEventItem m_PiggyBankEventItem;
    protected PiggyBankMatch3TaskLogic m_Match3Part;
    protected PiggyBankBuyIapEventPart m_PiggyBankPart;

    Vector3 startMultiplerPosition;
    Vector3 startBalancePosition;

    /// <summary>
    /// Original parent of the balance container; DoCoinsInfo moves the container onto a character
    /// bone and CloseWindow puts it back.
    /// </summary>
    Transform firstParent;

    /// <summary>
    /// Alice window whose state this instance is currently listening to, so the handler can be
    /// removed on close or destroy.
    /// </summary>
    UIMatch3AliceWindow subscribedAliceWindow;

    private void UnsubscribeAliceWindow()
    {
        if (subscribedAliceWindow != null)
            subscribedAliceWindow.OnCurrentWindowState -= OnParentWindowStateChange;
        subscribedAliceWindow = null;
    }

    public override void Init(SpecialEventItem eventItem)
    {
        base.Init(eventItem);

        m_PiggyBankEventItem = (PiggyBankEventItem)eventItem;
        // Only the IAP part whose IsActive is true supplies the multiplier.
        m_PiggyBankPart = m_PiggyBankEventItem.GetPart<PiggyBankBuyIapEventPart>(x => x.IsActive);
        multipler = m_PiggyBankPart.Multipler;
        m_Match3Part = eventItem.GetPart<PiggyBankMatch3TaskLogic>();

        OnCurrentWindowState += OnChangeWindowState;

        firstParent = coinsBalanceContainer.parent;

        // These starting positions are restored by CloseWindow after the fly-away tweens have
        // moved the objects.
        startMultiplerPosition = coisnRewardText.transform.localPosition;
        startBalancePosition = coinsBalanceContainer.localPosition;
    }

    private void OnDestroy()
    {
        for (int i = 0; i < tweeners.Count; i++)
        {
            Tweener tweener = tweeners[i];
            // Tweens whose target is already gone are skipped; Complete(true) jumps the rest to
            // their end and runs their callbacks, so flying coins get hidden.
            if (tweener != null && tweener.target != null)
                tweener.Complete(true);
        }
        tweeners.Clear();

        if (sequence != null)
        {
            // Kill(false) stops the sequence without completing it.
            sequence.Kill(false);
            sequence = null;
        }

        ParentWindow.OnWindowOpen -= OpenWindow;
        ParentWindow.OnWindowClosed -= CloseWindow;
        OnCurrentWindowState -= OnChangeWindowState;
        UnsubscribeAliceWindow();

    }

    public override void OpenWindow()
    {
        // No animation is set up when the event isn't running, has ended, or the bank is already
        // full.
        if (!m_PiggyBankEventItem.IsAvailable() || !m_PiggyBankEventItem.IsStarted() || m_PiggyBankEventItem.IsFull || m_PiggyBankEventItem.IsEventEnd())
            return;

        UIMatch3AliceWindow aliceWindow = UIMainController.Instance.GetWindow<UIMatch3AliceWindow>("Match3Alice");
        // The window only opens while the Alice window is in its happy state.
        if (!aliceWindow.Happy)
        {
            return;
        }

        base.OpenWindow();

        coinsReward = m_Match3Part.CoinsReward;
        // Example: Balance 130, CoinsReward 10 and multiplier 3 give startCoins 100; DoCoinsInfo
        // then counts from 100 up to 130.
        startCoins = m_PiggyBankEventItem.Balance - coinsReward * multipler;

    }

    protected virtual void OnChangeWindowState(UIBaseWindow.WindowState state)
    {
        if (state == UIBaseWindow.WindowState.Open)
        {
            UIMatch3AliceWindow aliceWindow = UIMainController.Instance.GetWindow<UIMatch3AliceWindow>("Match3Alice");

            bool visible = aliceWindow.EventVisible;
            // The Alice window is hidden and reshown with the safe animations; its next Open
            // state, handled by OnParentWindowStateChange, starts the coin animation.
            aliceWindow.HideWindowImmediately();
            aliceWindow.ShowAlice(ALICE_ANIMATION_NAME, ALICE_ANIMATION_IDLE_NAME, visible);
            // Removing the handler before adding it keeps it from being registered twice if this
            // window opens again.
            aliceWindow.OnCurrentWindowState -= OnParentWindowStateChange;
            aliceWindow.OnCurrentWindowState += OnParentWindowStateChange;
            subscribedAliceWindow = aliceWindow;
        }
    }

    void OnParentWindowStateChange(UIBaseWindow.WindowState state)
    {
        if (state == UIBaseWindow.WindowState.Open)
        {
            UIMatch3AliceWindow aliceWindow = UIMainController.Instance.GetWindow<UIMatch3AliceWindow>("Match3Alice");

            // The shared sequence must exist before the three steps run, because each one adds to
            // it; DoCoinsInfo appends, so it runs after the first two, which start together.
            sequence = DOTween.Sequence();
            DoCollectCoins();
            DoMultipler();
            DoCoinsInfo();

            sequence.Play();

            // Unsubscribing after the first Open makes the animation play once per showing.
            aliceWindow.OnCurrentWindowState -= OnParentWindowStateChange;
            subscribedAliceWindow = null;
        }
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
        UnsubscribeAliceWindow();

        for (int i = 0; i < tweeners.Count; i++)
        {
            Tweener tweener = tweeners[i];
            if(tweener != null && tweener.target != null)
                tweener.Complete(true);
        }
        tweeners.Clear();

        if(sequence != null)
        {
            sequence.Kill(false);
            sequence = null;
        }

        // Destroys the fly-coin instances that DoCollectCoins created under root.
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);

            Destroy(child.gameObject);
        }

        // Moves the balance container back from the character bone and leaves it at scale zero
        // until the next animation.
        coinsBalanceContainer.SetParent(firstParent);

        coinsBalanceContainer.localPosition = startBalancePosition;
        coinsBalanceContainer.localScale = Vector3.zero;

        coinsBalanceText.text = (startCoins).ToString();

        coisnRewardText.transform.localPosition = startMultiplerPosition;
        coisnRewardText.transform.localScale = Vector3.zero;
        // Resets the reward label, for example "x3" for multiplier 3, which DoMultipler later
        // tweens to the product.
        coisnRewardText.text = $"x{multipler}";
    }

    protected virtual void DoMultipler()
    {
        Sequence multiplerSequence = DOTween.Sequence();
        // The scale-up is joined first and the text change is appended after it; the move and the
        // shrink to zero are joined alongside the text change. With reward 10 and multiplier 3 the
        // text becomes "30".
        Tweener multiplerScaleTween = coisnRewardText.transform.DOScale(1.5f, 0.5f);
        Tweener tweenMultipler = DOTween.To(() => coisnRewardText.text, x => coisnRewardText.text = x, (coinsReward * multipler).ToString(), 0.5f);

        Vector3[] paths = flyPath.GetPath();
        // The move goes from the label's current world position straight to the last point of the
        // fly path, using only two points.
        Tweener tweenMoveMulipler = coisnRewardText.transform.DOPath(new Vector3[] { coisnRewardText.transform.position, paths[paths.Length - 1] }, 0.5f, PathType.CatmullRom).SetDelay(0.5f);
        Tweener scaleTween = coisnRewardText.transform.DOScale(0f, 0.5f).SetDelay(0.5f);

        tweeners.Add(multiplerScaleTween);
        tweeners.Add(tweenMultipler);
        tweeners.Add(tweenMoveMulipler);
        tweeners.Add(scaleTween);

        multiplerSequence.Join(multiplerScaleTween);
        multiplerSequence.Append(tweenMultipler);
        multiplerSequence.Join(tweenMoveMulipler);
        multiplerSequence.Join(scaleTween);

        sequence.Join(multiplerSequence);
    }

    protected virtual void DoCoinsInfo()
    {
        Tweener scaleTween = coinsBalanceContainer.DOScale(1.0f, 0.5f);
        Tweener hideTween = coinsBalanceContainer.DOScale(0f, 0.5f).SetDelay(3f);

        int coins = startCoins;
        // Once the counted value reaches MaxBalance, the label shows the localized full text
        // instead of a number.
        int maxCoins = m_PiggyBankEventItem.MaxBalance;
        Tweener counter = DOTween.To(() => coins, (x) => {
            coins = x;
            coinsBalanceText.text = coins < maxCoins ? $"{coins}" : Language.Get("PiggyBankEvent.IsFull", "Common");
        }, startCoins + coinsReward * multipler, 1.0f);

        UIMatch3AliceWindow window = UIMainController.Instance.GetWindow<UIMatch3AliceWindow>("Match3Alice");
        // Parenting the container to the first child of the character's spine transform makes the
        // balance move with the character.
        Transform parentBone =
                window._characterSpine.transform.GetChild(0);

        coinsBalanceContainer.SetParent(parentBone);

        tweeners.Add(scaleTween);
        tweeners.Add(counter);
        tweeners.Add(hideTween);


        // Appended after the coin and multiplier steps; the counter runs alongside the scale-up,
        // and the hide is appended after both.
        sequence.Append(scaleTween);
        sequence.Join(counter);
        sequence.Append(hideTween);
    }

    protected virtual void DoCollectCoins()
    {
        // GetPath returns a new array, so replacing its first point does not alter the configured
        // path.
        Vector3[] paths = flyPath.GetPath();

        UILevelCompleteWindow window = UIMainController.Instance.GetWindow<UILevelCompleteWindow>("LevelComplete");
        // Coins start at the level-complete window's coin point instead of at the first path
        // transform.
        paths[0] = window.CoinPoint.position;

        // This local sequence shadows the field and is joined into the field at the end.
        Sequence sequence = DOTween.Sequence();
        for (int i = 0; i < maxFlyCoinsCount; i++)
        {
            RectTransform flyObject = Instantiate(coinsPrefab, root);
            flyObject.position = paths[0];
            // Each coin stays hidden until its tween starts; it then becomes visible with a sound
            // and hides again on completion.
            flyObject.gameObject.SetActive(false);
            Tweener tween = flyObject.DOPath(paths, coinFlyDuration, PathType.CatmullRom);

            // The delays stagger the coins: with the defaults, 10 coins get delays of 0, 0.1, and
            // so on up to 0.9 seconds.
            tween.SetDelay(coinDelayDuration * i);
            tween.OnStart(() => {
                flyObject.gameObject.SetActive(true);
                AudioAssistant.Instance.Shot("CoinsAdd");
            });
            tween.OnComplete(() => {
                flyObject.gameObject.SetActive(false);
            });

            sequence.Join(tween);
            tweeners.Add(tween);
        }

        this.sequence.Join(sequence);
    }
}
