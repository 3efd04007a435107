using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BirdMovement))]
public class BirdMovementAI : BaseAnimalAI
{
    public MinMaxValue spiralDelay;
    public MinMaxValue linearTimeOfMovement;
    public MinMaxValue sinusoidTimeOfMovement;

    private BirdMovement _birdMovement;
    private Animator animator;

    private List<float> _randomMovementTypes = new List<float>();

    /// <summary>
    /// Behaviour way of the bird between waypoints 
    /// </summary>
    public List<float> BehaviourMotion { get => _randomMovementTypes; set => _randomMovementTypes = value; }

    private void Start()
    {
        _birdMovement = GetComponent<BirdMovement>();
        animator = GetComponent<Animator>();

        ActivateMovementAI(isAIRunning);
    }

    [ContextMenu("ActivateMovementAI")]
    public void ActivateMovementAI(bool status)
    {
        isAIRunning = status;
        if (isAIRunning)
            StartCoroutine(Move());
    }

    // Controls transitions between waypoints
    private void Update()
    {
        if (!_birdMovement.isMovementFinished)
        {
            float distance = Vector3.Distance(_birdMovement.birdTransform.position, _birdMovement.wayPoints[0].wayPoint);

            // If waypoints more or has count  controlling transitions between waypoints
            if (_birdMovement.wayPoints.Count > 1)
            {
                // If distance < 10f call linear movement for right and smoothness transition (except what waypoint is last)  
                if (distance < 10 && _birdMovement.movementType != AnimalMovementType.Linear)
                {
                    StopAllCoroutines();
                    animator.SetTrigger("Fly");
                    _birdMovement.movementType = AnimalMovementType.Linear;
                }

                // If distance <  4f call spiral movement for right and smoothness transition (except what waypoint is last)  
                else if (distance < 4 && _birdMovement.movementType != AnimalMovementType.Spiral)
                {
                    StopAllCoroutines();
                    StartCoroutine(Move(AnimalMovementType.Spiral));
                    _birdMovement.wayPoints.RemoveAt(0);
                }
            }
            // If distance <  2f movement finish
            else if (distance < 2) MovementFinished();
        }
    }

    /// <summary>
    /// Switches between movement types while AI is running, waiting a random time for each.
    /// </summary>
    private IEnumerator Move(AnimalMovementType movementType = AnimalMovementType.None)
    {
        while (isAIRunning)
        {
            // If type not specified, then take random type of movement
            if (movementType == AnimalMovementType.None)
                movementType = GetRandomBirdMovementType();

            _birdMovement.movementType = movementType;

            // Check behaviour motion type and add for this motion animation and wait time
            switch (movementType)
            {
                case AnimalMovementType.Linear:
                    animator.SetTrigger("Fly");
                    yield return new WaitForSeconds(linearTimeOfMovement.GetRandom());
                    break;

                case AnimalMovementType.Sinusoidal:
                    animator.SetTrigger("Fly");
                    yield return new WaitForSeconds(sinusoidTimeOfMovement.GetRandom());
                    break;

                case AnimalMovementType.Spiral:
                    animator.SetTrigger(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") ? "Fly" : "Glide");
                    _birdMovement.isSpiralMovement = true;
                    yield return new WaitWhile(() => _birdMovement.isSpiralMovement);
                    animator.SetTrigger("Landing");
                    yield return new WaitForSeconds(spiralDelay.GetRandom());
                    break;
            }

            movementType = AnimalMovementType.None;
        }
    }

    /// <summary>
    /// Get random bird type of movement from complete prepared list
    /// </summary>
    private AnimalMovementType GetRandomBirdMovementType()
    {
        var index = Random.Range(0, _randomMovementTypes.Count);

        return (AnimalMovementType)_randomMovementTypes[index];
    }

    protected override void RemoveAnimal()
    {
        // Send this animal to controller to draw trails in RoadMap game mode
        if (MonoSingleton<AnimalsController>.HasInstance)
            MonoSingleton<AnimalsController>.Instance.OnRemoveAnimalFromScene(this);

        // Destroy game object
        Destroy(transform.parent.gameObject);
    }

    /// <summary>
    /// Finish movement and remove bird from scene
    /// </summary>
    private void MovementFinished()
    {
        _birdMovement.isMovementFinished = true;
        _birdMovement.movementType = AnimalMovementType.None;
        StopAllCoroutines();
        RemoveAnimal();
    }
}
