// Stand-in for Stan's Assets' EventHandlerFunction (headless; not the real thing).
public delegate void EventHandlerFunction();
