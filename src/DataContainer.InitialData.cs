/*
 * Fills a DataContainer with its fixed game catalog in one call to SetInitialMaps, building
 * everything from literals: a GameTypes record, 75 maps, six achievement-type names, 85 weapons
 * with ten level rows each, seven purchase items, three collectable supplements and two GUI effect
 * lists. Four fields are replaced with new objects here (gameType, globalAchivements,
 * guiAnimations, guiParticles). Five others only receive Add calls (allMapsEver, achTypes,
 * allGuns, inApps, collectableSuplemetsList), so they must already exist and would grow on a
 * repeat call. SetAchivments runs after the achievement types are registered and before any weapon
 * is built.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Container for object that are neccassery to work
/// </summary>
public partial class DataContainer : ScriptableObject{
    /// <summary>
    /// Set all initial data 
    /// </summary>
    public void SetInitialMaps() {
        gameType = new GameTypes();
        // Fields are assigned one by one after the parameterless constructor, so whatever defaults
        // GameTypes gives them are overwritten by these literals on every call.
        gameType.Id = 0;
        gameType.Name = "Fear";
        gameType.BundleID = "org.quaderio.fear";
        gameType.KeystorePassword = string.Empty;
        gameType.KeystoreAlias = string.Empty; ;
        // Resources.Load looks the asset up by path under a Resources folder and returns null when
        // nothing is found there. The as-cast also yields null when the asset exists but is not a
        // Texture2D. Either way BackgroundBack ends up null with no exception at this point, so
        // code that draws it must tolerate a missing texture.
        gameType.BackgroundBack = Resources.Load("pozadinskaSlikaNezamagljena") as Texture2D;
        // The first argument runs 0 to 74 in array order, so allLevels[i] carries i in that
        // position. Every row passes 20 as its second argument and 2 as its thirteenth. Each row
        // gives a display name, a Table path, four Achivements image paths each followed by a
        // Locked variant, an audio path, a mapSize and a mapEnvironment. Only row 27 uses the
        // ambient_main audio path; the rest share active_Scene. Some table keys differ from
        // display names: row 36 uses WinterParkNight, row 50 SantasNew, row 69 Savana, and rows 71
        // to 74 use keys ending in DV.
        Map[] allLevels = new Map[] {
            new Map(0, 20, "China", "Table/China", "Achivements/PlayChina", "Achivements/PlayChinaLocked", "Achivements/RevealedChina", "Achivements/RevealedChinaLocked", "Achivements/SecretChina", "Achivements/SecretChinaLocked", "Achivements/WinChina", "Achivements/WinChinaLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Traditional),
            new Map(1, 20, "Western", "Table/Western", "Achivements/PlayWestern", "Achivements/PlayWesternLocked", "Achivements/RevealedWestern", "Achivements/RevealedWesternLocked", "Achivements/SecretWestern", "Achivements/SecretWesternLocked", "Achivements/WinWestern", "Achivements/WinWesternLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Rural),
            new Map(2, 20, "Subway", "Table/Subway", "Achivements/PlaySubway", "Achivements/PlaySubwayLocked", "Achivements/RevealedSubway", "Achivements/RevealedSubwayLocked", "Achivements/SecretSubway", "Achivements/SecretSubwayLocked", "Achivements/WinSubway", "Achivements/WinSubwayLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Urban),
            new Map(3, 20, "Garage", "Table/Garage", "Achivements/PlayGarage", "Achivements/PlayGarageLocked", "Achivements/RevealedGarage", "Achivements/RevealedGarageLocked", "Achivements/SecretGarage", "Achivements/SecretGarageLocked", "Achivements/WinGarage", "Achivements/WinGarageLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Urban),
            new Map(4, 20, "Abandoned Town", "Table/AbandonedTown", "Achivements/PlayAbandonedTown", "Achivements/PlayAbandonedTownLocked", "Achivements/RevealedAbandonedTown", "Achivements/RevealedAbandonedTownLocked", "Achivements/SecretAbandonedTown", "Achivements/SecretAbandonedTownLocked", "Achivements/WinAbandonedTown", "Achivements/WinAbandonedTownLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Large, mapEnvironment.Urban),
            new Map(5, 20, "Mansion", "Table/Mansion", "Achivements/PlayMansion", "Achivements/PlayMansionLocked", "Achivements/RevealedMansion", "Achivements/RevealedMansionLocked", "Achivements/SecretMansion", "Achivements/SecretMansionLocked", "Achivements/WinMansion", "Achivements/WinMansionLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Urban),
            new Map(6, 20, "Arabia", "Table/Arabia", "Achivements/PlayArabia", "Achivements/PlayArabiaLocked", "Achivements/RevealedArabia", "Achivements/RevealedArabiaLocked", "Achivements/SecretArabia", "Achivements/SecretArabiaLocked", "Achivements/WinArabia", "Achivements/WinArabiaLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Medieval),
            new Map(7, 20, "Winter Park", "Table/WinterPark", "Achivements/PlayWinterPark", "Achivements/PlayWinterParkLocked", "Achivements/RevealedWinterPark", "Achivements/RevealedWinterParkLocked", "Achivements/SecretWinterPark", "Achivements/SecretWinterParkLocked", "Achivements/WinWinterPark", "Achivements/WinWinterParkLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Snow),
            new Map(8, 20, "Evox", "Table/Evox", "Achivements/PlayEvox", "Achivements/PlayEvoxLocked", "Achivements/RevealedEvox", "Achivements/RevealedEvoxLocked", "Achivements/SecretEvox", "Achivements/SecretEvoxLocked", "Achivements/WinEvox", "Achivements/WinEvoxLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Nature),
            new Map(9, 20, "Schoolyard", "Table/Schoolyard", "Achivements/PlaySchoolyard", "Achivements/PlaySchoolyardLocked", "Achivements/RevealedSchoolyard", "Achivements/RevealedSchoolyardLocked", "Achivements/SecretSchoolyard", "Achivements/SecretSchoolyardLocked", "Achivements/WinSchoolyard", "Achivements/WinSchoolyardLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Urban),
            new Map(10, 20, "Santa's Workshop", "Table/SantasWorkshop", "Achivements/PlaySantasWorkshop", "Achivements/PlaySantasWorkshopLocked", "Achivements/RevealedSantasWorkshop", "Achivements/RevealedSantasWorkshopLocked", "Achivements/SecretSantasWorkshop", "Achivements/SecretSantasWorkshopLocked", "Achivements/WinSantasWorkshop", "Achivements/WinSantasWorkshopLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Fantasy),
            new Map(11, 20, "Luna Park", "Table/LunaPark", "Achivements/PlayLunaPark", "Achivements/PlayLunaParkLocked", "Achivements/RevealedLunaPark", "Achivements/RevealedLunaParkLocked", "Achivements/SecretLunaPark", "Achivements/SecretLunaParkLocked", "Achivements/WinLunaPark", "Achivements/WinLunaParkLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Fantasy),
            new Map(12, 20, "Candy Village", "Table/CandyVillage", "Achivements/PlayCandyVillage", "Achivements/PlayCandyVillageLocked", "Achivements/RevealedCandyVillage", "Achivements/RevealedCandyVillageLocked", "Achivements/SecretCandyVillage", "Achivements/SecretCandyVillageLocked", "Achivements/WinCandyVillage", "Achivements/WinCandyVillageLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Fantasy),
            new Map(13, 20, "Scary House", "Table/ScaryHouse", "Achivements/PlayScaryHouse", "Achivements/PlayScaryHouseLocked", "Achivements/RevealedScaryHouse", "Achivements/RevealedScaryHouseLocked", "Achivements/SecretScaryHouse", "Achivements/SecretScaryHouseLocked", "Achivements/WinScaryHouse", "Achivements/WinScaryHouseLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Rural),
            new Map(14, 20, "Cemetery", "Table/Cemetery", "Achivements/PlayCemetery", "Achivements/PlayCemeteryLocked", "Achivements/RevealedCemetery", "Achivements/RevealedCemeteryLocked", "Achivements/SecretCemetery", "Achivements/SecretCemeteryLocked", "Achivements/WinCemetery", "Achivements/WinCemeteryLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Rural),
            new Map(15, 20, "ZooPark", "Table/ZooPark", "Achivements/PlayZooPark", "Achivements/PlayZooParkLocked", "Achivements/RevealedZooPark", "Achivements/RevealedZooParkLocked", "Achivements/SecretZooPark", "Achivements/SecretZooParkLocked", "Achivements/WinZooPark", "Achivements/WinZooParkLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Nature),
            new Map(16, 20, "Deserted Village", "Table/DesertedVillage", "Achivements/PlayDesertedVillage", "Achivements/PlayDesertedVillageLocked", "Achivements/RevealedDesertedVillage", "Achivements/RevealedDesertedVillageLocked", "Achivements/SecretDesertedVillage", "Achivements/SecretDesertedVillageLocked", "Achivements/WinDesertedVillage", "Achivements/WinDesertedVillageLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Rural),
            new Map(17, 20, "Catacombes", "Table/Catacombes", "Achivements/PlayCatacombes", "Achivements/PlayCatacombesLocked", "Achivements/RevealedCatacombes", "Achivements/RevealedCatacombesLocked", "Achivements/SecretCatacombes", "Achivements/SecretCatacombesLocked", "Achivements/WinCatacombes", "Achivements/WinCatacombesLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Dungeon),
            new Map(18, 20, "Cathedral", "Table/Cathedral", "Achivements/PlayCathedral", "Achivements/PlayCathedralLocked", "Achivements/RevealedCathedral", "Achivements/RevealedCathedralLocked", "Achivements/SecretCathedral", "Achivements/SecretCathedralLocked", "Achivements/WinCathedral", "Achivements/WinCathedralLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Dungeon),
            new Map(19, 20, "Military School", "Table/MilitarySchool", "Achivements/PlayMilitarySchool", "Achivements/PlayMilitarySchoolLocked", "Achivements/RevealedMilitarySchool", "Achivements/RevealedMilitarySchoolLocked", "Achivements/SecretMilitarySchool", "Achivements/SecretMilitarySchoolLocked", "Achivements/WinMilitarySchool", "Achivements/WinMilitarySchoolLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Dungeon),
            new Map(20, 20, "Mars", "Table/Mars", "Achivements/PlayMars", "Achivements/PlayMarsLocked", "Achivements/RevealedMars", "Achivements/RevealedMarsLocked", "Achivements/SecretMars", "Achivements/SecretMarsLocked", "Achivements/WinMars", "Achivements/WinMarsLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Large, mapEnvironment.Scifi),
            new Map(21, 20, "SF Village", "Table/SFVillage", "Achivements/PlaySFVillage", "Achivements/PlaySFVillageLocked", "Achivements/RevealedSFVillage", "Achivements/RevealedSFVillageLocked", "Achivements/SecretSFVillage", "Achivements/SecretSFVillageLocked", "Achivements/WinSFVillage", "Achivements/WinSFVillageLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Scifi),
            new Map(22, 20, "SF Ship", "Table/SFShip", "Achivements/PlaySFShip", "Achivements/PlaySFShipLocked", "Achivements/RevealedSFShip", "Achivements/RevealedSFShipLocked", "Achivements/SecretSFShip", "Achivements/SecretSFShipLocked", "Achivements/WinSFShip", "Achivements/WinSFShipLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Scifi),
            new Map(23, 20, "Ghost City", "Table/GhostCity", "Achivements/PlayGhostCity", "Achivements/PlayGhostCityLocked", "Achivements/RevealedGhostCity", "Achivements/RevealedGhostCityLocked", "Achivements/SecretGhostCity", "Achivements/SecretGhostCityLocked", "Achivements/WinGhostCity", "Achivements/WinGhostCityLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Large, mapEnvironment.Postapocalyptic),
            new Map(24, 20, "Water Republic", "Table/WaterRepublic", "Achivements/PlayWaterRepublic", "Achivements/PlayWaterRepublicLocked", "Achivements/RevealedWaterRepublic", "Achivements/RevealedWaterRepublicLocked", "Achivements/SecretWaterRepublic", "Achivements/SecretWaterRepublicLocked", "Achivements/WinWaterRepublic", "Achivements/WinWaterRepublicLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.ExtraLarge, mapEnvironment.Postapocalyptic),
            new Map(25, 20, "Battle Over Gas", "Table/BattleOverGas", "Achivements/PlayBattleOverGas", "Achivements/PlayBattleOverGasLocked", "Achivements/RevealedBattleOverGas", "Achivements/RevealedBattleOverGasLocked", "Achivements/SecretBattleOverGas", "Achivements/SecretBattleOverGasLocked", "Achivements/WinBattleOverGas", "Achivements/WinBattleOverGasLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Postapocalyptic),
            new Map(26, 20, "Orm Cubetania", "Table/OrmCubetania", "Achivements/PlayOrmCubetania", "Achivements/PlayOrmCubetaniaLocked", "Achivements/RevealedOrmCubetania", "Achivements/RevealedOrmCubetaniaLocked", "Achivements/SecretOrmCubetania", "Achivements/SecretOrmCubetaniaLocked", "Achivements/WinOrmCubetania", "Achivements/WinOrmCubetaniaLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Large, mapEnvironment.Nature),
            new Map(27, 20, "Dino World Two Rivers", "Table/DinoWorldTwoRivers", "Achivements/PlayDinoWorldTwoRivers", "Achivements/PlayDinoWorldTwoRiversLocked", "Achivements/RevealedDinoWorldTwoRivers", "Achivements/RevealedDinoWorldTwoRiversLocked", "Achivements/SecretDinoWorldTwoRivers", "Achivements/SecretDinoWorldTwoRiversLocked", "Achivements/WinDinoWorldTwoRivers", "Achivements/WinDinoWorldTwoRiversLocked", 2, "Audio/AudioMaps/Nature/ambient_main", mapSize.ExtraLarge, mapEnvironment.Nature),
            new Map(28, 20, "Dino World Archipelago", "Table/DinoWorldArchipelago", "Achivements/PlayDinoWorldArchipelago", "Achivements/PlayDinoWorldArchipelagoLocked", "Achivements/RevealedDinoWorldArchipelago", "Achivements/RevealedDinoWorldArchipelagoLocked", "Achivements/SecretDinoWorldArchipelago", "Achivements/SecretDinoWorldArchipelagoLocked", "Achivements/WinDinoWorldArchipelago", "Achivements/WinDinoWorldArchipelagoLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.ExtraLarge, mapEnvironment.Nature),
            new Map(29, 20, "SF Catacombs", "Table/SFCatacombs", "Achivements/PlaySFCatacombs", "Achivements/PlaySFCatacombsLocked", "Achivements/RevealedSFCatacombs", "Achivements/RevealedSFCatacombsLocked", "Achivements/SecretSFCatacombs", "Achivements/SecretSFCatacombsLocked", "Achivements/WinSFCatacombs", "Achivements/WinSFCatacombsLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Scifi),
            new Map(30, 20, "SF LunaPark", "Table/SFLunaPark", "Achivements/PlaySFLunaPark", "Achivements/PlaySFLunaParkLocked", "Achivements/RevealedSFLunaPark", "Achivements/RevealedSFLunaParkLocked", "Achivements/SecretSFLunaPark", "Achivements/SecretSFLunaParkLocked", "Achivements/WinSFLunaPark", "Achivements/WinSFLunaParkLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Scifi),
            new Map(31, 20, "Desert Temple", "Table/DesertTemple", "Achivements/PlayDesertTemple", "Achivements/PlayDesertTempleLocked", "Achivements/RevealedDesertTemple", "Achivements/RevealedDesertTempleLocked", "Achivements/SecretDesertTemple", "Achivements/SecretDesertTempleLocked", "Achivements/WinDesertTemple", "Achivements/WinDesertTempleLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Traditional),
            new Map(32, 20, "Frozen Park", "Table/FrozenPark", "Achivements/PlayFrozenPark", "Achivements/PlayFrozenParkLocked", "Achivements/RevealedFrozenPark", "Achivements/RevealedFrozenParkLocked", "Achivements/SecretFrozenPark", "Achivements/SecretFrozenParkLocked", "Achivements/WinFrozenPark", "Achivements/WinFrozenParkLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Snow),
            new Map(33, 20, "Green Park", "Table/GreenPark", "Achivements/PlayGreenPark", "Achivements/PlayGreenParkLocked", "Achivements/RevealedGreenPark", "Achivements/RevealedGreenParkLocked", "Achivements/SecretGreenPark", "Achivements/SecretGreenParkLocked", "Achivements/WinGreenPark", "Achivements/WinGreenParkLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Nature),
            new Map(34, 20, "Japanese Temple", "Table/JapaneseTemple", "Achivements/PlayJapaneseTemple", "Achivements/PlayJapaneseTempleLocked", "Achivements/RevealedJapaneseTemple", "Achivements/RevealedJapaneseTempleLocked", "Achivements/SecretJapaneseTemple", "Achivements/SecretJapaneseTempleLocked", "Achivements/WinJapaneseTemple", "Achivements/WinJapaneseTempleLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Traditional),
            new Map(35, 20, "SF Temple", "Table/SFTemple", "Achivements/PlaySFTemple", "Achivements/PlaySFTempleLocked", "Achivements/RevealedSFTemple", "Achivements/RevealedSFTempleLocked", "Achivements/SecretSFTemple", "Achivements/SecretSFTempleLocked", "Achivements/WinSFTemple", "Achivements/WinSFTempleLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Scifi),
            new Map(36, 20, "Winter Night", "Table/WinterParkNight", "Achivements/PlayWinterParkNight", "Achivements/PlayWinterParkNightLocked", "Achivements/RevealedWinterParkNight", "Achivements/RevealedWinterParkNightLocked", "Achivements/SecretWinterParkNight", "Achivements/SecretWinterParkNightLocked", "Achivements/WinWinterParkNight", "Achivements/WinWinterParkNightLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Snow),
            new Map(37, 20, "Burned Village", "Table/BurnedVillage", "Achivements/PlayBurnedVillage", "Achivements/PlayBurnedVillageLocked", "Achivements/RevealedBurnedVillage", "Achivements/RevealedBurnedVillageLocked", "Achivements/SecretBurnedVillage", "Achivements/SecretBurnedVillagetLocked", "Achivements/WinBurnedVillage", "Achivements/WinBurnedVillageLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Rural),
            new Map(38, 20, "Castle Black", "Table/CastleBlack", "Achivements/PlayCastleBlack", "Achivements/PlayCastleBlackLocked", "Achivements/RevealedCastleBlack", "Achivements/RevealedCastleBlackLocked", "Achivements/SecretCastleBlack", "Achivements/SecretCastleBlackLocked", "Achivements/WinCastleBlack", "Achivements/WinCastleBlackLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Medieval),
            new Map(39, 20, "Castle White", "Table/CastleWhite", "Achivements/PlayCastleWhite", "Achivements/PlayCastleWhiteLocked", "Achivements/RevealedCastleWhite", "Achivements/RevealedCastleWhiteLocked", "Achivements/SecretCastleWhite", "Achivements/SecretCastleWhiteLocked", "Achivements/WinCastleWhite", "Achivements/WinCastleWhiteLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Medieval),
            new Map(40, 20, "Enchanted Village", "Table/EnchantedVillage", "Achivements/PlayEnchantedVillage", "Achivements/PlayEnchantedVillageLocked", "Achivements/RevealedEnchantedVillage", "Achivements/RevealedEnchantedVillageLocked", "Achivements/SecretEnchantedVillage", "Achivements/SecretEnchantedVillageLocked", "Achivements/WinEnchantedVillage", "Achivements/WinEnchantedVillageLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Rural),
            new Map(41, 20, "SF Evox", "Table/SFEvox", "Achivements/PlaySFEvox", "Achivements/PlaySFEvoxLocked", "Achivements/RevealedSFEvox", "Achivements/RevealedSFEvoxLocked", "Achivements/SecretSFEvox", "Achivements/SecretSFEvoxLocked", "Achivements/WinSFEvox", "Achivements/WinSFEvoxLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Scifi),
            new Map(42, 20, "SF Metro", "Table/SFMetro", "Achivements/PlaySFMetro", "Achivements/PlaySFMetroLocked", "Achivements/RevealedSFMetro", "Achivements/RevealedSFMetroLocked", "Achivements/SecretSFMetro", "Achivements/SecretSFMetroLocked", "Achivements/WinSFMetro", "Achivements/WinSFMetroLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Scifi),
            new Map(43, 20, "Cathedral Porta", "Table/CathedralPorta", "Achivements/PlayCathedralPorta", "Achivements/PlayCathedralPortaLocked", "Achivements/RevealedCathedralPorta", "Achivements/RevealedCathedralPortaLocked", "Achivements/SecretCathedralPorta", "Achivements/SecretCathedralPortaLocked", "Achivements/WinCathedralPorta", "Achivements/WinCathedralPortaLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Dungeon),
            new Map(44, 20, "Sin City School", "Table/SinCitySchool", "Achivements/PlaySinCitySchool", "Achivements/PlaySinCitySchoolLocked", "Achivements/RevealedSinCitySchool", "Achivements/RevealedSinCitySchoolLocked", "Achivements/SecretSinCitySchool", "Achivements/SecretSinCitySchoolLocked", "Achivements/WinSinCitySchool", "Achivements/WinSinCitySchoolLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Dungeon),
            new Map(45, 20, "Desert Castle", "Table/DesertCastle", "Achivements/PlayDesertCastle", "Achivements/PlayDesertCastleLocked", "Achivements/RevealedDesertCastle", "Achivements/RevealedDesertCastleLocked", "Achivements/SecretDesertCastle", "Achivements/SecretDesertCastleLocked", "Achivements/WinDesertCastle", "Achivements/WinDesertCastleLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Medieval),
            new Map(46, 20, "Princess Castle", "Table/PrincessCastle", "Achivements/PlayPrincessCastle", "Achivements/PlayPrincessCastleLocked", "Achivements/RevealedPrincessCastle", "Achivements/RevealedPrincessCastleLocked", "Achivements/SecretPrincessCastle", "Achivements/SecretPrincessCastleLocked", "Achivements/WinPrincessCastle", "Achivements/WinPrincessCastleLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Fantasy),
            new Map(47, 20, "Sin City Cemetery", "Table/SinCityCemetery", "Achivements/PlaySinCityCemetery", "Achivements/PlaySinCityCemeteryLocked", "Achivements/RevealedSinCityCemetery", "Achivements/RevealedSinCityCemeteryLocked", "Achivements/SecretSinCityCemetery", "Achivements/SecretSinCityCemeteryLocked", "Achivements/WinSinCityCemetery", "Achivements/WinSinCityCemeteryLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Rural),
            new Map(48, 20, "Sin City Village", "Table/SinCityVillage", "Achivements/PlaySinCityVillage", "Achivements/PlaySinCityVillageLocked", "Achivements/RevealedSinCityVillage", "Achivements/RevealedSinCityVillageLocked", "Achivements/SecretSinCityVillage", "Achivements/SecretSinCityVillageLocked", "Achivements/WinSinCityVillage", "Achivements/WinSinCityVillageLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Rural),
            new Map(49, 20, "Doctor's Western", "Table/DoctorsWestern", "Achivements/PlayDoctorsWestern", "Achivements/PlayDoctorsWesternLocked", "Achivements/RevealedDoctorsWestern", "Achivements/RevealedDoctorsWesternLocked", "Achivements/SecretDoctorsWestern", "Achivements/SecretDoctorsWesternLocked", "Achivements/WinDoctorsWestern", "Achivements/WinDoctorsWesternLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Rural),
            new Map(50, 20, "Santa's Place", "Table/SantasNew", "Achivements/PlaySantasNew", "Achivements/PlaySantasNewLocked", "Achivements/RevealedSantasNew", "Achivements/RevealedSantasNewLocked", "Achivements/SecretSantasNew", "Achivements/SecretSantasNewLocked", "Achivements/WinSantasNew", "Achivements/WinSantasNewLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Fantasy),
            new Map(51, 20, "Winter Zoo", "Table/ZooWinter", "Achivements/PlayZooWinter", "Achivements/PlayZooWinterLocked", "Achivements/RevealedZooWinter", "Achivements/RevealedZooWinterLocked", "Achivements/SecretZooWinter", "Achivements/SecretZooWinterLocked", "Achivements/WinZooWinter", "Achivements/WinZooWinterLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Snow),
            new Map(52, 20, "Frozen Orm", "Table/FrozenOrm", "Achivements/PlayFrozenOrm", "Achivements/PlayFrozenOrmLocked", "Achivements/RevealedFrozenOrm", "Achivements/RevealedFrozenOrmLocked", "Achivements/SecretFrozenOrm", "Achivements/SecretFrozenOrmLocked", "Achivements/WinFrozenOrm", "Achivements/WinFrozenOrmLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Large, mapEnvironment.Snow),
            new Map(53, 20, "Mars Fantasy", "Table/MarsFantasy", "Achivements/PlayMarsFantasy", "Achivements/PlayMarsFantasyLocked", "Achivements/RevealedMarsFantasy", "Achivements/RevealedMarsFantasyLocked", "Achivements/SecretMarsFantasy", "Achivements/SecretMarsFantasyLocked", "Achivements/WinMarsFantasy", "Achivements/WinMarsFantasyLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Large, mapEnvironment.Snow),
            new Map(54, 20, "Dino World Valley", "Table/DinoWorldValley", "Achivements/PlayDinoWorldValley", "Achivements/PlayDinoWorldValleyLocked", "Achivements/RevealedDinoWorldValley", "Achivements/RevealedDinoWorldValleyLocked", "Achivements/SecretDinoWorldValley", "Achivements/SecretDinoWorldValleyLocked", "Achivements/WinDinoWorldValley", "Achivements/WinDinoWorldValleyLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.ExtraLarge, mapEnvironment.Nature),
            new Map(55, 20, "Space Town", "Table/SpaceTown", "Achivements/PlaySpaceTown", "Achivements/PlaySpaceTownLocked", "Achivements/RevealedSpaceTown", "Achivements/RevealedSpaceTownLocked", "Achivements/SecretSpaceTown", "Achivements/SecretSpaceTownLocked", "Achivements/WinSpaceTown", "Achivements/WinSpaceTownLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Large, mapEnvironment.Urban),
            new Map(56, 20, "Dino Frozen Lake", "Table/DinoFrozenLake", "Achivements/PlayDinoFrozenLake", "Achivements/PlayDinoFrozenLakeLocked", "Achivements/RevealedDinoFrozenLake", "Achivements/RevealedDinoFrozenLakeLocked", "Achivements/SecretDinoFrozenLake", "Achivements/SecretDinoFrozenLakeLocked", "Achivements/WinDinoFrozenLake", "Achivements/WinDinoFrozenLakeLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.ExtraLarge, mapEnvironment.Snow),
            new Map(57, 20, "Dino Lake", "Table/DinoLake", "Achivements/PlayDinoLake", "Achivements/PlayDinoLakeLocked", "Achivements/RevealedDinoLake", "Achivements/RevealedDinoLakeLocked", "Achivements/SecretDinoLake", "Achivements/SecretDinoLakeLocked", "Achivements/WinDinoLake", "Achivements/WinDinoLakeLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.ExtraLarge, mapEnvironment.Nature),
            new Map(58, 20, "Two Rivers Frozen", "Table/TwoRiversFrozen", "Achivements/PlayTwoRiversFrozen", "Achivements/PlayTwoRiversFrozenLocked", "Achivements/RevealedTwoRiversFrozen", "Achivements/RevealedTwoRiversFrozenLocked", "Achivements/SecretTwoRiversFrozen", "Achivements/SecretTwoRiversFrozenLocked", "Achivements/WinTwoRiversFrozen", "Achivements/WinTwoRiversFrozenLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.ExtraLarge, mapEnvironment.Snow),
            new Map(59, 20, "Water Valley", "Table/WaterValley", "Achivements/PlayWaterValley", "Achivements/PlayWaterValleyLocked", "Achivements/RevealedWaterValley", "Achivements/RevealedWaterValleyLocked", "Achivements/SecretWaterValley", "Achivements/SecretWaterValleyLocked", "Achivements/WinWaterValley", "Achivements/WinWaterValleyLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.ExtraLarge, mapEnvironment.Rural),
            new Map(60, 20, "Sector 18", "Table/AnakinSkywalkerObiWanKenobi", "Achivements/PlayAnakinSkywalkerObiWanKenobi", "Achivements/PlayAnakinSkywalkerObiWanKenobiLocked", "Achivements/RevealedAnakinSkywalkerObiWanKenobi", "Achivements/RevealedAnakinSkywalkerObiWanKenobiLocked", "Achivements/SecretAnakinSkywalkerObiWanKenobi", "Achivements/SecretAnakinSkywalkerObiWanKenobiLocked", "Achivements/WinAnakinSkywalkerObiWanKenobi", "Achivements/WinAnakinSkywalkerObiWanKenobiLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Scifi),
            new Map(61, 20, "Twin Saber", "Table/LukeSkywalkerDarthVader", "Achivements/PlayLukeSkywalkerDarthVader", "Achivements/PlayLukeSkywalkerDarthVaderLocked", "Achivements/RevealedLukeSkywalkerDarthVader", "Achivements/RevealedLukeSkywalkerDarthVaderLocked", "Achivements/SecretLukeSkywalkerDarthVader", "Achivements/SecretLukeSkywalkerDarthVaderLocked", "Achivements/WinLukeSkywalkerDarthVader", "Achivements/WinLukeSkywalkerDarthVaderLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Scifi),
            new Map(62, 20, "Obi Wan Qui Gon Gin Darth Maul", "Table/ObiWanQuiGonGinnDarthMaul", "Achivements/PlayObiWanQuiGonGinnDarthMaul", "Achivements/PlayObiWanQuiGonGinnDarthMaulLocked", "Achivements/RevealedObiWanQuiGonGinnDarthMaul", "Achivements/RevealedObiWanQuiGonGinnDarthMaulLocked", "Achivements/SecretObiWanQuiGonGinnDarthMaul", "Achivements/SecretObiWanQuiGonGinnDarthMaulLocked", "Achivements/WinObiWanQuiGonGinnDarthMaul", "Achivements/WinObiWanQuiGonGinnDarthMaulLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Scifi),
            new Map(63, 20, "Yoda Palpatine", "Table/YodaPalpatine", "Achivements/PlayYodaPalpatine", "Achivements/PlayYodaPalpatineLocked", "Achivements/RevealedYodaPalpatine", "Achivements/RevealedYodaPalpatineLocked", "Achivements/SecretYodaPalpatine", "Achivements/SecretYodaPalpatineLocked", "Achivements/WinYodaPalpatine", "Achivements/WinYodaPalpatineLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Scifi),
            new Map(64, 20, "Hacienda", "Table/Hacienda", "Achivements/PlayHacienda", "Achivements/PlayHaciendaLocked", "Achivements/RevealedHacienda", "Achivements/RevealedHaciendaLocked", "Achivements/SecretHacienda", "Achivements/SecretHaciendaLocked", "Achivements/WinHacienda", "Achivements/WinHaciendaLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Rural),
            new Map(65, 20, "SF Candy Village", "Table/SFCandyVillage", "Achivements/PlaySFCandyVillage", "Achivements/PlaySFCandyVillageLocked", "Achivements/RevealedSFCandyVillage", "Achivements/RevealedSFCandyVillageLocked", "Achivements/SecretSFCandyVillage", "Achivements/SecretSFCandyVillageLocked", "Achivements/WinSFCandyVillage", "Achivements/WinSFCandyVillageLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Fantasy),
            new Map(66, 20, "Jango Fett Obi Wan Kenobi", "Table/JangoFettObiWanKenobi", "Achivements/PlayJangoFettObiWanKenobi", "Achivements/PlayJangoFettObiWanKenobiLocked", "Achivements/RevealedJangoFettObiWanKenobi", "Achivements/RevealedJangoFettObiWanKenobiLocked", "Achivements/SecretJangoFettObiWanKenobi", "Achivements/SecretJangoFettObiWanKenobiLocked", "Achivements/WinJangoFettObiWanKenobi", "Achivements/WinJangoFettObiWanKenobiLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.ExtraLarge, mapEnvironment.Scifi),
            new Map(67, 20, "Desert Jail", "Table/DesertJail", "Achivements/PlayDesertJail", "Achivements/PlayDesertJailLocked", "Achivements/RevealedDesertJail", "Achivements/RevealedDesertJailLocked", "Achivements/SecretDesertJail", "Achivements/SecretDesertJailLocked", "Achivements/WinDesertJail", "Achivements/WinDesertJailLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.ExtraLarge, mapEnvironment.Rural),
            new Map(68, 20, "Jail Yard", "Table/JailYard", "Achivements/PlayJailYard", "Achivements/PlayJailYardLocked", "Achivements/RevealedJailYard", "Achivements/RevealedJailYardLocked", "Achivements/SecretJailYard", "Achivements/SecretJailYardLocked", "Achivements/WinJailYard", "Achivements/WinJailYardLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Urban),
            new Map(69, 20, "Savannah", "Table/Savana", "Achivements/PlaySavana", "Achivements/PlaySavanaLocked", "Achivements/RevealedSavana", "Achivements/RevealedSavanaLocked", "Achivements/SecretSavana", "Achivements/SecretSavanaLocked", "Achivements/WinSavana", "Achivements/WinSavanaLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Urban),
            new Map(70, 20, "Forest", "Table/Forest", "Achivements/PlayForest", "Achivements/PlayForestLocked", "Achivements/RevealedForest", "Achivements/RevealedForestLocked", "Achivements/SecretForest", "Achivements/SecretForestLocked", "Achivements/WinForest", "Achivements/WinForestLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Urban),
            new Map(71, 20, "Jura Rivers", "Table/TwoRiversDV", "Achivements/PlayJuraRivers", "Achivements/PlayJuraRiversLocked", "Achivements/RevealedJuraRivers", "Achivements/RevealedJuraRiversLocked", "Achivements/SecretJuraRivers", "Achivements/SecretJuraRiversLocked", "Achivements/WinJuraRivers", "Achivements/WinJuraRiversLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.ExtraLarge, mapEnvironment.Nature),
            new Map(72, 20, "Jura Valley", "Table/DinoValleyDV", "Achivements/PlayJuraValley", "Achivements/PlayJuraValleyLocked", "Achivements/RevealedJuraValley", "Achivements/RevealedJuraValleyLocked", "Achivements/SecretJuraValley", "Achivements/SecretJuraValleyLocked", "Achivements/WinJuraValley", "Achivements/WinJuraValleyLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.ExtraLarge, mapEnvironment.Nature),
            new Map(73, 20, "SF Mansion", "Table/SFMansionDV", "Achivements/PlaySFMansion", "Achivements/PlaySFMansionLocked", "Achivements/RevealedSFMansion", "Achivements/RevealedSFMansionLocked", "Achivements/SecretSFMansion", "Achivements/SecretSFMansionLocked", "Achivements/WinSFMansion", "Achivements/WinSFMansionLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Small, mapEnvironment.Urban),
            new Map(74, 20, "SF Schoolyard", "Table/SFSchoolyardDV", "Achivements/PlaySFSchoolyard", "Achivements/PlaySFSchoolyardLocked", "Achivements/RevealedSFSchoolyard", "Achivements/RevealedSFSchoolyardLocked", "Achivements/SecretSFSchoolyard", "Achivements/SecretSFSchoolyardLocked", "Achivements/WinSFSchoolyard", "Achivements/WinSFSchoolyardLocked", 2, "Audio/AudioMaps/Nature/active_Scene", mapSize.Medium, mapEnvironment.Urban)
        };
        // A fresh, empty dictionary replaces whatever globalAchivements held before, so
        // achievements stored by an earlier call are discarded. Anything that fills it must run
        // after this line, and SetAchivments is called further down once achTypes is populated.
        globalAchivements = new Dictionary<Achivements.AchievementType, Dictionary<int, Achievement>>();

        // Walks allLevels by index, so maps missing from allMapsEver are appended in the order 0
        // to 74. Maps already present keep their earlier positions, which means list position
        // equals the first Map argument only when allMapsEver starts out empty.
        for (int i = 0; i < allLevels.Length; i++) {
            // Contains compares with whatever equality Map defines. Under default reference
            // equality only the same object matches, and allLevels holds newly constructed objects
            // on every call. In that case the guard never matches maps left by a previous call,
            // and a second call appends all 75 again.
            if (!allMapsEver.Contains(allLevels[i]))
                allMapsEver.Add(allLevels[i]);
        }
        // Six key and name pairs are registered with keys 0 to 5. achTypes is neither cleared nor
        // recreated in this method. If it is a Dictionary, Add throws ArgumentException for a key
        // that is already present, so calling SetInitialMaps twice on the same container would
        // stop here unless achTypes is emptied first.
        achTypes.Add(0, "guns");
        achTypes.Add(1, "gamePlayed");
        achTypes.Add(2, "gameWin");
        achTypes.Add(3, "killedBots");
        achTypes.Add(4, "killedPlayers");
        // The stored text is used exactly as written, so any lookup by name has to match it
        // character for character, including case.
        achTypes.Add(5, "playedOwerTime");
        // At this point all six achTypes entries, the new empty globalAchivements and the maps in
        // allMapsEver exist. No weapon, purchase item or supplement from this call has been added
        // yet, so SetAchivments cannot see this call's allGuns, inApps or collectableSuplemetsList
        // entries.
        SetAchivments();

        // Every weapon below follows one sequence: construct a GunClass from 22 literal arguments,
        // add ten level rows whose first argument counts 1 to 10, assign Description, then append
        // to allGuns. Every constructor call in this method passes 0 in the sixth and fourteenth
        // positions and false and 20 as its last two arguments. Only the other numbers and strings
        // change from weapon to weapon.
        GunClass fist = new GunClass(0, "Fist", "Fist", 10, true, 0, 10, 1, 1, 1, 1, 0.3f, 10, 0, "Fist desc","Weapons/Fist","Guns/Fist", "Achivements/Fist", "Achivements/FistLocked", "Audio/muzika/Fist", false, 20);
        // The third argument of these rows matches 10 × 1.1^level rounded, where 10 is the
        // constructor's thirteenth argument. Level 4 gives 14.64, stored as 15, and level 10 gives
        // 25.94, stored as 26. Each row is a literal, so editing the constructor value does not
        // update the table.
        fist.AddGunLevel(1, 5, 11, 1, 1);
        fist.AddGunLevel(2, 6, 12, 1, 1);
        fist.AddGunLevel(3, 7, 13, 1, 1);
        fist.AddGunLevel(4, 7, 15, 1, 1);
        fist.AddGunLevel(5, 8, 16, 1, 1);
        fist.AddGunLevel(6, 9, 18, 1, 1);
        fist.AddGunLevel(7, 10, 19, 1, 1);
        fist.AddGunLevel(8, 11, 21, 1, 1);
        fist.AddGunLevel(9, 12, 24, 1, 1);
        fist.AddGunLevel(10, 13, 26, 1, 1);
        // Description is assigned after the level rows. The constructor only received the short
        // "Fist desc" text, so this longer sentence is what the Description property holds once
        // the method finishes.
        fist.Description = "The most common weapon used in a fight. Made by mother nature, fist is not as effective as other weapons, but it is quite handy.";
        // allGuns is only appended to, never recreated here. It must already hold a list when this
        // line runs, and a second call of the method adds a second copy of every weapon after the
        // first set.
        allGuns.Add(fist);

        // Id 1 passes exactly the same constructor numbers as ids 47, 48, 50 and 58, and all five
        // share the same ten level rows. Rebalancing one of them therefore means editing each
        // table separately, because no row is computed from another.
        GunClass knife = new GunClass(1, "Knife", "Knife", 14, true, 0, 10, 1, 1, 1, 1, 0.3f, 15, 0, "Knife desc", "Weapons/Knife", "Guns/Knife", "Achivements/Knife", "Achivements/KnifeLocked", "Audio/muzika/Knife",false,20);
        // The second argument of these rows matches half the constructor's fourth argument (14 / 2
        // = 7) grown by 10% per level after the first. Level 8 gives 7 × 1.1^7 ≈ 13.64, stored as
        // 14. The third argument matches 15 × 1.1^level, for example 26.57 → 27 at level 6.
        knife.AddGunLevel(1, 7, 16, 1, 1);
        knife.AddGunLevel(2, 8, 18, 1, 1);
        knife.AddGunLevel(3, 8, 20, 1, 1);
        knife.AddGunLevel(4, 9, 22, 1, 1);
        knife.AddGunLevel(5, 10, 24, 1,1);
        knife.AddGunLevel(6, 11, 27,1, 1);
        knife.AddGunLevel(7, 12, 29, 1, 1);
        knife.AddGunLevel(8, 14, 32, 1, 1);
        knife.AddGunLevel(9, 15, 35,1, 1);
        knife.AddGunLevel(10, 17, 39, 1, 1);
        knife.Description= "The US Marine Corps Fighting Knife from Ontario Knife Company is used exclusively by the Marines. The Marines standardized on this knife for many reasons.";
        allGuns.Add(knife);

        // Id 2 is the first entry whose last two row columns grow by 5% rather than 10%. They
        // match the constructor's eighth and ninth arguments (12 and 12) times 1.05^level,
        // rounded. Its third column reuses id 0's values because both pass 10 as the thirteenth
        // argument.
        GunClass glock = new GunClass(2, "Glock", "Glock", 12, false, 0 , 1, 12, 12, 12, 12, 0.3f, 10, 0,  "Glock desc", "Weapons/Glock", "Guns/Glock","Achivements/Glock", "Achivements/GlockLocked", "Audio/muzika/Glock",false,20);
        // Worked level 3: 12 × 1.05^3 ≈ 13.89, stored as 14 in both of the last two positions. 10
        // × 1.1^3 ≈ 13.31 gives the 13. Half of 12 grown twice by 10% is 7.26, stored as 7.
        glock.AddGunLevel(1, 6, 11, 13, 13);
        glock.AddGunLevel(2, 7, 12, 13, 13);
        glock.AddGunLevel(3, 7, 13, 14, 14);
        glock.AddGunLevel(4, 8, 15, 15, 15);
        glock.AddGunLevel(5, 9, 16, 15, 15);
        glock.AddGunLevel(6, 10, 18, 16, 16);
        glock.AddGunLevel(7, 11, 19, 17, 17);
        glock.AddGunLevel(8, 12, 21, 18, 18);
        glock.AddGunLevel(9, 13, 24, 19, 19);
        glock.AddGunLevel(10, 14, 26, 20, 20);
        glock.Description = "The Glock pistol is a series of polymer-framed, short recoil operated, locked breech semi-automatic pistols designed and produced by Glock Ges.m.b.H..";
        allGuns.Add(glock);

        // Ids 3, 5 and 6 pass identical numbers to the constructor except the fifth, boolean
        // argument: false here and true for the other two. Their ten level rows are also
        // identical. They share the same audio path as most melee entries, while their Weapons,
        // Guns and Achivements paths each use their own key.
        GunClass blockalibur = new GunClass(3, "Blockalibur", "Blockalibur", 20, false, 0 , 10, 1, 1, 1, 1, 0.3f, 40, 0,"Blockalibur desc", "Weapons/Blockalibur", "Guns/Blockalibur", "Achivements/Blockalibur", "Achivements/BlockaliburLocked", "Audio/muzika/Knife", false, 20);
        // The third argument follows 40 × 1.1^level, 40 being the thirteenth constructor argument:
        // 44, 48.4 → 48, 53.24 → 53, up to 103.75 → 104 at level 10. The second follows half of
        // 20, that is 10, grown by 10% after the first level.
        blockalibur.AddGunLevel(1, 10, 44, 1 ,1);
        blockalibur.AddGunLevel(2, 11, 48, 1 ,1);
        blockalibur.AddGunLevel(3, 12, 53, 1, 1);
        blockalibur.AddGunLevel(4, 13, 59, 1 ,1);
        blockalibur.AddGunLevel(5, 15,64, 1 , 1);
        blockalibur.AddGunLevel(6, 16, 71, 1 ,1);
        blockalibur.AddGunLevel(7, 18, 78, 1 ,1);
        blockalibur.AddGunLevel(8, 19, 86, 1 ,1);
        blockalibur.AddGunLevel(9, 21, 94, 1 ,1);
        blockalibur.AddGunLevel(10, 24, 104, 1, 1);
        blockalibur.Description = "Blockalibur is famous King Blockthur’s magic sword. It is believed that it has magical powers.";
        allGuns.Add(blockalibur);
        // Id 4's rows follow the same two growth rules with different bases. Half of 22 gives 11,
        // and 11 × 1.1^4 ≈ 16.1 gives the level-5 value 16. The thirteenth argument 45 gives 45 ×
        // 1.1^9 ≈ 106.1, stored as 106 at level 9.
        GunClass katanaGenji = new GunClass(4, "Katana Genji", "KatanaGenji", 22, true, 0 , 10, 1, 1, 1, 1, 0.3f, 45, 0,"KatanaGenji desc", "Weapons/KatanaGenji", "Guns/KatanaGenji", "Achivements/KatanaGenji", "Achivements/KatanaGenjiLocked", "Audio/muzika/Knife", false, 20);
        katanaGenji.AddGunLevel(1, 11, 50, 1 ,1);
        katanaGenji.AddGunLevel(2, 12, 54, 1 ,1);
        katanaGenji.AddGunLevel(3, 13, 60, 1, 1);
        katanaGenji.AddGunLevel(4, 15, 66, 1 ,1);
        katanaGenji.AddGunLevel(5, 16,72, 1 , 1);
        katanaGenji.AddGunLevel(6, 18, 80, 1 ,1);
        katanaGenji.AddGunLevel(7, 19, 88, 1 ,1);
        katanaGenji.AddGunLevel(8, 21, 96, 1 ,1);
        katanaGenji.AddGunLevel(9, 24, 106, 1 ,1);
        katanaGenji.AddGunLevel(10, 26, 117, 1 ,1);
        katanaGenji.Description = "As you can figure out from the name of this weapon, Katana Genji is a weapon carried by a superhero from a known game.";
        allGuns.Add(katanaGenji);
        // The four Weapons, Guns and Achivements paths all embed the key Katana, while the audio
        // path points at the shared Knife clip. Nothing builds these paths from the key, so
        // renaming an asset means editing every literal that contains it.
        GunClass katana = new GunClass(5, "Katana", "Katana", 20, true, 0 , 10, 1, 1, 1, 1, 0.3f, 40, 0, "Katana desc", "Weapons/Katana", "Guns/Katana", "Achivements/Katana", "Achivements/KatanaLocked", "Audio/muzika/Knife", false, 20);
        katana.AddGunLevel(1, 10, 44, 1 , 1);
        katana.AddGunLevel(2, 11, 48, 1 ,1);
        katana.AddGunLevel(3, 12, 53, 1 ,1);
        katana.AddGunLevel(4, 13, 59, 1, 1);
        katana.AddGunLevel(5, 15, 64, 1 ,1);
        katana.AddGunLevel(6, 16, 71, 1 ,1);
        katana.AddGunLevel(7, 18, 78, 1 ,1);
        katana.AddGunLevel(8, 19, 86, 1 ,1);
        katana.AddGunLevel(9, 21, 94, 1 ,1);
        katana.AddGunLevel(10, 24, 104, 1 ,1);
        katana.Description = "Katanas without the curve are also known as Ninjato or ninjaken. Historically, there is no evidence of the existence of it, but in modern times it is used by the practitioners of ninjitsu.";
        allGuns.Add(katana);
        // Id 6 sits at list position 6 in allGuns, like every weapon from id 0 to id 61, because
        // each is appended in id order with no gaps before id 61.
        GunClass katanaBended = new GunClass(6, "Katana Bended", "KatanaBended", 20, true, 0, 10, 1, 1, 1, 1, 0.3f, 40, 0, "KatanaBended desc", "Weapons/KatanaBended", "Guns/KatanaBended", "Achivements/KatanaBended", "Achivements/KatanaBendedLocked", "Audio/muzika/Knife", false, 20);
        katanaBended.AddGunLevel(1, 10, 44, 1 , 1);
        katanaBended.AddGunLevel(2, 11, 48, 1 ,1);
        katanaBended.AddGunLevel(3, 12, 53, 1 ,1);
        katanaBended.AddGunLevel(4, 13, 59, 1, 1);
        katanaBended.AddGunLevel(5, 15, 64, 1 ,1);
        katanaBended.AddGunLevel(6, 16, 71, 1 ,1);
        katanaBended.AddGunLevel(7, 18, 78, 1 ,1);
        katanaBended.AddGunLevel(8, 19, 86, 1 ,1);
        katanaBended.AddGunLevel(9, 21, 94, 1 ,1);
        katanaBended.AddGunLevel(10, 24, 104, 1 ,1);
        katanaBended.Description = "Traditional Japanese swords are usually made from specialized steel called tamahagane. They are know by their curved single-edged blades.";
        allGuns.Add(katanaBended);

        // The first two value columns follow the same growth as the other melee entries: 13 ×
        // 1.1^(level−1), for example 20.94 → 21 at level 6, and 10 × 1.1^level. The last two
        // columns do not come from one growth factor applied to the constructor's 50s, so they
        // cannot be regenerated that way.
        GunClass shuriken = new GunClass(7, "Shuriken", "Shuriken", 26, true, 0, 6, 50, 50, 50, 50, 0.3f, 10, 0,"Shuriken desc", "Weapons/Shuriken", "Guns/Shuriken", "Achivements/Shuriken", "Achivements/ShurikenLocked", "Audio/muzika/Knife",false,20);
        shuriken.AddGunLevel(1, 13, 11, 80, 80);
        shuriken.AddGunLevel(2, 14, 12, 120, 120);
        shuriken.AddGunLevel(3, 16, 13, 122, 122);
        shuriken.AddGunLevel(4, 17, 15, 124, 124);
        shuriken.AddGunLevel(5, 19, 16, 126, 126);
        shuriken.AddGunLevel(6, 21, 18, 128, 128);
        shuriken.AddGunLevel(7, 23, 19, 130, 130);
        shuriken.AddGunLevel(8, 25, 21, 132, 132);
        shuriken.AddGunLevel(9, 28, 24, 133, 133);
        shuriken.AddGunLevel(10, 31, 26, 134, 135);
        shuriken.Description = "Traditional Japanese concealed weapon is used for throwing. We also know it by the names throwing stars or ninja stars. Primarily they were used as a distraction rather than a killing weapon.";
        allGuns.Add(shuriken);

        // Id 8 shows all four growth rules together. Its row values come from half of 39, from 17,
        // from 20 and from 30. The first two grow by 10% per level, the last two by 5%, and all
        // are rounded to whole numbers.
        GunClass ak47 = new GunClass(8, "AK47", "AK47", 39, false, 0, 3, 20, 30, 30, 30, 0.1f, 17, 0, "AK47 desc","Weapons/AK47", "Guns/AK47","Achivements/AK47", "Achivements/AK47Locked", "Audio/muzika/AK47", false, 20);
        // Worked level 5: 19.5 × 1.1^4 ≈ 28.55 → 29, 17 × 1.1^5 ≈ 27.38 → 27, 20 × 1.05^5 ≈ 25.53
        // → 26, and 30 × 1.05^5 ≈ 38.29 → 38. These match the later row (5, 29, 27, 26, 38).
        ak47.AddGunLevel(1, 20, 19, 21, 32);
        ak47.AddGunLevel(2, 21, 21, 22, 33);
        ak47.AddGunLevel(3, 24, 23, 23, 35);
        ak47.AddGunLevel(4, 26, 25, 24, 36);
        ak47.AddGunLevel(5, 29, 27, 26, 38);
        ak47.AddGunLevel(6, 31, 30, 27, 40);
        ak47.AddGunLevel(7, 35, 33, 28, 42);
        ak47.AddGunLevel(8, 38, 36, 30, 44);
        ak47.AddGunLevel(9, 42, 40, 31, 47);
        ak47.AddGunLevel(10, 46, 44, 33, 49);
        ak47.Description = "The AK-47 (also known as Kalashnikov, AK, or in Russian slang, Kalash) is a selective-fire (semi-automatic and automatic), gas-operated 7.62×39mm assault rifle.";
        allGuns.Add(ak47);

        // Id 9 and id 30 pass the same constructor numbers apart from the fifth, boolean argument,
        // and carry identical level rows. The second column starts at 14 because 29 / 2 = 14.5 is
        // stored as 14. Throughout these tables, halves go to the even neighbour.
        GunClass m5 = new GunClass(9, "M5", "M5", 29, false, 0,  3, 15, 25, 25, 25, 0.1f, 13, 0, "M5 desc", "Weapons/M5","Guns/M5", "Achivements/M5", "Achivements/M5Locked", "Audio/muzika/M5", false, 20);
        m5.AddGunLevel(1, 14, 14, 16, 26);
        m5.AddGunLevel(2, 16, 16, 17, 28);
        m5.AddGunLevel(3, 18, 17, 17, 29);
        m5.AddGunLevel(4, 19, 19, 18, 30);
        m5.AddGunLevel(5, 21, 21, 19, 32);
        m5.AddGunLevel(6, 23, 23, 20, 34);
        m5.AddGunLevel(7, 26, 25, 21, 35);
        m5.AddGunLevel(8, 28, 28, 22, 37);
        m5.AddGunLevel(9, 31, 31, 23, 39);
        m5.AddGunLevel(10, 34, 34, 24, 41);
        m5.Description = "The Heckler & Koch MP5 is a 9mm submachine gun of German design, developed in the 1960s. The MP5 is one of the most widely used submachine guns in the world.";
        allGuns.Add(m5);

        // Id 10's third column equals id 8's (19, 21, 23 … 44) because both pass 17 as the
        // thirteenth argument. The second column comes from 18 / 2 = 9. The eighth argument 10
        // gives 10 × 1.05 = 10.5, stored as 10 at level 1, another half rounded to even.
        GunClass desertEagle = new GunClass(10, "Desert Eagle", "DesertEagle", 18, false, 0,  1,10,14,14,14, 0.9f, 17, 0, "DesertEagle desc", "Weapons/DesertEagle", "Guns/DesertEagle", "Achivements/DesertEagle", "Achivements/DesertEagleLocked", "Audio/muzika/DesertEagle", false, 20);
        desertEagle.AddGunLevel(1, 9, 19, 10, 15);
        desertEagle.AddGunLevel(2, 10, 21, 11, 15);
        desertEagle.AddGunLevel(3, 11, 23, 12, 16);
        desertEagle.AddGunLevel(4, 12, 25, 12, 17);
        desertEagle.AddGunLevel(5, 13, 27, 13, 18);
        desertEagle.AddGunLevel(6, 14, 30, 13, 19);
        desertEagle.AddGunLevel(7, 16, 33, 14, 20);
        desertEagle.AddGunLevel(8, 18, 36, 15, 21);
        desertEagle.AddGunLevel(9, 19, 40, 16, 22);
        desertEagle.AddGunLevel(10, 21, 44, 16, 23);
        desertEagle.Description = "The Israel Military Industries Desert Eagle is a large-framed gas-operated semi-automatic pistol designed by Magnum Research in the US.";
        allGuns.Add(desertEagle);

        // Ids 11 and 31 differ only in the seventh constructor argument (7 versus 3) and the
        // thirteenth (20 versus 21). That one-unit difference in the base shows in the third
        // column: 20 × 1.1^10 ≈ 51.87 → 52 here, against 21 × 1.1^10 ≈ 54.47 → 54 for id 31.
        GunClass machine = new GunClass(11, "Machine Gun", "MachineGun", 48, false, 0, 7, 25, 100, 50, 100, 0.1f, 20, 0, "MachineGun desc", "Weapons/MachineGun", "Guns/MachineGun", "Achivements/MachineGun", "Achivements/MachineGunLocked", "Audio/muzika/MachineGun", false,20);
        machine.AddGunLevel(1, 24, 22, 26, 105);
        machine.AddGunLevel(2, 26, 24, 28, 110);
        machine.AddGunLevel(3, 29, 27, 29, 116);
        machine.AddGunLevel(4, 32, 29, 30, 122);
        machine.AddGunLevel(5, 35, 32, 32, 128);
        machine.AddGunLevel(6, 39, 35, 34, 134);
        machine.AddGunLevel(7, 43, 39, 35, 141);
        machine.AddGunLevel(8, 47, 43, 37, 148);
        machine.AddGunLevel(9, 51, 47, 39, 155);
        machine.AddGunLevel(10, 57, 52, 41, 163);
        machine.Description = "The M249 machine gun is a gas-operated, air-cooled, belt or magazine-fed, automatic weapon that fires from the open-bolt position.";
        allGuns.Add(machine);

        // Id 12 matches id 9 except for the fourth constructor argument, 27 instead of 29. That
        // shifts only the second column: 13.5 × 1.1^9 ≈ 31.83 → 32 at level 10 here, against 14.5
        // × 1.1^9 ≈ 34.19 → 34 for id 9. The other three columns are the same.
        GunClass m4 = new GunClass(12, "M4", "M4", 27, false, 0, 3, 15, 25, 25, 25, 0.1f, 13, 0, "M4 desc", "Weapons/M4", "Guns/M4", "Achivements/M4", "Achivements/M4Locked", "Audio/muzika/M4", false, 20);
        m4.AddGunLevel(1, 14, 14, 16, 26);
        m4.AddGunLevel(2, 15, 16, 17, 28);
        m4.AddGunLevel(3, 16, 17, 17, 29);
        m4.AddGunLevel(4, 18, 19, 18, 30);
        m4.AddGunLevel(5, 20, 21, 19, 32);
        m4.AddGunLevel(6, 22, 23, 20, 34);
        m4.AddGunLevel(7, 24, 25, 21, 35);
        m4.AddGunLevel(8, 26, 28, 22, 37);
        m4.AddGunLevel(9, 29, 31, 23, 39);
        m4.AddGunLevel(10, 32, 34, 24, 41);
        m4.Description = "The M4 carbine is a shorter and lighter variant of the M16A2 assault rifle. The M4 is a 5.56x45mm NATO, air-cooled, direct impingement gas-operated, magazine-fed carbine.";
        allGuns.Add(m4);

        // Id 41 reuses this entry's key, every resource path and the short "Shotgun desc" string.
        // The constructors differ in the thirteenth argument, 7 here and 9 there, so the third
        // columns diverge: 7 × 1.1^10 ≈ 18.16 → 18, against 9 × 1.1^10 ≈ 23.34 → 23.
        GunClass shotgun = new GunClass(13, "Shotgun", "Shotgun", 35, false, 0, 2, 6, 6, 6, 6, 0.7f, 7, 0, "Shotgun desc", "Weapons/Shotgun", "Guns/Shotgun", "Achivements/Shotgun", "Achivements/ShotgunLocked", "Audio/muzika/Shotgun",false,20);
        shotgun.AddGunLevel(1, 18, 8, 6, 6);
        shotgun.AddGunLevel(2, 19, 8, 7, 7);
        shotgun.AddGunLevel(3, 21, 9, 7, 7);
        shotgun.AddGunLevel(4, 23, 10, 7, 7);
        shotgun.AddGunLevel(5, 26, 11, 8, 8);
        shotgun.AddGunLevel(6, 28, 12, 8, 8);
        shotgun.AddGunLevel(7, 31, 14, 8, 8);
        shotgun.AddGunLevel(8, 34, 15, 9, 9);
        shotgun.AddGunLevel(9, 38, 17, 9, 9);
        shotgun.AddGunLevel(10, 41, 18, 10, 10);
        shotgun.Description = "The Benelli M4 Super 90, was the first gas-operated shotgun produced by Benelli. Its function is designed method called the auto regulating gas operated (ARGO) system.";
        allGuns.Add(shotgun);
        // Ids 14 and 32 carry identical level rows. Their constructors differ in the fifth
        // argument (false versus true) and the eleventh (10 versus 20). The last column follows 10
        // × 1.05^level, so level 1 stores 10.5 as 10. The second column follows 20 ×
        // 1.1^(level−1).
        GunClass awp = new GunClass(14, "AWP", "AWP", 40, false, 0, 4, 1, 10, 1, 10, 0.9f, 75, 0, "AWP desc", "Weapons/AWP", "Guns/AWP", "Achivements/AWP", "Achivements/AWPLocked", "Audio/muzika/AWP",false,20);
        awp.AddGunLevel(1, 20,80, 1, 10);
        awp.AddGunLevel(2, 22, 86, 1, 11);
        awp.AddGunLevel(3, 24, 92, 1, 12);
        awp.AddGunLevel(4, 27, 98, 1, 12);
        awp.AddGunLevel(5, 29, 105, 1, 13);
        awp.AddGunLevel(6, 32, 113, 1, 13);
        awp.AddGunLevel(7, 35, 120, 1, 14);
        awp.AddGunLevel(8,39, 129, 1, 15);
        awp.AddGunLevel(9, 43, 138, 1, 16);
        awp.AddGunLevel(10, 47, 148, 1, 16);
        awp.Description = "AWP sniper is a family of bolt-action sniper rifles. It has proved popular as a civilian, police and military rifle since its introduction in the 1980s.";
        allGuns.Add(awp);

        // The third, fourth and fifth columns here are the same as id 33's. Both constructors pass
        // 20, 50 and 15 as the eighth, ninth and thirteenth arguments. The second column differs
        // from id 33's after level 1. The audio path is shared with ids 33 and 87.
        GunClass forceLightning = new GunClass(15, "Force Lightning", "ForceLightning", 40, true, 0, 16, 20, 50, 20, 50, 0.1f, 15, 0, "Force Lightning desc", "Weapons/ForceLightning", "Guns/ForceLightning", "Achivements/ForceLightning", "Achivements/ForceLightningLocked", "Audio/muzika/Tesla", false,20);
        forceLightning.AddGunLevel(1, 20, 16, 21, 52);
        forceLightning.AddGunLevel(2, 10, 18, 22, 55);
        forceLightning.AddGunLevel(3, 11, 20, 23, 58);
        forceLightning.AddGunLevel(4, 12, 22, 24, 61);
        forceLightning.AddGunLevel(5, 13, 24, 26, 64);
        forceLightning.AddGunLevel(6, 14, 27, 27, 67);
        forceLightning.AddGunLevel(7, 16, 29, 28, 70);
        forceLightning.AddGunLevel(8, 18, 32, 30, 74);
        forceLightning.AddGunLevel(9, 19, 35, 31, 78);
        forceLightning.AddGunLevel(10, 21, 39, 33, 81);
        forceLightning.Description = "The Lightning force shoots electricity in many directions as a lightning coil. Don't use it if there is no enemy around! It drains your force!";
        allGuns.Add(forceLightning);
        // Ids 16, 17 and 18 pass identical numbers and carry identical rows. The second column
        // follows 8 × 1.1^(level−1), ending at 18.86 → 19, and the third follows 30 × 1.1^level,
        // for example 53.1 → 53 at level 6. Ids 46 and 54 pass the same numbers except 0.2f
        // instead of 0.3f, yet their second column starts at 6 instead of 8.
        GunClass blueLightsaber = new GunClass(16, "Anakin's lightsword", "BlueLightsaber", 12, true, 0, 10, 1, 1, 1, 1, 0.3f, 30, 0,"Blue Lightsaber desc", "Weapons/BlueLightsaber", "Guns/BlueLightsaber", "Achivements/BlueLightsaber", "Achivements/BlueLightsaberLocked", "Audio/muzika/Lightsaber",false,20);
        blueLightsaber.AddGunLevel(1, 8, 33, 1, 1);
        blueLightsaber.AddGunLevel(2, 9, 36, 1, 1);
        blueLightsaber.AddGunLevel(3, 10, 40, 1, 1);
        blueLightsaber.AddGunLevel(4, 11, 44, 1, 1);
        blueLightsaber.AddGunLevel(5, 12, 48, 1, 1);
        blueLightsaber.AddGunLevel(6, 13, 53, 1, 1);
        blueLightsaber.AddGunLevel(7, 14, 58, 1, 1);
        blueLightsaber.AddGunLevel(8, 16, 64, 1, 1);
        blueLightsaber.AddGunLevel(9, 17, 71, 1, 1);
        blueLightsaber.AddGunLevel(10, 19, 78, 1, 1);
        blueLightsaber.Description = "This lightsaber was constructed by Jedi Knight Anakin Skywalker during the Clone wars.";
        allGuns.Add(blueLightsaber);
        GunClass greenLightsaber = new GunClass(17, "Luke Skywalker's green lightsword", "GreenLightsaber", 12, true, 0, 10, 1, 1, 1, 1, 0.3f, 30, 0, "Green Lightsaber desc", "Weapons/GreenLightsaber", "Guns/GreenLightsaber", "Achivements/GreenLightsaber", "Achivements/GreenLightsaberLocked", "Audio/muzika/Lightsaber",false,20);
        greenLightsaber.AddGunLevel(1, 8, 33, 1, 1);
        greenLightsaber.AddGunLevel(2, 9, 36, 1, 1);
        greenLightsaber.AddGunLevel(3, 10, 40, 1, 1);
        greenLightsaber.AddGunLevel(4, 11, 44, 1, 1);
        greenLightsaber.AddGunLevel(5, 12, 48, 1, 1);
        greenLightsaber.AddGunLevel(6, 13, 53, 1, 1);
        greenLightsaber.AddGunLevel(7, 14, 58, 1, 1);
        greenLightsaber.AddGunLevel(8, 16, 64, 1, 1);
        greenLightsaber.AddGunLevel(9, 17, 71, 1, 1);
        greenLightsaber.AddGunLevel(10, 19, 78, 1, 1);
        greenLightsaber.Description = "Luke wielded this weapon after he lost his father's. He used it in the Halactic civil war.";
        allGuns.Add(greenLightsaber);
        GunClass redLightsaber = new GunClass(18, "Sith lightsword", "RedLightsaber", 12, true, 0, 10, 1, 1, 1, 1, 0.3f, 30, 0, "Red Lightsaber desc", "Weapons/RedLightsaber", "Guns/RedLightsaber", "Achivements/RedLightsaber", "Achivements/RedLightsaberLocked", "Audio/muzika/Lightsaber",false,20);
        redLightsaber.AddGunLevel(1, 8, 33, 1, 1);
        redLightsaber.AddGunLevel(2, 9, 36, 1, 1);
        redLightsaber.AddGunLevel(3, 10, 40, 1, 1);
        redLightsaber.AddGunLevel(4, 11, 44, 1, 1);
        redLightsaber.AddGunLevel(5, 12, 48, 1, 1);
        redLightsaber.AddGunLevel(6, 13, 53, 1, 1);
        redLightsaber.AddGunLevel(7, 14, 58, 1, 1);
        redLightsaber.AddGunLevel(8, 16, 64, 1, 1);
        redLightsaber.AddGunLevel(9, 17, 71, 1, 1);
        redLightsaber.AddGunLevel(10, 19, 78, 1, 1);
        redLightsaber.Description = "This lightsaber was used by the Siths. Its color is traditionally red.";
        allGuns.Add(redLightsaber);
        // Ids 19, 20 and 21 share constructor numbers and level rows. The second column follows 14
        // × 1.1^(level−1): level 5 gives 14 × 1.4641 ≈ 20.497, stored as 20. The third column
        // rises from 54 to 108 without a single 10% factor from the constructor's 50.
        GunClass blueDoubleBladedLightsaber = new GunClass(19, "Blue double-bladed lightsword", "BlueDoubleBladedLightsaber", 20, true, 0, 10, 1, 1, 1, 1, 0.3f, 50, 0,"Blue Double Bladed Lightsaber desc", "Weapons/BlueDoubleBladedLightsaber", "Guns/BlueDoubleBladedLightsaber", "Achivements/BlueDoubleBladedLightsaber", "Achivements/BlueDoubleBladedLightsaberLocked", "Audio/muzika/Lightsaber",false,20);
        blueDoubleBladedLightsaber.AddGunLevel(1, 14, 54, 1, 1);
        blueDoubleBladedLightsaber.AddGunLevel(2, 15, 58, 1, 1);
        blueDoubleBladedLightsaber.AddGunLevel(3, 17, 63, 1, 1);
        blueDoubleBladedLightsaber.AddGunLevel(4, 19, 68, 1, 1);
        blueDoubleBladedLightsaber.AddGunLevel(5, 20, 73, 1, 1);
        blueDoubleBladedLightsaber.AddGunLevel(6, 23, 79, 1, 1);
        blueDoubleBladedLightsaber.AddGunLevel(7, 25, 86, 1, 1);
        blueDoubleBladedLightsaber.AddGunLevel(8, 27, 93, 1, 1);
        blueDoubleBladedLightsaber.AddGunLevel(9, 30, 100, 1, 1);
        blueDoubleBladedLightsaber.AddGunLevel(10, 33, 108, 1, 1);
        blueDoubleBladedLightsaber.Description = "This saberstaff was also used by Pong Krell. It is based on the ancient Zabrak weapon known as Zhaboka.";
        allGuns.Add(blueDoubleBladedLightsaber);
        GunClass greenDoubleBladedLightsaber = new GunClass(20, "Green double-bladed lightsword", "GreenDoubleBladedLightsaber", 20, true, 0, 10, 1, 1, 1, 1, 0.3f, 50, 0,"GreenDouble Bladed Lightsaber desc", "Weapons/GreenDoubleBladedLightsaber", "Guns/GreenDoubleBladedLightsaber", "Achivements/GreenDoubleBladedLightsaber", "Achivements/GreenDoubleBladedLightsaberLocked", "Audio/muzika/Lightsaber",false,20);
        greenDoubleBladedLightsaber.AddGunLevel(1, 14, 54, 1, 1);
        greenDoubleBladedLightsaber.AddGunLevel(2, 15, 58, 1, 1);
        greenDoubleBladedLightsaber.AddGunLevel(3, 17, 63, 1, 1);
        greenDoubleBladedLightsaber.AddGunLevel(4, 19, 68, 1, 1);
        greenDoubleBladedLightsaber.AddGunLevel(5, 20, 73, 1, 1);
        greenDoubleBladedLightsaber.AddGunLevel(6, 23, 79, 1, 1);
        greenDoubleBladedLightsaber.AddGunLevel(7, 25, 86, 1, 1);
        greenDoubleBladedLightsaber.AddGunLevel(8, 27, 93, 1, 1);
        greenDoubleBladedLightsaber.AddGunLevel(9, 30, 100, 1, 1);
        greenDoubleBladedLightsaber.AddGunLevel(10, 33, 108, 1, 1);
        greenDoubleBladedLightsaber.Description = "During the Clone Wars, this lightsaber was wielded by Besalisk jedi master Pong Krell.";
        allGuns.Add(greenDoubleBladedLightsaber);
        GunClass redDoubleBladedLightsaber = new GunClass(21, "Red double-bladed lightsword", "RedDoubleBladedLightsaber", 20, true, 0, 10, 1, 1, 1, 1, 0.3f, 50, 0, "Red Double Bladed Lightsaber desc", "Weapons/RedDoubleBladedLightsaber", "Guns/RedDoubleBladedLightsaber", "Achivements/RedDoubleBladedLightsaber", "Achivements/RedDoubleBladedLightsaberLocked", "Audio/muzika/Lightsaber",false,20);
        redDoubleBladedLightsaber.AddGunLevel(1, 14, 54, 1, 1);
        redDoubleBladedLightsaber.AddGunLevel(2, 15, 58, 1, 1);
        redDoubleBladedLightsaber.AddGunLevel(3, 17, 63, 1, 1);
        redDoubleBladedLightsaber.AddGunLevel(4, 19, 68, 1, 1);
        redDoubleBladedLightsaber.AddGunLevel(5, 20, 73, 1, 1);
        redDoubleBladedLightsaber.AddGunLevel(6, 23, 79, 1, 1);
        redDoubleBladedLightsaber.AddGunLevel(7, 25, 86, 1, 1);
        redDoubleBladedLightsaber.AddGunLevel(8, 27, 93, 1, 1);
        redDoubleBladedLightsaber.AddGunLevel(9, 30, 100, 1, 1);
        redDoubleBladedLightsaber.AddGunLevel(10, 33, 108, 1, 1);
        redDoubleBladedLightsaber.Description = "Darth Maul is one of the owners and users of this weapon. It is also known as saberstaff.";
        allGuns.Add(redDoubleBladedLightsaber);
        // Ids 22, 23 and 24 carry identical rows. Their second column (10, 11, 12 … 24) is the
        // same as ids 3, 5 and 6 even though these constructors pass 14, not 20, as the fourth
        // argument. So the row literals, not the constructor numbers, decide the values here.
        GunClass blueCurvedHiltLightsaber = new GunClass(22, "Blue curved-hilted lightsword", "BlueCurvedHiltLightsaber", 14, true, 0, 10, 1, 1, 1, 1, 0.3f, 40, 0,"Blue Curved Hilt Lightsaber desc", "Weapons/BlueCurvedHiltLightsaber", "Guns/BlueCurvedHiltLightsaber", "Achivements/BlueCurvedHiltLightsaber", "Achivements/BlueCurvedHiltLightsaberLocked", "Audio/muzika/Lightsaber",false,20);
        blueCurvedHiltLightsaber.AddGunLevel(1, 10, 44, 1, 1);
        blueCurvedHiltLightsaber.AddGunLevel(2, 11, 48, 1, 1);
        blueCurvedHiltLightsaber.AddGunLevel(3, 12, 52, 1, 1);
        blueCurvedHiltLightsaber.AddGunLevel(4, 13, 56, 1, 1);
        blueCurvedHiltLightsaber.AddGunLevel(5, 15, 62, 1, 1);
        blueCurvedHiltLightsaber.AddGunLevel(6, 16, 67, 1, 1);
        blueCurvedHiltLightsaber.AddGunLevel(7, 18, 73, 1, 1);
        blueCurvedHiltLightsaber.AddGunLevel(8, 19, 80, 1, 1);
        blueCurvedHiltLightsaber.AddGunLevel(9, 21, 87, 1, 1);
        blueCurvedHiltLightsaber.AddGunLevel(10, 24, 95, 1, 1);
        blueCurvedHiltLightsaber.Description = "It is called dueling lightsaber, because it was often seen during the prime of Form II lightsaber combat.";
        allGuns.Add(blueCurvedHiltLightsaber);
        GunClass greenCurvedHiltLightsaber = new GunClass(23, "Green curved-hilted lightsword", "GreenCurvedHiltLightsaber", 14, true, 0, 10, 1, 1, 1, 1, 0.3f, 40, 0, "Green Curved Hilt Lightsaber desc", "Weapons/GreenCurvedHiltLightsaber", "Guns/GreenCurvedHiltLightsaber", "Achivements/GreenCurvedHiltLightsaber", "Achivements/GreenCurvedHiltLightsaberLocked", "Audio/muzika/Lightsaber",false,20);
        greenCurvedHiltLightsaber.AddGunLevel(1, 10, 44, 1, 1);
        greenCurvedHiltLightsaber.AddGunLevel(2, 11, 48, 1, 1);
        greenCurvedHiltLightsaber.AddGunLevel(3, 12, 52, 1, 1);
        greenCurvedHiltLightsaber.AddGunLevel(4, 13, 56, 1, 1);
        greenCurvedHiltLightsaber.AddGunLevel(5, 15, 62, 1, 1);
        greenCurvedHiltLightsaber.AddGunLevel(6, 16, 67, 1, 1);
        greenCurvedHiltLightsaber.AddGunLevel(7, 18, 73, 1, 1);
        greenCurvedHiltLightsaber.AddGunLevel(8, 19, 80, 1, 1);
        greenCurvedHiltLightsaber.AddGunLevel(9, 21, 87, 1, 1);
        greenCurvedHiltLightsaber.AddGunLevel(10, 24, 95, 1, 1);
        greenCurvedHiltLightsaber.Description = "Design for this dueling lightsaber was used by both Jedi and Sith orders.";
        allGuns.Add(greenCurvedHiltLightsaber);
        GunClass redCurvedHiltLightsaber = new GunClass(24, "Red curved-hilted lightsword", "RedCurvedHiltLightsaber", 14, true, 0, 10, 1, 1, 1, 1, 0.3f, 40, 0, "Red Curved Hilt Lightsaber desc", "Weapons/RedCurvedHiltLightsaber", "Guns/RedCurvedHiltLightsaber", "Achivements/RedCurvedHiltLightsaber", "Achivements/RedCurvedHiltLightsaberLocked", "Audio/muzika/Lightsaber",false,20);
        redCurvedHiltLightsaber.AddGunLevel(1, 10, 44, 1, 1);
        redCurvedHiltLightsaber.AddGunLevel(2, 11, 48, 1, 1);
        redCurvedHiltLightsaber.AddGunLevel(3, 12, 52, 1, 1);
        redCurvedHiltLightsaber.AddGunLevel(4, 13, 56, 1, 1);
        redCurvedHiltLightsaber.AddGunLevel(5, 15, 62, 1, 1);
        redCurvedHiltLightsaber.AddGunLevel(6, 16, 67, 1, 1);
        redCurvedHiltLightsaber.AddGunLevel(7, 18, 73, 1, 1);
        redCurvedHiltLightsaber.AddGunLevel(8, 19, 80, 1, 1);
        redCurvedHiltLightsaber.AddGunLevel(9, 21, 87, 1, 1);
        redCurvedHiltLightsaber.AddGunLevel(10, 24, 95, 1, 1);
        redCurvedHiltLightsaber.Description = "This curved- lightsaber was used by Dooku, former Jedi master and the count od Serenno.";
        allGuns.Add(redCurvedHiltLightsaber);
        // Ids 25, 26 and 27 share rows. The second column follows 12 × 1.1^(level−1), for example
        // 14.52 → 15 at level 3. The third column repeats id 3's 44 to 104 because all pass 40 as
        // the thirteenth argument.
        GunClass blueCrossguardLightsaber = new GunClass(25, "Rey's blue crossguard lightsword", "BlueCrossguardLightsaber", 16, true, 0, 10, 1, 1, 1, 1, 0.3f, 40, 0, "Blue Crossguard Lightsaber desc", "Weapons/BlueCrossguardLightsaber", "Guns/BlueCrossguardLightsaber", "Achivements/BlueCrossguardLightsaber", "Achivements/BlueCrossguardLightsaberLocked", "Audio/muzika/Lightsaber",false,20);
        blueCrossguardLightsaber.AddGunLevel(1, 12, 44, 1, 1);
        blueCrossguardLightsaber.AddGunLevel(2, 13, 48, 1, 1);
        blueCrossguardLightsaber.AddGunLevel(3, 15, 53, 1, 1);
        blueCrossguardLightsaber.AddGunLevel(4, 16, 59, 1, 1);
        blueCrossguardLightsaber.AddGunLevel(5, 18, 64, 1, 1);
        blueCrossguardLightsaber.AddGunLevel(6, 19, 71, 1, 1);
        blueCrossguardLightsaber.AddGunLevel(7, 21, 78, 1, 1);
        blueCrossguardLightsaber.AddGunLevel(8, 23, 86, 1, 1);
        blueCrossguardLightsaber.AddGunLevel(9, 26, 94, 1, 1);
        blueCrossguardLightsaber.AddGunLevel(10, 28, 104, 1, 1);
        blueCrossguardLightsaber.Description = "It's not yet sure, but Rey might wield this weapon in the VIII episode. We will see!";
        allGuns.Add(blueCrossguardLightsaber);
        GunClass greenCrossguardLightsaber = new GunClass(26, "Ezra's green crossguard lightsword", "GreenCrossguardLightsaber", 16, true, 0, 10, 1, 1, 1, 1, 0.3f, 40, 0, "Green Crossguard Lightsaber desc", "Weapons/GreenCrossguardLightsaber", "Guns/GreenCrossguardLightsaber", "Achivements/GreenCrossguardLightsaber", "Achivements/GreenCrossguardLightsaberLocked", "Audio/muzika/Lightsaber",false,20);
        greenCrossguardLightsaber.AddGunLevel(1, 12, 44, 1, 1);
        greenCrossguardLightsaber.AddGunLevel(2, 13, 48, 1, 1);
        greenCrossguardLightsaber.AddGunLevel(3, 15, 53, 1, 1);
        greenCrossguardLightsaber.AddGunLevel(4, 16, 59, 1, 1);
        greenCrossguardLightsaber.AddGunLevel(5, 18, 64, 1, 1);
        greenCrossguardLightsaber.AddGunLevel(6, 19, 71, 1, 1);
        greenCrossguardLightsaber.AddGunLevel(7, 21, 78, 1, 1);
        greenCrossguardLightsaber.AddGunLevel(8, 23, 86, 1, 1);
        greenCrossguardLightsaber.AddGunLevel(9, 26, 94, 1, 1);
        greenCrossguardLightsaber.AddGunLevel(10, 28, 104, 1, 1);
        greenCrossguardLightsaber.Description = "Does Ezra visit Malachor V to discover the crossguard lightsaber design?";
        allGuns.Add(greenCrossguardLightsaber);
        GunClass redCrossguardLightsaber = new GunClass(27, "Kylo Ren's lightsword", "RedCrossguardLightsaber", 16, true, 0, 10, 1, 1, 1, 1, 0.3f, 40, 0, "Red Crossguard Lightsaber desc", "Weapons/RedCrossguardLightsaber", "Guns/RedCrossguardLightsaber", "Achivements/RedCrossguardLightsaber", "Achivements/RedCrossguardLightsaberLocked", "Audio/muzika/Lightsaber",false,20);
        redCrossguardLightsaber.AddGunLevel(1, 12, 44, 1, 1);
        redCrossguardLightsaber.AddGunLevel(2, 13, 48, 1, 1);
        redCrossguardLightsaber.AddGunLevel(3, 15, 53, 1, 1);
        redCrossguardLightsaber.AddGunLevel(4, 16, 59, 1, 1);
        redCrossguardLightsaber.AddGunLevel(5, 18, 64, 1, 1);
        redCrossguardLightsaber.AddGunLevel(6, 19, 71, 1, 1);
        redCrossguardLightsaber.AddGunLevel(7, 21, 78, 1, 1);
        redCrossguardLightsaber.AddGunLevel(8, 23, 86, 1, 1);
        redCrossguardLightsaber.AddGunLevel(9, 26, 94, 1, 1);
        redCrossguardLightsaber.AddGunLevel(10, 28, 104, 1, 1);
        redCrossguardLightsaber.Description = "Constructed 30 years after the battle of Endor, this lightsaber was used by Kylo Ren.";
        allGuns.Add(redCrossguardLightsaber);
        // Id 28 derives all four columns from its constructor: 18 / 2 = 9, 12, 12 and 24. Worked:
        // 12 × 1.1^2 ≈ 14.52 → 15 at level 2, 12 × 1.05^10 ≈ 19.55 → 20 at level 10, and 24 ×
        // 1.05^8 ≈ 35.46 → 35 at level 8.
        GunClass blaster = new GunClass(28, "Blaster", "Blaster", 18, true, 0, 1, 12, 24, 24, 24, 0.9f, 12, 0, "Blaster desc", "Weapons/Blaster", "Guns/Blaster", "Achivements/Blaster", "Achivements/BlasterLocked", "Audio/muzika/Blaster",false, 20);
        blaster.AddGunLevel(1, 9, 13, 13, 25);
        blaster.AddGunLevel(2, 10, 15, 13, 26);
        blaster.AddGunLevel(3, 11, 16, 14, 28);
        blaster.AddGunLevel(4, 12, 18, 15, 29);
        blaster.AddGunLevel(5, 13, 19, 15, 31);
        blaster.AddGunLevel(6, 14, 21, 16, 32);
        blaster.AddGunLevel(7, 16, 23, 17, 34);
        blaster.AddGunLevel(8, 18, 26, 18, 35);
        blaster.AddGunLevel(9, 19, 28, 19, 37);
        blaster.AddGunLevel(10, 21, 31, 20, 39);
        blaster.Description = "Blaster is a pistol from the future. Lasers are a good way to defeat your enemies.";
        allGuns.Add(blaster);
        // Id 29 shares its third and fourth columns with id 28 (both bases 12) and its second
        // column with ids 25 to 27 (base 24 / 2 = 12). Its last column comes from the ninth
        // argument 20: 21, 22, 23 … 20 × 1.05^10 ≈ 32.58 → 33.
        GunClass pistolX1000 = new GunClass(29, "PistolX1000", "PistolX1000", 24, false, 0, 1, 12, 20, 20, 20, 0.3f, 12, 0, "PistolX1000 desc", "Weapons/PistolX1000", "Guns/PistolX1000", "Achivements/PistolX1000", "Achivements/PistolX1000Locked", "Audio/muzika/PistolX1000",false,20);
        pistolX1000.AddGunLevel(1, 12, 13, 13, 21);
        pistolX1000.AddGunLevel(2, 13, 15, 13, 22);
        pistolX1000.AddGunLevel(3, 15, 16, 14, 23);
        pistolX1000.AddGunLevel(4, 16, 18, 15, 24);
        pistolX1000.AddGunLevel(5, 18, 19, 15, 26);
        pistolX1000.AddGunLevel(6, 19, 21, 16, 27);
        pistolX1000.AddGunLevel(7, 21, 23, 17, 28);
        pistolX1000.AddGunLevel(8, 23, 26, 18, 30);
        pistolX1000.AddGunLevel(9, 26, 28, 19, 31);
        pistolX1000.AddGunLevel(10, 28, 31, 20, 33);
        pistolX1000.Description = "PistolX1000 is easy to use, but not that leathal. It is widely used.";
        allGuns.Add(pistolX1000);
        // Copies id 9's numbers and rows exactly, with true in the fifth argument where id 9 has
        // false. Its own key is used for every Weapons, Guns, Achivements and audio path.
        GunClass semiBlaster = new GunClass(30, "Semi Blaster", "SemiBlaster", 29, true, 0, 3, 15, 25, 25, 25, 0.1f, 13, 0, "Semi Blaster desc", "Weapons/SemiBlaster", "Guns/SemiBlaster", "Achivements/SemiBlaster", "Achivements/SemiBlasterLocked", "Audio/muzika/SemiBlaster",false,20);
        semiBlaster.AddGunLevel(1, 14, 14, 16, 26);
        semiBlaster.AddGunLevel(2, 16, 16, 17, 28);
        semiBlaster.AddGunLevel(3, 18, 17, 17, 29);
        semiBlaster.AddGunLevel(4, 19, 19, 18, 30);
        semiBlaster.AddGunLevel(5, 21, 21, 19, 32);
        semiBlaster.AddGunLevel(6, 23, 23, 20, 34);
        semiBlaster.AddGunLevel(7, 26, 25, 21, 35);
        semiBlaster.AddGunLevel(8, 28, 28, 22, 37);
        semiBlaster.AddGunLevel(9, 31, 31, 23, 39);
        semiBlaster.AddGunLevel(10, 34, 34, 24, 41);
        semiBlaster.Description = "Semi Blaster is an automatic gun. It's raining lasers! It was designed on Mars in 2065.";
        allGuns.Add(semiBlaster);
        // Shares id 11's fourth and fifth columns because both pass 25 and 100 as the eighth and
        // ninth arguments. For example 100 × 1.05^3 ≈ 115.76 → 116 at level 3.
        GunClass extreme = new GunClass(31, "Extreme", "Extreme", 48, false, 0, 3, 25, 100, 50, 100, 0.1f, 21, 0, "Extreme desc", "Weapons/Extreme", "Guns/Extreme", "Achivements/Extreme", "Achivements/ExtremeLocked", "Audio/muzika/Extreme",false,20);
        extreme.AddGunLevel(1, 24, 23, 26, 105);
        extreme.AddGunLevel(2, 26, 25, 28, 110);
        extreme.AddGunLevel(3, 29, 28, 29, 116);
        extreme.AddGunLevel(4, 32, 31, 30, 122);
        extreme.AddGunLevel(5, 35, 34, 32, 128);
        extreme.AddGunLevel(6, 39, 37, 34, 134);
        extreme.AddGunLevel(7, 43, 41, 35, 141);
        extreme.AddGunLevel(8, 47, 45, 37, 148);
        extreme.AddGunLevel(9, 51, 50, 39, 155);
        extreme.AddGunLevel(10, 57, 54, 41, 163);
        extreme.Description = "Extreme assault rifle shoots extremely fast! It was designed by an allied alien species.";
        allGuns.Add(extreme);
        // The eleventh argument 20 is the only constructor difference from id 14 besides the
        // boolean, and it changes no row. The last column still follows 10 × 1.05^level, which
        // gives 16 at level 10.
        GunClass sniperX = new GunClass(32, "SniperX", "SniperX", 40, true, 0 , 4, 1, 10, 1, 20, 0.9f, 75, 0, "SniperX desc", "Weapons/SniperX", "Guns/SniperX", "Achivements/SniperX", "Achivements/SniperXLocked", "Audio/muzika/SniperX",false,20);
        sniperX.AddGunLevel(1, 20, 80, 1, 10);
        sniperX.AddGunLevel(2, 22, 86, 1, 11);
        sniperX.AddGunLevel(3, 24, 92, 1, 12);
        sniperX.AddGunLevel(4, 27, 98, 1, 12);
        sniperX.AddGunLevel(5, 29, 105, 1, 13);
        sniperX.AddGunLevel(6, 32, 113, 1, 13);
        sniperX.AddGunLevel(7, 35, 120, 1, 14);
        sniperX.AddGunLevel(8, 39, 129, 1, 15);
        sniperX.AddGunLevel(9, 43, 138, 1, 16);
        sniperX.AddGunLevel(10, 47, 148, 1, 16);
        sniperX.Description = "This laser sniper is said to shoot from one planet to the other, if they are close.";
        allGuns.Add(sniperX);
        // The four value columns follow 20 × 1.1^(level−1), 15 × 1.1^level, 20 × 1.05^level and 50
        // × 1.05^level. Level 10 gives 47.16 → 47, 38.91 → 39, 32.58 → 33 and 81.44 → 81, matching
        // the last row.
        GunClass tesla = new GunClass(33, "Tesla", "Tesla", 40, true, 0, 15, 20, 50, 20, 50, 0.1f, 15, 0, "Tesla desc", "Weapons/Tesla", "Guns/Tesla", "Achivements/Tesla", "Achivements/TeslaLocked", "Audio/muzika/Tesla",false,20);
        tesla.AddGunLevel(1, 20, 16, 21, 52);
        tesla.AddGunLevel(2, 22, 18, 22, 55);
        tesla.AddGunLevel(3, 24, 20, 23, 58);
        tesla.AddGunLevel(4, 27, 22, 24, 61);
        tesla.AddGunLevel(5, 29, 24, 26, 64);
        tesla.AddGunLevel(6, 32, 27, 27, 67);
        tesla.AddGunLevel(7, 35, 29, 28, 70);
        tesla.AddGunLevel(8, 39, 32, 30, 74);
        tesla.AddGunLevel(9, 43, 35, 31, 78);
        tesla.AddGunLevel(10, 47, 39, 33, 81);
        tesla.Description = "As you would expect from Tesla gun, it shoots electricity in many directions as a Tesla coil. Don't use it if there is no enemy around!";
        allGuns.Add(tesla);
        // Id 34's ten rows repeat id 33's values exactly, while its constructor numbers resemble
        // id 13's. Rebalancing either weapon means editing both tables, since the rows are
        // separate literals.
        GunClass rbpump = new GunClass(34, "RBPump", "RBPump", 35, false, 0, 2, 6, 6, 6, 6, 0.7f, 9, 0, "RBPump desc", "Weapons/RBPump", "Guns/RBPump", "Achivements/RBPump", "Achivements/RBPumpLocked", "Audio/muzika/RBPump",false,20);
        rbpump.AddGunLevel(1, 20, 16, 21, 52);
        rbpump.AddGunLevel(2, 22, 18, 22, 55);
        rbpump.AddGunLevel(3, 24, 20, 23, 58);
        rbpump.AddGunLevel(4, 27, 22, 24, 61);
        rbpump.AddGunLevel(5, 29, 24, 26, 64);
        rbpump.AddGunLevel(6, 32, 27, 27, 67);
        rbpump.AddGunLevel(7, 35, 29, 28, 70);
        rbpump.AddGunLevel(8, 39, 32, 30, 74);
        rbpump.AddGunLevel(9, 43, 35, 31, 78);
        rbpump.AddGunLevel(10, 47, 39, 33, 81);
        rbpump.Description = "It is one of the early new-new age shotguns. It was first used in the galactic war 1.";
        allGuns.Add(rbpump);
        // Id 35's third column equals id 11's because both pass 20 as the thirteenth argument. Its
        // fourth comes from 8: 8 × 1.05^10 ≈ 13.03 → 13. Its second comes from 32 / 2 = 16: 16 ×
        // 1.1^9 ≈ 37.73 → 38.
        GunClass colt45 = new GunClass(35, "Colt M1911", "Colt45", 32, true, 0, 1, 8, 24, 24, 24, 0.3f, 20, 0, "Colt 45 desc", "Weapons/Colt45", "Guns/Colt45", "Achivements/Colt45", "Achivements/Colt45Locked", "Audio/muzika/Colt45",false,20);
        colt45.AddGunLevel(1, 16, 22, 8, 25);
        colt45.AddGunLevel(2, 18, 24, 9, 26);
        colt45.AddGunLevel(3, 19, 27, 9, 28);
        colt45.AddGunLevel(4, 21, 29, 10, 29);
        colt45.AddGunLevel(5, 23, 32, 10, 31);
        colt45.AddGunLevel(6, 26, 35, 11, 32);
        colt45.AddGunLevel(7, 28, 39, 11, 34);
        colt45.AddGunLevel(8, 31, 43, 12, 35);
        colt45.AddGunLevel(9, 34, 47, 12, 37);
        colt45.AddGunLevel(10, 38, 52, 13, 39);
        colt45.Description = "Colt M1911 or Kongsberg Colt as it was called, was produced in Norway. During the WW2, 8200 were produced. ";
        allGuns.Add(colt45);
        // Id 36's second column comes from 56 / 2 = 28 and its third from 10, the same as id 0's.
        // The last two columns come from 50 and 150 with 5% growth. Id 39 repeats every number
        // here.
        GunClass miniGun = new GunClass(36, "MiniGun", "MiniGun", 56, true, 0, 7, 50, 150, 150, 150, 0.1f, 10, 0, "MiniGun desc", "Weapons/MiniGun", "Guns/MiniGun", "Achivements/MiniGun", "Achivements/MiniGunLocked", "Audio/muzika/MiniGun",false,20);
        miniGun.AddGunLevel(1, 28, 11, 52, 158);
        miniGun.AddGunLevel(2, 31, 12, 55, 165);
        miniGun.AddGunLevel(3, 34, 13, 58, 174);
        miniGun.AddGunLevel(4, 37, 15, 61, 182);
        miniGun.AddGunLevel(5, 41, 16, 64, 191);
        miniGun.AddGunLevel(6, 45, 18, 67, 201);
        miniGun.AddGunLevel(7, 50, 19, 70, 211);
        miniGun.AddGunLevel(8, 55, 21, 74, 222);
        miniGun.AddGunLevel(9, 60, 24, 78, 233);
        // Worked level 10: 150 × 1.05^10 ≈ 244.33 → 244, 50 × 1.05^10 ≈ 81.44 → 81, and 28 × 1.1^9
        // ≈ 66.02 → 66. Level 1 stores 52.5 as 52 and 157.5 as 158, each half going to the even
        // neighbour.
        miniGun.AddGunLevel(10, 66, 26, 81, 244);
        miniGun.Description = "M134 Minigun is a six-barrel rotary mahine gun with a high rate of fire. It originates from the US and it was designed in 1960.";
        allGuns.Add(miniGun);
        // Id 37 passes 36 as the fourth argument and 18 as the thirteenth. Its second column (half
        // of 36 grown from level 1) therefore equals its third column shifted by one level: 18,
        // 20, 22 against 20, 22, 24, both ending with 42.4 → 42 and 46.7 → 47.
        GunClass thompson = new GunClass(37, "Thompson", "Thompson", 36, true, 0, 3, 25, 40, 40, 40, 0.1f, 18, 0, "Thompson desc", "Weapons/Thompson", "Guns/Thompson", "Achivements/Thompson", "Achivements/ThompsonLocked", "Audio/muzika/Thompson",false,20);
        thompson.AddGunLevel(1, 18, 20, 26, 42);
        thompson.AddGunLevel(2, 20, 22, 28, 44);
        thompson.AddGunLevel(3, 22, 24, 29, 46);
        thompson.AddGunLevel(4, 24, 26, 30, 49);
        thompson.AddGunLevel(5, 26, 29, 32, 51);
        thompson.AddGunLevel(6, 29, 32, 34, 54);
        thompson.AddGunLevel(7, 32, 35, 35, 56);
        thompson.AddGunLevel(8, 35, 39, 37, 59);
        thompson.AddGunLevel(9, 39, 42, 39, 62);
        thompson.AddGunLevel(10, 42, 47, 41, 65);
        thompson.Description = "Tommy Gun is an American submachine gun that was used in WW2. Approximately 2.000.000 were produced between the years 1921 and 1945. ";
        allGuns.Add(thompson);
        // Id 38 combines bases already used elsewhere: 20 for the second column, as in id 14; 13,
        // as in id 9; 20 and 40 with 5% growth. The fifth column follows 40 × 1.05^level, for
        // example 53.6 → 54 at level 6.
        GunClass uzi = new GunClass(38, "Uzi", "Uzi", 40, true, 0, 3, 20, 40, 40, 40, 0.1f, 13, 0, "Uzi desc", "Weapons/Uzi", "Guns/Uzi", "Achivements/Uzi", "Achivements/UziLocked", "Audio/muzika/Uzi",false,20);
        uzi.AddGunLevel(1, 20, 14, 21, 42);
        uzi.AddGunLevel(2, 22, 16, 22, 44);
        uzi.AddGunLevel(3, 24, 17, 23, 46);
        uzi.AddGunLevel(4, 27, 19, 24, 49);
        uzi.AddGunLevel(5, 29, 21, 26, 51);
        uzi.AddGunLevel(6, 32, 23, 27, 54);
        uzi.AddGunLevel(7, 35, 25, 28, 56);
        uzi.AddGunLevel(8, 39, 28, 30, 59);
        uzi.AddGunLevel(9, 43, 31, 31, 62);
        uzi.AddGunLevel(10, 47, 34, 33, 65);
        uzi.Description = "Israeli open-bolt, blowback-operated submachine gun was first designed in the late 1940s. IDF first used it in 1954.";
        allGuns.Add(uzi);
        // Id 39 reuses id 36's key, every resource path and every number, and differs only in its
        // id, display name, short text and Description. Changing any MiniGun asset changes how
        // both entries load.
        GunClass m1917Browning = new GunClass(39, "M1917 Browning", "MiniGun", 56, true, 0, 7, 50, 150, 150, 150, 0.1f, 10, 0, "M1917 Browning desc", "Weapons/MiniGun", "Guns/MiniGun", "Achivements/MiniGun", "Achivements/MiniGunLocked", "Audio/muzika/MiniGun",false,20);
        m1917Browning.AddGunLevel(1, 28, 11, 52, 158);
        m1917Browning.AddGunLevel(2, 31, 12, 55, 165);
        m1917Browning.AddGunLevel(3, 34, 13, 58, 174);
        m1917Browning.AddGunLevel(4, 37, 15, 61, 182);
        m1917Browning.AddGunLevel(5, 41, 16, 64, 191);
        m1917Browning.AddGunLevel(6, 45, 18, 67, 201);
        m1917Browning.AddGunLevel(7, 50, 19, 70, 211);
        m1917Browning.AddGunLevel(8, 55, 21, 74, 222);
        m1917Browning.AddGunLevel(9, 60, 24, 78, 233);
        m1917Browning.AddGunLevel(10, 66, 26, 81, 244);
        m1917Browning.Description = "M1917 Browning is a heavy machine gun used in the WW2. It fired 450 rounds per minute. In wars it used to be mounted on vehicles, but you are strong enough to carry it!";
        allGuns.Add(m1917Browning);
        // Id 40 reuses id 14's key, every path and the short "AWP desc" string, but its own
        // numbers give new rows. The third column follows 80 × 1.1^level up to 207.499 → 207, and
        // the second follows 26 × 1.1^(level−1).
        GunClass gewehr43 = new GunClass(40, "Walther Gewehr 43", "AWP", 52, false, 0, 4, 1, 10, 1, 10, 0.9f, 80, 0, "AWP desc", "Weapons/AWP", "Guns/AWP", "Achivements/AWP", "Achivements/AWPLocked", "Audio/muzika/AWP",false,20);
        gewehr43.AddGunLevel(1, 26, 88, 1, 10);
        gewehr43.AddGunLevel(2, 29, 97, 1, 11);
        gewehr43.AddGunLevel(3, 31, 106, 1, 12);
        gewehr43.AddGunLevel(4, 35, 117, 1, 12);
        gewehr43.AddGunLevel(5, 38, 129, 1, 13);
        gewehr43.AddGunLevel(6, 42, 142, 1, 13);
        gewehr43.AddGunLevel(7, 46, 156, 1, 14);
        gewehr43.AddGunLevel(8, 51, 171, 1, 15);
        gewehr43.AddGunLevel(9, 56, 189, 1, 16);
        gewehr43.AddGunLevel(10, 61, 207, 1, 16);
        gewehr43.Description = "Walther Gewehr 43 or Karabiner 43 is a self-loading, semi-automatic rifle used by Nazi Germany during WW2. It was effective in a range of 500m, even 800m when using a scope.";
        allGuns.Add(gewehr43);
        // Id 41's fourth and fifth columns are the same as id 13's (6 to 10, from 6 × 1.05^level).
        // The only numeric difference between the two constructors is the thirteenth argument, 9
        // instead of 7.
        GunClass remingtonModel31 = new GunClass(41, "Remington Model 31", "Shotgun", 35, false, 0, 2, 6, 6, 6, 6, 0.7f, 9, 0, "Shotgun desc", "Weapons/Shotgun", "Guns/Shotgun", "Achivements/Shotgun", "Achivements/ShotgunLocked", "Audio/muzika/Shotgun",false,20);
        remingtonModel31.AddGunLevel(1, 18, 10, 6, 6);
        remingtonModel31.AddGunLevel(2, 19, 11, 7, 7);
        remingtonModel31.AddGunLevel(3, 21, 12, 7, 7);
        remingtonModel31.AddGunLevel(4, 23, 13, 7, 7);
        remingtonModel31.AddGunLevel(5, 26, 14, 8, 8);
        remingtonModel31.AddGunLevel(6, 28, 16, 8, 8);
        remingtonModel31.AddGunLevel(7, 31, 18, 8, 8);
        remingtonModel31.AddGunLevel(8, 34, 19, 9, 9);
        remingtonModel31.AddGunLevel(9, 38, 21, 9, 9);
        remingtonModel31.AddGunLevel(10, 41, 23, 10, 10);
        remingtonModel31.Description = "This pump-action model was used by the U.S. army during WW2. Approximately 196.000 were made during 1931 and 1949.";
        allGuns.Add(remingtonModel31);
        // Id 42 shares id 38's audio path and last three columns, since both pass 20, 40 and 13.
        // Only the fourth argument differs, 35 instead of 40. That starts the second column at
        // 17.5 → 18 and gives 25.6 → 26 at level 5.
        GunClass mp40 = new GunClass(42, "MP40", "MP40", 35, true, 0, 3, 20, 40, 40, 40, 0.1f, 13, 0, "MP40 desc", "Weapons/MP40", "Guns/MP40", "Achivements/MP40", "Achivements/MP40Locked", "Audio/muzika/Uzi",false,20);
        mp40.AddGunLevel(1, 18, 14, 21, 42);
        mp40.AddGunLevel(2, 19, 16, 22, 44);
        mp40.AddGunLevel(3, 21, 17, 23, 46);
        mp40.AddGunLevel(4, 23, 19, 24, 49);
        mp40.AddGunLevel(5, 26, 21, 26, 51);
        mp40.AddGunLevel(6, 28, 23, 27, 54);
        mp40.AddGunLevel(7, 31, 25, 28, 56);
        mp40.AddGunLevel(8, 34, 28, 30, 59);
        mp40.AddGunLevel(9, 38, 31, 31, 62);
        mp40.AddGunLevel(10, 41, 34, 33, 65);
        mp40.Description = "MP40 submachine gun was used by the infantrymen, paratroopers and squad leasers of the Axis powers during the WW2.";
        allGuns.Add(mp40);
        // Id 43's third column follows 24 × 1.1^level: level 6 is 42.52 → 43 and level 10 is 62.25
        // → 62. Its second column reuses the 10-based sequence of id 3.
        GunClass baraxe = new GunClass(43, "Barbarian Axe", "BarbarianAxe", 20, true, 0, 10, 1, 1, 1, 1, 0.3f, 24, 0, "Barbarian Axe desc", "Weapons/BarbarianAxe", "Guns/BarbarianAxe", "Achivements/BarbarianAxe", "Achivements/BarbarianAxeLocked", "Audio/muzika/Knife",false,20);
        baraxe.AddGunLevel(1, 10, 26, 1, 1);
        baraxe.AddGunLevel(2, 11, 29, 1, 1);
        baraxe.AddGunLevel(3, 12, 32, 1, 1);
        baraxe.AddGunLevel(4, 13, 35, 1, 1);
        baraxe.AddGunLevel(5, 15, 39, 1, 1);
        baraxe.AddGunLevel(6, 16, 43, 1, 1);
        baraxe.AddGunLevel(7, 18, 47, 1, 1);
        baraxe.AddGunLevel(8, 19, 51, 1, 1);
        baraxe.AddGunLevel(9, 21, 57, 1, 1);
        baraxe.AddGunLevel(10, 24, 62, 1, 1);
        baraxe.Description = "Usually used for woodwork, but in the hands of the savage barbarians it could be quite dangerous.";
        allGuns.Add(baraxe);
        // Id 44's second column follows 9 × 1.1^(level−1), the same as id 10's. The third follows
        // 22 × 1.1^level, ending at 57.06 → 57.
        GunClass oneHandAxe = new GunClass(44, "One Hand Axe", "OneHandAxe", 18, true, 0, 10, 1, 1, 1, 1, 0.3f, 22, 0, "One Hand Axe desc", "Weapons/OneHandAxe", "Guns/OneHandAxe", "Achivements/OneHandAxe", "Achivements/OneHandAxeLocked", "Audio/muzika/Knife",false,20);
        oneHandAxe.AddGunLevel(1, 9, 24, 1, 1);
        oneHandAxe.AddGunLevel(2, 10, 27, 1, 1);
        oneHandAxe.AddGunLevel(3, 11, 29, 1, 1);
        oneHandAxe.AddGunLevel(4, 12, 32, 1, 1);
        oneHandAxe.AddGunLevel(5, 13, 35, 1, 1);
        oneHandAxe.AddGunLevel(6, 14, 39, 1, 1);
        oneHandAxe.AddGunLevel(7, 16, 43, 1, 1);
        oneHandAxe.AddGunLevel(8, 18, 47, 1, 1);
        oneHandAxe.AddGunLevel(9, 19, 52, 1, 1);
        oneHandAxe.AddGunLevel(10, 21, 57, 1, 1);
        oneHandAxe.Description = "One handed axe or battle axe as it is also called was used in the most parts of the world through different times in history.";
        allGuns.Add(oneHandAxe);
        // Ids 45 and 59 pass identical constructor numbers and carry identical rows. Both columns
        // are 8-based and 18-based 10% sequences, ending at 19 and 47. The two differ only in
        // names, paths and description texts.
        GunClass axe = new GunClass(45, "Axe", "Axe", 16, true, 0, 10, 1, 1, 1, 1, 0.3f, 18, 0, "Uzi desc", "Weapons/Axe", "Guns/Axe", "Achivements/Axe", "Achivements/AxeLocked", "Audio/muzika/Knife",false,20);
        axe.AddGunLevel(1, 8, 20, 1, 1);
        axe.AddGunLevel(2, 9, 22, 1, 1);
        axe.AddGunLevel(3, 10, 24, 1, 1);
        axe.AddGunLevel(4, 11, 26, 1, 1);
        axe.AddGunLevel(5, 12, 29, 1, 1);
        axe.AddGunLevel(6, 13, 32, 1, 1);
        axe.AddGunLevel(7, 14, 35, 1, 1);
        axe.AddGunLevel(8, 16, 39, 1, 1);
        axe.AddGunLevel(9, 17, 42, 1, 1);
        axe.AddGunLevel(10, 19, 47, 1, 1);
        axe.Description = "No, you don't need it to chop wood, but to defend yourself. It is not really powerful, but it will get the job done.";
        allGuns.Add(axe);
        // Ids 46 and 54 share constructor numbers and rows. The second column follows 6 ×
        // 1.1^(level−1), which stores 7.26 as 7 and 7.99 as 8. The third column equals that of ids
        // 16 to 18 because all pass 30.
        GunClass cavSword = new GunClass(46, "Cavalry Sword", "CavalrySword", 12, true, 0, 10, 1, 1, 1, 1, 0.2f, 30, 0, "Cavalry Sword desc", "Weapons/CavalrySword", "Guns/CavalrySword", "Achivements/CavalrySword", "Achivements/CavalrySwordLocked", "Audio/muzika/Knife",false,20);
        cavSword.AddGunLevel(1, 6, 33, 1, 1);
        cavSword.AddGunLevel(2, 7, 36, 1, 1);
        cavSword.AddGunLevel(3, 7, 40, 1, 1);
        cavSword.AddGunLevel(4, 8, 44, 1, 1);
        cavSword.AddGunLevel(5, 9, 48, 1, 1);
        cavSword.AddGunLevel(6, 10, 53, 1, 1);
        cavSword.AddGunLevel(7, 11, 58, 1, 1);
        cavSword.AddGunLevel(8, 12, 64, 1, 1);
        cavSword.AddGunLevel(9, 13, 71, 1, 1);
        cavSword.AddGunLevel(10, 14, 78, 1, 1);
        cavSword.Description = "It is said that they were first used in 9th and 10th century by Magyars in Europe. Later they had a more widespread use and were also used in the Napoleonic era.";
        allGuns.Add(cavSword);
        // Id 47 is one of the five entries sharing id 1's numbers and rows. Its paths use its own
        // key, while its audio path is the shared Knife clip.
        GunClass crowbar = new GunClass(47, "Crowbar", "Crowbar", 14, true, 0, 10, 1, 1, 1, 1, 0.3f, 15, 0, "Crowbar desc", "Weapons/Crowbar", "Guns/Crowbar", "Achivements/Crowbar", "Achivements/CrowbarLocked", "Audio/muzika/Knife",false,20);
        crowbar.AddGunLevel(1, 7, 16, 1, 1);
        crowbar.AddGunLevel(2, 8, 18, 1, 1);
        crowbar.AddGunLevel(3, 8, 20, 1, 1);
        crowbar.AddGunLevel(4, 9, 22, 1, 1);
        crowbar.AddGunLevel(5, 10, 24, 1, 1);
        crowbar.AddGunLevel(6, 11, 27, 1, 1);
        crowbar.AddGunLevel(7, 12, 29, 1, 1);
        crowbar.AddGunLevel(8, 14, 32, 1, 1);
        crowbar.AddGunLevel(9, 15, 35, 1, 1);
        crowbar.AddGunLevel(10, 17, 39, 1, 1);
        crowbar.Description = "How can a game exist without a crowbar? As in the most games, crowbar is not used for breaking in.";
        allGuns.Add(crowbar);
        // Id 48's display name and key differ in wording: the display name is the second argument,
        // and every path uses the key given as the third argument.
        GunClass hstick = new GunClass(48, "Baseball Bat", "HooliganStick", 14, true, 0, 10, 1, 1, 1, 1, 0.3f, 15, 0, "Hooligan Stick desc", "Weapons/HooliganStick", "Guns/HooliganStick", "Achivements/HooliganStick", "Achivements/HooliganStickLocked", "Audio/muzika/Knife",false,20);
        hstick.AddGunLevel(1, 7, 16, 1, 1);
        hstick.AddGunLevel(2, 8, 18, 1, 1);
        hstick.AddGunLevel(3, 8, 20, 1, 1);
        hstick.AddGunLevel(4, 9, 22, 1, 1);
        hstick.AddGunLevel(5, 10, 24, 1, 1);
        hstick.AddGunLevel(6, 11, 27, 1, 1);
        hstick.AddGunLevel(7, 12, 29, 1, 1);
        hstick.AddGunLevel(8, 14, 32, 1, 1);
        hstick.AddGunLevel(9, 15, 35, 1, 1);
        hstick.AddGunLevel(10, 17, 39, 1, 1);
        hstick.Description = "A proper fight doesn't exist without a baseball bat. What else can you do with it? I have no idea.";
        allGuns.Add(hstick);
        // Id 49's second column starts at 15 and then stores 16.5 as 16, another half rounded to
        // even. Its third column comes from 30 and its fifth from 6, so the fifth rises only from
        // 6 to 10 across ten levels.
        GunClass musket = new GunClass(49, "Musket", "Musket", 30, true, 0, 1, 1, 6, 1, 6, 0.9f, 30, 0, "Musket desc", "Weapons/Musket", "Guns/Musket", "Achivements/Musket", "Achivements/MusketLocked", "Audio/muzika/Musket",false,20);
        musket.AddGunLevel(1, 15, 33, 1, 6);
        musket.AddGunLevel(2, 16, 36, 1, 7);
        musket.AddGunLevel(3, 18, 40, 1, 7);
        musket.AddGunLevel(4, 20, 44, 1, 7);
        musket.AddGunLevel(5, 22, 48, 1, 8);
        musket.AddGunLevel(6, 24, 53, 1, 8);
        musket.AddGunLevel(7, 27, 58, 1, 8);
        musket.AddGunLevel(8, 29, 64, 1, 9);
        musket.AddGunLevel(9, 32, 71, 1, 9);
        musket.AddGunLevel(10, 35, 78, 1, 10);
        musket.Description = "One of the first gunpowder weapons were not fast, as they had to reload them manually. But they are useful for the first few shots before you go into battle.";
        allGuns.Add(musket);
        // Id 50 is the last of the five entries that share id 1's constructor numbers and level
        // rows.
        GunClass nstick = new GunClass(50, "Nightstick", "Nightstick", 14, true, 0, 10, 1, 1, 1, 1, 0.3f, 15, 0, "Nightstick desc", "Weapons/Nightstick", "Guns/Nightstick", "Achivements/Nightstick", "Achivements/NightstickLocked", "Audio/muzika/Knife",false,20);
        nstick.AddGunLevel(1, 7, 16, 1, 1);
        nstick.AddGunLevel(2, 8, 18, 1, 1);
        nstick.AddGunLevel(3, 8, 20, 1, 1);
        nstick.AddGunLevel(4, 9, 22, 1, 1);
        nstick.AddGunLevel(5, 10, 24, 1, 1);
        nstick.AddGunLevel(6, 11, 27, 1, 1);
        nstick.AddGunLevel(7, 12, 29, 1, 1);
        nstick.AddGunLevel(8, 14, 32, 1, 1);
        nstick.AddGunLevel(9, 15, 35, 1, 1);
        nstick.AddGunLevel(10, 17, 39, 1, 1);
        nstick.Description = "Nightstick, baton, truncheon. It has as many names as low enforcement gave the beating with it throughout the history.";
        allGuns.Add(nstick);
        // Ids 51 and 52 share constructor numbers and rows. Their second column is id 1's 7-based
        // sequence, and their third is id 3's 40-based one, reaching 104 at level 10.
        GunClass officerSword = new GunClass(51, "Officer Sword", "OfficerSword", 14, true, 0, 10, 1, 1, 1, 1, 0.2f, 40, 0, "Officer Sword desc", "Weapons/OfficerSword", "Guns/OfficerSword", "Achivements/OfficerSword", "Achivements/OfficerSwordLocked", "Audio/muzika/Knife",false,20);
        officerSword.AddGunLevel(1, 7, 44, 1, 1);
        officerSword.AddGunLevel(2, 8, 48, 1, 1);
        officerSword.AddGunLevel(3, 8, 53, 1, 1);
        officerSword.AddGunLevel(4, 9, 59, 1, 1);
        officerSword.AddGunLevel(5, 10, 64, 1, 1);
        officerSword.AddGunLevel(6, 11, 71, 1, 1);
        officerSword.AddGunLevel(7, 12, 78, 1, 1);
        officerSword.AddGunLevel(8, 14, 86, 1, 1);
        officerSword.AddGunLevel(9, 15, 94, 1, 1);
        officerSword.AddGunLevel(10, 17, 104, 1, 1);
        officerSword.Description = "This straight-bladed was a regulation sword for the officers in the British army from 1897 untill today.";
        allGuns.Add(officerSword);
        GunClass pirateSword = new GunClass(52, "Pirate Sword", "PirateSword", 14, true, 0, 10, 1, 1, 1, 1, 0.2f, 40, 0, "Pirate Sword desc", "Weapons/PirateSword", "Guns/PirateSword", "Achivements/PirateSword", "Achivements/PirateSwordLocked", "Audio/muzika/Knife",false,20);
        pirateSword.AddGunLevel(1, 7, 44, 1, 1);
        pirateSword.AddGunLevel(2, 8, 48, 1, 1);
        pirateSword.AddGunLevel(3, 8, 53, 1, 1);
        pirateSword.AddGunLevel(4, 9, 59, 1, 1);
        pirateSword.AddGunLevel(5, 10, 64, 1, 1);
        pirateSword.AddGunLevel(6, 11, 71, 1, 1);
        pirateSword.AddGunLevel(7, 12, 78, 1, 1);
        pirateSword.AddGunLevel(8, 14, 86, 1, 1);
        pirateSword.AddGunLevel(9, 15, 94, 1, 1);
        pirateSword.AddGunLevel(10, 17, 104, 1, 1);
        pirateSword.Description = "This short, broad sabre also known as cutlass was the most common naval weapon during the Age of Sail. Can you imagine a pirate without it?";
        allGuns.Add(pirateSword);
        // Id 53's fifth column follows 70 × 1.05^level: 73.5 is stored as 74 at level 1 and 98.497
        // as 98 at level 7. The fourth follows 35 × 1.05^level. The audio path is id 37's.
        GunClass ppsh41 = new GunClass(53, "PPSh 41", "PPSH41", 40, false, 0, 7, 35, 70, 35, 70, 0.1f, 13, 0, "PPSH41 desc", "Weapons/PPSH41", "Guns/PPSH41", "Achivements/PPSH41", "Achivements/PPSH41Locked", "Audio/muzika/Thompson",false,20);
        ppsh41.AddGunLevel(1, 20, 14, 37, 74);
        ppsh41.AddGunLevel(2, 22, 16, 39, 77);
        ppsh41.AddGunLevel(3, 24, 17, 41, 81);
        ppsh41.AddGunLevel(4, 27, 19, 43, 85);
        ppsh41.AddGunLevel(5, 29, 21, 45, 89);
        ppsh41.AddGunLevel(6, 32, 23, 47, 94);
        ppsh41.AddGunLevel(7, 35, 25, 49, 98);
        ppsh41.AddGunLevel(8, 39, 28, 52, 103);
        ppsh41.AddGunLevel(9, 43, 31, 54, 109);
        ppsh41.AddGunLevel(10, 47, 34, 57, 114);
        ppsh41.Description = "Made in Soviet Union, this submachine gun is mostly known by the use of it in World War 2. One of its nicknames is pa-pa-sha which means daddy.";
        allGuns.Add(ppsh41);
        GunClass scimitar = new GunClass(54, "Scimitar", "Scimitar", 12, true, 0, 10, 1, 1, 1, 1, 0.2f, 30, 0, "Scimitar desc", "Weapons/Scimitar", "Guns/Scimitar", "Achivements/Scimitar", "Achivements/ScimitarLocked", "Audio/muzika/Knife",false,20);
        scimitar.AddGunLevel(1, 6, 33, 1, 1);
        scimitar.AddGunLevel(2, 7, 36, 1, 1);
        scimitar.AddGunLevel(3, 7, 40, 1, 1);
        scimitar.AddGunLevel(4, 8, 44, 1, 1);
        scimitar.AddGunLevel(5, 9, 48, 1, 1);
        scimitar.AddGunLevel(6, 10, 53, 1, 1);
        scimitar.AddGunLevel(7, 11, 58, 1, 1);
        scimitar.AddGunLevel(8, 12, 64, 1, 1);
        scimitar.AddGunLevel(9, 13, 71, 1, 1);
        scimitar.AddGunLevel(10, 14, 78, 1, 1);
        scimitar.Description = "This backsward originates from the Middle East amd was first used in the Abvasid era in the 9th century.";
        allGuns.Add(scimitar);
        // Id 55 passes 32 as both its eighth and ninth arguments, so the two 5% columns hold the
        // same value in every row, from 34 up to 32 × 1.05^10 ≈ 52.12 → 52.
        GunClass sten = new GunClass(55, "Sten", "Sten", 32, false, 0, 3, 32, 32, 32, 32, 0.1f, 13, 0, "Sten desc", "Weapons/Sten", "Guns/Sten", "Achivements/Sten", "Achivements/StenLocked", "Audio/muzika/Uzi",false,20);
        sten.AddGunLevel(1, 16, 14, 34, 34);
        sten.AddGunLevel(2, 18, 16, 35, 35);
        sten.AddGunLevel(3, 19, 17, 37, 37);
        sten.AddGunLevel(4, 21, 19, 39, 39);
        sten.AddGunLevel(5, 23, 21, 41, 41);
        sten.AddGunLevel(6, 26, 23, 43, 43);
        sten.AddGunLevel(7, 28, 25, 45, 45);
        sten.AddGunLevel(8, 31, 28, 47, 47);
        sten.AddGunLevel(9, 34, 31, 50, 50);
        sten.AddGunLevel(10, 38, 34, 52, 52);
        sten.Description = "First used in the 1941 in the Battle of Britain, this British submachine gun is named by its chief designers' first letters of the last names.";
        allGuns.Add(sten);
        // Id 56's second column comes from 8 / 2 = 4. 4 × 1.1 = 4.4 still stores 4, so levels 1
        // and 2 hold the same value before it rises to 9.
        GunClass tennisRacket = new GunClass(56, "Tennis Racket", "TenisRecket", 8, true, 0, 10, 1, 1, 1, 1, 0.3f, 10, 0, "Tennis Racket desc", "Weapons/TenisRecket", "Guns/TenisRecket", "Achivements/TenisRecket", "Achivements/TenisRecketLocked", "Audio/muzika/Knife",false,20);
        tennisRacket.AddGunLevel(1, 4, 11, 1, 1);
        tennisRacket.AddGunLevel(2, 4, 12, 1, 1);
        tennisRacket.AddGunLevel(3, 5, 13, 1, 1);
        tennisRacket.AddGunLevel(4, 5, 15, 1, 1);
        tennisRacket.AddGunLevel(5, 6, 16, 1, 1);
        tennisRacket.AddGunLevel(6, 6, 18, 1, 1);
        tennisRacket.AddGunLevel(7, 7, 19, 1, 1);
        tennisRacket.AddGunLevel(8, 8, 21, 1, 1);
        tennisRacket.AddGunLevel(9, 9, 24, 1, 1);
        tennisRacket.AddGunLevel(10, 9, 26, 1, 1);
        tennisRacket.Description = "Don't you hate it when someone interrupts your tenis match. You would just hit them with the racket. Well, now you can!";
        allGuns.Add(tennisRacket);
        // Id 57's third column follows 27 × 1.1^level, ending at 70.03 → 70. The second column
        // follows 11 × 1.1^(level−1), the same as id 4's.
        GunClass twohandedAxe = new GunClass(57, "Twohanded Axe", "TwohandedAxe", 22, true, 0, 10, 1, 1, 1, 1, 0.3f, 27, 0, "Twohanded Axe desc", "Weapons/TwohandedAxe", "Guns/TwohandedAxe", "Achivements/TwohandedAxe", "Achivements/TwohandedAxeLocked", "Audio/muzika/Knife",false,20);
        twohandedAxe.AddGunLevel(1, 11, 30, 1, 1);
        twohandedAxe.AddGunLevel(2, 12, 33, 1, 1);
        twohandedAxe.AddGunLevel(3, 13, 36, 1, 1);
        twohandedAxe.AddGunLevel(4, 15, 40, 1, 1);
        twohandedAxe.AddGunLevel(5, 16, 43, 1, 1);
        twohandedAxe.AddGunLevel(6, 18, 48, 1, 1);
        twohandedAxe.AddGunLevel(7, 19, 53, 1, 1);
        twohandedAxe.AddGunLevel(8, 21, 58, 1, 1);
        twohandedAxe.AddGunLevel(9, 24, 64, 1, 1);
        twohandedAxe.AddGunLevel(10, 26, 70, 1, 1);
        twohandedAxe.Description = "What is even stronger than one handed axe? Two handed axe. You have to be a bit stronger to hold it, but it might be worth it.";
        allGuns.Add(twohandedAxe);
        // Id 58 is another copy of id 1's numbers and rows with its own key and texts.
        GunClass stick = new GunClass(58, "Wooden Stick", "WoodenStick", 14, true, 0, 10, 1, 1, 1, 1, 0.3f, 15, 0, "Wooden Stick desc", "Weapons/WoodenStick", "Guns/WoodenStick", "Achivements/WoodenStick", "Achivements/WoodenStickLocked", "Audio/muzika/Knife",false,20);
        stick.AddGunLevel(1, 7, 16, 1, 1);
        stick.AddGunLevel(2, 8, 18, 1, 1);
        stick.AddGunLevel(3, 8, 20, 1, 1);
        stick.AddGunLevel(4, 9, 22, 1, 1);
        stick.AddGunLevel(5, 10, 24, 1, 1);
        stick.AddGunLevel(6, 11, 27, 1, 1);
        stick.AddGunLevel(7, 12, 29, 1, 1);
        stick.AddGunLevel(8, 14, 32, 1, 1);
        stick.AddGunLevel(9, 15, 35, 1, 1);
        stick.AddGunLevel(10, 17, 39, 1, 1);
        stick.Description = "If you are a bit unprepared for a battle, wooden stick is better than no stick at all. Since it is just a wooden stick it is pretty cheap.";
        allGuns.Add(stick);
        GunClass stickSNails = new GunClass(59, "Wooden Stick With Nails", "WoodenStickNails", 16, true, 0, 10, 1, 1, 1, 1, 0.3f, 18, 0, "Wooden Stick Nails desc", "Weapons/WoodenStickNails", "Guns/WoodenStickNails", "Achivements/WoodenStickNails", "Achivements/WoodenStickNailsLocked", "Audio/muzika/Knife",false,20);
        stickSNails.AddGunLevel(1, 8, 20, 1, 1);
        stickSNails.AddGunLevel(2, 9, 22, 1, 1);
        stickSNails.AddGunLevel(3, 10, 24, 1, 1);
        stickSNails.AddGunLevel(4, 11, 26, 1, 1);
        stickSNails.AddGunLevel(5, 12, 29, 1, 1);
        stickSNails.AddGunLevel(6, 13, 32, 1, 1);
        stickSNails.AddGunLevel(7, 14, 35, 1, 1);
        stickSNails.AddGunLevel(8, 16, 39, 1, 1);
        stickSNails.AddGunLevel(9, 17, 42, 1, 1);
        stickSNails.AddGunLevel(10, 19, 47, 1, 1);
        stickSNails.Description = "This looks really dangerous. These sharp nails are quite effective in the battle. I wouldn't want to get in the way of this weapon.";
        allGuns.Add(stickSNails);
        // Id 60's last two columns grow faster than on the firearms. The fourth follows 30 ×
        // 1.1^level and the fifth 60 × 1.08^level: level 3 gives 75.58 → 76 and level 10 gives
        // 129.53 → 130.
        GunClass sonicScrewdriver = new GunClass(60, "SonicScrewdriver", "SonicScrewdriver", 40, true, 0, 10, 30, 60, 1, 1, 0.3f, 10, 0, "Sonic Screwdriver desc", "Weapons/SonicScrewdriver", "Guns/SonicScrewdriver", "Achivements/SonicScrewdriver", "Achivements/SonicScrewdriverLocked", "Audio/muzika/Knife",false,20);
        sonicScrewdriver.AddGunLevel(1, 20, 11, 33, 65);
        sonicScrewdriver.AddGunLevel(2, 22, 12, 36, 70);
        sonicScrewdriver.AddGunLevel(3, 24, 13, 40, 76);
        sonicScrewdriver.AddGunLevel(4, 27, 15, 44, 82);
        sonicScrewdriver.AddGunLevel(5, 29, 16, 48, 88);
        sonicScrewdriver.AddGunLevel(6, 32, 18, 53, 95);
        sonicScrewdriver.AddGunLevel(7, 35, 19, 58, 103);
        sonicScrewdriver.AddGunLevel(8, 39, 21, 64, 111);
        sonicScrewdriver.AddGunLevel(9, 43, 24, 71, 120);
        sonicScrewdriver.AddGunLevel(10, 47, 26, 78, 130);
        sonicScrewdriver.Description = "This looks really dangerous. These sharp nails are quite effective in the battle. I wouldn't want to get in the way of this weapon.";
        allGuns.Add(sonicScrewdriver);
        // Ids 61 and 96 pass identical constructor numbers, carry identical rows and receive the
        // same Description sentence. Their second column stays at 4 for all ten levels, while the
        // third rises by one per level from 6 to 15.
        GunClass m24 = new GunClass(61, "M24", "M24", 8, true, 0, 20, 50, 50, 50, 50, 0.9f, 5, 0, "M24 description", "Weapons/M24", "Guns/M24", "Achivements/M24", "Achivements/M24Locked", "Audio/muzika/Throw",false,20);
        m24.AddGunLevel(1, 4,6,54,54);
        m24.AddGunLevel(2,4, 7,58,58);
        m24.AddGunLevel(3, 4,8,63,63);
        m24.AddGunLevel(4, 4,9,68,68);
        m24.AddGunLevel(5, 4,10,73,73);
        m24.AddGunLevel(6, 4,11,79,79);
        m24.AddGunLevel(7, 4,12,85,85);
        m24.AddGunLevel(8,4,13,92,92);
        m24.AddGunLevel(9,4,14,99,99);
        m24.AddGunLevel(10, 4,15,107,107);
        m24.Description = "C4 is not that strong explosive, but you can throw a lot of them. You missed someone? It does not matter, next time you can throw a bunch in their direction!";
        allGuns.Add(m24);
        // Ids jump from 61 to 82 here. After this Add, allGuns[62] holds id 82, so from this point
        // a list index no longer equals the weapon's id. Position 84 ends up holding id 104.
        GunClass elFire = new GunClass(82, "Fire Sword", "El_Fire", 17, true, 0, 17, 4, 5, 4, 4, 0.3f, 24, 0, "Fire Sword desc", "Weapons/El_Fire", "Guns/El_Fire", "Achivements/El_Fire", "Achivements/El_FireLocked", "Audio/muzika/Fire", false, 20);
        // The second column of the element swords grows by increasing steps rather than a fixed
        // factor. Starting at 8, it adds 2, 3, 4 … 10 to give 8, 10, 13, 17, 22, 28, 35, 43, 52,
        // 62.
        elFire.AddGunLevel(1, 8, 25, 5,6);
        elFire.AddGunLevel(2, 10, 27, 6, 7);
        elFire.AddGunLevel(3, 13, 28, 7, 8);
        elFire.AddGunLevel(4, 17, 31, 8, 8);
        elFire.AddGunLevel(5, 22, 35, 8, 9);
        elFire.AddGunLevel(6, 28, 38, 9, 9);
        elFire.AddGunLevel(7, 35, 41, 9, 10);
        elFire.AddGunLevel(8, 43, 43, 10, 10);
        elFire.AddGunLevel(9, 52, 45, 4, 10);
        elFire.AddGunLevel(10, 62, 4, 4, 10);
        elFire.Description = "Enemies will run from the blazing balls of fire that are torpedoed from the point of this sword. This guy is on fireeee!";
        allGuns.Add(elFire);
        // Id 83's ten rows are identical to id 82's. The constructors differ in the fourth
        // argument (19 versus 17), the thirteenth (26 versus 24), names, paths and audio.
        GunClass elMag = new GunClass(83, "Magic Sword", "El_Magic", 19, true, 0, 17, 4, 5, 4, 4, 0.3f, 26, 0, "Magic Sword desc", "Weapons/El_Magic", "Guns/El_Magic", "Achivements/El_Magic", "Achivements/El_MagicLocked", "Audio/muzika/Magic", false, 20);
        elMag.AddGunLevel(1, 8, 25, 5, 6);
        elMag.AddGunLevel(2, 10, 27, 6, 7);
        elMag.AddGunLevel(3, 13, 28, 7, 8);
        elMag.AddGunLevel(4, 17, 31, 8, 8);
        elMag.AddGunLevel(5, 22, 35, 8, 9);
        elMag.AddGunLevel(6, 28, 38, 9, 9);
        elMag.AddGunLevel(7, 35, 41, 9, 10);
        elMag.AddGunLevel(8, 43, 43, 10, 10);
        elMag.AddGunLevel(9, 52, 45, 4, 10);
        elMag.AddGunLevel(10, 62, 4, 4, 10);
        elMag.Description = "Overwhelm your opponents with beautiful magic stars and destroy them with style. It is a bit stronger than the Fire Sword.";
        allGuns.Add(elMag);
        // Id 84's second column uses the same step pattern as id 82, shifted up by one: it starts
        // at 9, adds 2 through 10, and ends at 63.
        GunClass elToxic = new GunClass(84, "Toxic Sword", "El_Toxic", 19, true, 0, 17, 4, 5, 4, 4, 0.3f, 10, 0, "Toxic Sword desc", "Weapons/El_Toxic", "Guns/El_Toxic", "Achivements/El_Toxic", "Achivements/El_ToxicLocked", "Audio/muzika/Toxic", false, 20);
        elToxic.AddGunLevel(1, 9, 10, 5, 6);
        elToxic.AddGunLevel(2, 11, 11, 6, 7);
        elToxic.AddGunLevel(3, 14, 12, 7, 8);
        elToxic.AddGunLevel(4, 18, 14, 8, 8);
        elToxic.AddGunLevel(5, 23, 17, 8, 9);
        elToxic.AddGunLevel(6, 29, 19, 9, 9);
        elToxic.AddGunLevel(7, 36, 21, 9, 10);
        elToxic.AddGunLevel(8, 44, 23, 10, 10);
        elToxic.AddGunLevel(9, 53, 26, 4, 10);
        elToxic.AddGunLevel(10, 63, 4, 4, 10);
        elToxic.Description = "Poison will run through the veins of you enemies. As long as they stand in the toxic cloud, they receive damage from it.";
        allGuns.Add(elToxic);

        // Id 85's second column repeats id 82's 8 to 62 sequence exactly. Its third column
        // differs: it starts at 8 and grows by one or two per level up to level 9.
        GunClass elAir= new GunClass(85, "Air Sword", "El_Air", 17, true, 0, 17, 4, 5, 4, 4, 0.3f, 8, 0, "Air Sword desc", "Weapons/El_Air", "Guns/El_Air", "Achivements/El_Air", "Achivements/El_AirLocked", "Audio/muzika/Air", false, 20);
        elAir.AddGunLevel(1, 8, 8, 5, 6);
        elAir.AddGunLevel(2, 10, 9, 6, 7);
        elAir.AddGunLevel(3, 13, 10, 7, 8);
        elAir.AddGunLevel(4, 17, 12, 8, 8);
        elAir.AddGunLevel(5, 22, 14, 8, 9);
        elAir.AddGunLevel(6, 28, 16, 9, 9);
        elAir.AddGunLevel(7, 35, 18, 9, 10);
        elAir.AddGunLevel(8, 43, 20, 10, 10);
        elAir.AddGunLevel(9, 52, 23, 4, 10);
        elAir.AddGunLevel(10, 62, 4, 4, 10);
        elAir.Description = "Not as powerful as poison, but still dangerous. Shoot the cloud of air into your opponents and destroy them!";
        allGuns.Add(elAir);

        // Id 86's second column starts at 9 and adds 3, 3, 4, 5 … 10, ending at 64. Unlike ids 82
        // to 85 and 88 to 89, these constructors pass 15, 29, 15, 25 and 0.1f.
        GunClass elIce = new GunClass(86, "Ice Sword", "El_Ice", 18, true, 0, 18, 15, 29, 15, 25, 0.1f, 5, 0, "Ice Sword desc", "Weapons/El_Ice", "Guns/El_Ice", "Achivements/El_Ice", "Achivements/El_IceLocked", "Audio/muzika/Ice", false, 20);
        elIce.AddGunLevel(1, 9, 6, 16, 30);
        elIce.AddGunLevel(2, 12, 6, 17, 32);
        elIce.AddGunLevel(3, 15, 7, 18, 33);
        elIce.AddGunLevel(4, 19, 8, 20, 34);
        elIce.AddGunLevel(5, 24, 9, 21, 35);
        elIce.AddGunLevel(6, 30, 10, 22, 37);
        elIce.AddGunLevel(7, 37, 11, 23, 40);
        elIce.AddGunLevel(8, 45, 12, 25, 40);
        elIce.AddGunLevel(9, 54, 13, 25, 40);
        elIce.AddGunLevel(10, 64, 15, 27, 40);
        elIce.Description = "Ice sword shoots ice cubes into more than one enemy. You just have to go close enough to take damage. Ice, ice, baby!";
        allGuns.Add(elIce);

        // Id 87's rows add one to each of id 86's second-column values (10 to 65). Its audio path
        // is shared with ids 15 and 33.
        GunClass elThunder = new GunClass(87, "Thunder Sword", "El_Thunder", 20, true, 0, 18, 15, 29, 15, 25, 0.1f, 6, 0, "Thunder Sword desc", "Weapons/El_Thunder", "Guns/El_Thunder", "Achivements/El_Thunder", "Achivements/El_ThunderLocked", "Audio/muzika/Tesla", false, 20);
        elThunder.AddGunLevel(1, 10, 7, 16, 30);
        elThunder.AddGunLevel(2, 13, 7, 17, 32);
        elThunder.AddGunLevel(3, 16, 8, 18, 33);
        elThunder.AddGunLevel(4, 20, 9, 20, 34);
        elThunder.AddGunLevel(5, 25, 10, 21, 35);
        elThunder.AddGunLevel(6, 31, 11, 22, 37);
        elThunder.AddGunLevel(7, 38, 12, 23, 40);
        elThunder.AddGunLevel(8, 46, 13, 25, 40);
        elThunder.AddGunLevel(9, 55, 15, 25, 40);
        elThunder.AddGunLevel(10, 65, 15, 27, 40);
        elThunder.Description = "Even stronger than ice sword, thunder swords sends lightning into multiple rivals of yours. It even goes through walls!";
        allGuns.Add(elThunder);

        // Id 88's second column starts at 11 and adds 3, 3, 4, 5 … 10, ending at 66.
        GunClass elWater = new GunClass(88, "Water Sword", "El_Water", 24, true, 0, 17, 4, 5, 4, 4, 0.3f, 8, 0, "Water Sword desc", "Weapons/El_Water", "Guns/El_Water", "Achivements/El_Water", "Achivements/El_WaterLocked", "Audio/muzika/Water", false, 20);
        elWater.AddGunLevel(1, 11, 9, 5, 6);
        elWater.AddGunLevel(2, 14, 9, 6, 7);
        elWater.AddGunLevel(3, 17, 10, 7, 8);
        elWater.AddGunLevel(4, 21, 11, 8, 8);
        elWater.AddGunLevel(5, 26, 13, 8, 9);
        elWater.AddGunLevel(6, 32, 15, 9, 9);
        elWater.AddGunLevel(7, 39, 16, 9, 10);
        elWater.AddGunLevel(8, 47, 17, 10, 10);
        elWater.AddGunLevel(9, 56, 19, 4, 10);
        elWater.AddGunLevel(10, 66, 4, 4, 10);
        elWater.Description = "Water is important for life, but a strong stream will destroy the foes and shoot them into the air. Your own geyser does not hurt you!";
        allGuns.Add(elWater);
        // Id 89's second column starts at 13 and uses steps of 3, 4, 5, 6, 6, 7, 8, 9, 9, ending
        // at 70.
        GunClass elEarth = new GunClass(89, "Earth Sword", "El_Earth", 27, true, 0, 17, 4, 5, 4, 4, 0.3f, 9, 0, "Earth Sword desc", "Weapons/El_Earth", "Guns/El_Earth", "Achivements/El_Earth", "Achivements/El_EarthLocked", "Audio/muzika/Earth", false, 20);
        elEarth.AddGunLevel(1, 13, 10, 5, 6);
        elEarth.AddGunLevel(2, 16, 11, 6, 7);
        elEarth.AddGunLevel(3, 20, 12, 7, 8);
        elEarth.AddGunLevel(4, 25, 13, 8, 8);
        elEarth.AddGunLevel(5, 31, 15, 8, 9);
        elEarth.AddGunLevel(6, 37, 17, 9, 9);
        elEarth.AddGunLevel(7, 44, 18, 9, 10);
        elEarth.AddGunLevel(8, 52, 19, 10, 10);
        elEarth.AddGunLevel(9, 61, 21, 4, 10);
        elEarth.AddGunLevel(10, 70, 4, 4, 10);
        elEarth.Description = "Similar to water, earth sword shoots a hazardous tornado of gravel out of the ground. You can use it to shoot yourself to the higher ground.";
        allGuns.Add(elEarth);
        // Id 90's columns rise by one per level and then by two. The second column goes from 7 to
        // 15 by ones and then to 17. The third goes from 9 to 15 by ones and then 17, 19, 21.
        GunClass snowball = new GunClass(90, "Snowball", "Snowball", 14, true, 0, 6, 1, 1, 1, 1, 0.9f, 8, 0, "Snowball desc", "Weapons/Snowball", "Guns/Snowball", "Achivements/Snowball", "Achivements/SnowballLocked", "Audio/muzika/Throw",false,20);
        snowball.AddGunLevel(1, 7, 9, 1, 1);
        snowball.AddGunLevel(2, 8, 10, 1, 1);
        snowball.AddGunLevel(3, 9, 11, 1, 1);
        snowball.AddGunLevel(4, 10, 12, 1, 1);
        snowball.AddGunLevel(5, 11, 13, 1, 1);
        snowball.AddGunLevel(6, 12, 14, 1, 1);
        snowball.AddGunLevel(7, 13, 15, 1, 1);
        snowball.AddGunLevel(8, 14, 17, 1, 1);
        snowball.AddGunLevel(9, 15, 19, 1, 1);
        snowball.AddGunLevel(10, 17, 21, 1, 1);
        snowball.Description = "You can't imagine winter fun without a proper snowball fight, can you? Just use warm gloves so that your hands don't freeze";
        allGuns.Add(snowball);

        // Id 91's second column rises by exactly one per level from 5 to 14, and its fourth and
        // fifth columns are equal in every row.
        GunClass redDynamite = new GunClass(91, "TNT", "RedDynamite", 9, true, 0, 20, 25, 25, 25, 25, 0.9f, 10, 0, "TNT desc", "Weapons/RedDynamite", "Guns/RedDynamite", "Achivements/RedDynamite", "Achivements/RedDynamiteLocked", "Audio/muzika/Dynamite",false,20);
        redDynamite.AddGunLevel(1, 5, 11, 27, 27);
        redDynamite.AddGunLevel(2, 6, 12, 29, 29);
        redDynamite.AddGunLevel(3, 7, 13, 31, 31);
        redDynamite.AddGunLevel(4, 8, 14, 33, 33);
        redDynamite.AddGunLevel(5, 9, 15, 36, 36);
        redDynamite.AddGunLevel(6, 10, 17, 39, 39);
        redDynamite.AddGunLevel(7, 11, 19, 42, 42);
        redDynamite.AddGunLevel(8, 12, 21, 45, 45);
        redDynamite.AddGunLevel(9, 13, 23, 49, 49);
        redDynamite.AddGunLevel(10, 14, 25, 53, 53);
        redDynamite.Description = "It sure is a nice day for some explosions! You can thhrow this red TNT sticks like sand from the beach! Yeah, you have lots of them.";
        allGuns.Add(redDynamite);
        // Id 92 also has a second column rising by one per level, 6 to 15, and its last two
        // columns equal each other in every row, ending at 36.
        GunClass purpleDynamite = new GunClass(92, "Dynamite", "PurpleDynamite", 11, true, 0, 20, 17, 17, 17, 17, 0.9f, 15, 0, "Dynamite desc", "Weapons/PurpleDynamite", "Guns/PurpleDynamite", "Achivements/PurpleDynamite", "Achivements/PurpleDynamiteLocked", "Audio/muzika/Dynamite",false,20);
        purpleDynamite.AddGunLevel(1, 6, 17, 18, 18);
        purpleDynamite.AddGunLevel(2, 7, 19, 19, 19);
        purpleDynamite.AddGunLevel(3, 8, 21, 21, 21);
        purpleDynamite.AddGunLevel(4, 9, 23, 23, 23);
        purpleDynamite.AddGunLevel(5, 10, 25, 25, 25);
        purpleDynamite.AddGunLevel(6, 11, 28, 27, 27);
        purpleDynamite.AddGunLevel(7, 12, 31, 29, 29);
        purpleDynamite.AddGunLevel(8, 13, 34, 31, 31);
        purpleDynamite.AddGunLevel(9, 14, 37, 33, 33);
        purpleDynamite.AddGunLevel(10, 15, 41, 36, 36);
        purpleDynamite.Description = "You will need a few hits with the dynamite and your job is done here. Until another player comes around the corner.";
        allGuns.Add(purpleDynamite);
        // Ids 93 and 95 pass identical constructor numbers and carry identical rows. Both use the
        // shared Dynamite audio path and differ only in names, paths and texts.
        GunClass blueDynamite = new GunClass(93, "Plastic Explosive", "BlueDynamite", 19, false, 0, 20, 12, 12, 12, 12, 0.9f, 30, 0, "Plastic Explosive desc", "Weapons/BlueDynamite", "Guns/BlueDynamite", "Achivements/BlueDynamite", "Achivements/BlueDynamiteLocked", "Audio/muzika/Dynamite",false,20);
        blueDynamite.AddGunLevel(1, 10, 33, 13, 13);
        blueDynamite.AddGunLevel(2, 11, 36, 14, 14);
        blueDynamite.AddGunLevel(3, 12, 40, 15, 15);
        blueDynamite.AddGunLevel(4, 13, 44, 16, 16);
        blueDynamite.AddGunLevel(5, 14, 48, 17, 17);
        blueDynamite.AddGunLevel(6, 15, 53, 18, 18);
        blueDynamite.AddGunLevel(7, 17, 58, 19, 19);
        blueDynamite.AddGunLevel(8, 19, 64, 21, 21);
        blueDynamite.AddGunLevel(9, 21, 70, 23, 23);
        blueDynamite.AddGunLevel(10, 23, 77, 25, 25);
        blueDynamite.Description = "This plastic is fantastic! For an explosive I mean. It sure takes a lot of damage from your enemies. And you have quite a few in stock.";
        allGuns.Add(blueDynamite);
        // Id 94's second column starts at 12 and ends at 28. Its last two columns match in every
        // row, from 11 to 21.
        GunClass threeblueDynamite = new GunClass(94, "Three Blue Dynamites", "ThreeBlueDynamite", 23, false, 0, 20, 10, 10, 10, 10, 0.9f, 35, 0, "Three Blue Dynamites desc", "Weapons/ThreeBlueDynamite", "Guns/ThreeBlueDynamite", "Achivements/ThreeBlueDynamite", "Achivements/ThreeBlueDynamiteLocked", "Audio/muzika/Dynamite",false,20);
        threeblueDynamite.AddGunLevel(1, 12, 39, 11, 11);
        threeblueDynamite.AddGunLevel(2, 13, 43, 12, 12);
        threeblueDynamite.AddGunLevel(3, 14, 47, 13, 13);
        threeblueDynamite.AddGunLevel(4, 15, 52, 14, 14);
        threeblueDynamite.AddGunLevel(5, 17, 57, 15, 15);
        threeblueDynamite.AddGunLevel(6, 19, 63, 16, 16);
        threeblueDynamite.AddGunLevel(7, 21, 69, 17, 17);
        threeblueDynamite.AddGunLevel(8, 23, 76, 18, 18);
        threeblueDynamite.AddGunLevel(9, 25, 84, 19, 19);
        threeblueDynamite.AddGunLevel(10, 28, 92, 21, 21);
        threeblueDynamite.Description = "It is not called crazy bomb for nothing. You do not have that many of them, but they sure take a lot of damage. When upgraded they might even be lethal.";
        allGuns.Add(threeblueDynamite);
        GunClass greenDynamite = new GunClass(95, "Green Dynamite", "GreenDynamite", 19, false, 0, 20, 12, 12, 12, 12, 0.9f, 30, 0, "Green Dynamite desc", "Weapons/GreenDynamite", "Guns/GreenDynamite", "Achivements/GreenDynamite", "Achivements/GreenDynamiteLocked", "Audio/muzika/Dynamite",false,20);
        greenDynamite.AddGunLevel(1, 10, 33, 13, 13);
        greenDynamite.AddGunLevel(2, 11, 36, 14, 14);
        greenDynamite.AddGunLevel(3, 12, 40, 15, 15);
        greenDynamite.AddGunLevel(4, 13, 44, 16, 16);
        greenDynamite.AddGunLevel(5, 14, 48, 17, 17);
        greenDynamite.AddGunLevel(6, 15, 53, 18, 18);
        greenDynamite.AddGunLevel(7, 17, 58, 19, 19);
        greenDynamite.AddGunLevel(8, 19, 64, 21, 21);
        greenDynamite.AddGunLevel(9, 21, 70, 23, 23);
        greenDynamite.AddGunLevel(10, 23, 77, 25, 25);
        greenDynamite.Description = "Here comes the booom! This explosive is explosive and it explodes like hell! Throw a few into a bunch of enemies and destroy them all!";
        allGuns.Add(greenDynamite);

        // Id 96 copies id 61's numbers, rows and Description text, with its own key in the four
        // Weapons, Guns and Achivements paths and the shared Dynamite audio path.
        GunClass yelowDynamite = new GunClass(96, "Yellow Dynamite", "YellowDynamite", 8, true, 0, 20, 50, 50, 50, 50, 0.9f, 5, 0, "Yellow Dynamite description", "Weapons/YellowDynamite", "Guns/YellowDynamite", "Achivements/YellowDynamite", "Achivements/YellowDynamiteLocked", "Audio/muzika/Dynamite",false,20);
        yelowDynamite.AddGunLevel(1, 4, 6, 54, 54);
        yelowDynamite.AddGunLevel(2, 4, 7, 58, 58);
        yelowDynamite.AddGunLevel(3, 4, 8, 63, 63);
        yelowDynamite.AddGunLevel(4, 4, 9, 68, 68);
        yelowDynamite.AddGunLevel(5, 4, 10, 73, 73);
        yelowDynamite.AddGunLevel(6, 4, 11, 79, 79);
        yelowDynamite.AddGunLevel(7, 4, 12, 85, 85);
        yelowDynamite.AddGunLevel(8, 4, 13, 92, 92);
        yelowDynamite.AddGunLevel(9, 4, 14, 99, 99);
        yelowDynamite.AddGunLevel(10, 4, 15, 107, 107);
        // The Description assignment and the allGuns.Add call share one line. Moving or deleting
        // this line removes both steps together.
        yelowDynamite.Description = "C4 is not that strong explosive, but you can throw a lot of them. You missed someone? It does not matter, next time you can throw a bunch in their direction!"; allGuns.Add(yelowDynamite);

        // Id 97 passes 0.05f in the twelfth position, the only value below 0.1f used there in this
        // method. Its third column rises by 2 four times, then by 3 four times, then by 4: 17 to
        // 25, then 28 to 37, then 41.
        GunClass egg = new GunClass(97, "Egg", "Egg", 14, true, 0, 21, 1, 1, 1, 1, 0.05f, 15, 0, "Egg desc", "Weapons/Egg", "Guns/Egg", "Achivements/Snowball", "Achivements/EggLocked", "Audio/muzika/Throw",false,20);
        egg.AddGunLevel(1, 7, 17, 1, 1);
        egg.AddGunLevel(2, 8, 19, 1, 1);
        egg.AddGunLevel(3, 9, 21, 1, 1);
        egg.AddGunLevel(4, 10, 23, 1, 1);
        egg.AddGunLevel(5, 11, 25, 1, 1);
        egg.AddGunLevel(6, 12, 28, 1, 1);
        egg.AddGunLevel(7, 13, 31, 1, 1);
        egg.AddGunLevel(8, 14, 34, 1, 1);
        egg.AddGunLevel(9, 15, 37, 1, 1);
        egg.AddGunLevel(10, 17, 41, 1, 1);
        egg.Description = "It is not ok to throw food around, but in this case these virtual eggs are the perfect weapon to defeat the enemies.";
        allGuns.Add(egg);

        // Id 98's third column equals id 35's (22 to 52) because both pass 20. Its last column
        // grows from 6 like id 49's. It shares its audio path with ids 10 and 99.
        GunClass kubura = new GunClass(98, "Flintlock Pistol", "Kubura", 24, true, 0, 1, 1, 6, 1, 6, 0.7f, 20, 0, "Flintlock Pistol desc", "Weapons/Kubura", "Guns/Kubura", "Achivements/Kubura", "Achivements/KuburaLocked", "Audio/muzika/DesertEagle",false,20);
        kubura.AddGunLevel(1, 12, 22, 1, 6);
        kubura.AddGunLevel(2, 13, 24, 1, 7);
        kubura.AddGunLevel(3, 15, 27, 1, 7);
        kubura.AddGunLevel(4, 16, 29, 1, 7);
        kubura.AddGunLevel(5, 18, 32, 1, 8);
        kubura.AddGunLevel(6, 19, 35, 1, 8);
        kubura.AddGunLevel(7, 21, 39, 1, 8);
        kubura.AddGunLevel(8, 23, 43, 1, 9);
        kubura.AddGunLevel(9, 26, 47, 1, 9);
        kubura.AddGunLevel(10, 28, 52, 1, 10);
        kubura.Description = "Flintlock pistols were usually used next to cutlass or a sword because of their short range and time it needs to reload.";
        allGuns.Add(kubura);

        // Id 99's third column follows 25 × 1.1^level: 27.5 → 28 at level 1, then 30.25 → 30, up
        // to 64.84 → 65. Its second follows 13 × 1.1^(level−1), the same as id 7's.
        GunClass kuburaSrednja = new GunClass(99, "Middle Flintlock pistol", "KuburaSrednja", 26, true, 0, 1, 1, 6, 1, 6, 0.9f, 25, 0, "Middle Flintlock desc", "Weapons/KuburaSrednja", "Guns/KuburaSrednja", "Achivements/KuburaSrednja", "Achivements/KuburaSrednjaLocked", "Audio/muzika/DesertEagle", false, 20);
        kuburaSrednja.AddGunLevel(1, 13, 28, 1, 6);
        kuburaSrednja.AddGunLevel(2, 14, 30, 1, 7);
        kuburaSrednja.AddGunLevel(3, 16, 33, 1, 7);
        kuburaSrednja.AddGunLevel(4, 17, 37, 1, 7);
        kuburaSrednja.AddGunLevel(5, 19, 40, 1, 8);
        kuburaSrednja.AddGunLevel(6, 21, 44, 1, 8);
        kuburaSrednja.AddGunLevel(7, 23, 49, 1, 8);
        kuburaSrednja.AddGunLevel(8, 25, 54, 1, 9);
        kuburaSrednja.AddGunLevel(9, 28, 59, 1, 9);
        kuburaSrednja.AddGunLevel(10, 31, 65, 1, 10);
        kuburaSrednja.Description = "There were different sized flintlock pistols. From 15 cm (6 inches) to over 51 cm (20 inches). They were mostly used in 17th and 18th century.";
        allGuns.Add(kuburaSrednja);

        // Id 100 keeps id 13's 6-based last two columns but takes its third column from 32: 32 ×
        // 1.1^10 ≈ 83.0 → 83. It reuses id 13's audio path.
        GunClass dvocevkaSkracena = new GunClass(100, "Short-barreled Shotgun", "DvocevkaSkracena", 32, false, 0, 2, 6, 6, 6, 6, 0.7f, 32, 0, "Short-barreled desc", "Weapons/DvocevkaSkracena", "Guns/DvocevkaSkracena", "Achivements/DvocevkaSkracena", "Achivements/DvocevkaSkracenaLocked", "Audio/muzika/Shotgun", false, 20);
        dvocevkaSkracena.AddGunLevel(1, 16, 35, 6, 6);
        dvocevkaSkracena.AddGunLevel(2, 18, 39, 7, 7);
        dvocevkaSkracena.AddGunLevel(3, 19, 43, 7, 7);
        dvocevkaSkracena.AddGunLevel(4, 21, 47, 7, 7);
        dvocevkaSkracena.AddGunLevel(5, 23, 52, 8, 8);
        dvocevkaSkracena.AddGunLevel(6, 26, 57, 8, 8);
        dvocevkaSkracena.AddGunLevel(7, 28, 62, 8, 8);
        dvocevkaSkracena.AddGunLevel(8, 31, 69, 9, 9);
        dvocevkaSkracena.AddGunLevel(9, 34, 75, 9, 9);
        dvocevkaSkracena.AddGunLevel(10, 38, 83, 10, 10);
        dvocevkaSkracena.Description = "Short-barreled shotgun or sometimes sawed-off shotgun is made for close quarter combat. It's also a great animal defence if you go camping in the wild.";
        allGuns.Add(dvocevkaSkracena);

        // Id 101's columns come from 22 (half of 44), 40 and 10. Its second column ends at 22 ×
        // 1.1^9 ≈ 51.87 → 52, and its last column matches id 14's.
        GunClass winchester = new GunClass(101, "Winchester Rifle", "Winchester", 44, true, 0, 1, 1, 10, 1, 10, 0.5f, 40, 0, "Winchester Rifle desc", "Weapons/Winchester", "Guns/Winchester", "Achivements/Winchester", "Achivements/WinchesterLocked", "Audio/muzika/AWP", false, 20);
        winchester.AddGunLevel(1, 22, 44, 1, 10);
        winchester.AddGunLevel(2, 24, 48, 1, 11);
        winchester.AddGunLevel(3, 27, 53, 1, 12);
        winchester.AddGunLevel(4, 29, 59, 1, 12);
        winchester.AddGunLevel(5, 32, 64, 1, 13);
        winchester.AddGunLevel(6, 35, 71, 1, 13);
        winchester.AddGunLevel(7, 39, 78, 1, 14);
        winchester.AddGunLevel(8, 43, 86, 1, 15);
        winchester.AddGunLevel(9, 47, 94, 1, 16);
        winchester.AddGunLevel(10, 52, 104, 1, 16);
        winchester.Description = "The 1873 model was the most successful and was known as /'The Gun that Won the West/'. There was approximately 720.000 made between 1873 and 1919.";
        allGuns.Add(winchester);

        // Id 102's second and third columns follow 23 × 1.1^(level−1) and 44 × 1.1^level. Level 10
        // gives 54.23 → 54 and 114.12 → 114. Id 104 repeats both columns.
        GunClass karabiner98k = new GunClass(102, "Karabiner98k", "Karabiner98k", 46, true, 0, 1, 1, 10, 1, 10, 0.5f, 44, 0,"Karabiner98k desc", "Weapons/Karabiner98k", "Guns/Karabiner98k", "Achivements/Karabiner98k", "Achivements/Karabiner98kLocked", "Audio/muzika/AWP", false, 20);
        karabiner98k.AddGunLevel(1, 23, 48, 1, 10);
        karabiner98k.AddGunLevel(2, 25, 53, 1, 11);
        karabiner98k.AddGunLevel(3, 28, 59, 1, 12);
        karabiner98k.AddGunLevel(4, 31, 64, 1, 12);
        karabiner98k.AddGunLevel(5, 34, 71, 1, 13);
        karabiner98k.AddGunLevel(6, 37, 78, 1, 13);
        karabiner98k.AddGunLevel(7, 41, 86, 1, 14);
        karabiner98k.AddGunLevel(8, 45, 94, 1, 15);
        karabiner98k.AddGunLevel(9, 49, 104, 1, 16);
        karabiner98k.AddGunLevel(10, 54, 114, 1, 16);
        karabiner98k.Description = "This German bolt-action rifle that was in service from 1935 until 1945. It is mostly known by its use in the World War 2.";
        allGuns.Add(karabiner98k);

        // Id 103's four columns each repeat another entry's, because the bases match. Its second
        // column is id 10's (9), its third id 8's (17), its fourth id 35's (8) and its fifth id
        // 2's (12).
        GunClass luger = new GunClass(103, "Luger Pistol", "Luger", 18, false, 0, 1, 8, 12, 8, 12, 0.7f, 17, 0, "Luger desc", "Weapons/Luger", "Guns/Luger", "Achivements/Luger", "Achivements/LugerLocked", "Audio/muzika/Glock", false, 20);
        luger.AddGunLevel(1, 9, 19, 8, 13);
        luger.AddGunLevel(2, 10, 21, 9, 13);
        luger.AddGunLevel(3, 11, 23, 9, 14);
        luger.AddGunLevel(4, 12, 25, 10, 15);
        luger.AddGunLevel(5, 13, 27, 10, 15);
        luger.AddGunLevel(6, 14, 30, 11, 16);
        luger.AddGunLevel(7, 16, 33, 11, 17);
        luger.AddGunLevel(8, 18, 36, 12, 18);
        luger.AddGunLevel(9, 19, 40, 12, 19);
        luger.AddGunLevel(10, 21, 44, 13, 20);
        luger.Description = "The Pistole Parabellum 1908 or luger served in both World Wars and it was made from 1900 until 1942. It got its name by the designer Georg J. Luger.";
        allGuns.Add(luger);

        // Id 104's fourth column stays at 8 on every level rather than growing from the eighth
        // argument. Its fifth rises by one per level from 11 to 20.
        GunClass m1garand = new GunClass(104, "M1 Garand", "M1Garand", 46, true, 0, 1, 8, 10, 1, 10, 0.5f, 44, 0, "M1 Garand desc", "Weapons/M1Garand", "Guns/M1Garand", "Achivements/M1Garand", "Achivements/M1GarandLocked", "Audio/muzika/AWP", false, 20);
        m1garand.AddGunLevel(1, 23, 48, 8, 11);
        m1garand.AddGunLevel(2, 25, 53, 8, 12);
        m1garand.AddGunLevel(3, 28, 59, 8, 13);
        m1garand.AddGunLevel(4, 31, 64, 8, 14);
        m1garand.AddGunLevel(5, 34, 71, 8, 15);
        m1garand.AddGunLevel(6, 37, 78, 8, 16);
        m1garand.AddGunLevel(7, 41, 86, 8, 17);
        m1garand.AddGunLevel(8, 45, 94, 8, 18);
        m1garand.AddGunLevel(9, 49, 104, 8, 19);
        m1garand.AddGunLevel(10, 54, 114, 8, 20);
        m1garand.Description = "M1 Garand is an American semi-automatic rifle and was the standard rifle during World War 2 and the Korean War.";
        // After this line this call has appended 85 weapons to allGuns: ids 0 to 61 and 82 to 104,
        // in that order.
        allGuns.Add(m1garand);
        // The seven entries are appended in ascending order of their first argument: 50, 150, 300,
        // 700, 1500, 4000, 10000. Each price is a fixed text string, so nothing here formats or
        // converts it. The last argument is a path under an Inapp folder that follows one naming
        // scheme numbered 1 to 7.
        InAppItem inapp1 = new InAppItem(50, "0.99$", "battleoverplanets_item1", "Inapp/Coins 1");
        inApps.Add(inapp1);
        InAppItem inapp2 = new InAppItem(150, "2.99$", "battleoverplanets_item2", "Inapp/Coins 2");
        inApps.Add(inapp2);
        InAppItem inapp3 = new InAppItem(300, "4.99$", "battleoverplanets_item3", "Inapp/Coins 3");
        inApps.Add(inapp3);
        InAppItem inapp4 = new InAppItem(700, "9.99$", "battleoverplanets_item4", "Inapp/Coins 4");
        inApps.Add(inapp4);
        InAppItem inapp5 = new InAppItem(1500, "19.99$", "battleoverplanets_itemz5", "Inapp/Coins 5");
        inApps.Add(inapp5);
        InAppItem inapp6 = new InAppItem(4000, "49.99$", "battleoverplanets_item6", "Inapp/Coins 6");
        inApps.Add(inapp6);
        InAppItem inapp7 = new InAppItem(10000, "99.99$", "battleoverplanets_item7", "Inapp/Coins 7");
        inApps.Add(inapp7);

        // The three supplements use ids 0, 1 and 2 and are appended in that order, so their
        // positions in collectableSuplemetsList equal their ids only if the list starts empty. All
        // three pass false and one pair of Achivements image paths each.
        CollectableSuplements bullets = new CollectableSuplements(0, "Bullets", 0.5f, "prefabs/bulletSupplement 1", false, "Achivements/Bullets", "Achivements/BulletsLocked");
        collectableSuplemetsList.Add(bullets);
        CollectableSuplements coins = new CollectableSuplements(1, "Coin", 0.7f, "prefabs/CoinSupplement", false, "Achivements/Coins", "Achivements/CoinsLocked");
        collectableSuplemetsList.Add(coins);
        CollectableSuplements medkit = new CollectableSuplements(2, "Medkit", 0.3f, "prefabs/Medikit_01", false, "Achivements/Medkit", "Achivements/MedkitLocked");
        collectableSuplemetsList.Add(medkit);

        // guiAnimations is replaced with a new list on each call, unlike allGuns, so repeated
        // calls leave exactly these three entries. They use the five-argument GUIAnimationHelper
        // constructor, with 0f, false and "texture" in every entry.
        guiAnimations = new List<GUIAnimationHelper>();
        guiAnimations.Add(new GUIAnimationHelper(0, "HorizontalAnimationTexture", 0f, false, "texture"));
        guiAnimations.Add(new GUIAnimationHelper(1, "VerticalAnimationTexture", 0f, false, "texture"));
        guiAnimations.Add(new GUIAnimationHelper(2, "HorizontalGlowTexture", 0f, false, "texture"));

        // guiParticles is also recreated on each call. Its ids continue from guiAnimations (3 to 9
        // rather than restarting at 0), so guiParticles[0] carries id 3. Code that looks entries
        // up by id must not use the id as a list index. These entries use the three-argument
        // constructor with "particle".
        guiParticles = new List<GUIAnimationHelper>();
        guiParticles.Add(new GUIAnimationHelper(3, "ChestFireNew", "particle"));
        guiParticles.Add(new GUIAnimationHelper(4, "ChestGoldNew", "particle"));
        guiParticles.Add(new GUIAnimationHelper(5, "ChestIceNew", "particle"));
        guiParticles.Add(new GUIAnimationHelper(6, "ChestLinijeNew", "particle"));
        guiParticles.Add(new GUIAnimationHelper(7, "ChestMagicNew", "particle"));
        guiParticles.Add(new GUIAnimationHelper(8, "ChestPurpleStarsNew", "particle"));
        guiParticles.Add(new GUIAnimationHelper(9, "TackiceNew", "particle"));

    }
}
