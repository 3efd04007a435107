/*
 * ScriptableObject asset that holds a dialogue as an ordered array of stages.
 */
using UnityEngine;

public class Dialogue : ScriptableObject
{
    public DialogueStage[] stages;
}
