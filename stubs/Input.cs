// Engine stand-in (UnityEngine input): the touch screen, set by the player each frame. As on a touch
// device, the first touch also drives the mouse. The engine is not on this machine.
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Space }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		static Vector3 mouse;
		static KeyCode keyUp;

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetMouseButton(int button) { return button == 0 && current.Length > 0 && current[0].phase != TouchPhase.Ended; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Ended; }
		public static bool GetKeyUp(KeyCode key) { return key == keyUp; }

		public static float GetAxis(string axis)
		{
			if (current.Length == 0) return 0;
			if (axis == "Mouse X") return current[0].deltaPosition.x;
			if (axis == "Mouse Y") return current[0].deltaPosition.y;
			return 0;
		}

		// Not engine calls: the player sets this frame's touches and key.
		public static void SetTouches(params Touch[] touches)
		{
			current = touches;
			if (touches.Length > 0) mouse = touches[0].position;
			GUI.TouchChanged(touches.FirstOrDefault(), touches.Length > 0);
		}
		public static void SetKeyUp(KeyCode key) { keyUp = key; }
		internal static void EndFrame() { keyUp = KeyCode.None; }
	}
}
