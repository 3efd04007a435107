/*
 * A special piece of the board (a rocket bomb, made by a match of four or more): it takes part in no
 * match of colours; a tap, a blast or the hammer sets it off (DoExplode), though not in the move
 * that made it (_birth). Its blast hits each slot of its explosion map (ProcessSlotDistance: the
 * slot's grass and the element on top of it; a chip that takes the hit counts towards the goals),
 * sets off the bombs it reaches, and its energy goes to the level. Id, Radius and Energy come from
 * the piece that is made.
 */
using Core.InputModule.GameHandlers;
using Match3Engine;
using Match3Engine.Core;
using UnityEngine;

public class Bomb : Chip
{
    /// <summary>
    /// The seconds that a blast takes to reach each step further from the bomb.
    /// </summary>
    public const float EXPLOSION_STEP_DELAY = 0.05f;

    /// <summary>
    /// The id of a rocket bomb (the daily tasks count a bomb of id 28 as a BombRocket).
    /// </summary>
    public const int ROCKET_BOMB_ID = 28;

    public int Radius;
    public int Energy;

    /// <summary>
    /// Whether the chip is moving to its slot.
    /// </summary>
    public bool move;

    protected int _birth = -1;
    protected bool isExplodeAnotherBomb;

    protected override void Awake()
    {
        base.Awake();
        _lockMatch = true;
        _birth = SessionAssistant.HasInstance ? SessionAssistant.Instance.EventCount : -1;
    }

    public override string MechSetName
    {
        get { return Constants.BOMB; }
    }

    public override bool OnMatch()
    {
        return DoMatch();
    }

    public override bool OnExplode()
    {
        return DoExplode();
    }

    public override bool OnClear()
    {
        return DoClear();
    }

    /// <summary>
    /// A tap with nothing selected sets the bomb off: it takes a move, as a swap does.
    /// </summary>
    public override bool OnDefaultClick(Slot selected)
    {
        SessionAssistant session = SessionAssistant.Instance;
        if (selected != null || destroing || !session.CanIWait())
        {
            return true;
        }
        session.MovesCount--;
        session.EventCount++;
        if (DoExplode())
        {
            session.Resolve();
        }
        return false;
    }

    public override void OnPressDown(IHandlerVisitor visitor)
    {
        DoPressDown(visitor);
    }

    public override void OnPressUp(IHandlerVisitor visitor)
    {
        DoPressUp(visitor);
    }

    public override void OnClick(IHandlerVisitor visitor)
    {
        DoClick(visitor);
    }

    protected virtual bool DoMatch()
    {
        return DoExplode();
    }

    protected virtual bool DoExplode()
    {
        if (destroing || _birth == SessionAssistant.Instance.EventCount)
        {
            return false;
        }
        destroing = true;
        DestroyChip();
        return true;
    }

    protected virtual bool DoClear()
    {
        return base.OnClear();
    }

    protected virtual void DoClick(IHandlerVisitor visitor)
    {
        visitor.OnClick(this);
    }

    protected virtual void DoPressDown(IHandlerVisitor visitor)
    {
        visitor.OnPressDown((Chip)this);
    }

    protected virtual void DoPressUp(IHandlerVisitor visitor)
    {
        visitor.OnPressUp((Chip)this);
    }

    /// <summary>
    /// The blast along a line reaches further (a line piece); a plain bomb has none.
    /// </summary>
    public virtual void ChangeLineExplosion(float delay = 0f)
    {
    }

    /// <summary>
    /// The blast reaches one slot of the map: its grass and the element on top of it take the hit.
    /// delay is when it reaches the slot; isBomb tells that a bomb stood there.
    /// </summary>
    protected void ProcessSlotDistance(BoostManager.SlotDistance slotDistance, out float delay, out bool isBomb)
    {
        Slot slot = slotDistance.slot;
        delay = slotDistance.distance * EXPLOSION_STEP_DELAY;
        Chip chip = slot.GetChip();
        isBomb = chip is Bomb && chip != this;
        if (slot == parentSlot)
        {
            return;
        }
        slot.waitChip = true;
        BoostManager.Instance.ExplodeSlot(slot);
    }

    /// <summary>
    /// The piece's blast as it leaves the board.
    /// </summary>
    public virtual void ShowCrushEffect()
    {
    }

    protected override void DestroyChip()
    {
        ShowCrushEffect();
        base.DestroyChip();
    }
}
