// Stand-in for Unity's small value types and enums (Touch, TouchPhase, KeyCode, LogType, RuntimePlatform):
// only the members the project's scripts name.
namespace UnityEngine
{
    /// <summary>Stage of a finger's touch on the screen.</summary>
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    /// <summary>One finger on a touch screen, as reported by Input.touches.</summary>
    public struct Touch
    {
        public int fingerId { get; set; }
        /// <summary>Screen position in pixels, from the bottom-left corner.</summary>
        public Vector2 position { get; set; }
        /// <summary>Movement since the previous frame, in pixels.</summary>
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Keyboard keys (only those the project uses), with Unity's key numbers.</summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32
    }

    /// <summary>Kind of a log message, in Unity's order.</summary>
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    /// <summary>The platform the player runs on.</summary>
    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
        LinuxPlayer,
        LinuxEditor
    }
}
