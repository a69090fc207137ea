/*
 * Pairs a ball id with a JSON object that holds its x and y position and an on_table value of 1,
 * built once in the constructor.
 */
namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    class TutorialBallDescription
    {
        private bool onTable;

        public TutorialBallDescription(int id, double x, double y)
        {
            this.Id = id;

            var json = new JSON(JSON.Type.OBJECT);
            json.AddField("x", x);
            json.AddField("y", y);
            json.AddField("on_table", 1);

            this.Json = json;
        }

        public int Id { get; set; }

        public JSON Json { get; set; }
    }
}
