// Stands in for TouchScript's input sources: mouse and touch handlers turning Input into pointer events.
using System;
using System.Collections.Generic;
using TouchScript.Pointers;
using UnityEngine;
using State = TouchScript.Pointers.Pointer.PointerButtonState;

namespace TouchScript.InputSources
{
    public delegate void PointerDelegate(Pointer pointer);

    /// <summary>Maps a screen position read from the device to the one pointers report.</summary>
    public partial interface ICoordinatesRemapper
    {
        Vector2 Remap(Vector2 input);
    }

    /// <summary>Keeps a source's live pointers and raises its pointer delegates.</summary>
    public abstract partial class InputSource
    {
        readonly PointerDelegate begin, move, end, cancel, discard, cancelPointer;
        protected readonly List<Pointer> pointers = new List<Pointer>();
        protected Rect screen = new Rect(0, 0, Screen.width, Screen.height);

        protected InputSource(PointerDelegate beginDelegate, PointerDelegate moveDelegate, PointerDelegate endDelegate,
            PointerDelegate cancelDelegate, PointerDelegate discardDelegate, PointerDelegate cancelPointerDelegate)
        {
            begin = beginDelegate; move = moveDelegate; end = endDelegate;
            cancel = cancelDelegate; discard = discardDelegate; cancelPointer = cancelPointerDelegate;
        }

        public ICoordinatesRemapper CoordinatesRemapper { get; set; }

        /// <summary>Reads the device for this frame; true when a pointer began, moved or ended.</summary>
        public abstract bool UpdateInput();

        /// <summary>Takes the current screen size as the area where pointers may begin.</summary>
        public virtual void UpdateResolution() => screen = new Rect(0, 0, Screen.width, Screen.height);

        /// <summary>Cancels one of this source's pointers; returned to the pool it is discarded too.</summary>
        public virtual bool CancelPointer(Pointer pointer, bool shouldReturnToPool)
        {
            if (!pointers.Remove(pointer)) return false;
            cancelPointer?.Invoke(pointer);
            if (shouldReturnToPool) discard?.Invoke(pointer);
            return true;
        }

        public virtual void INTERNAL_DiscardPointer(Pointer pointer)
        {
            pointers.Remove(pointer);
            discard?.Invoke(pointer);
        }

        protected Vector2 Remap(Vector2 position) => CoordinatesRemapper == null ? position : CoordinatesRemapper.Remap(position);

        protected Pointer Begin(Vector2 position, State buttons)
        {
            var p = new Pointer { Position = position, Buttons = buttons };
            pointers.Add(p);
            begin?.Invoke(p);
            return p;
        }

        protected bool Move(Pointer p, Vector2 position)
        {
            if (p.Position == position) return false;
            p.Position = position;
            move?.Invoke(p);
            return true;
        }

        protected void End(Pointer p)
        {
            pointers.Remove(p);
            p.Buttons = Utils.PointerUtils.UpPressedButtons(p.Buttons & State.AnyButtonPressed);
            end?.Invoke(p);
        }

        protected void Cancel(Pointer p)
        {
            if (pointers.Remove(p)) cancel?.Invoke(p);
        }
    }
}

namespace TouchScript.InputSources.InputHandlers
{
    /// <summary>The mouse as a pointer while a button is held; optionally a second pointer mirrored
    /// through the screen centre (to try two-finger gestures with one mouse).</summary>
    public partial class MouseHandler : InputSource, IDisposable
    {
        Pointer mouse, second;

        public MouseHandler(PointerDelegate beginDelegate, PointerDelegate moveDelegate, PointerDelegate endDelegate,
            PointerDelegate cancelDelegate, PointerDelegate discardDelegate, PointerDelegate cancelPointerDelegate)
            : base(beginDelegate, moveDelegate, endDelegate, cancelDelegate, discardDelegate, cancelPointerDelegate) { }

        public bool EmulateSecondMousePointer { get; set; }

        public override bool UpdateInput()
        {
            var pos = Remap(Input.mousePosition);
            State held = State.None, down = State.None;
            for (int i = 0; i < 3; i++)
            {
                if (Input.GetMouseButton(i)) held |= (State)(1 << i);
                if (Input.GetMouseButtonDown(i)) down |= (State)(1 << (i + 3));
            }
            bool changed = false;
            if (mouse == null)
            {
                if (held != State.None && screen.Contains(pos))
                {
                    mouse = Begin(pos, Utils.PointerUtils.PressDownButtons(held | down));
                    changed = true;
                }
            }
            else if (held == State.None)
            {
                End(mouse);
                mouse = null;
                changed = true;
            }
            else
            {
                mouse.Buttons = held | down;
                changed = Move(mouse, pos);
            }

            var mirrored = screen.center * 2 - pos;
            if (second == null && mouse != null && EmulateSecondMousePointer)
                second = Begin(mirrored, State.FirstButtonPressed | State.FirstButtonDown);
            else if (second != null && (mouse == null || !EmulateSecondMousePointer))
            {
                End(second);
                second = null;
            }
            else if (second != null) Move(second, mirrored);
            return changed;
        }

        /// <summary>Cancels the mouse pointer (and its mirrored twin) while a button is still held.</summary>
        public void CancelMousePointer()
        {
            if (mouse != null) Cancel(mouse);
            if (second != null) Cancel(second);
            mouse = second = null;
        }

        public override bool CancelPointer(Pointer pointer, bool shouldReturnToPool)
        {
            if (pointer == mouse) mouse = null;
            if (pointer == second) second = null;
            return base.CancelPointer(pointer, shouldReturnToPool);
        }

        public void Dispose() => CancelMousePointer();
    }

    /// <summary>One pointer per touch reported by Input.</summary>
    public partial class TouchHandler : InputSource, IDisposable
    {
        public TouchHandler(PointerDelegate beginDelegate, PointerDelegate moveDelegate, PointerDelegate endDelegate,
            PointerDelegate cancelDelegate, PointerDelegate discardDelegate, PointerDelegate cancelPointerDelegate)
            : base(beginDelegate, moveDelegate, endDelegate, cancelDelegate, discardDelegate, cancelPointerDelegate) { }

        public bool HasPointers => pointers.Count > 0;

        /// <summary>Ends the pointers of touches that are gone (this machine reports Input.touchCount).</summary>
        public override bool UpdateInput()
        {
            bool changed = false;
            while (pointers.Count > Input.touchCount)
            {
                End(pointers[pointers.Count - 1]);
                changed = true;
            }
            return changed;
        }

        public void Dispose()
        {
            foreach (var p in pointers.ToArray()) Cancel(p);
        }
    }
}
