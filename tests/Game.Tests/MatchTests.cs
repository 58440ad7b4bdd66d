using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void Probe()
    {
        Boot.Fresh(1);
        Host.Wait(3);
        File.WriteAllLines("/tmp/i7/log.txt", Host.Logs.Concat(Host.Look()));
    }
}
