// Imported by Modules/DailyBonus/DailyBonusTimerController.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.App.Sounds { }
