/*
 * Turns text command lines into UI input for the running scene. It finds GameObjects by name or
 * path, sends pointer events through the EventSystem, sets input field or slider values, or
 * invokes context menu methods, and then steps the engine. Down, Move and Up share the pointer
 * fields, so a press has to come before its moves and release, and Up clears that state. Drag is a
 * Down, a run of interpolated Moves and an Up. Bad arguments are caught and printed, and Run
 * returns false only for quit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The host's command language: wait, click, down/move/up/drag, key, type, slide, menu, screen, quit.</summary>
    public class Player
    {
        /// <summary>
        /// Chosen in Down: pressed gets pointer down and up and is the only object that can be
        /// clicked on release; dragged gets the drag events.
        /// </summary>
        GameObject pressed, dragged;
        PointerEventData pointer;
        /// <summary>
        /// Set once the pointer has moved far enough from the press position; while it is set,
        /// release sends drop and end-drag instead of a click.
        /// </summary>
        bool dragging;

        /// <summary>Runs one command; false at quit.</summary>
        public bool Run(string line)
        {
            // Empty entries are dropped, so "click   Play" splits to ["click", "Play"]; blank
            // lines and lines starting with # do nothing and keep the session running.
            var parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
            try
            {
                // A missing argument throws IndexOutOfRangeException, an unparsable number throws
                // FormatException, and an unknown key name throws ArgumentException; the catch
                // below prints all three and the session goes on.
                switch (parts[0])
                {
                    case "quit": return false;
                    case "wait": Engine.Run(Number(parts[1])); break;
                    case "click": Click(parts[1]); break;
                    case "down": Down(Point(parts, 1)); break;
                    case "move": Move(Point(parts, 1)); break;
                    case "up": Up(Point(parts, 1)); break;
                    case "drag": Drag(parts); break;
                    // The key name is parsed ignoring case, so "key escape" and "key Escape" both
                    // work.
                    case "key": Input.PressKey(Enum.Parse<KeyCode>(parts[1], true)); Engine.Step(); break;
                    // The text is rejoined with single spaces because empty entries were removed,
                    // so "type Name a   b" sets "a b".
                    case "type": Type(parts[1], string.Join(' ', parts.Skip(2))); break;
                    case "slide": Slide(parts[1], Number(parts[2])); break;
                    case "menu": Menu(parts[1], string.Join(' ', parts.Skip(2))); break;
                    case "screen": Console.Out.Write(ScreenView.Render()); break;
                    default: Console.Out.WriteLine($"unknown command '{parts[0]}'"); break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                Console.Out.WriteLine($"bad command '{line}': {e.Message}");
            }
            return true;
        }

        /// <summary>
        /// Invariant culture makes "0.5" parse the same under any system locale.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>The active GameObject named NAME (or at path A/B/C), topmost first.</summary>
        public static GameObject Find(string name)
        {
            // Every transform under each root is gathered in traversal order, and the last match
            // in that order is returned.
            var all = Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject).ToList();
            var parts = name.Split('/');
            // Matching starts at the last path part, so "Popup/Close" finds an object named Close
            // whose parent is named Popup, at any depth.
            return all.LastOrDefault(g => Matches(g.transform, parts, parts.Length - 1));
        }
        static bool Matches(Transform t, string[] parts, int i)
        {
            if (t == null || t.name != parts[i]) return false;
            // Reaching part 0 ends the match, so a path does not have to start at a root.
            return i == 0 || Matches(t.parent, parts, i - 1);
        }
        GameObject Require(string name)
        {
            var go = Find(name);
            // Callers return on null, so a missing object also skips the engine step.
            if (go == null) Console.Out.WriteLine($"no active object named '{name}'");
            return go;
        }

        void Click(string name)
        {
            var go = Require(name);
            if (go == null) return;
            // The handler is looked up from the object upward, so clicking a button's label
            // reaches the button.
            var handler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            if (handler == null) { Console.Out.WriteLine($"'{name}' has no button, toggle or click handler"); return; }
            var selectable = handler.GetComponent<Selectable>();
            if (selectable != null && !selectable.IsInteractable()) { Console.Out.WriteLine($"'{name}' is not interactable"); return; }
            // Down, up and click are sent in that order at the object's screen point, followed by
            // one engine step.
            var data = new PointerEventData(EventSystem.current) { position = ScreenView.ScreenPoint(go), button = PointerEventData.InputButton.Left };
            ExecuteEvents.Execute(handler, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(handler, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(handler, data, ExecuteEvents.pointerClickHandler);
            Engine.Step();
        }

        Vector2 Point(string[] parts, int i)
        {
            // An "@Name" point uses one token and a numeric point uses two, which is why Drag
            // counts tokens.
            if (parts[i].StartsWith("@"))
            {
                var go = Find(parts[i].Substring(1));
                // Thrown as ArgumentException so that Run reports it as a bad command.
                if (go == null) throw new ArgumentException($"no active object named '{parts[i].Substring(1)}'");
                return ScreenView.ScreenPoint(go);
            }
            return new Vector2(Number(parts[i]), Number(parts[i + 1]));
        }

        GameObject Hit(Vector2 p)
        {
            if (EventSystem.current == null) return null;
            var results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = p }, results);
            // RaycastAll sorts its hits, so the first result is the frontmost one.
            return results.Count > 0 ? results[0].gameObject : null;
        }

        void Down(Vector2 p)
        {
            Input.SetPointer(p, true);
            var hit = Hit(p);
            pointer = new PointerEventData(EventSystem.current) { position = p, pressPosition = p, button = PointerEventData.InputButton.Left };
            // Falls back to the click handler so that an object with only a click handler still
            // becomes pressed and can be clicked on Up.
            pressed = hit == null ? null : ExecuteEvents.GetEventHandler<IPointerDownHandler>(hit) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit);
            if (pressed != null) ExecuteEvents.Execute(pressed, pointer, ExecuteEvents.pointerDownHandler);
            dragged = hit == null ? null : ExecuteEvents.GetEventHandler<IDragHandler>(hit);
            // Prepares the drag handler; the drag itself begins only in Move.
            if (dragged != null) ExecuteEvents.Execute(dragged, pointer, ExecuteEvents.initializePotentialDrag);
            dragging = false;
            Engine.Step();
        }

        void Move(Vector2 p)
        {
            // The button state is read from Input, so a move without an earlier down only
            // repositions the pointer.
            bool held = Input.GetMouseButton(0);
            Input.SetPointer(p, held);
            if (held && pointer != null)
            {
                // The delta is measured from the previous move, not from the press point.
                pointer.delta = p - pointer.position;
                pointer.position = p;
                // The threshold is 10 units from the press point: pressing at (0,0) and moving to
                // (6,8) gives magnitude 10 and begins the drag.
                if (dragged != null && !dragging && (p - pointer.pressPosition).magnitude >= 10f)
                {
                    dragging = true;
                    pointer.dragging = true;
                    ExecuteEvents.Execute(dragged, pointer, ExecuteEvents.beginDragHandler);
                }
                // The move that begins a drag also sends its first drag event.
                if (dragging) ExecuteEvents.Execute(dragged, pointer, ExecuteEvents.dragHandler);
            }
            Engine.Step();
        }

        void Up(Vector2 p)
        {
            Input.SetPointer(p, false);
            if (pointer != null)
            {
                pointer.position = p;
                if (pressed != null) ExecuteEvents.Execute(pressed, pointer, ExecuteEvents.pointerUpHandler);
                var hit = Hit(p);
                var click = hit == null ? null : ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit);
                // A click fires only when the release lands on the same handler that was pressed
                // and no drag happened.
                if (click != null && click == pressed && !dragging) ExecuteEvents.Execute(click, pointer, ExecuteEvents.pointerClickHandler);
                if (dragging)
                {
                    // The drop goes to the drop handler under the release point before end-drag is
                    // sent to the dragged object.
                    if (hit != null && ExecuteEvents.GetEventHandler<IDropHandler>(hit) is GameObject drop) ExecuteEvents.Execute(drop, pointer, ExecuteEvents.dropHandler);
                    ExecuteEvents.Execute(dragged, pointer, ExecuteEvents.endDragHandler);
                }
            }
            // State is cleared even when no press was recorded, so the next Down starts fresh.
            pointer = null; pressed = dragged = null; dragging = false;
            Engine.Step();
        }

        void Drag(string[] parts)
        {
            var from = Point(parts, 1);
            // "drag @A @B 1" gives next=2 and after=3; "drag 0 0 100 200" gives next=3 and after=5
            // and uses the default of 0.5 seconds.
            int next = parts[1].StartsWith("@") ? 2 : 3;
            var to = Point(parts, next);
            int after = next + (parts[next].StartsWith("@") ? 1 : 2);
            float seconds = parts.Length > after ? Number(parts[after]) : 0.5f;
            Down(from);
            // The duration is rounded to a whole number of frames, with a minimum of one; a
            // FrameTime of 0.02 turns 0.5 seconds into 25 moves.
            int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
            // i reaches frames, so the last move lands exactly on the target before Up.
            for (int i = 1; i <= frames; i++) Move(from + (to - from) * ((float)i / frames));
            Up(to);
        }

        void Type(string name, string text)
        {
            var go = Require(name);
            if (go == null) return;
            var field = go.GetComponent<TMPro.TMP_InputField>();
            // The text is assigned all at once rather than typed per character.
            if (field != null) field.text = text;
            else Console.Out.WriteLine($"'{name}' has no input field");
            // The engine steps even when the object has no input field.
            Engine.Step();
        }

        void Slide(string name, float value)
        {
            var go = Require(name);
            if (go == null) return;
            var slider = go.GetComponent<Slider>();
            if (slider == null) { Console.Out.WriteLine($"'{name}' has no slider"); return; }
            if (!slider.IsInteractable()) { Console.Out.WriteLine($"'{name}' is not interactable"); return; }
            // The value is set directly, without any pointer events.
            slider.value = value;
            Engine.Step();
        }

        void Menu(string name, string entry)
        {
            var go = Require(name);
            if (go == null) return;
            // Each component and each of its base types is searched, with DeclaredOnly so a method
            // is seen only at the level that declares it.
            foreach (var c in go.GetComponents<MonoBehaviour>())
                for (var t = c.GetType(); t != null; t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.GetCustomAttributes<ContextMenu>().Any(a => a.menuItem == entry))
                        {
                            // A method that throws is logged with its component as context instead
                            // of ending the session.
                            try { m.Invoke(c, null); }
                            catch (TargetInvocationException e) { Debug.LogException(e.InnerException, c); }
                            Engine.Step();
                            // Only the first matching method runs.
                            return;
                        }
            Console.Out.WriteLine($"'{name}' has no context menu entry '{entry}'");
        }
    }
}
