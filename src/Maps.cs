using System;
using System.Collections.Generic;

/// <summary>
/// The maps of this game, in scene order (scene n is mapsForGame[n - 1]).
/// </summary>
[Serializable]
public class Maps
{
    public List<Map> mapsForGame = new List<Map>();

    public List<Map> MapsForGame
    {
        get { return mapsForGame; }
        set { mapsForGame = value; }
    }
}
