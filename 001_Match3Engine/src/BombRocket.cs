/*
 * A bomb chip that, once exploded or cleared, blasts the area around it and launches rocketCount
 * rockets at slots picked from the level's collect tasks. DoExplode and DoClear first build the
 * blast area in CreateExplosionSlots, which marks those slots as taken so rockets aim elsewhere.
 * It then asks GetTargetItems for targets. Crush runs the area destruction as a coroutine, and
 * TrySpamRocket sends one Rocket to each target. Target search remaps the task id in
 * ManualSetTaskId, gathers candidates through AddAvailableTarget and ProcessExceptions, picks them
 * in ProcessPriority and registers them in AddTargetSlot. The static unavailableTargetSlots list
 * is shared by every BombRocket and is emptied only by ResetHighlight.
 */
using System.Collections;
using System.Collections.Generic;
using Core.InputModule.GameHandlers;
using Match3Engine;
using UnityEngine;

public class BombRocket : Bomb
{
    /// <summary>
    /// Number of rockets to launch. It caps targetList in AddTargetSlot; a value of 1 shows the
    /// oneRocket art and any other value shows twoRocket.
    /// </summary>
    public int rocketCount = 1;
    /// <summary>
    /// Slots the rockets will fly to, filled only through AddTargetSlot and never longer than
    /// rocketCount. While it is non-empty, DoExplode and DoClear reuse it instead of searching
    /// again.
    /// </summary>
    private List<Slot> targetList = new List<Slot>();
    /// <summary>
    /// Blast-area slots recorded by CreateExplosionSlots; emptied in ResetHighlight.
    /// </summary>
    private List<Slot> explosionList = new List<Slot>();

    [SerializeField] private GameObject oneRocket;

    [SerializeField] private GameObject twoRocket;
    /// <summary>
    /// Fallback counter for GetTargetItems. At 0, a shortfall allows one retry with another collect
    /// task; after that, missing targets are filled with random slots. Reset in ResetHighlight.
    /// </summary>
    private int _processCount;

    /// <summary>
    /// Slots already claimed as blast area or rocket target by any BombRocket; every target search
    /// skips them.
    /// </summary>
    public static List<Slot> unavailableTargetSlots = new List<Slot>();

    /// <summary>
    /// When not null, these slots are copied into unavailableTargetSlots before the blast area is
    /// built, so rockets never aim at them.
    /// </summary>
    public static List<Slot> fueBlockedSlots;

    public void Initialize(int count)
    {
        rocketCount = count;

        if (rocketCount == 1)
        {
            twoRocket.SetActive(false);
            oneRocket.SetActive(true);
        }
        else
        {
            oneRocket.SetActive(false);
            twoRocket.SetActive(true);
        }
    }

    /// <summary>
    /// Refuses to act while already destroying, or when _birth equals the current EventCount.
    /// destroing is set before any other work, so a re-entrant call returns false.
    /// </summary>
    protected override bool DoExplode()
    {
        if (destroing || _birth == SessionAssistant.Instance.EventCount)
        {
            return false;
        }

        destroing = true;

        if (targetList.Count < 1)
        {
            CreateExplosionSlots(parentSlot.X, parentSlot.Y);
        }

        // StartCoroutine runs Crush up to its first yield right away, so the blast slots are
        // processed before the rockets spawn.
        StartCoroutine(Crush());
        TrySpamRocket();

        return true;
    }

