// Stand-in for the game engine: the player loop (one call runs one frame) and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		private object m_Waiting;
		private int m_YieldFrame;
		private float m_ResumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Push(routine);
		}

		internal bool CanResume()
		{
			if (Time.frameCount <= m_YieldFrame)
				return false;
			if (m_Waiting is WaitForSeconds)
				return Time.time >= m_ResumeTime;
			if (m_Waiting is Coroutine inner)
				return inner.m_Done;
			if (m_Waiting is WWW www)
				return www.isDone;
			return true;
		}

		/// <summary>
		/// Runs until the next yield; a yielded iterator runs nested at once, and its end resumes
		/// the one that yielded it.
		/// </summary>
		internal void Step()
		{
			while (m_Stack.Count > 0 && !m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (System.Exception e)
				{
					Debug.LogError(e.ToString());
					break;
				}
				if (!moved)
				{
					m_Stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					m_Stack.Push(nested);
					continue;
				}
				m_Waiting = top.Current;
				m_YieldFrame = Time.frameCount;
				if (m_Waiting is WaitForSeconds wait)
					m_ResumeTime = Time.time + wait.m_Seconds;
				return;
			}
			m_Done = true;
		}
	}

	internal static class Loop
	{
		public static readonly List<Coroutine> Running = new List<Coroutine>();

		public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			Running.Add(c);
			c.Step();
			return c;
		}

		public static void StopCoroutinesOf(MonoBehaviour owner)
		{
			foreach (Coroutine c in Running.Where(c => c.m_Owner == (object)owner))
				c.m_Done = true;
		}

		public static void StopCoroutinesOf(GameObject go)
		{
			foreach (Coroutine c in Running.Where(c => c.m_Owner.m_GameObject == go))
				c.m_Done = true;
		}
	}

	/// <summary>
	/// What the engine's player does: one call runs one frame. Used by the player program and tests.
	/// </summary>
	public static class PlayerLoop
	{
		/// <summary>
		/// Advances Time, runs pending Starts, the Update of every enabled behaviour on an active
		/// object, then the coroutine steps that are due.
		/// </summary>
		public static void RunFrame(float deltaTime)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();

			List<Behaviour> behaviours = Scene.Objects.ToArray()
				.SelectMany(go => go.m_Components.OfType<Behaviour>()).ToList();
			foreach (Behaviour b in behaviours)
			{
				if (!b.m_Started && b.isActiveAndEnabled)
				{
					b.m_Started = true;
					Messages.Call(b, "Start");
				}
			}
			foreach (Behaviour b in behaviours)
			{
				if (b.m_Started && b.isActiveAndEnabled)
					Messages.Call(b, "Update");
			}
			foreach (Coroutine c in Loop.Running.ToArray())
			{
				if (!c.m_Done && c.CanResume())
					c.Step();
			}
			Loop.Running.RemoveAll(c => c.m_Done);
		}

		/// <summary>
		/// The application quits: OnApplicationQuit goes to every object and the prefs are saved.
		/// </summary>
		public static void Quit()
		{
			foreach (GameObject go in Scene.Objects.ToArray())
				go.SendMessage("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Destroys every object and sets Time back to zero: a fresh scene.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in Scene.Objects.ToArray())
			{
				if (go)
					Object.Destroy(go);
			}
			Scene.Objects.Clear();
			Loop.Running.Clear();
			Time.Reset();
		}
	}
}
