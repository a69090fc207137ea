/*
 * Counts how many ascending thresholds xp reaches, stopping at the first one it misses. For
 * example, xp 150 with [0, 100, 200] passes 0 and 100 and stops at 200, giving level 2. An empty
 * list gives level 0.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Helpers
{
    public static class LevelHelper
    {
        public static int CalculateLevel(int xp, List<int> xpRequired)
        {
            int level = 0;
            while (level < xpRequired.Count && xp >= xpRequired[level])
            {
                level++;
            }
            return level;
        }
    }
}
