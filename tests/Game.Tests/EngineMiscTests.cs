using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Engine")]
	public class EngineMiscTests
	{
		static BoxCollider Box(string name, int layer, Vector3 position, float scale)
		{
			var go = new GameObject(name) { layer = layer };
			go.transform.position = position;
			go.transform.localScale = Vector3.one * scale;
			return go.AddComponent<BoxCollider>();
		}

		[Fact]
		public void RaycastHitsTheNearestColliderOfTheMaskOnly()
		{
			Host.Reset();
			Box("Near", 0, new Vector3(2f, 0f, 0f), 1f);
			BoxCollider wall = Box("Wall", 16, new Vector3(5f, 0f, 0f), 2f);
			Box("Far", 16, new Vector3(9f, 0f, 0f), 1f);
			Box("Around", 16, Vector3.zero, 1f);

			RaycastHit hit;
			Assert.True(Physics.Raycast(new Ray(Vector3.zero, Vector3.right), out hit, 100f, 1 << 16));
			Assert.Same(wall, hit.collider);
			Assert.Equal(4f, hit.distance, 3);
			Assert.False(Physics.Raycast(new Ray(Vector3.zero, Vector3.right), out hit, 3f, 1 << 16));
		}

		[Fact]
		public void OverlapSphereFindsEnabledCollidersOfTheMaskWithinReach()
		{
			Host.Reset();
			BoxCollider enemy = Box("Enemy", 10, new Vector3(3f, 0f, 0f), 2f);
			Box("Friend", 11, new Vector3(1f, 0f, 0f), 1f);
			Box("FarEnemy", 10, new Vector3(6f, 0f, 0f), 1f);
			Box("Off", 10, new Vector3(1f, 0f, 0f), 1f).enabled = false;

			Assert.Equal(new Collider[] { enemy }, Physics.OverlapSphere(Vector3.zero, 2.5f, 1 << 10));
		}

		[Fact]
		public void OnceClipStopsAfterItsLengthInGameTimeAndLoopKeepsPlaying()
		{
			Host.Reset();
			string content = Host.ContentFolder;
			Host.ContentFolder = Directory.CreateTempSubdirectory().FullName;
			try
			{
				Directory.CreateDirectory(Path.Combine(Host.ContentFolder, "Resources"));
				File.WriteAllText(Path.Combine(Host.ContentFolder, "Resources", "AnimatedBody.json"),
					"{ \"name\": \"Body\", \"components\": [ { \"type\": \"Animation\", \"playAutomatically\": false, \"clips\": { \"Stay\": 0.5, \"Die\": 1.0 } } ] }");
				var body = (GameObject)Object.Instantiate(Resources.Load("AnimatedBody"));
				Animation anim = body.animation;
				anim["Stay"].wrapMode = WrapMode.Loop;
				anim["Die"].wrapMode = WrapMode.Once;
				anim["Die"].layer = 1;
				anim.Play("Stay");
				anim.Play("Die");
				Assert.Equal(1f, anim["Die"].length);

				Host.Run(0.9f);
				Assert.True(anim.IsPlaying("Die"));
				Host.Run(0.2f);
				Assert.False(anim.IsPlaying("Die"));
				Assert.True(anim.IsPlaying("Stay"));
			}
			finally
			{
				Directory.Delete(Host.ContentFolder, true);
				Host.ContentFolder = content;
			}
		}
	}
}