    /// <summary>
    /// Gets the blast map, processes each slot while tracking the largest delay and whether another
    /// bomb was hit, then waits that long before releasing the slots and destroying the chip. The
    /// parent slot is held with waitChip during the wait.
    /// </summary>
    private IEnumerator Crush()
    {
        List<BoostManager.SlotDistance> slotList = new List<BoostManager.SlotDistance>();
        float maxDelay = 0f;

        parentSlot.TryDestroyGrass();
        parentSlot.waitChip = true;

        PlayAnimation("Destroy");
        BoostManager.Instance.GetExplosionMapForBombRocket(parentSlot.x, parentSlot.y, 0, slotList);

        for (int i = 0, count = slotList.Count; i < count; i++)
        {
            float delay = 0;
            bool isBomb = false;
            ProcessSlotDistance(slotList[i], out delay, out isBomb);

            if (delay > maxDelay)
            {
                maxDelay = delay;
            }

            if (!isExplodeAnotherBomb)
            {
                isExplodeAnotherBomb = isBomb;
            }
        }

        // Waits for the slowest slot, e.g. delays of 0.1, 0.3 and 0.2 give a 0.3 s wait, so no
        // slot is released while an explosion is still pending.
        yield return new WaitForSeconds(maxDelay);

        if (Energy > 0)
        {
            SessionAssistant.logic.CollectEnergy(Radius + 1, this);
        }

        // The parent slot may have been destroyed during the wait, so it is checked before use.
        if (parentSlot)
        {
            parentSlot.waitChip = false;
        }

        foreach (var item in slotList)
        {
            item.slot.waitChip = false;
        }

        DestroyChip();
    }

    /// <summary>
    /// Locks each target, takes a Rocket at the bomb's position and sends it there. The sorting
    /// order is raised by the index, so later rockets draw above earlier ones, e.g. base 10 gives
    /// 10 and 11.
    /// </summary>
    private void TrySpamRocket()
    {
        for (int i = 0; i < targetList.Count; i++)
        {
            targetList[i].locked = true;
            Rocket _rocket = ContentAssistant.Instance.GetItem<Rocket>("Rocket", _tr.position);
            _rocket.MoveToSlot(targetList[i]);
            _rocket.artRootComponent.SetOrderLayer(_rocket.artRootComponent.GetOrderLayer() + i);
        }
    }

    /// <summary>
    /// Collects candidates that match the remapped id through a chip ability, a chip id or
    /// collectId, a slot ability, or grass for the GRASS task. It then picks up to rocketCount of
    /// them. On a shortfall, the first pass retries once with another task and later passes fill up
    /// with random slots. Recursive calls append to the same targetList field, which is returned.
    /// </summary>
    private List<Slot> GetTargetItems(int taskId)
    {
        List<Slot> allSlots = FieldAssistant.Instance.allSlots;
        int idCheck = ManualSetTaskId(taskId);
        List<Slot> availList = new List<Slot>();

        for (int i = 0; i < allSlots.Count; i++)
        {
            Slot s = allSlots[i];

            if (s == null)
            {
                continue;
            }

            if (unavailableTargetSlots.Contains(s))
            {
                continue;
            }

            Chip c = s.GetChip();

            if (c)
            {
                if (c.GetFirstAbility() && c.GetFirstAbility().Id == idCheck)
                {
                    AddAvailableTarget(idCheck, ref availList, s);
                }
                else if (c.id == idCheck || c.collectId == idCheck)
                {
                    AddAvailableTarget(idCheck, ref availList, s);
                }
                // Task 47 also accepts chips whose collectId is 40 to 46. The check runs apart
                // from the matches above, and AddAvailableTarget drops duplicates.
                if (taskId == 47 && c.collectId > 39 && c.collectId < 47)
                {
                    AddAvailableTarget(idCheck, ref availList, s);
                }
            }
            else if (s.GetFirstAbility() && s.GetFirstAbility().Id == idCheck)
            {
                AddAvailableTarget(idCheck, ref availList, s);
            }
            if (taskId == (int)SessionAssistant.TaskId.GRASS && s.GetSubstrate<Grass>() &&
                s.GetSubstrate<Grass>().Id == idCheck)
            {
                AddAvailableTarget(idCheck, ref availList, s);
            }
        }

        // Removes destroyed slots, through Unity's bool check, and slots claimed since they were
        // added.
        availList.RemoveAll(x => !x || unavailableTargetSlots.Contains(x));

        if (availList.Count > 0)
        {
            // At most rocketCount picks, e.g. 5 candidates and 2 rockets give 2 rounds.
            // AddTargetSlot still rejects any pick beyond the room left in targetList.
            int count = Mathf.Min(availList.Count, rocketCount);

            for (int i = 0; i < count; i++)
            {
                Slot item;
                ProcessPriority(idCheck, taskId, availList, out item);

                if (item)
                {
                    availList.Remove(item);

                    // The pick was refused because it was taken or the list was full. The id is
                    // derived again, and it may differ, e.g. a random bottle color. Other ids take
                    // the first free slot whose chip matches it; CLEAR_TILE and CAGE take a random
                    // slot.
                    if (!AddTargetSlot(item))
                    {
                        idCheck = ManualSetTaskId(taskId);

                        if (idCheck != (int)SessionAssistant.TaskId.CLEAR_TILE && idCheck != (int)SessionAssistant.TaskId.CAGE)
                        {
                            Slot lockedSlot = allSlots.Find(x => x.GetChip() && (x.GetChip().id == idCheck || x.GetChip().collectId == idCheck) && !unavailableTargetSlots.Contains(x));

                            if (lockedSlot)
                            {
                                AddTargetSlot(lockedSlot);
                            }
                        }
                        else
                        {
                            AddTargetSlot(GetRandomSlot());
                        }
                    }
                }
            }
        }

        if (targetList.Count < rocketCount)
        {
            // _processCount is raised before the recursive call, so the nested call goes to the
            // random-fill branch instead of recursing again.
            if (_processCount == 0)
            {
                List<int> chipList = SessionAssistant.logic.GetNeedCollectList(false);
                _processCount++;

                if (chipList.Count > 1)
                {
                    // The second collect task is used because CreateExplosionSlots already
                    // searched with the first. With only one task, that task is tried again.
                    GetTargetItems(chipList[1]);
                }
                else if (chipList.Count > 0)
                {
                    GetTargetItems(chipList[0]);
                }
            }
            else
            {
                // GetRandomSlot may return null, which AddTargetSlot rejects, so targetList can
                // stay shorter than rocketCount.
                for (int i = targetList.Count; i < rocketCount; i++)
                {
                    AddTargetSlot(GetRandomSlot());
                }
            }
        }

        return targetList;
    }

