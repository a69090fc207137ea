/*
 * Builds the JSON table description used by tutorial layouts: a ball_count field plus a balls
 * array in which every ball is marked under_table unless a specific description replaces it.
 */
namespace Assets.Scripts.Billiards.Modules.Tutorial
{
	internal class TutorialTableDescription
	{
		private readonly int ballsCount;
		private readonly TutorialBallDescription[] ballDescriptions;

		private JSON descriptionJson;

		public TutorialTableDescription(int ballsCount, params TutorialBallDescription[] specificBallDescriptions)
		{
			this.ballsCount = ballsCount;

			descriptionJson = new JSON(JSON.Type.OBJECT);
			descriptionJson.AddField("ball_count", this.ballsCount);

			var ballsField = new JSON(JSON.Type.ARRAY);

			var emptyBall = new JSON(JSON.Type.OBJECT);
			emptyBall.AddField("under_table", 1);

			for (var i = 0; i < this.ballsCount; i++)
			{
				ballsField.Add(emptyBall);
			}

			//fill specific balls
			foreach (var specificBall in specificBallDescriptions)
			{
				// Ids index the array, so each must be below ballsCount. For count 3 and id 1, the
				// array becomes under_table, specific, under_table. If an id repeats, the last
				// description wins.
				ballsField[specificBall.Id] = specificBall.Json;
			}

			descriptionJson.AddField("balls", ballsField);
		}

		public override string ToString()
		{
			return descriptionJson.ToString();
		}
	}
}
