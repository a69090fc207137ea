// Imported by Modules/Rankings/Services/RankingPositionView.cs, Modules/Rankings/View/GlobalRankingPositionView.cs, which use none of its types.
namespace Assets.Scripts.Billiards.App.Data { }
