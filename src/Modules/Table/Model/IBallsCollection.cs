/*
 * Empty marker interface: it declares no members, so implementing it requires nothing.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public interface IBallsCollection
	{
	}
}
