/*
 * Holds string identifiers for the active table cloth, frame, print and set.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
	public class ActiveTableItems
	{
		public ActiveTableItems(){}
		public string Cloth { get; set; }
        public string Frame { get; set; }
        public string Print { get; set; }
        public string Set { get; set; }
	}
}
