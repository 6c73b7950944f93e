// Stand-in for Stan's Assets' GP_GamesStatusCodes (headless; not the real thing).
public enum GP_GamesStatusCodes
{
    STATUS_OK = 0
}