    /// <summary>
    /// ProcessExceptions may swap the slot for one nearby (CLEAR_TILE), or null it and add slots
    /// straight into the list (CAGE). Its return value is ignored here.
    /// </summary>
    private void AddAvailableTarget(int idCheck, ref List<Slot> list, Slot slot)
    {
        ProcessExceptions(idCheck, ref list, ref slot);

        if (slot != null && !list.Contains(slot) && !unavailableTargetSlots.Contains(slot))
        {
            list.Add(slot);
        }
    }

    /// <summary>
    /// Narrows the candidates by task id and picks one at random, leaving slot null when nothing
    /// qualifies. FRUIT_BOX keeps fruit boxes whose collectId equals collectId, which the caller
    /// fills with the task id. CAGE takes the first entry. FRUIT_TREE prefers Ground with lockPower
    /// 2, then 1. The default case prefers slots with a slot ability, then slots without
    /// LockReplace.
    /// </summary>
    private void ProcessPriority(int id, int collectId, List<Slot> list, out Slot slot)
    {
        slot = null;
        List<Slot> availList = null;

        switch (id)
        {
            case (int)SessionAssistant.TaskId.FRUIT_BOX:
                availList = list.FindAll(x => x.GetChip<Fruitbox>() && x.GetChip<Fruitbox>().collectId == collectId);
                break;

            case (int)SessionAssistant.TaskId.CAGE:
                slot = list[0];
                return;

            case (int)SessionAssistant.TaskId.GRASS:
                // Grass slots with a slot ability come first, then level-2 grass, then any grass.
                // Color-bottle slots are then swapped for one random Berry slot.
                availList = list.FindAll(x => x.GetSubstrate<Grass>() && x.GetFirstSlotAbility(true));

                if (availList == null || availList.Count < 1)
                {
                    availList = list.FindAll(x => x.GetSubstrate<Grass>() && x.GetSubstrate<Grass>().level == 2);

                    if (availList == null || availList.Count < 1)
                    {
                        availList = list.FindAll(x => x.GetSubstrate<Grass>());
                    }

                    if (availList != null && availList.Count > 0)
                    {
                        List<Slot> bottleSlots = availList.FindAll(x => x.GetChip<ColorBottle>());

                        if (bottleSlots != null && bottleSlots.Count > 0)
                        {
                            List<ColorBottle> cBottles = new List<ColorBottle>();

                            for (int i = 0; i < bottleSlots.Count; i++)
                            {
                                cBottles.Add(bottleSlots[i].GetChip<ColorBottle>());
                            }

                            availList.RemoveAll(x => x.GetChip<ColorBottle>());

                            if (cBottles != null && cBottles.Count > 0)
                            {
                                slot = FieldAssistant.Instance.GetRandomSlot((s) =>
                                    {
                                        return s.GetChip<Berry>();
                                    },
                                    s => s.GetChip().id == cBottles[Random.Range(0, cBottles.Count)].TargetColor);

                                availList.Add(slot);
                            }
                        }
                    }
                }
                break;

            case (int)SessionAssistant.TaskId.FRUIT_TREE:
                availList = list.FindAll(x => x.GetChip<Ground>() && x.GetChip<Ground>().lockPower == 2);

                if (availList == null || availList.Count < 1)
                {
                    availList = list.FindAll(x => x.GetChip<Ground>() && x.GetChip<Ground>().lockPower == 1);
                }
                break;

            default:
                if (list.Count > 2)
                {
                    // This mutates the caller's list, so fruit-box slots stay out for the rest of
                    // that GetTargetItems pass.
                    list.RemoveAll(x => x.GetChip<Fruitbox>());
                }

                availList = list.FindAll(x => x.GetFirstSlotAbility(true));

                if (availList == null || availList.Count < 1)
                {
                    availList = list.FindAll(x => !x.LockReplace);
                }

                // Keeps at least two choices when possible, e.g. one preferred slot out of three
                // gets one more partner. availList is a subset of list, so Find here cannot come
                // back empty.
                if (availList != null && availList.Count < 2 && list.Count > 1)
                {
                    availList.Add(list.Find(x => !availList.Contains(x)));
                }
                break;
        }

        if (availList != null && availList.Count > 0)
        {
            slot = availList[Random.Range(0, availList.Count)];
        }
    }

