/*
 * Keeps the A/B test groups the player is assigned to, filled from a JSON array of entries with
 * test_name and test_group, and answers lookups by test name.
 */
using System.Collections.Generic;
using Gamedesire.Common.Data;

namespace Assets.Scripts.Billiards.App.Analytics.Model
{
    public class ABTestModel
    {
        private Dictionary<string, string> Tests;

        public ABTestModel()
        {
            Tests = new Dictionary<string, string>();
        }

        public void Parse(JSON tests)
        {
            Tests.Clear();
            for (int i = 0; i < tests.Count; i++)
            {
                // Dictionary.Add throws if the array names the same test twice.
                Tests.Add(tests[i]["test_name"].str, tests[i]["test_group"].str);
            }
        }

        public string GetGroup(string test)
        {
            if (Tests.ContainsKey(test))
            {
                return Tests[test];
            }
            return string.Empty;
        }
    }
}
