/*
 * On Update, passes when the default match-3 level is at least _minLevel and below _maxLevel. With
 * 5 and 10, level 5 passes and level 10 fails.
 */
using System;
using GameManager;
using Match3Engine;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
    [Serializable]
    [NodeGroup("Match3")]
    public class Match3LevelRangeConditionNode : ConditionNode
    {
	    [Header("Inclusive level")]
	    public int _minLevel;
	    [Header("Exclusive level")]
	    public int _maxLevel;

	    public override void Update()
	    {
		    var level = Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
		    _state = level >= _minLevel && level < _maxLevel;
	    }
    }
}
