/*
 * Empty model with only a public parameterless constructor and no state.
 */
namespace Assets.Scripts.Billiards.App.Models
{
    public class UsersListModel
    {
        public UsersListModel(){}
    }
}
