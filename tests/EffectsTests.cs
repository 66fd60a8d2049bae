/*
 * Checks bullet, blood, death and ragdoll effects on the Harbor and Effects scenes, without the
 * backend. Spawn loads Harbor, records the start time used later to work out the dummy's speed,
 * waits for the room and the team menu, then clicks a side and returns the local controller.
 * Decals lists the rect indices of a controller's atlas decals, which tells the tests how many
 * decals were drawn and from which rects. Shots are fired with "key mouse0". Pooled impacts are
 * read through ObjectPool.GetSpawned and CountSpawned.
 */
using System;
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
    private float started;

    /// <summary>The match map and a click on a side: CT faces the dummy and the wall behind it, TR the wall's back.</summary>
    private PlayerController Spawn(string side)
    {
        Load("Harbor");
        // Taken right after Load, so the last dummy test can measure the time from here to its
        // first frame.
        started = Time.time;
        RunUntil(() => PhotonNetwork.inRoom && UI_PlayMenuController.instance.UI_menuTeamSelect.gameObject.activeInHierarchy);
        Run("click " + side);
        return GameController.instance.pController;
    }

    private static int[] Decals(MonoBehaviour controller)
    {
        return controller.GetComponent<FastDecalsAtlasRenderer>().Decals.ConvertAll(d => d.rectIndex).ToArray();
    }

    [Fact]
    public void AShotAtAWallDrawsADecalAndPlaysAPooledImpactOfTheWallsMaterial()
    {
        Spawn("TR");
        Run("key mouse0");

        BulletEffectsController bullets = BulletEffectsController.instance;
        // The wall's decal must come from rects 0 to 3; the occluder test below expects 4 to 7 for
        // its surface.
        Assert.InRange(Assert.Single(Decals(bullets)), 0, 3);
        GameObject impact = Assert.Single(ObjectPool.GetSpawned(bullets.concreteBImpact));
        // Compared to four decimal places: the impact sits at the wall surface at z 3.1.
        Assert.Equal(3.1f, impact.transform.position.z, 4);
        Assert.True(impact.GetComponent<AudioSource>().isPlaying);
        Assert.True(impact.GetComponent<ParticleSystem>().isPlaying);
        Assert.DoesNotContain(log, l => l.Contains("Exception"));
    }

    [Fact]
    public void AShotAtABodyBleedsOnTheWallBehindAndReachesOnInjureWithTheBonesDamage()
    {
        Spawn("CT");
        Run("key mouse0");

        PlayerController dummy = GameObject.Find("Dummy").GetComponent<PlayerController>();
        Assert.Equal(70, dummy.playerInfo.hp);
        FastDecalsAtlasRenderer.Decal decal = Assert.Single(BloodSplatterController.instance.GetComponent<FastDecalsAtlasRenderer>().Decals);
        Assert.InRange(decal.rectIndex, 0, 5);
        // The splatter decal lands on the wall behind the dummy, at z 2.899 to three places.
        Assert.Equal(2.899f, decal.position.z, 3);
        GameObject splat = Assert.Single(ObjectPool.GetSpawned(Resources.Load<GameObject>("BloodSplat.sm.03")));
        Assert.Equal(1, splat.GetComponentInChildren<ParticleEmitter>().particleCount);
        // A hit on a body draws blood but no bullet decal.
        Assert.Empty(Decals(BulletEffectsController.instance));
    }

    [Fact]
    public void DeathBlursAndPlaysTheCamerasDeathEffectRespawnFadesTheColourGradeInAndReloadBlendsItsLayer()
    {
        PlayerController player = Spawn("CT");
        Animator camera = CameraController.instance.GetComponent<Animator>();
        Assert.True(camera.GetBool("MatchStartedEffect"));
        // The match-start flag is cleared within 1.6 s of spawning.
        Frames(1.6f);
        Assert.False(camera.GetBool("MatchStartedEffect"));

        // Reloading raises the layer's target weight to 1 at once; a second later the weight has
        // reached 1 and the target is back at 0.
        Run("key r");
        Assert.Equal(1f, player.behaviour.targetVaule);
        Frames(1f);
        Assert.Equal(1f, player.behaviour.curWeight);
        Assert.Equal(0f, player.behaviour.targetVaule);

        // A kill of the local player is fed to the channel directly.
        Run("call GameController GCChannel.RecieveKill 0 1 31 -1 false");
        Assert.True(camera.GetBool("DeathEffect"));
        Assert.True(CameraController.instance.GetComponent<CameraBlur>().isBlurActive());
        // The death sound is heard to its end, the player out.
        Frames(0.9f);
        Assert.False(player.gameObject.activeSelf);
        // "One shot audio" is the name Unity gives the object made by AudioSource.PlayClipAtPoint.
        Assert.True(GameObject.Find("One shot audio").GetComponent<AudioSource>().isPlaying);
        // The timeline runs 0.9 s (player hidden), 2.1 s (death flag cleared), then 3.1 s (player
        // back, colour grade blending in, no blur).
        Frames(1.2f);
        Assert.False(camera.GetBool("DeathEffect"));
        Frames(1f);
        Assert.True(player.gameObject.activeSelf);
        Assert.Contains("Camera [blend 0.", Run("show Camera"));
        Assert.DoesNotContain("[blur]", Run("show Camera"));
    }

    [Fact]
    public void TheDummysDeathSoundsItsSparkGoesAfterItsDelayAndItsMovesCarryOnAtTheirSpeed()
    {
        Spawn("TR");
        GameObject dummy = GameObject.Find("Dummy");
        Run("call GameController GCChannel.RecieveKill 1 0 21 -1 false");
        // The dummy's death sound plays at the dummy's position.
        Assert.Equal(dummy.transform.position, GameObject.Find("One shot audio").transform.position);

        Run("key mouse0");
        GameObject spark = GameObject.Find("hitEffect(Clone)");
        Assert.Equal(3.1f, spark.transform.position.z, 4);
        Frames(1.1f);
        // Checked with == rather than Assert.Null, since a destroyed Unity object equals null only
        // through UnityEngine.Object's operator.
        Assert.True(spark == null);

        // A packet moves the dummy; until the next one it goes on at the speed since the last.
        Vector3 from = dummy.transform.position;
        dummy.transform.position += Vector3.right * 0.1f;
        EngineLoop.Frame();
        float interval = Time.time - started;
        EngineLoop.Frame();
        // The moved 0.1 over interval gives the speed; one more frame adds 0.1 × Time.Step /
        // interval. For example, an interval of 2 and a step of 0.02 give 0.101.
        Assert.Equal(0.1f + 0.1f * Time.Step / interval, dummy.transform.position.x - from.x, 4);
    }

    [Fact]
    public void TheRagdollPanelPushesTheChosenBoneAndTurnsTheDeathCameraToTheKiller()
    {
        Load("Effects");
        // Bone 1 with force 40: the asserts expect the spine to take the whole push and the head
        // none.
        Run("type boneIDField 1");
        Run("type forceField 40");
        Run("click buttonFall");

        Transform ragdoll = GameObject.Find("ragdoll").transform;
        Assert.Equal(new Vector3(0f, 0f, 40f), ragdoll.Find("spine").GetComponent<Rigidbody>().velocity);
        Assert.Equal(Vector3.zero, ragdoll.Find("head").GetComponent<Rigidbody>().velocity);
        Assert.False(ragdoll.GetComponent<Animator>().enabled);
        Transform deathCamera = GameObject.Find("deathCamera").transform;
        Assert.Equal(new Vector3(10f, 1.5f, 3f), deathCamera.position);
        // The camera must look along (0, 0.1, -8) normalised, within 1e-4 to allow for float
        // rounding.
        Assert.True(Vector3.Distance(new Vector3(0f, 0.1f, -8f).normalized, deathCamera.forward) < 1e-4f);
        // The impulse test, saved with its ragdoll on, pushed its bone at the start.
        Assert.Contains("chest [velocity (0.0, 0.0, 20.0)]", Run("show PersonTest"));
    }

    [Fact]
    public void AnImpactBehindADynamicOccluderIsHiddenFromTheViewAndOneBesideItIsNot()
    {
        Load("Effects");
        Run("mouse 851 360");
        Run("key mouse0");
        Assert.Empty(Decals(BulletEffectsController.instance));
        Assert.Empty(ObjectPool.GetSpawned(BulletEffectsController.instance.woodBImpact));
        // Assert.Contains on the list needs a line exactly equal to this text.
        Assert.Contains("BulletEffect ignored", log);

        Run("mouse 640 360");
        Run("key mouse0");
        // The shot beside the occluder is drawn, with rects 4 to 7 for that surface.
        Assert.InRange(Assert.Single(Decals(BulletEffectsController.instance)), 4, 7);
    }

    [Fact]
    public void APoolOfSixDropsAnotherPlayersImpactAndAMainOneRecyclesAnotherPlayersThenTheOldest()
    {
        Load("Effects");
        BulletEffectsController bullets = BulletEffectsController.instance;
        Collider wall = GameObject.Find("concreteWall").GetComponent<Collider>();
        Vector3 back = -Vector3.forward;
        Func<float, GameObject> shot = x => ObjectPool.GetSpawned(bullets.concreteBImpact).Find(p => Mathf.Abs(p.transform.position.x - x) < 0.01f);
        for (int i = 0; i < 6; i++) {
            // Six impacts at x -2.9 to -2.4, 0.1 apart, with one frame between each so they have a
            // spawn order. All are the main player's except i = 3, at x -2.6.
            bullets.effect(new Vector3(-2.9f + 0.1f * i, 1.6f, -0.1f), back, wall, i != 3);
            EngineLoop.Frame();
        }

        // The pool is full at six, so another player's seventh impact is dropped: the count stays
        // 6 and nothing appears at -1.2.
        bullets.effect(new Vector3(-1.2f, 1.6f, -0.1f), back, wall, false);
        Assert.Equal(6, ObjectPool.CountSpawned(bullets.concreteBImpact));
        Assert.Null(shot(-1.2f));

        GameObject other = shot(-2.6f);
        // A main player's shot takes over the one impact from another player (x -2.6), which is
        // now marked as the main player's.
        bullets.effect(new Vector3(-1.3f, 1.6f, -0.1f), back, wall, true);
        Assert.Same(other, shot(-1.3f));
        Assert.True(other.GetComponent<BulletEffectConfiguration>().mainPlayerBullet);

        GameObject oldest = shot(-2.9f);
        // With no other player's impact left, the oldest one (x -2.9) is recycled.
        bullets.effect(new Vector3(-1.4f, 1.6f, -0.1f), back, wall, true);
        Assert.Same(oldest, shot(-1.4f));
        Assert.Equal(6, ObjectPool.CountSpawned(bullets.concreteBImpact));
    }
}
