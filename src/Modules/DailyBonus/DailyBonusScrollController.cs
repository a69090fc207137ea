/*
 * Empty component with no fields or behaviour of its own.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	public class DailyBonusScrollController : MonoBehaviour
	{
	}
}
