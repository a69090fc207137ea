/*
 * Maps the not-for-sale and promoted cue statuses to lowercase keys, and every other status to an
 * empty string.
 */
namespace Assets.Scripts.Billiards.Modules.Shop {
	public static class CueStatusTypesHelper {

		public static string GetStatus(this CueStatusTypes type) {
			switch(type) {
				case CueStatusTypes.NOT_FOR_SALE:
					return "notforsale";
				case CueStatusTypes.PROMOTED:
					return "promoted";
			}

			return string.Empty;
		}
	}
}
