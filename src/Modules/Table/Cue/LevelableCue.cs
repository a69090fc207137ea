/*
 * Shows the cue parts for a level: every listed object is hidden first, then those at indices 0
 * through level are shown, so level 2 shows the first three.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class LevelableCue : MonoBehaviour
    {
        public GameObject[] toActivateForLevel;

        public void SetLevel(int level)
        {
            foreach (var go in toActivateForLevel)
            {
                if (go != null) go.SetActive(false);
            }

            for (int i = 0; i <= level; i++)
            {
                if (toActivateForLevel[i] != null) toActivateForLevel[i].SetActive(true);
            }
        }
    }
}
