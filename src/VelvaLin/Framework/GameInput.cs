/*
 * Queues one-shot callbacks for the next left-button press or release on the 2D world. The first
 * ticket creates a hidden listener object. Its Update finds the pressed object with Physics2D,
 * keeps it until release, and drains the matching static list. Destroying the listener empties
 * both lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace VelvaLin.Framework
{
    public delegate void OnMousePressed<T>(T target);

    /// <summary>One-shot input tickets on the game world: each runs once, at the next tap down (not over the UI) or the next tap up,
    /// with the T on the object under the pointer when it was pressed (default when none). Tickets end with their scene.</summary>
    public static class GameInput
    {
        private static readonly List<Action<GameObject>> tapDownTickets = new List<Action<GameObject>>();
        private static readonly List<Action<GameObject>> tapUpTickets = new List<Action<GameObject>>();
        private static Listener listener;

        public static void AddOneTapDownTicket<T>(OnMousePressed<T> onTapDown)
        {
            Listen();
            // T is resolved from the pressed object only when the ticket runs.
            tapDownTickets.Add(pressed => onTapDown(Find<T>(pressed)));
        }

        public static void AddOneTapUpTicket<T>(OnMousePressed<T> onTapUp)
        {
            Listen();
            tapUpTickets.Add(pressed => onTapUp(Find<T>(pressed)));
        }

        public static void ClearTickets()
        {
            tapDownTickets.Clear();
            tapUpTickets.Clear();
        }

        private static void Listen()
        {
            if (listener == null)
                listener = new GameObject(nameof(GameInput)).AddComponent<Listener>();
        }

        private static T Find<T>(GameObject pressed)
        {
            if (pressed == null)
                return default;
            // A GameObject (or object) T is returned as is; any other T is looked up as a
            // component, giving default if it is absent.
            if (pressed is T target)
                return target;
            return pressed.GetComponent(typeof(T)) is T component ? component : default;
        }

        private static void Run(List<Action<GameObject>> tickets, GameObject pressed)
        {
            // The list is copied and cleared first, so a ticket added while the tickets run waits
            // for the next press.
            var run = tickets.ToArray();
            tickets.Clear();
            foreach (var ticket in run)
                ticket(pressed);
        }

        private class Listener : MonoBehaviour
        {
            private GameObject pressed;

            private void Update()
            {
                if (Input.GetMouseButtonDown(0))
                {
                    // A press over UI runs no down tickets and leaves the remembered object
                    // unchanged.
                    if (EventSystem.current != null && EventSystem.current.IsPointerOverGameObject())
                        return;
                    // Needs Camera.main; only 2D colliders are tested.
                    Vector2 world = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    var collider = Physics2D.OverlapPoint(world);
                    pressed = collider != null ? collider.gameObject : null;
                    Run(tapDownTickets, pressed);
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    Run(tapUpTickets, pressed);
                    pressed = null;
                }
            }

            private void OnDestroy()
            {
                ClearTickets();
            }
        }
    }
}