    /// <summary>
    /// Redirects a candidate as the task needs. CLEAR_TILE keeps a slot that has a slot ability.
    /// Otherwise it tries the slot below, or the portal exit when there is none, then both lower
    /// diagonals in random order. It keeps the first one CheckJam accepts, else null. CAGE adds
    /// road slots ahead of untargeted animals. True is returned only on a CLEAR_TILE success.
    /// </summary>
    private bool ProcessExceptions(int id, ref List<Slot> availList, ref Slot slot)
    {
        Slot tmpSlot = slot;

        switch (id)
        {
            case (int)SessionAssistant.TaskId.CLEAR_TILE:

                if (tmpSlot.GetFirstSlotAbility(true))
                {
                    return true;
                }

                slot = tmpSlot.bottomSlot;

                if (!slot && tmpSlot.GetSubstrate<Portal>())
                {
                    slot = tmpSlot.GetSubstrate<Portal>().Connected.slot;
                }

                if (slot && CheckJam(ref availList, ref slot))
                {
                    return true;
                }

                // Gives 0 or 1, since the int max is exclusive, and picks which diagonal is tried
                // first.
                int searchSide = Random.Range(0, 2);

                slot = searchSide <= 0 ? tmpSlot.bottomLeftSlot : tmpSlot.bottomRightSlot;

                if (slot && CheckJam(ref availList, ref slot))
                {
                    return true;
                }

                slot = searchSide <= 0 ? tmpSlot.bottomRightSlot : tmpSlot.bottomLeftSlot;

                if (slot && CheckJam(ref availList, ref slot))
                {
                    return true;
                }

                slot = null;
                break;

            case (int)SessionAssistant.TaskId.CAGE:
                slot = null;
                List<Animal> animals = FieldAssistant.Instance.GetChips<Animal>();
                List<Animal> availAnimals = animals.FindAll(x => !x.isTarget);

                for (int i = 0; i < availAnimals.Count; i++)
                {
                    // The final road entry is never taken as a target.
                    for (int j = 0; j < availAnimals[i].road.Count - 1; j++)
                    {
                        tmpSlot = availAnimals[i].road[j].slot;
                        if (availAnimals[i].road[j].roadId >= availAnimals[i].currentRoadPosId && tmpSlot &&
                            !availList.Contains(tmpSlot) &&
                            !unavailableTargetSlots.Contains(tmpSlot) &&
                            tmpSlot.GetChip())
                        {
                            if (tmpSlot.GetChip<ColorBottle>())
                            {
                                tmpSlot = tmpSlot.GetChip<ColorBottle>().GetSlotForBRocket();
                            }
                            availList.Add(tmpSlot);
                            if (availList.Count == rocketCount)
                            {
                                break;
                            }
                        }
                    }
                }

                break;
        }

        return false;
    }

