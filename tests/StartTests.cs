/*
 * These tests cover small services. MainThreadExecutor must run queued actions on the next frame
 * even after one throws. SafePlayerPrefs must store doubles and reject ints. The DTO mappers must
 * round-trip a server profile into the sync DTO and replace an address-like name with the default
 * username. EventPublisher must dispatch by exact event type and keep going past a listener that
 * throws.
 */
using System.Collections.Generic;
using Obtatix;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void MainThreadExecutorRunsQueuedActionsInTheNextFrameAndIsolatesFailures()
    {
        Load("Armory");
        List<int> ran = new List<int>();
        MainThreadExecutor.DispatchToMainThread(() => { throw new System.Exception("boom"); });
        MainThreadExecutor.DispatchToMainThread(() => ran.Add(1));

        // Queued actions wait for the next frame, and the throwing action does not stop the one
        // after it.
        Assert.Empty(ran);
        EngineLoop.Frame();
        Assert.Equal(new[] { 1 }, ran);
    }
}

public class SessionTokenTests : GameTest
{
    [Fact]
    public void SafePlayerPrefsKeepsDoublesAndRefusesOtherTypes()
    {
        SafePlayerPrefs.Set("LAST_PRIZE_TIME", 1234.5, "LAST_PRIZE_TIME");

        Assert.Equal(1234.5, SafePlayerPrefs.Get<double>("LAST_PRIZE_TIME", "LAST_PRIZE_TIME"));
        // A missing key reads as 0.0.
        Assert.Equal(0.0, SafePlayerPrefs.Get<double>("MISSING", "MISSING"));
        // Assert.Throws needs the exact type, so the int setter must throw System.Exception
        // itself.
        Assert.Throws<System.Exception>(() => SafePlayerPrefs.Set("COUNT", 5, "COUNT"));
    }
}

public class ProfileDataTests : GameTest
{
    [Fact]
    public void ServerProfileMapsToDataAndBackToTheSyncDto()
    {
        // The player lists case c1 and inventory i1, and the case holds i1 with weight 3.
        UserDto user = JsonUtility.FromJson<UserDto>(
            "{\"player\":{\"name\":\"Neo\",\"coins\":700,\"cases\":[\"c1\"],\"inventories\":[{\"inventoryId\":\"i1\",\"selected\":true}]}," +
            "\"inventories\":[{\"id\":\"i1\",\"code\":\"MASK\",\"numberCode\":7}]," +
            "\"cases\":[{\"id\":\"c1\",\"code\":\"CASE\",\"numberCode\":1,\"inventories\":[{\"inventory\":\"i1\",\"weight\":3}]}]," +
            "\"gameConfigs\":[{\"key\":\"COINS_PACK1\",\"numberValue\":250}]}");

        Load("Armory");
        UserData data = new DtoToDataMapper(user).ToData();
        PlayerDto back = DataToDtoMapper.Map(data.PlayerData);

        Assert.Equal("Neo", back.name);
        Assert.Equal(700, back.coins);
        Assert.Equal(new[] { "c1" }, back.cases);
        Assert.Equal("i1", back.inventories[0].inventoryId);
        Assert.True(back.inventories[0].selected);
        // The statistics object appears in the sync JSON even though the input held none.
        Assert.Contains("\"statistics\":{\"shootHardLine\"", JsonUtility.ToJson(new SyncDto { player = back }));
    }

    [Fact]
    public void DefaultNamesAreReplacedByTheDefaultUsername()
    {
        UserDto user = JsonUtility.FromJson<UserDto>("{\"player\":{\"name\":\"someone@gmail.com\"}}");

        Load("Armory");

        // An address-like name is replaced by "Player Name".
        Assert.Equal("Player Name", new DtoToDataMapper(user).ToData().PlayerData.Name);
    }
}

public class EventPublisherTests
{
    public class Listener
    {
        public List<string> got = new List<string>();

        [EventListener]
        public void OnLoaded(DataLoadedEvent e) { got.Add("loaded"); }

        [EventListener]
        public void OnReady(GameConfigReadyEvent e) { throw new System.Exception("listener fails"); }
    }

    [Fact]
    public void PublishReachesListenersOfTheExactTypeAndSurvivesAFailingOne()
    {
        Listener first = new Listener(), second = new Listener();
        EventPublisher.Register(first);
        EventPublisher.Register(second);

        EventPublisher.Publish(new GameConfigReadyEvent());
        EventPublisher.Publish(new DataLoadedEvent(null));

        // Each listener got only "loaded": OnLoaded ignored the other event type, and the throwing
        // OnReady blocked neither the other listener nor the next publish.
        Assert.Equal(new[] { "loaded" }, first.got);
        Assert.Equal(new[] { "loaded" }, second.got);
    }
}
