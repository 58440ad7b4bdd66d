using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class EnemiesTests
{
    [Fact]
    public void Scratch()
    {
        Boot.Fresh(-1);
        Host.Start(0);
        var c = (Characters)Resources.Load("charactersData");
        Assert.Equal(6, c.allCharactersAvailable.Count);
        Assert.Equal(MyAiBehaviour.Bear, c.allMonsters.Last().myBehaviour);
        Assert.Equal(MyAiBehaviour.SurvivalPlayer, c.allCharacters[4].mySurvivalBehaviour);
        Assert.Equal(MyAiBehaviour.AnimationController, c.allCharacters[4].myBehaviour);
        Assert.Equal(240, c.allCharacters[4].MaxVitalityPoints);
        System.Console.WriteLine(string.Join("\n", Host.Logs));
    }
}
