using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The engine stand-in's state is global: tests that run frames share this collection.
	[Collection("Engine")]
	public class EngineTests
	{
		public class Holder : MonoBehaviour
		{
			public GameObject child;
			public Transform childTransform;
			public Holder self;
			public List<GameObject> list;
			public Transform[] array;
			public GameObject outside;
		}

		public class Steps : MonoBehaviour
		{
			public List<string> log = new List<string>();

			void Awake() { log.Add("Awake"); }

			IEnumerator Start()
			{
				log.Add("Start");
				yield return null;
				log.Add("frame");
				yield return new WaitForSeconds(1f);
				log.Add("1s at " + Time.time.ToString("0.0"));
			}

			void Update() { log.Add("Update"); }

			void OnDestroy() { log.Add("OnDestroy"); }
		}

		[Fact]
		public void InstantiatePointsInnerReferencesAtTheCopies()
		{
			Host.Reset();
			var outside = new GameObject("Outside");
			var root = new GameObject("Root");
			var child = new GameObject("Child");
			child.transform.parent = root.transform;
			Holder h = root.AddComponent<Holder>();
			h.child = child;
			h.childTransform = child.transform;
			h.self = h;
			h.list = new List<GameObject> { child, outside };
			h.array = new[] { root.transform, child.transform };
			h.outside = outside;

			var copy = (GameObject)Object.Instantiate(root);
			Holder c = copy.GetComponent<Holder>();
			Transform copyChild = copy.transform.Find("Child");

			Assert.Equal("Root(Clone)", copy.name);
			Assert.NotSame(child, copyChild.gameObject);
			Assert.Same(copyChild.gameObject, c.child);
			Assert.Same(copyChild, c.childTransform);
			Assert.Same(c, c.self);
			Assert.Equal(new[] { copyChild.gameObject, outside }, c.list);
			Assert.NotSame(h.list, c.list);
			Assert.Equal(new[] { copy.transform, copyChild }, c.array);
			Assert.Same(outside, c.outside);
			Assert.Same(child, h.child);
		}

		[Fact]
		public void CoroutinesWaitForSecondsInScaledTime()
		{
			Host.Reset();
			Steps s = new GameObject("S").AddComponent<Steps>();
			Host.Step();
			Host.Step();
			Assert.Equal(new[] { "Awake", "Start", "Update", "Update", "frame" }, s.log);

			Time.timeScale = 0f;
			Host.Run(3f);
			Assert.DoesNotContain(s.log, l => l.StartsWith("1s"));

			Time.timeScale = 1f;
			Host.Run(1f);
			Assert.Equal("1s at 1.1", s.log[s.log.Count - 1]);
		}

		[Fact]
		public void LoadLevelKeepsDontDestroyOnLoadObjects()
		{
			Host.Reset();
			string content = Path.Combine(Path.GetTempPath(), "engine-tests-" + Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(content, "Views"));
			File.WriteAllText(Path.Combine(content, "Views", "Next.json"), "[ { \"name\": \"NextRoot\", \"children\": [ { \"name\": \"Inner\" } ] } ]");
			string before = Host.ContentFolder;
			Host.ContentFolder = content;
			try
			{
				Steps kept = new GameObject("Kept").AddComponent<Steps>();
				Object.DontDestroyOnLoad(kept.gameObject);
				Steps gone = new GameObject("Gone").AddComponent<Steps>();

				Application.LoadLevel("Next");
				Assert.NotNull(GameObject.Find("Gone"));
				Host.Step();

				Assert.True(gone == null);
				Assert.Contains("OnDestroy", gone.log);
				Assert.False(kept == null);
				Assert.DoesNotContain("OnDestroy", kept.log);
				Assert.NotNull(GameObject.Find("NextRoot/Inner"));
				Assert.Equal("Next", Application.loadedLevelName);
			}
			finally
			{
				Host.ContentFolder = before;
				Directory.Delete(content, true);
			}
		}
	}
}
