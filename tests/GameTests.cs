/*
 * xUnit tests that rebuild the scene with Game.Build, drive it with Game.Play lines and check the
 * report text or the components left on the player and on zombies copied from the template. Build
 * comes first in each test because Scene, Time and Input are static and keep whatever an earlier
 * test left.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class GameTests
{
    static Player player => Game.player;
    static Animator anim => player.GetComponent<Animator>();
    static GameObject Zombie(float x) => Object.Instantiate(Game.zombie, new Vector3(x, 1, 0), Quaternion.identity);
    /// <summary>
    /// Passes when the two vectors are within 0.01 of each other.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f);

    [Fact]
    public void AxesMoveThePlayerAndTheCameraFollows()
    {
        Game.Build();
        Assert.Contains("player (-7.00, 1.00, 7.00)", Game.Play("2 1 1 0 0 0"));
        // The camera ends 19 above the player, the same offset they start with (20 against 1).
        Near(player.transform.position + new Vector3(0, 19, 0), Camera.main.transform.position);
    }

    [Fact]
    public void CursorFollowsTheMouseOverTheRoadOnly()
    {
        Game.Build();
        Assert.Contains("cursor (3.00, 0.10, 4.00)", Game.Play("0.1 0 0 0 3 4"));
        // At mouse x 30 the downward ray from the camera passes beyond the road, which spans -20
        // to 20.
        Assert.Contains("cursor hidden", Game.Play("0.1 0 0 0 30 0"));
    }

    static GameObject ShootZombie()
    {
        Game.Build();
        var zombie = Zombie(8);
        // One step with the button newly down and the mouse over the zombie at x 8.
        Assert.EndsWith("dead 1", Game.Play("0.02 0 0 1 8 0"));
        return zombie;
    }

    [Fact]
    public void HoldingTheButtonShootsTheFirstZombieHit()
    {
        var zombie = ShootZombie();
        // 7.5 is the near face of the zombie's 1-wide collider box centred at x 8.
        Near(new Vector3(7.5f, 0.156f, 0), Game.shot.GetComponent<LineRenderer>().positions[1]);
        Assert.Contains("Die", zombie.GetComponent<Animator>().triggers);
        Assert.True(zombie.GetComponent<ParticleSystem>().isPlaying);
        Assert.InRange(zombie.GetComponent<AudioSource>().volume, 0.0003f, 0.006f);
        Game.Play("0.1 1 0 1 8 0");
        Near(new Vector3(0, 1, 0), player.transform.position);
        Near(new Vector3(1, 0, 0), player.transform.rotation.forward);
        Game.Play("1 0 0 0 8 0");
        Assert.Equal(new[] { "Fire", "Up" }, anim.triggers);
        Assert.Null(zombie.GetComponent<Collider>());
        Assert.Null(zombie.GetComponent<NavMeshAgent>());
        Game.Play("4 0 0 0 8 0");
        Assert.DoesNotContain(zombie, Scene.objects);
    }

    [Fact]
    public void AnimationContrlSetsTheSpeedAndAShotZombieRemovesOnlyItsOwn()
    {
        var zombie = ShootZombie();
        Game.Play("1.1 0 0 0 8 0");
        Game.Play("0.1 1 0 0 8 0");
        // The player's speed float equals the movespeed of 5 set in Build, while the shot zombie
        // has lost its own AnimationContrl.
        Assert.Equal(5, anim.floats["speed"], 3);
        Assert.Null(zombie.GetComponent<AnimationContrl>());
    }

    [Fact]
    public void EachSpawnerMakesAZombieEveryPeriod()
    {
        Game.Build();
        Game.Play("4.02 0 0 0 0 0");
        var first = Game.Count("Zombie");
        // A range is used because the count after 4.02 s depends on when each spawner first fires;
        // the next 3.02 s adds exactly one zombie per spawner.
        Assert.InRange(first, 2, 4);
        Game.Play("3.02 0 0 0 0 0");
        Assert.Equal(first + 2, Game.Count("Zombie"));
    }

    [Fact]
    public void ZombiesHeadForThePlayerFacingTheirVelocity()
    {
        Game.Build();
        var zombie = Zombie(6);
        Game.Play("1 1 0 0 0 0");
        Near((player.transform.position - zombie.transform.position).normalized, zombie.transform.rotation.forward);
    }

    [Fact]
    public void AZombieBitesOnceOnArrivingAndTheTextFollowsTheLives()
    {
        Game.Build();
        Zombie(4);
        // The zombie starts 4 away and bites once within 1.5 s, taking lives from 5 to 4.
        Assert.Contains("lives 4 \"Am I ok?\"", Game.Play("1.5 0 0 0 0 0"));
        Game.Play("1 1 0 0 0 0");
        Assert.Contains("lives 3 \"I am ok, amn't I?\"", Game.Play("1 0 0 0 0 0"));
    }

    [Fact]
    public void AtNoLivesThePlayerDiesAndSpawnersAndZombiesStop()
    {
        Game.Build();
        player.lives = 1;
        var zombie = Zombie(4);
        Game.Play("2.5 0 0 0 0 0");
        Assert.Equal((0, 1f, true), (player.lives, anim.floats["Alive"], anim.triggers.Contains("Die")));
        Assert.Null(player.GetComponent<NavMeshAgent>());
        Assert.Null(player.GetComponent<AnimationContrl>());
        var (zombies, at) = (Game.Count("Zombie"), zombie.transform.position);
        Game.Play("8 0 0 0 0 0");
        // Eight more seconds change neither the zombie count nor the zombie's position.
        Assert.Equal((zombies, at), (Game.Count("Zombie"), zombie.transform.position));
    }
}
