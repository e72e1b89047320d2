// Unity engine stand-in: Input (touches, mouse, keys), fed by the host.
//
// Host feeding API (stand-in only, public static):
//   Input.TouchDown(fingerId, position)   a finger touches the screen (phase Began this frame)
//   Input.TouchMove(fingerId, position)   the finger moves (phase Moved this frame)
//   Input.TouchUp(fingerId)               the finger lifts (phase Ended this frame, gone the next)
//   Input.KeyDown(key) / Input.KeyUp(key) a key goes down (GetKey until up) / up
// Step at least one frame between a finger's down, moves and up, as a device reports them in separate frames.
// The engine calls Input.EndFrame() at the end of every frame: this frame's Down/Up flags clear, ended
// touches go, and Began/Moved touches become Stationary.
// As on a device (Input.simulateMouseWithTouches), finger 0 also drives mouse button 0 and mousePosition.
// Positions are in pixels, origin bottom-left, within Screen.width x Screen.height.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly List<Touch> activeTouches = new List<Touch>();
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static bool mouseHeld, mouseDown, mouseUp;
		static Vector3 m_MousePosition;

		public static Vector3 mousePosition { get { return m_MousePosition; } }
		public static int touchCount { get { return activeTouches.Count; } }
		public static Touch[] touches { get { return activeTouches.ToArray(); } }

		public static Touch GetTouch(int index) { return activeTouches[index]; }

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }

		public static void TouchDown(int fingerId, Vector2 position)
		{
			activeTouches.Add(new Touch { fingerId = fingerId, position = position, phase = TouchPhase.Began });
			if (fingerId == 0)
			{
				m_MousePosition = position;
				mouseHeld = mouseDown = true;
			}
		}

		public static void TouchMove(int fingerId, Vector2 position)
		{
			int i = IndexOf(fingerId);
			Touch t = activeTouches[i];
			t.position = position;
			if (t.phase != TouchPhase.Began)
				t.phase = TouchPhase.Moved;
			activeTouches[i] = t;
			if (fingerId == 0)
				m_MousePosition = position;
		}

		public static void TouchUp(int fingerId)
		{
			int i = IndexOf(fingerId);
			Touch t = activeTouches[i];
			t.phase = TouchPhase.Ended;
			activeTouches[i] = t;
			if (fingerId == 0)
			{
				mouseHeld = false;
				mouseUp = true;
			}
		}

		public static void KeyDown(KeyCode key) { keysHeld.Add(key); }

		public static void KeyUp(KeyCode key) { keysHeld.Remove(key); }

		public static void EndFrame()
		{
			mouseDown = mouseUp = false;
			activeTouches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < activeTouches.Count; i++)
			{
				Touch t = activeTouches[i];
				t.phase = TouchPhase.Stationary;
				activeTouches[i] = t;
			}
		}

		static int IndexOf(int fingerId)
		{
			int i = activeTouches.FindIndex(t => t.fingerId == fingerId);
			if (i < 0)
				throw new System.ArgumentException("No touch with finger id " + fingerId);
			return i;
		}
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		Escape = 27
	}
}
