using UnityEngine;

/// <summary>
/// One named child's pose in a Timeline frame; null leaves that part as it is.
/// </summary>
public class FrameInTransform
{
	public readonly string name;
	public readonly Vector3? position;
	public readonly Vector3? rotation;
	public readonly Vector3? scale;
	public readonly Color? color;

	public FrameInTransform( string name, Vector3? position, Vector3? rotation, Vector3? scale, Color? color )
	{
		this.name = name;
		this.position = position;
		this.rotation = rotation;
		this.scale = scale;
		this.color = color;
	}
}
