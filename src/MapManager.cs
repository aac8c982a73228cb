using System.Collections.Generic;

public class Map
{
    /// <summary>
    /// Two: lanes One and Two drive toward the player; No: a crash does not end the run.
    /// </summary>
    public enum Type
    {
        No, One, Two
    }

    public int id;
    public string name;
    public Type type;
}

public class MapManager
{
    public static MapManager Instance = new MapManager();
    public List<Map> maps = GameData.Maps();
    public Map currentMap;

    public MapManager()
    {
        currentMap = maps[0];
    }
}
