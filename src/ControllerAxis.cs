/// <summary>
/// The left stick and the d-pad.
/// </summary>
public enum ControllerAxis { LX, LY, DX, DY }
