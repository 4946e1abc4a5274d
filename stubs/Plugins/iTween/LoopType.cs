// Stands in for the global LoopType enum that goes with the iTween extension methods.
public enum LoopType
{
	none,
	loop,
	pingPong
}
