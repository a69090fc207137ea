// Imported by Modules/DailyBonus/Models/DailyBonusModel.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.DefsApi { }
