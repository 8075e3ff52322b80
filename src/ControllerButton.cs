/// <summary>
/// The eight buttons a controller can report, from A through SYS.
/// </summary>
public enum ControllerButton { A, B, X, Y, LB, RB, START, SYS }
