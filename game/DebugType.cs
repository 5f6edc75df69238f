/// <summary>
/// Message types of DebugDisplay, in the order of its per-type flags.
/// </summary>
public enum DebugType
{
	LOG,
	WARNING,
	ERROR,
	FATAL_ERROR
}
