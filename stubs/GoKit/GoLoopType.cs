// Stand-in for GoKit's GoLoopType (headless; not the real thing).
public enum GoLoopType
{
    RestartFromBeginning,
    PingPong
}
