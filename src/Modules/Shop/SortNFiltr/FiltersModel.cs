using System;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Shop.SortNFiltr
{
	// The cue shop filters that are switched on; all of them at first.
	public class FiltersModel
	{
		private readonly HashSet<FilterType> filters = new HashSet<FilterType>((FilterType[])Enum.GetValues(typeof(FilterType)));

		public bool Contains(FilterType filter)
		{
			return filters.Contains(filter);
		}

		public void Remove(FilterType filter)
		{
			filters.Remove(filter);
		}
	}
}
