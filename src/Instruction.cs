/// <summary>
/// What a Timeline frame does besides moving its parts: "sound" plays param, "event" calls param
/// on the Timeline's caller.
/// </summary>
public class Instruction
{
	public readonly string type;
	public readonly string param;

	public Instruction( string type, string param )
	{
		this.type = type;
		this.param = param;
	}
}
