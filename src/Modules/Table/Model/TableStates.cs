namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public enum TableStates
	{
		Move,
		Drag,
		CueAnimation,
		Simulation,
		// the turn's start: the player aims and moves the cue
		START = Move
	}
}
