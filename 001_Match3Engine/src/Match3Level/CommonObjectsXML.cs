/*
 * Describes two kinds of level data as XmlSerializer-mapped classes: balance tables and field
 * layouts. For balance, LevelsBalance holds groups keyed by type, promoType and abGroup. A lookup
 * first picks the matching group, then the level with the matching id inside it. For fields,
 * LevelData wraps one FieldData. Its grid is a list of Row elements, each a LineData of cells,
 * addressed by row and then column. Goal and mechanic settings are read from named child elements.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using M3Creator;
using UnityEngine;
using Match3Engine;

namespace Match3Level
{
	[Serializable]
	[XmlRoot("root")]
	public class LevelsBalance
	{
		[XmlArray("LevelGroupData"), XmlArrayItem("LevelGroup")]
		public LevelBalanceGroup[] groups;

		/// <summary>
		/// Returns null when no group matches or when the group holds no level with this id.
		/// </summary>
		public LevelBalance GetLevelBalanceByLevelId(string levelId, Match3Type type, string promoType, string abGroup)
		{
			var group = GetGroupByType(type, promoType, abGroup);

			if (group == null)
			{
				return null;
			}

			var result = group.levels.FirstOrDefault(x => x.levelId == levelId);

			return result;
		}

		public LevelBalanceGroup GetGroupByType(Match3Type type, string promoType, string abGroup)
		{
			// Keys compare with ==, so a null promoType or abGroup matches only a group whose
			// attribute was absent from the XML. If several groups match, the first one wins.
			return groups.FirstOrDefault(x => x.type == type && x.promoType == promoType && x.abGroup == abGroup);
		}
	}

	[Serializable]
	public class LevelBalanceGroup
	{
		[XmlAttribute("type")]
		public Match3Type type;

		[XmlAttribute("promoType")]
		public string promoType;

		[XmlAttribute("ab")]
		public string abGroup;

		[XmlArray("LevelData"), XmlArrayItem("level")]
		public LevelBalance[] levels;


		public LevelBalance GetLevelBalanceByLevelId(string levelId)
		{
			for (int i = 0; i < levels.Length; i++)
			{
				if (levelId == levels[i].levelId)
				{
					return levels[i];
				}
			}

			return null;
		}
	}

	[Serializable]
	public class LevelBalance
	{
		[XmlAttribute("capacity")]
		public int capacity;

		[XmlAttribute("file")]
		public string levelId;

		[XmlAttribute("coins")]
		public int coins;

		[XmlAttribute("steps")]
		public int steps;

		[XmlArray("levelRewards"), XmlArrayItem("reward")]
		public List<LevelReward> levelRewards;

		/// <summary>
		/// DefaultValue only changes writing, where a 0 is left out. On reading, a missing
		/// attribute leaves the field at 0 anyway.
		/// </summary>
		[XmlAttribute("levelDate")]
		[DefaultValue(0)]
		public int levelDate;
		
		[XmlAttribute("complexity")]
		[DefaultValue(0)]
		public int complexity;
		
		[XmlAttribute("complexityReward")]
		[DefaultValue(0)]
		public int complexityReward;

		/// <summary>
		/// Having no Xml attribute, this maps to a child element named abGroup, not to the group's
		/// ab attribute.
		/// </summary>
		public string abGroup;
	}

	[Serializable]
	public class LevelReward
	{
		[XmlAttribute("type")]
		public CrossCurrency type;

		[XmlAttribute("value")]
		public int count;
		
		
	}
	
	#region Field_Data
	[Serializable]
	public class LineData
	{
		[XmlElement("Clmn")] public CellData[] cells = new CellData[0];

		public CellData this[int index]
		{
			get { return cells[index]; }
			set { cells[index] = value; }
		}

		public int Count
		{
			get { return cells.Length; }
		}
	}


	[Serializable]
	public class Fruits
	{
		[XmlAttribute("color")] public int num;
		[XmlAttribute("chance")] public int probability;
	}

	[Serializable]
	public class LizardSettings
	{
		[XmlAttribute("birth_delay")] [M3CreatorField] public int bornMovesCount;
		[XmlAttribute("rebirth_delay")] [M3CreatorField] public int rebornMovesCount;
		[XmlAttribute("goal")] [M3CreatorField] public int count = 0;
		[XmlAttribute("max_on_field")] [M3CreatorField] public int maxOnField;
		[XmlAttribute("gPriority")] [M3CreatorField] public int goalPriority;

		/// <summary>
		/// Only a positive goal count is active, so the default 0 turns the lizard goal off.
		/// </summary>
		public bool IsGoalActive()
		{
			return count > 0;
		}
	}
	#endregion

	[Serializable]
	[XmlRoot("root")]
	public class LevelData
	{
		[XmlElement("Level")] public FieldData levelData;
	}
	
	[Serializable]
	public class FieldData
	{
		public string LevelId;
		public int LevelNumber;

		public Match3Type Match3Type;
		
		[XmlElement("Row")] public LineData[] lines;

		[XmlArray("Fruits"), XmlArrayItem("fruit")]
		public Fruits[] fruits;

		[XmlElement("Goal1")] public Goal goal1;

		[XmlElement("Goal2")] public Goal goal2;

		[XmlElement("StarGoal1")] public Goal starGoal1;

		[XmlElement("StarGoal2")] public Goal starGoal2;

		[XmlElement("TurtleGoal")] public Goal turtleGoal;

		[XmlElement("SnailGoal")] public Goal snailGoal;

		[XmlElement("UmbrellaGoal")] public Goal umbrellaGoal;

		[XmlElement("CellphoneGoal")] public Goal cellphoneGoal;

		[XmlElement("FruitsBasketGoal")] public Goal fruitsBasketGoal;

		[XmlElement("Shovel")] public Goal shovel;

		[XmlElement("Jam")] public GoalJam jam;

		[XmlElement("Nuts")] public NutsSettings nuts;
		[XmlElement("LizardSettings")] public LizardSettings lizardSettings;
		[XmlElement("ButterflySettings")] public ButterflySettings butterflySettings;
		[XmlElement("LifebuoySettings")] public LifebuoySettings lifebuoySettings;

		/// <summary>
		/// Width comes from the first row alone and throws when there are no rows. For example, 9
		/// Row elements of 7 Clmn each give width 7 and height 9.
		/// </summary>
		public int width
		{
			get { return lines[0].Count; }
		}

		public int height
		{
			get { return lines.Length; }
		}
		
		/// <summary>
		/// Row comes first: GetCell(2, 5) is the third cell of the sixth Row element.
		/// </summary>
		public CellData GetCell(int x, int y)
		{
			return lines[y].cells[x];
		}
	}
}
