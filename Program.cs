// The example that plays the engine's part: it lays out the scene, runs the fixed steps,
// delivers contacts, resumes coroutines and reads the held keys from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static GameObject ballObject, leftPaddleObject, rightPaddleObject;
    public static Text scoreBoard;
    /// <summary>
    /// Pairs that overlapped at the end of the last step, each held once in scene order; an overlap
    /// lasting several steps is reported only on its first.
    /// </summary>
    static HashSet<(Collider2D, Collider2D)> touching = new();

    static GameObject add(string tag, float x, float y, float width, float height)
    {
        var gameObject = new GameObject { tag = tag };
        gameObject.transform.position = new Vector3(x, y, 0);
        gameObject.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return gameObject;
    }

    /// <summary>
    /// Only objects with activeSelf set take part, in scene order and then in the order their
    /// components were added, so a switched-off object gets no FixedUpdate and drops out of the
    /// overlap test.
    /// </summary>
    static List<T> active<T>() =>
        GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<T>()).ToList();

    // Methods are found by name, as the engine does.
    static void send(MonoBehaviour script, string name, params object[] args) =>
        script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);

    /// <summary>
    /// Every piece of shared static state is reset first, so each call, as each test makes, starts
    /// from an empty scene at time 0 with no keys held and no coroutine pending. Start is sent only
    /// once every object exists, so a script's Start can reach the others.
    /// </summary>
    public static void layOut()
    {
        GameObject.scene.Clear();
        MonoBehaviour.waiting.Clear();
        Input.axes.Clear();
        touching.Clear();
        Time.time = 0;
        scoreBoard = new GameObject().AddComponent<Text>();
        ballObject = add("Untagged", 0, 0, 0.5f, 0.5f);
        ballObject.AddComponent<Rigidbody2D>();
        ballObject.AddComponent<ball>().scoreBoard = scoreBoard;
        leftPaddleObject = add("leftPaddle", -8, 0, 0.5f, 2);
        leftPaddleObject.AddComponent<Rigidbody2D>();
        leftPaddleObject.AddComponent<leftPaddle>();
        rightPaddleObject = add("rightPaddle", 8, 0, 0.5f, 2);
        rightPaddleObject.AddComponent<Rigidbody2D>();
        rightPaddleObject.AddComponent<rightPaddle>();
        add("wall", 0, 7.5f, 20, 1);
        add("wall", 0, -7.5f, 20, 1);
        add("leftGoal", -10, 0, 1, 14);
        add("rightGoal", 10, 0, 1, 14);
        foreach (var script in active<MonoBehaviour>())
            send(script, "Start");
    }

    static void collide(Collider2D self, Collider2D other)
    {
        // The contact point is the spot on the other box nearest this object's centre.
        var contact = new ContactPoint2D { point = other.bounds.ClosestPoint(self.transform.position) };
        foreach (var script in self.gameObject.GetComponents<MonoBehaviour>())
            send(script, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject, collider = other, contacts = new[] { contact } });
        // Logged after the handlers ran, so the velocity shown is the one they left, e.g. after a
        // bounce.
        if (self.gameObject == ballObject)
        {
            var velocity = ballObject.GetComponent<Rigidbody2D>().velocity;
            Console.WriteLine($"{Time.time:0.00} {other.gameObject.tag} ({velocity.x:0.00}, {velocity.y:0.00})");
        }
    }

    public static void step()
    {
        // Within a step, scripts move first, overlaps are then tested at the new positions, and
        // only then does the clock advance and due coroutines resume.
        foreach (var script in active<MonoBehaviour>())
            send(script, "FixedUpdate");

        var colliders = active<Collider2D>();
        HashSet<(Collider2D, Collider2D)> now = new();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
                if (colliders[i].bounds.Intersects(colliders[j].bounds))
                    now.Add((colliders[i], colliders[j]));
        // Only pairs new since the last step are delivered, to both sides, the earlier collider in
        // scene order first.
        foreach (var (a, b) in now.Except(touching))
        {
            collide(a, b);
            collide(b, a);
        }
        touching = now;

        Time.time += Time.fixedDeltaTime;
        // FindAll returns a separate list, so removing entries and the re-adds made by
        // StartCoroutine leave this loop undisturbed; a resumed routine runs to its next yield and
        // is queued again from the new time, and one that finishes drops out.
        foreach (var waiting in MonoBehaviour.waiting.FindAll(w => w.at <= Time.time))
        {
            MonoBehaviour.waiting.Remove(waiting);
            waiting.owner.StartCoroutine(waiting.routine);
        }
    }

    // Each input line is "WASD Arrows seconds": the axes held, and for how long.
    public static void Main()
    {
        layOut();
        var shown = scoreBoard.text;
        Console.WriteLine(shown);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A line with fewer than three fields, or a value float.Parse rejects, throws and ends
            // the program.
            var held = line.Split();
            Input.axes["WASD"] = float.Parse(held[0]);
            Input.axes["Arrows"] = float.Parse(held[1]);
            // The duration becomes a whole number of fixed steps, e.g. 0.5 s gives 25; the axes
            // stay held after the line, and a duration under half a step runs no step.
            for (var steps = Math.Round(float.Parse(held[2]) / Time.fixedDeltaTime); steps > 0; steps--)
            {
                step();
                if (scoreBoard.text != shown)
                    Console.WriteLine(shown = scoreBoard.text);
            }
        }
    }
}
