/*
 * Holds the ticket slot objects in inspector order; each object's list position becomes its day
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	public class DailyBonusTicketsList : MonoBehaviour
	{
		[SerializeField]
		private List<GameObject> tickets;

		public List<GameObject> Tickets { get { return tickets; } }
	}
}
