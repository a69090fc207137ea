// Imported by Modules/DailyBonus/DailyBonusTicketController.cs, Modules/DailyBonus/DailyBonusTicketScreenController.cs, which use none of its types.
namespace Assets.Scripts.Common.Constants { }
