// Imported by App/Signals/BonusAnimationSignalVO.cs, which uses none of its types.
namespace Assets.Scripts.Billiards.App.Models.MonetizationLogics { }
