// Stand-in for the Unity engine, not Unity's code: SceneManager, Social (no user is signed in) and
// the Assertions.Must namespace that the scripts import.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = Host.activeScene }; }

		/// <summary>At the end of the frame every root not kept by DontDestroyOnLoad goes and the scene is built again.</summary>
		public static void LoadScene(string sceneName) { Host.sceneToLoad = sceneName; }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; } = new SignedOut();

		class SignedOut : ISocialPlatform
		{
			public void ReportScore(long score, string board, Action<bool> callback)
			{
				Console.WriteLine("[Social] no signed-in user: score {0} for {1} not reported", score, board);
				callback(false);
			}
		}
	}
}

namespace UnityEngine.Assertions.Must
{
	/// <summary>The scripts import this namespace and call nothing in it.</summary>
	public static class MustExtensions { }
}
