// Stand-in for InControl (game pads). One device that nobody holds: nothing reads as pressed until
// the host presses a control with InputManager.ActiveDevice.Press. No sticks, analog values or
// device detection.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
    public enum InputControlType { RightBumper, Command }

    public class InputControl
    {
        public bool IsPressed { get; internal set; }

        public static implicit operator bool(InputControl control)
        {
            return control != null && control.IsPressed;
        }
    }

    public class InputDevice
    {
        readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();
        int commandFrame = -1;

        public InputControl GetControl(InputControlType type)
        {
            InputControl c;
            if (!controls.TryGetValue(type, out c)) controls[type] = c = new InputControl();
            return c;
        }

        // True in the frame Command went down.
        public bool CommandWasPressed
        {
            get { return commandFrame == Time.frameCount; }
        }

        // Host calls, as the engine's Input.Press: the control goes down in the next frame and
        // stays down until released.
        public void Press(InputControlType type)
        {
            InputControl c = GetControl(type);
            if (!c.IsPressed && type == InputControlType.Command) commandFrame = Time.frameCount + 1;
            c.IsPressed = true;
        }

        public void Release(InputControlType type)
        {
            GetControl(type).IsPressed = false;
        }
    }

    public static class InputManager
    {
        public static InputDevice ActiveDevice { get; private set; } = new InputDevice();

        static InputManager() { EngineHost.Resetting += () => ActiveDevice = new InputDevice(); }
    }
}
