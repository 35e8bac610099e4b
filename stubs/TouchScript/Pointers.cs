// Stands in for TouchScript's pointers: a pointer's screen position, button state and what it is over.
using System;
using UnityEngine;

namespace TouchScript.Hit
{
    /// <summary>What a pointer hit: the transform under it (none when Target is null).</summary>
    public partial struct HitData
    {
        public Transform Target;
    }
}

namespace TouchScript.Pointers
{
    using TouchScript.Hit;

    public partial interface IPointer
    {
        HitData GetOverData();
    }

    public partial class Pointer : IPointer
    {
        /// <summary>Per button (first to third): held, went down this frame, went up this frame.</summary>
        [Flags]
        public enum PointerButtonState
        {
            None = 0,
            FirstButtonPressed = 1 << 0, SecondButtonPressed = 1 << 1, ThirdButtonPressed = 1 << 2,
            FirstButtonDown = 1 << 3, SecondButtonDown = 1 << 4, ThirdButtonDown = 1 << 5,
            FirstButtonUp = 1 << 6, SecondButtonUp = 1 << 7, ThirdButtonUp = 1 << 8,
            AnyButtonPressed = FirstButtonPressed | SecondButtonPressed | ThirdButtonPressed,
            AnyButtonDown = FirstButtonDown | SecondButtonDown | ThirdButtonDown,
            AnyButtonUp = FirstButtonUp | SecondButtonUp | ThirdButtonUp,
        }

        HitData over, press;

        public PointerButtonState Buttons { get; set; }
        public Vector2 Position { get; set; }

        public HitData GetOverData() => over;

        /// <summary>The hit under the pointer when its buttons went down.</summary>
        public HitData GetPressData() => press;
    }
}
