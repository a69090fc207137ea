/*
 * Plain data holders for game configuration. GameConfigData maps int keys to TableConfigData
 * entries. Each entry holds one table's settings, and its derived properties turn stored numbers
 * into real values and formatted strings.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Billiards.Modules.TableConfigs.Service;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.GameConfig
{
	public class GameConfigData
	{
		public Dictionary<int, TableConfigData> TableConfigs;

		public GameConfigData()
		{
			// Created in the constructor, so a new instance never has a null dictionary.
			TableConfigs = new Dictionary<int, TableConfigData>();
		}
	}

	public class TableConfigData
	{
		public int SubType;
		
		public int Prize;
		
		public int Rank;
		
		/// <summary>
		/// Held in seconds; TurnMiliseconds multiplies by 1000 and IsBlitz compares against 15.
		/// </summary>
		public long Turn;
		
		public int Cost;
		
		public int TableTime;
		
		public bool TricksAllowed;
		
		public bool PocketDeclaration;
		public bool ConstantPocketDeclaration;
		public bool ShowRuler;
        public int XpNeeded;
        public int LevelNeeded;
        
        public long TurnMiliseconds
        {
	        // Example: Turn 30 gives 30000.
	        get { return Turn * 1000; }
        }

        public int RealPrize {
            // Stored values are ten times smaller than real ones: Prize 50 gives 500. RealCost
            // scales the same way.
            get { return Prize * 10; }
        }

        public int RealCost {
            get { return Cost * 10; }
        }

        public bool IsBlitz
        {
            // Strictly under 15: a 14-second turn is blitz, a 15-second turn is not.
            get { return Turn < 15; }
        }

        public string FormattedRealPrize()
        {
	        return FormatValue(RealPrize);
        }
        public string FormattedRealCost()
        {
	        return FormatValue(RealCost);
        }
        
        string FormatValue(int value)
        {
	        // "n0" adds the current culture's group separators and drops decimals, e.g. 12500
	        // becomes "12,500" under an English culture.
	        return string.Format("{0:n0}", value);
        }
	}
}
