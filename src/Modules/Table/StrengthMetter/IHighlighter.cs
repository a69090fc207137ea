/*
 * Empty internal marker interface with no members, visible only inside its own assembly.
 */
namespace Assets.Scripts.Billiards.Modules.Table.StrengthMetter
{
	interface IHighlighter
	{
	}
}
