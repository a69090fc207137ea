/*
 * Holds an inspector-set pocket identifier; the default is −1.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PocketDeclaration
{
	class PocketID : StrangeBehaviour {
		public int Id = -1;
	}
}
