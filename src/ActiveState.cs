/// <summary>
/// The states that PuppetMaster and Puppet run their work in. Generic work runs in every state.
/// </summary>
public enum ActiveState
{
	Play,
	Pause,
	Interface,
	Generic
}