    /// <summary>
    /// Decides whether a slot below can take a rocket, and may replace it. Water rejects the slot
    /// and nulls it. A color bottle redirects to the bottle's chosen slot. Juice repeats the
    /// CLEAR_TILE search from that slot further down. Any other real chip is accepted; an empty
    /// slot is accepted only with an ability.
    /// </summary>
    private bool CheckJam(ref List<Slot> availList, ref Slot slot)
    {
        if (slot.GetAbility<Water>())
        {
            slot = null;
            return false;
        }

        if (slot.GetChip() && !slot.GetChip<Empty>())
        {
            if (slot.GetChip<ColorBottle>())
            {
                slot = slot.GetChip<ColorBottle>().GetSlotForBRocket();
                return true;
            }

            return !slot.GetChip<Juice>() || ProcessExceptions((int)SessionAssistant.TaskId.CLEAR_TILE, ref availList, ref slot);
        }

        if (slot.GetFirstAbility())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A random Berry slot that has no slot ability and is not yet claimed. It can be null.
    /// </summary>
    private Slot GetRandomSlot()
    {
        return FieldAssistant.Instance.GetRandomSlot((s) => s.GetChip<Berry>(),
            s => !s.GetFirstSlotAbility(true) && !unavailableTargetSlots.Contains(s));
    }

    /// <summary>
    /// Remaps a task id to the id to search for. Ids 0–5 and 10 switch to FRUIT_BOX when no berry
    /// of that id remains but a fruit box exists, e.g. 3 with no id-3 berries. COLLECT_BOTTLE
    /// becomes a random bottle's target color, or 0. SHOVEL becomes 53 when no shovel exists, or
    /// when one shovel exists and targetList already holds a shovel slot.
    /// </summary>
    private int ManualSetTaskId(int taskId)
    {
        List<Berry> berries;

        // && binds tighter than ||, so this reads (0 to 5) or exactly 10.
        if (taskId >= 0 && taskId <= 5 || taskId == 10)
        {
            berries = FieldAssistant.Instance.allBerries.FindAll(x => x.id == taskId);

            if (berries == null || berries.Count == 0)
            {
                List<Chip> fBoxes = FieldAssistant.Instance.allChips.FindAll(x => x.id == (int)SessionAssistant.TaskId.FRUIT_BOX);
                if (fBoxes != null && fBoxes.Count > 0)
                {
                    return (int)SessionAssistant.TaskId.FRUIT_BOX;
                }
            }
        }

        switch (taskId)
        {
            case (int)SessionAssistant.TaskId.COLLECT_BOTTLE:
                List<ColorBottle> cBottles = FieldAssistant.Instance.GetItems<ColorBottle>();

                if (cBottles != null && cBottles.Count > 0)
                {
                    return cBottles[Random.Range(0, cBottles.Count)].TargetColor;
                }
                return 0;

            case (int)SessionAssistant.TaskId.SHOVEL:
                if (FieldAssistant.Instance.GetChips<Shovel>().Count < 1 || targetList.Find(x => x.GetChip<Shovel>() && FieldAssistant.Instance.GetChips<Shovel>().Count == 1))
                {
                    return 53;
                }
                break;
        }

        return taskId;
    }

    public override void ChangeLineExplosion(float delay = 0f)
    {
        // empty
    }

    protected override void DoClick(IHandlerVisitor visitor)
    {
        // The click is forwarded only when the chip is not moving and rests exactly on its slot.
        if (move == false && parentSlot.transform.position == _tr.position)
        {
            visitor.OnClick(this);
        }
    }

    protected override void DoPressDown(IHandlerVisitor visitor)
    {
        // Press down and press up wipe the shared target state, so the next explosion searches
        // again from scratch.
        ResetHighlight();
        visitor.OnPressDown((Chip)this);
    }

    protected override void DoPressUp(IHandlerVisitor visitor)
    {
        ResetHighlight();
        visitor.OnPressUp((Chip)this);
    }

    /// <summary>
    /// Accepts only a live, unclaimed slot while targetList has room. It records the slot in both
    /// lists so no other rocket aims there. It returns false otherwise, including on null.
    /// </summary>
    private bool AddTargetSlot(Slot slot)
    {
        if (slot && !unavailableTargetSlots.Contains(slot) && targetList.Count < rocketCount)
        {
            targetList.Add(slot);
            unavailableTargetSlots.Add(slot);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds the blast map at sX,sY. Free blast slots without an Animal or Juice are claimed, and
    /// so is the bomb's own slot. Targets are then searched with the first collect task. With no
    /// tasks, no rockets launch.
    /// </summary>
    private void CreateExplosionSlots(int sX, int sY)
    {
        List<BoostManager.SlotDistance> explosionSlots = new List<BoostManager.SlotDistance>();
        BoostManager.Instance.GetExplosionMapForBombRocket(sX, sY, 0, explosionSlots);

        if (fueBlockedSlots != null)
        {
            unavailableTargetSlots.AddRange(fueBlockedSlots);
        }

        foreach (var item in explosionSlots)
        {
            if (!unavailableTargetSlots.Contains(item.slot) && !item.slot.GetChip<Animal>() && !item.slot.GetChip<Juice>())
            {
                explosionList.Add(item.slot);
                unavailableTargetSlots.Add(item.slot);
            }
        }

        List<int> tasks = SessionAssistant.logic.GetNeedCollectList(false);

        Slot s = FieldAssistant.Instance.GetSlot(sX, sY);

        if (s && !unavailableTargetSlots.Contains(s))
        {
            unavailableTargetSlots.Add(s);
        }

        if (tasks.Count > 0)
        {
            GetTargetItems(tasks[0]);
        }
    }

    private void ResetHighlight()
    {
        unavailableTargetSlots.Clear();
        explosionList.Clear();
        targetList.Clear();
        _processCount = 0;
    }

    protected override bool DoClear()
    {
        // Unlike DoExplode, this path has no guard on destroing or _birth.
        destroing = true;

        if (targetList.Count < 1)
        {
            CreateExplosionSlots(parentSlot.X, parentSlot.Y);
        }

        StartCoroutine(Crush());
        TrySpamRocket();

        return true;
    }

    protected override bool DoMatch()
    {
        // The match triggers the explosion, but the method always reports false.
        DoExplode();
        return false;
    }

    public override void ShowCrushEffect()
    {
        // The pooled effect spawns at the chip; `as` yields null for any other effect type, and
        // then nothing more happens.
        var particleEffect = PoolManager.Instance.BombRocket_Pool.GetObject().Spawn(null, _tr.position) as SlotsParticleEffect;

        if(particleEffect != null)
        {
            particleEffect.TurnOffChilds(parentSlot);
        }
    }
}
