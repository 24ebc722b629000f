using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, with saved settings in a file of its own, and reads what it printed.</summary>
public abstract class Harness : IDisposable
{
	readonly StringWriter printed = new StringWriter();

	protected Harness()
	{
		PlayerPrefs.File = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Engine.Output = printed;
	}

	public void Dispose() { File.Delete(PlayerPrefs.File); }

	protected string Printed { get { return printed.ToString(); } }

	/// <summary>What was printed from here on.</summary>
	protected Func<string> Mark()
	{
		int from = Printed.Length;
		return () => Printed.Substring(from);
	}

	protected static void Play(params string[] lines) { foreach (var line in lines) Game.Play(line); }

	/// <summary>Back to the main menu, as a finished level or the ending goes.</summary>
	protected static void Reload()
	{
		Application.LoadLevel("mainMenu");
		Play("wait 0.04");
	}

	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>Plays as a player who jumps at the end of each platform, for up to that long.</summary>
	protected static void JumpAtGaps(float seconds, Func<bool> until = null)
	{
		for (int i = 0, last = -99; i < seconds / Engine.FrameTime && !(until?.Invoke() ?? false); i++)
		{
			var runner = GameObject.Find("player");
			if (runner != null)
			{
				var body = runner.renderer.bounds;
				var under = Engine.scene.SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.CompareTag("platform"))
					.Select(c => c.bounds).FirstOrDefault(p => p.min.x <= body.center.x && body.center.x <= p.max.x && Math.Abs(p.max.y - body.min.y) < 0.05f);
				if (under.size.x > 0 && under.max.x - body.max.x < 0.3f && i - last > 10) { Input.Press("Jump"); last = i; }
			}
			Engine.Frame();
		}
	}
}
