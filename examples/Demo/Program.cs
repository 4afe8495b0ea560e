using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the host's part: builds a small scene from the game's own scripts, runs a few seconds of
/// frames through the stand-in's loop and prints what the scripts did.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameObject timed = new GameObject("Timed platform", typeof(BoxCollider2D), typeof(Animator));
        timed.AddComponent<PlatformBaseScript>();

        GameObject blinking = new GameObject("Blinking platform");
        blinking.SetActive(false);
        SpriteRenderer sprite = new GameObject("Sprite", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        sprite.transform.SetParent(blinking.transform, false);
        blinking.AddComponent<BoxCollider2D>();
        SetField(blinking.AddComponent<BlinkScript>(), "_delayTime", 0.5f);
        blinking.SetActive(true);

        new GameObject("Keys", typeof(KeyInput));
        Messenger.AddListener<ControlButtonType>(EventID.ControlButtonPressed, b => Console.WriteLine("{0,5:0.00} s  keys: pressed {1}", Time.time, b));
        Messenger.AddListener<ControlButtonType>(EventID.ControlButtonReleased, b => Console.WriteLine("{0,5:0.00} s  keys: released {1}", Time.time, b));

        Animator animator = timed.GetComponent<Animator>();
        int triggers = 0;
        for (int frame = 1; frame <= 20; frame++)
        {
            // Space is held from 0.75 s to 1 s.
            Host.SetKey(KeyCode.Space, frame == 4);
            Host.Run(0.25f);
            string played = "";
            for (; triggers < animator.TriggerLog.Count; triggers++)
            {
                played += " " + Animator.HashName(animator.TriggerLog[triggers]);
            }
            Console.WriteLine("{0,5:0.00} s  timed: solid {1,-5}{2,-12}  blinking: solid {3,-5} alpha {4:0.00}",
                Time.time, timed.GetComponent<BoxCollider2D>().enabled, played,
                blinking.GetComponent<Collider2D>().enabled, sprite.color.a);
        }
    }

    // The engine's loader sets serialized fields before the scripts wake; this does the same.
    private static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
