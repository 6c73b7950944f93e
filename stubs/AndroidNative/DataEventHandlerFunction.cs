// Stand-in for Stan's Assets' DataEventHandlerFunction (headless; not the real thing).
public delegate void DataEventHandlerFunction(CEvent e);
