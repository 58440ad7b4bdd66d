/*
 * Checks the game's catalogue data without starting a scene. The test builds a DataContainer by
 * hand, makes it the shared Helpers.DataCont and calls its set-up methods. It then checks the
 * counts and the stats of two guns. Last, it saves one owned gun's level and experience to
 * PlayerPrefs and reads them back into a rebuilt GunDefinition.allMyGuns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CatalogueTests
{
    [Fact]
    public void CatalogueHoldsMapsGunsAndPacksAndGunProgressComesBack()
    {
        Boot.Fresh(-1);
        DataContainer data = new DataContainer();
        Helpers.DataCont = data;
        data.SetInitialMaps();
        data.SetAchivments();
        Assert.Equal(7, data.inApps.Count);
        Assert.Contains(data.allGuns, g => g.NameStatic != null && g.gunLevels.Count > 1);
        Assert.NotEmpty(data.stepLists);
        // The sawn-off shotgun fires at a shotgun's rate with its own damage; the M1 Garand's top upgrade hits hardest.
        GunClass sawnOff = data.allGuns.Single(g => g.NameStatic == "DvocevkaSkracena"), garand = data.allGuns.Single(g => g.NameStatic == "M1Garand");
        Assert.True(sawnOff.Pause < 1 && sawnOff.Damage > 0);
        // The top level is compared only against the level just below it, not against every level.
        garand.SetGunLevel(garand.gunLevels.Count - 2);
        int below = garand.Damage;
        garand.SetGunLevel(garand.gunLevels.Count - 1);
        Assert.True(garand.Damage > below);

        GunClass gun = GunDefinition.allMyGuns.First(g => g.gunLevels.Count > 2);
        gun.Unlocked = true;
        gun.SetGunLevel(2);
        gun.Experience = 17;
        data.SaveGunDataToPlayerPrefs();

        // Clearing the static list makes LoadGunData fill it again, so the asserts below read the
        // reloaded guns and not the objects that were saved.
        GunDefinition.allMyGuns = null;
        data.LoadGunData();
        GunClass back = GunDefinition.allMyGuns.Single(g => g.ID == gun.ID);
        Assert.Equal(2, back.GunLevel);
        Assert.Equal(17, back.Experience);
        Assert.Equal(gun.gunLevels[2].damage, back.Damage);
    }
}
