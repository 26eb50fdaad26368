// The host's part: builds the scene, feeds the input, runs the frames and prints what the screen shows.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;

// Builds the scene once, then answers each input line with one report line until standard input
// ends.
Game.Build();
for (string line; (line = System.Console.ReadLine()) != null;)
    System.Console.WriteLine(Game.Play(line));

public static class Game
{
    public static Player player;
    /// <summary>
    /// The zombie object is a template kept out of Scene.objects, and spawners and tests copy it
    /// with Instantiate.
    /// </summary>
    public static GameObject shot, zombie;
    static GameObject cursor;
    static TextMeshProUGUI text;

    /// <summary>
    /// Every new GameObject already holds a Transform, so the given types are added after it, in
    /// order. That order decides which component GetComponent&lt;T&gt; returns first.
    /// </summary>
    static GameObject Add(Vector3 at, params System.Type[] types)
    {
        var o = new GameObject();
        o.transform.position = at;
        foreach (var t in types)
            o.AddComponent(t);
        Scene.objects.Add(o);
        return o;
    }

    /// <summary>
    /// Reads the arguments as name and value pairs and sets each instance field, public or private,
    /// by reflection.
    /// </summary>
    static void Fill(Component c, params object[] fields)
    {
        for (var i = 0; i < fields.Length; i += 2)
            c.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
    }

    public static void Build()
    {
        Scene.Clear();
        var road = Add(new(0, -0.5f, 0), typeof(Collider));
        road.layer = LayerMask.NameToLayer("Road");
        road.GetComponent<Collider>().size = new(40, 1, 40);
        Add(new(0, 20, 0), typeof(Camera), typeof(PlayerCamera));
        cursor = Add(default, typeof(SpriteRenderer), typeof(Cursor));
        shot = Add(default, typeof(LineRenderer), typeof(Shot));
        text = Add(default, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        var p = Add(new(0, 1, 0), typeof(Player), typeof(NavMeshAgent), typeof(Animator), typeof(AnimationContrl), typeof(CapsuleCollider));
        Fill(player = p.GetComponent<Player>(), "movespeed", 5f, "lives", 5, "BarrelLocation", p.transform, "t", text);
        zombie = Add(default, typeof(ZombieMovement), typeof(NavMeshAgent), typeof(CapsuleCollider), typeof(SphereCollider),
            typeof(Animator), typeof(AnimationContrl), typeof(AudioSource), typeof(ParticleSystem));
        // Removed right after it is built, so the template is neither stepped nor counted, yet it
        // can still be filled below.
        Scene.objects.Remove(zombie);
        zombie.tag = "Zombie";
        Fill(zombie.GetComponent<ZombieMovement>(), "clip", new AudioClip());
        foreach (var x in new[] { 15, -15 })
            Fill(Add(new(x, 1, 0), typeof(Spawner)).GetComponent<Spawner>(), "Enemy", zombie, "period", 3f);
    }

    public static string Play(string line)
    {
        // A line holds six numbers: seconds to run, the horizontal and vertical axes, the button
        // (1 means pressed), mouse x and mouse y.
        var a = line.Split().Select(float.Parse).ToArray();
        (Input.horizontal, Input.vertical, Input.button, Input.mousePosition) = (a[1], a[2], a[3] == 1, new(a[4], a[5], 0));
        // The input stays fixed for every step. Two seconds at 0.02 gives 100 steps, and a pressed
        // button counts as newly pressed only in the first step, and only if the previous line had
        // it released.
        for (var n = System.MathF.Round(a[0] / Time.deltaTime); n > 0; n--)
            Scene.Step();
        var seen = cursor.GetComponent<SpriteRenderer>().enabled ? cursor.transform.position.ToString() : "hidden";
        return $"{Time.time:0.00}s player {player.transform.position} lives {player.lives} \"{text.text}\" cursor {seen}"
            + $" shot {(shot.activeSelf ? "shown" : "hidden")} zombies {Count("Zombie")} dead {Count("Nope")}";
    }

    /// <summary>
    /// Looks at every object in Scene.objects, active or not.
    /// </summary>
    public static int Count(string tag) => Scene.objects.Count(o => o.tag == tag);
}
