// Stands in for TouchScript's PointerUtils and TransformUtils: button-state arithmetic, hit checks, space conversions.
using System.Collections.Generic;
using System.Text;
using TouchScript.Hit;
using TouchScript.Pointers;
using UnityEngine;
using State = TouchScript.Pointers.Pointer.PointerButtonState;

namespace TouchScript.Utils
{
    public static partial class PointerUtils
    {
        static readonly string[] names = { "First", "Second", "Third" };

        /// <summary>Whether the pointer is still over what it pressed.</summary>
        public static bool IsPointerOnTarget(Pointer pointer)
            => pointer != null && IsPointerOnTarget(pointer, pointer.GetPressData().Target);

        public static bool IsPointerOnTarget(IPointer pointer, Transform target) => IsPointerOnTarget(pointer, target, out _);

        public static bool IsPointerOnTarget(IPointer pointer, Transform target, out HitData hit)
        {
            hit = pointer == null ? default : pointer.GetOverData();
            return target != null && hit.Target != null && hit.Target.IsChildOf(target);
        }

        public static string PressedButtonsToString(State buttons)
        {
            var sb = new StringBuilder();
            PressedButtonsToString(buttons, sb);
            return sb.ToString();
        }

        /// <summary>Appends the held buttons, e.g. "First, Third" (or "None").</summary>
        public static void PressedButtonsToString(State buttons, StringBuilder builder)
        {
            var held = new List<string>();
            for (int i = 0; i < names.Length; i++)
                if (((int)buttons & (1 << i)) != 0) held.Add(names[i]);
            builder.Append(held.Count == 0 ? "None" : string.Join(", ", held));
        }

        public static string ButtonsToString(State buttons)
        {
            var sb = new StringBuilder();
            ButtonsToString(buttons, sb);
            return sb.ToString();
        }

        /// <summary>Appends each button's flags, e.g. "First: pressed down, Second: up" (or "None").</summary>
        public static void ButtonsToString(State buttons, StringBuilder builder)
        {
            var parts = new List<string>();
            for (int i = 0; i < names.Length; i++)
            {
                var flags = new List<string>();
                if (((int)buttons & (1 << i)) != 0) flags.Add("pressed");
                if (((int)buttons & (1 << (i + 3))) != 0) flags.Add("down");
                if (((int)buttons & (1 << (i + 6))) != 0) flags.Add("up");
                if (flags.Count > 0) parts.Add(names[i] + ": " + string.Join(" ", flags));
            }
            builder.Append(parts.Count == 0 ? "None" : string.Join(", ", parts));
        }

        /// <summary>Each held button also went down this frame.</summary>
        public static State DownPressedButtons(State buttons)
            => buttons | (State)(((int)buttons & (int)State.AnyButtonPressed) << 3);

        /// <summary>Each button that went down this frame is also held.</summary>
        public static State PressDownButtons(State buttons)
            => buttons | (State)(((int)buttons & (int)State.AnyButtonDown) >> 3);

        /// <summary>Each held button is released: no longer held, up this frame.</summary>
        public static State UpPressedButtons(State buttons)
            => (buttons & ~State.AnyButtonPressed) | (State)(((int)buttons & (int)State.AnyButtonPressed) << 6);
    }

    public static partial class TransformUtils
    {
        /// <summary>The local position t needs to sit at the global position (its parent's space).</summary>
        public static Vector3 GlobalToLocalPosition(Transform t, Vector3 global)
            => t.parent == null ? global : t.parent.InverseTransformPoint(global);

        public static Vector3 GlobalToLocalDirection(Transform t, Vector3 global)
            => t.parent == null ? global : t.parent.InverseTransformDirection(global);

        public static Vector3 GlobalToLocalVector(Transform t, Vector3 global)
            => t.parent == null ? global : t.parent.InverseTransformVector(global);

        /// <summary>The transform's path from its root, e.g. "/Root/Panel/Button".</summary>
        public static string GetHeirarchyPath(Transform t)
        {
            if (t == null) return null;
            var sb = new StringBuilder();
            for (; t != null; t = t.parent) sb.Insert(0, "/" + t.name);
            return sb.ToString();
        }
    }
}
